// Stand-in for Unity's engine (UnityEngine.SceneManagement): scenes loaded from the content the host registered.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    internal sealed class SceneData
    {
        internal readonly string m_Name;
        internal readonly int m_Handle;
        internal readonly List<GameObject> m_Roots = new List<GameObject>();
        internal bool m_IsLoaded;

        internal SceneData(string name, int handle)
        {
            m_Name = name;
            m_Handle = handle;
        }
    }

    public struct Scene : IEquatable<Scene>
    {
        internal readonly SceneData m_Data;

        internal Scene(SceneData data)
        {
            m_Data = data;
        }

        public string name => m_Data?.m_Name;
        public bool isLoaded => m_Data != null && m_Data.m_IsLoaded;
        public int handle => m_Data?.m_Handle ?? 0;

        /// <summary>
        /// In this stub, a scene with no data gives an empty array and an unloaded scene still
        /// returns its roots, unlike Unity, which throws an ArgumentException when the scene is not
        /// valid or not loaded.
        /// </summary>
        public GameObject[] GetRootGameObjects() => m_Data == null ? new GameObject[0] : m_Data.m_Roots.ToArray();

        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;

        public bool Equals(Scene other) => handle == other.handle;
        public override bool Equals(object obj) => obj is Scene other && Equals(other);
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        /// <summary>Counts the scenes still loading or unloading too; a loading scene is not isLoaded until done.</summary>
        public static int sceneCount => Engine.s.Scenes.Count;

        public static Scene GetSceneAt(int index) => new Scene(Engine.s.Scenes[index]);

        public static Scene GetActiveScene() => new Scene(Engine.s.ActiveScene);

        /// <summary>
        /// In this stub, only an exact match of the scene's name is found, unlike Unity, which also
        /// accepts a scene path or the last part of a build-settings name.
        /// </summary>
        public static Scene GetSceneByName(string name) => new Scene(Engine.s.Scenes.FirstOrDefault(x => x.m_Name == name));

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded || !Engine.s.Scenes.Contains(scene.m_Data)) return false;
            Engine.s.ActiveScene = scene.m_Data;
            return true;
        }

        /// <summary>Makes an empty scene at once, loaded.</summary>
        public static Scene CreateScene(string sceneName)
        {
            if (Engine.s.Scenes.Any(x => x.m_Name == sceneName))
                throw new ArgumentException($"A scene with the name '{sceneName}' already exists.");
            var data = Engine.NewScene(sceneName);
            data.m_IsLoaded = true;
            return new Scene(data);
        }

        /// <summary>Loads at the start of the next frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (Engine.CheckSceneName(sceneName))
                Engine.QueueLoad(sceneName, mode, new AsyncOperation());
        }

        /// <summary>Loads on a later frame; with allowSceneActivation false the load holds at progress 0.9.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!Engine.CheckSceneName(sceneName)) return null;
            var operation = new AsyncOperation();
            Engine.QueueLoad(sceneName, mode, operation);
            return operation;
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (!scene.isLoaded) return null;
            var operation = new AsyncOperation();
            Engine.QueueUnload(scene.m_Data, operation);
            return operation;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));

        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            if (go.transform.parent != null)
                throw new ArgumentException("Gameobject is not a root in a scene");
            if (!scene.isLoaded)
                throw new ArgumentException("Scene to move to is not loaded");
            go.m_Scene.m_Roots.Remove(go);
            go.m_Scene = scene.m_Data;
            scene.m_Data.m_Roots.Add(go);
        }
    }
}
