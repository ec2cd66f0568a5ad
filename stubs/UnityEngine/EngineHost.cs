// Stand-in for Unity's player: the host's part that no script does. The example and the tests register scenes and
// assets, load the first scene, step frames, feed input, focus and quit, and reset everything between tests.
using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        /// <summary>The length of a frame, 60 frames a second of game time.</summary>
        public static float FrameTime { get; set; } = 1f / 60f;

        /// <summary>Registers a scene's content: the builder creates its objects when the scene loads.</summary>
        public static void RegisterScene(string name, Action build) => Engine.s.RegisteredScenes[name] = build;

        /// <summary>Loads the first scene as the player does: its objects get Awake and OnEnable now, Start in the first frame.</summary>
        public static void LoadFirstScene(string name)
        {
            if (Engine.CheckSceneName(name)) Engine.LoadNow(name, LoadSceneMode.Single);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Engine.Step(FrameTime);
        }

        /// <summary>Runs frames for so many seconds of unscaled time.</summary>
        public static void Run(float seconds) => Step(Math.Max(1, (int)Math.Round(seconds / FrameTime)));

        /// <summary>Registers an asset that Resources.Load finds at the path.</summary>
        public static void RegisterResource(string path, Object asset)
        {
            if (!Engine.s.Resources.TryGetValue(path, out var list)) Engine.s.Resources[path] = list = new System.Collections.Generic.List<Object>();
            list.Add(asset);
        }

        /// <summary>A blank placeholder clip with a name and a length.</summary>
        public static AudioClip CreateAudioClip(string name, float seconds) => new AudioClip(name, seconds);

        /// <summary>A blank placeholder clip with a name and a length.</summary>
        public static Video.VideoClip CreateVideoClip(string name, double seconds) => new Video.VideoClip(name, seconds);

        /// <summary>A mixer with these exposed parameters and a group named after each.</summary>
        public static Audio.AudioMixer CreateAudioMixer(params string[] exposedParameters) => new Audio.AudioMixer(exposedParameters);

        public static void SetScreenSize(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SetMousePosition(Vector2 position) => Input.mousePosition = position;

        /// <summary>A mouse click at a screen point, given to the event system as its input module would.</summary>
        public static void Click(Vector2 position) => Drag(position, position);

        /// <summary>A mouse press at one screen point, dragged to another and released there.</summary>
        public static void Drag(Vector2 from, Vector2 to)
        {
            SetMousePosition(from);
            EventSystems.EventSystem.current?.Press(from, to);
            SetMousePosition(to);
        }

        public static void Focus(bool hasFocus) => Engine.Broadcast("OnApplicationFocus", hasFocus);

        /// <summary>Quits as the player does: OnApplicationQuit, then the player prefs saved.</summary>
        public static void Quit()
        {
            Engine.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>A fresh start of the player: every object gone, every static state of the scripts and stand-ins
        /// set back to its first value, as the domain reload between two plays does.</summary>
        public static void Reset()
        {
            foreach (var obj in Engine.s.Objects.Values.ToList()) obj.m_Destroyed = true;
            foreach (var type in typeof(EngineHost).Assembly.GetTypes())
            {
                if (type.IsGenericTypeDefinition || type.IsDefined(typeof(CompilerGeneratedAttribute))) continue;
                var fields = type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsLiteral && !f.IsInitOnly).ToList();
                if (fields.Count == 0) continue;
                foreach (var f in fields) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                if (type.TypeInitializer == null) continue;
                // Reflection will not run a type initializer twice; a call from a dynamic method does.
                var rerun = new DynamicMethod("Rerun" + type.Name, null, Type.EmptyTypes, type.Module, true);
                var il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                rerun.Invoke(null, null);
            }
        }
    }
}
