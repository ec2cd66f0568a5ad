/*
 * Non-generic serializable UnityEvent subclasses, one per payload type, so Unity can serialize and
 * show events carrying a bool, Color, GameObject, Sprite, string or Texture.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Doozy.Engine.Events
{
    [System.Serializable] public class BoolEvent : UnityEvent<bool>{}
    [System.Serializable] public class ColorEvent : UnityEvent<Color>{}
    [System.Serializable] public class GameObjectEvent : UnityEvent<GameObject>{}
    [System.Serializable] public class SpriteEvent : UnityEvent<Sprite>{}
    [System.Serializable] public class StringEvent : UnityEvent<string>{}
    [System.Serializable] public class TextureEvent : UnityEvent<Texture>{}    
}
