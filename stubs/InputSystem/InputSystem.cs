// Stand-in for Unity's Input System (UnityEngine.InputSystem): devices, the input events the host feeds (onEvent),
// PlayerInput and human-readable control paths.
using System;
using System.Linq;
using System.Text;
using UnityEngine.InputSystem.LowLevel;

namespace UnityEngine.InputSystem
{
    public abstract class InputControl
    {
        public string name { get; internal set; }
    }

    public class InputDevice : InputControl
    {
        private static int s_NextDeviceId = 1;

        public InputDevice()
        {
            deviceId = s_NextDeviceId++;
            name = GetType().Name;
        }

        public int deviceId { get; }
    }

    public class Keyboard : InputDevice
    {
    }

    public class Mouse : InputDevice
    {
    }

    public class Gamepad : InputDevice
    {
    }

    public static class InputSystem
    {
        /// <summary>Raised for each input event of a device, as the event is processed.</summary>
        public static event Action<InputEventPtr, InputDevice> onEvent;

        internal static void ProcessEvent(InputDevice device) => onEvent?.Invoke(new InputEventPtr(device.deviceId, Time.unscaledTime), device);
    }

    public class PlayerInput : MonoBehaviour
    {
        [SerializeField] private InputActionAsset m_Actions;

        public InputActionAsset actions
        {
            get => m_Actions;
            set => m_Actions = value;
        }
    }

    public static class InputControlPath
    {
        [Flags]
        public enum HumanReadableStringOptions
        {
            None = 0,
            OmitDevice = 1
        }

        /// <summary>"&lt;Gamepad&gt;/buttonSouth" reads "Button South [Gamepad]", or "Button South" with OmitDevice.</summary>
        public static string ToHumanReadableString(string path, HumanReadableStringOptions options = HumanReadableStringOptions.None, InputControl control = null)
        {
            if (string.IsNullOrEmpty(path)) return "";
            var parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            var controlName = string.Join("/", parts.Skip(1).Select(Words));
            if ((options & HumanReadableStringOptions.OmitDevice) != 0) return controlName;
            return $"{controlName} [{parts[0].Trim('<', '>')}]";
        }

        /// <summary>"leftAlt" becomes "Left Alt": a capital letter starts each word.</summary>
        private static string Words(string name)
        {
            var text = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                if (i > 0 && char.IsUpper(name[i]) && char.IsLower(name[i - 1])) text.Append(' ');
                text.Append(i == 0 ? char.ToUpperInvariant(name[i]) : name[i]);
            }
            return text.ToString();
        }
    }
}

namespace UnityEngine.InputSystem.LowLevel
{
    /// <summary>An input event: the device it came from and when.</summary>
    public readonly struct InputEventPtr
    {
        internal InputEventPtr(int deviceId, double time)
        {
            this.deviceId = deviceId;
            this.time = time;
        }

        public int deviceId { get; }
        public double time { get; }
    }
}

// src names this namespace in a using line and takes nothing from it.
namespace UnityEngine.InputSystem.Layouts
{
}
