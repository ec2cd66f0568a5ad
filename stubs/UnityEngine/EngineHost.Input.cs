// Stand-in for Unity's player: the host's part of the Input System, feeding input events of devices.
using UnityEngine.InputSystem;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        /// <summary>Feeds an input event of the device (a key, click or button of it): InputSystem.onEvent is raised.</summary>
        public static void FeedInputEvent(InputDevice device) => InputSystem.InputSystem.ProcessEvent(device);
    }
}
