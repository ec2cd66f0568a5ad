/*
 * Chooses whether a scene is identified by its name or by its build index.
 */
using System;
using Doozy.Engine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Doozy.Engine.SceneManagement
{
    public enum GetSceneBy { Name, BuildIndex }
}
