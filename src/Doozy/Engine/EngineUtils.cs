using System;
using System.Net.Mime;
using Doozy.Engine.SceneManagement;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

namespace Doozy.Engine
{
    public enum Module
    {
        Unknown = 0,
        Nody = 1,
        Touchy = 2,
        Soundy = 3,
        UI = 4
    }

    /// <summary> Setup-Modes </summary>
    public enum SetupMode
    {
        Basic = 0,
        Touch = 1,
        Mouse = 2,
        Controller = 3,
        VR = 4,
        Advanced = 5
    }

    /// <summary>
    /// System events
    /// </summary>
    public enum SystemGameEvent
    {
        ActivateLoadedScenes, //Begins the process to set the loaded scenes as Active (Optional based on the SceneLoad requirements)
        ApplicationQuit, //Called when the application will be closed immediately after the event
        Back
    }

    public enum Language { Unknown, English }

    [Serializable]
    public struct RangedFloat
    {
        public float MinValue;
        public float MaxValue;
    }
}
