// Stand-in for Unity's engine (UnityEngine): the player loop behind the other stand-ins. Objects, components and their
// lifecycle, coroutines, scenes and the frame order of ../shared/STANDIN.md. Internal; the host drives it through EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal sealed class EngineState
    {
        internal int NextId = 1;
        internal int NextSceneHandle = 1;
        internal readonly Dictionary<int, Object> Objects = new Dictionary<int, Object>();
        internal readonly List<GameObject> GameObjects = new List<GameObject>();
        internal readonly List<Component> Components = new List<Component>();
        internal readonly List<SceneData> Scenes = new List<SceneData>();
        internal SceneData ActiveScene;
        internal SceneData Building;
        internal int Hold;
        internal readonly Dictionary<string, Action> RegisteredScenes = new Dictionary<string, Action>();
        internal readonly List<SceneOperation> SceneOperations = new List<SceneOperation>();
        internal readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal readonly List<Object> ToDestroy = new List<Object>();
        internal readonly List<Action> NextFrame = new List<Action>();
        internal readonly List<Action> FrameUpdaters = new List<Action>();
        internal readonly Dictionary<string, List<Object>> Resources = new Dictionary<string, List<Object>>();
        internal float FixedAccumulator;
    }

    internal sealed class SceneOperation
    {
        internal LoadSceneMode Mode;
        internal SceneData Unload;
        internal SceneData Load;
        internal AsyncOperation Operation;
        internal int DueFrame;
    }

    internal static class Engine
    {
        internal static EngineState s = new EngineState();

        private static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();

        #region objects

        internal static void Register(Object o)
        {
            o.m_InstanceID = s.NextId++;
            s.Objects[o.m_InstanceID] = o;
        }

        internal static Object FindById(int id) => s.Objects.TryGetValue(id, out var o) && !o.m_Destroyed ? o : null;

        internal static SceneData NewScene(string name)
        {
            var data = new SceneData(name, s.NextSceneHandle++);
            s.Scenes.Add(data);
            return data;
        }

        internal static void CreateGameObject(GameObject go)
        {
            s.GameObjects.Add(go);
            var scene = s.Building ?? s.ActiveScene;
            if (scene == null)
            {
                scene = NewScene("Untitled");
                scene.m_IsLoaded = true;
                s.ActiveScene = scene;
            }
            go.m_Scene = scene;
            scene.m_Roots.Add(go);
            Attach(go, new Transform());
        }

        private static void Attach(GameObject go, Component component)
        {
            component.m_GameObject = go;
            go.m_Components.Add(component);
            s.Components.Add(component);
        }

        internal static List<GameObject> RootList(Transform t) => t.gameObject.m_Scene.m_Roots;

        /// <summary>Every live component of the type (or GameObject), in creation order.</summary>
        internal static IEnumerable<Object> FindComponents(Type type, bool includeInactive)
        {
            if (typeof(GameObject).IsAssignableFrom(type))
                return s.GameObjects.Where(g => !g.m_Destroyed && (includeInactive || g.activeInHierarchy)).ToList();
            return s.Components.Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed && (includeInactive || c.m_GameObject.activeInHierarchy)).ToList();
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform)) return go.transform;
            if (type == typeof(RectTransform))
            {
                if (!(go.transform is RectTransform)) ReplaceTransform(go);
                return go.transform;
            }
            if (type.IsAbstract)
            {
                Debug.LogError($"Cannot add component of type '{type.Name}' because it is abstract. Add component of type that is derived from '{type.Name}' instead.");
                return null;
            }
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                    if (required != null && go.GetComponent(required) == null)
                        AddComponent(go, required);
            }

            var component = (Component)Activator.CreateInstance(type, true);
            Attach(go, component);
            Serializer.FillDefaults(component);
            // Unity sends Reset only in the editor, when a component is added or reset there, and
            // never at run time; this stub sends it to each component added while a registered
            // scene is being built, and to none added later.
            if (s.Building != null) Send(component, "Reset");
            if (s.Hold == 0 && go.activeInHierarchy) Activate(component);
            return component;
        }

        /// <summary>UI components need a RectTransform: it takes the Transform's place, parent and children.</summary>
        private static void ReplaceTransform(GameObject go)
        {
            var old = go.transform;
            var rect = new RectTransform
            {
                m_GameObject = go,
                m_Parent = old.m_Parent,
                m_LocalScale = old.m_LocalScale
            };
            rect.m_Children.AddRange(old.m_Children);
            foreach (var child in rect.m_Children) child.m_Parent = rect;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rect;
            go.m_Components[0] = rect;
            s.Components[s.Components.IndexOf(old)] = rect;
            rect.localPosition = old.m_LocalPosition;
            rect.m_Awoken = true;
            old.m_Destroyed = true;
        }

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, bool noParent)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            if (!(original is GameObject) && !(original is Component))
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                Serializer.CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var source = original is Component c ? c.gameObject : (GameObject)original;
            s.Hold++;
            GameObject clone;
            try
            {
                clone = CloneObject(source, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component)
                        Serializer.CopyFields(pair.Key, pair.Value, map);
                clone.name = source.name + "(Clone)";
                if (parent != null)
                {
                    Reparent(clone.transform, parent);
                    if (worldPositionStays) clone.transform.position = source.transform.position;
                }
                else if (noParent)
                {
                    clone.transform.position = source.transform.position;
                }
            }
            finally
            {
                s.Hold--;
            }
            if (s.Hold == 0 && clone.activeInHierarchy) ActivateTree(clone);
            return map[original];
        }

        private static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name);
            if (source.transform is RectTransform) ReplaceTransform(clone);
            clone.m_ActiveSelf = source.m_ActiveSelf;
            clone.layer = source.layer;
            clone.tag = source.tag;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (var component in source.m_Components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(component.GetType(), true);
                Attach(clone, copy);
                map[component] = copy;
            }
            foreach (var child in source.transform.m_Children)
                Reparent(CloneObject(child.gameObject, map).transform, clone.transform);
            return clone;
        }

        internal static void Destroy(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject || obj is Component)
            {
                if (!s.ToDestroy.Contains(obj)) s.ToDestroy.Add(obj);
                return;
            }
            // Objects that are neither GameObjects nor components are marked destroyed at once
            // here, while Unity delays the destruction of any object passed to Destroy until after
            // the current Update loop.
            MarkDestroyed(obj);
        }

        private static void MarkDestroyed(Object obj)
        {
            obj.m_Destroyed = true;
            s.Objects.Remove(obj.m_InstanceID);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component component)
            {
                Deactivate(component, true);
                if (component.m_Awoken) Send(component, "OnDestroy");
                component.m_GameObject.m_Components.Remove(component);
                s.Components.Remove(component);
                MarkDestroyed(component);
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            var tree = Subtree(go);
            foreach (var o in tree)
                foreach (var c in o.m_Components.ToList())
                    Deactivate(c, true);
            foreach (var o in tree)
            {
                foreach (var c in o.m_Components.ToList())
                {
                    if (c.m_Awoken) Send(c, "OnDestroy");
                    s.Components.Remove(c);
                    MarkDestroyed(c);
                }
                s.GameObjects.Remove(o);
                MarkDestroyed(o);
            }
            var t = go.transform;
            if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
            else go.m_Scene.m_Roots.Remove(go);
        }

        /// <summary>The object and everything below it, parents before children.</summary>
        internal static List<GameObject> Subtree(GameObject go)
        {
            var list = new List<GameObject> { go };
            foreach (var child in go.transform.m_Children.ToList())
                list.AddRange(Subtree(child.gameObject));
            return list;
        }

        #endregion

        #region lifecycle

        private static MethodInfo FindMessage(Type type, string name)
        {
            if (Messages.TryGetValue((type, name), out var cached)) return cached;
            MethodInfo found = null;
            for (var t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1);
            }
            Messages[(type, name)] = found;
            return found;
        }

        /// <summary>Calls a message method found by name, the most derived declaration first, as Unity does.</summary>
        internal static void Send(Component component, string name, object argument = null)
        {
            var method = FindMessage(component.GetType(), name);
            if (method == null) return;
            try
            {
                var args = method.GetParameters().Length == 1 ? new[] { argument } : null;
                var result = method.Invoke(component, args);
                if (result is IEnumerator routine && component is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        internal static void Activate(Component c)
        {
            if (c.m_Destroyed) return;
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.m_Enabled && !c.m_EnabledCalled && !c.m_Destroyed && c.m_GameObject.activeInHierarchy)
            {
                c.m_EnabledCalled = true;
                Send(c, "OnEnable");
            }
        }

        private static void Deactivate(Component c, bool stopCoroutines)
        {
            if (c.m_EnabledCalled)
            {
                c.m_EnabledCalled = false;
                Send(c, "OnDisable");
            }
            if (stopCoroutines && c is MonoBehaviour mb) StopCoroutine(mb, null);
        }

        internal static void ActivateTree(GameObject go)
        {
            foreach (var o in Subtree(go))
                if (o.activeInHierarchy)
                    foreach (var c in o.m_Components.ToList())
                        Activate(c);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.m_ActiveSelf == value) return;
            var wasActive = Subtree(go).Where(o => o.activeInHierarchy).ToList();
            go.m_ActiveSelf = value;
            if (s.Hold > 0) return;
            if (value) ActivateTree(go);
            else
                foreach (var o in wasActive)
                    foreach (var c in o.m_Components.ToList())
                        Deactivate(c, true);
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.m_Enabled == value) return;
            b.m_Enabled = value;
            if (s.Hold > 0 || b.m_GameObject == null || !b.m_GameObject.activeInHierarchy) return;
            if (value) Activate(b);
            else Deactivate(b, false);
        }

        internal static void Reparent(Transform t, Transform parent)
        {
            var go = t.gameObject;
            var wasActive = go.activeInHierarchy;
            var scene = t.root.gameObject.m_Scene;
            if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
            else scene.m_Roots.Remove(go);
            t.m_Parent = parent;
            if (parent != null)
            {
                parent.m_Children.Add(t);
            }
            else
            {
                go.m_Scene = scene;
                scene.m_Roots.Add(go);
            }
            if (s.Hold > 0 || wasActive == go.activeInHierarchy) return;
            if (!wasActive) ActivateTree(go);
            else
                foreach (var o in Subtree(go))
                    foreach (var c in o.m_Components.ToList())
                        Deactivate(c, true);
        }

        /// <summary>Sends a message to every awake component of the active objects, as Unity does for application events.</summary>
        internal static void Broadcast(string name, object argument = null)
        {
            foreach (var c in s.Components.ToList())
                if (!c.m_Destroyed && c.m_Awoken && c.m_GameObject.activeInHierarchy)
                    Send(c, name, argument);
        }

        #endregion

        #region coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Routine = routine };
            co.m_Stack.Push(routine);
            s.Coroutines.Add(co);
            StepCoroutine(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, object routine)
        {
            foreach (var co in s.Coroutines.ToList())
                if (co.m_Owner == owner && (routine == null || routine == co || routine == co.m_Routine))
                    FinishCoroutine(co);
        }

        private static void FinishCoroutine(Coroutine co)
        {
            co.m_Done = true;
            s.Coroutines.Remove(co);
        }

        /// <summary>Runs the routine to its next yield; a nested IEnumerator runs to its end before its parent goes on.</summary>
        private static void StepCoroutine(Coroutine co)
        {
            while (!co.m_Done)
            {
                var top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    FinishCoroutine(co);
                    return;
                }
                if (co.m_Done) return;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        FinishCoroutine(co);
                        return;
                    }
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        co.m_Stack.Push(nested);
                        continue;
                    case Coroutine other when other.m_Done:
                        continue;
                    case AsyncOperation operation when operation.isDone:
                        continue;
                    case Coroutine _:
                    case AsyncOperation _:
                        co.m_WaitingOn = top.Current;
                        return;
                    // Any other yielded value resumes on the next frame, so a yielded
                    // WaitForSeconds, WaitForFixedUpdate or WaitForEndOfFrame, which Unity times
                    // by its own rules, would just wait one frame in this stub.
                    default:
                        co.m_WaitingOn = null;
                        co.m_ResumeFrame = Time.frameCount + 1;
                        return;
                }
            }
        }

        private static void ResumeCoroutines()
        {
            foreach (var co in s.Coroutines.ToList())
            {
                if (co.m_Done) continue;
                if (Object.IsNull(co.m_Owner))
                {
                    FinishCoroutine(co);
                    continue;
                }
                if (co.m_WaitingOn is Coroutine other && !other.m_Done) continue;
                if (co.m_WaitingOn is AsyncOperation operation && !operation.isDone) continue;
                if (co.m_WaitingOn == null && co.m_ResumeFrame > Time.frameCount) continue;
                co.m_WaitingOn = null;
                StepCoroutine(co);
            }
        }

        #endregion

        #region scenes

        internal static bool CheckSceneName(string name)
        {
            if (name != null && s.RegisteredScenes.ContainsKey(name)) return true;
            Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.\nTo add a scene to the build settings use the menu File->Build Settings...");
            return false;
        }

        internal static void QueueLoad(string name, LoadSceneMode mode, AsyncOperation operation)
        {
            s.SceneOperations.Add(new SceneOperation { Mode = mode, Load = NewScene(name), Operation = operation, DueFrame = Time.frameCount + 1 });
        }

        internal static void QueueUnload(SceneData scene, AsyncOperation operation)
        {
            s.SceneOperations.Add(new SceneOperation { Unload = scene, Operation = operation, DueFrame = Time.frameCount + 1 });
        }

        /// <summary>Builds a registered scene (into the not yet loaded scene a queued load made): its objects get Reset as the
        /// editor did, then Awake and OnEnable once all of it is built.</summary>
        internal static SceneData LoadNow(string name, LoadSceneMode mode, SceneData data = null)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var scene in s.Scenes.Where(x => x.m_IsLoaded).ToList())
                    UnloadNow(scene);
            data ??= NewScene(name);
            var previous = s.Building;
            s.Building = data;
            s.Hold++;
            try
            {
                s.RegisteredScenes[name]();
            }
            finally
            {
                s.Building = previous;
                s.Hold--;
            }
            data.m_IsLoaded = true;
            if (mode == LoadSceneMode.Single || s.ActiveScene == null) s.ActiveScene = data;
            if (s.Hold == 0)
                foreach (var root in data.m_Roots.ToList())
                    ActivateTree(root);
            return data;
        }

        private static void UnloadNow(SceneData scene)
        {
            foreach (var root in scene.m_Roots.ToList())
                DestroyGameObject(root);
            scene.m_IsLoaded = false;
            s.Scenes.Remove(scene);
            if (s.ActiveScene == scene) s.ActiveScene = s.Scenes.FirstOrDefault(x => x.m_IsLoaded);
        }

        private static void ProcessSceneOperations()
        {
            foreach (var op in s.SceneOperations.ToList())
            {
                // Queued loads and unloads are carried out in the first frame after the request,
                // apart from a load held by allowSceneActivation, which waits at progress 0.9; in
                // Unity an asynchronous load or unload finishes only when its work is done, which
                // can take several frames.
                if (op.DueFrame > Time.frameCount) break;
                if (op.Unload != null)
                {
                    s.SceneOperations.Remove(op);
                    if (op.Unload.m_IsLoaded) UnloadNow(op.Unload);
                    op.Operation.Finish();
                    continue;
                }
                op.Operation.m_Progress = 0.9f;
                if (!op.Operation.allowSceneActivation) break;
                s.SceneOperations.Remove(op);
                LoadNow(op.Load.m_Name, op.Mode, op.Load);
                op.Operation.Finish();
            }
        }

        #endregion

        #region frames

        /// <summary>Runs one frame: due scene loads, the actions queued for this frame, Start, FixedUpdate, Update,
        /// the stand-in systems, coroutines, LateUpdate, then the objects destroyed in the frame.</summary>
        internal static void Step(float frameTime)
        {
            Time.Advance(frameTime);
            ProcessSceneOperations();
            foreach (var action in s.NextFrame.ToList())
            {
                s.NextFrame.Remove(action);
                action();
            }

            foreach (var c in s.Components.ToList())
            {
                if (!c.m_Started && c.m_EnabledCalled && !c.m_Destroyed)
                {
                    c.m_Started = true;
                    Send(c, "Start");
                }
            }

            if (Time.fixedDeltaTime > 0)
            {
                var frameDelta = Time.deltaTime;
                s.FixedAccumulator += frameDelta;
                while (s.FixedAccumulator >= Time.fixedDeltaTime)
                {
                    s.FixedAccumulator -= Time.fixedDeltaTime;
                    Time.deltaTime = Time.fixedDeltaTime;
                    SendToStarted("FixedUpdate");
                }
                Time.deltaTime = frameDelta;
            }

            SendToStarted("Update");
            foreach (var updater in s.FrameUpdaters.ToList()) updater();
            ResumeCoroutines();
            SendToStarted("LateUpdate");

            while (s.ToDestroy.Count > 0)
            {
                var list = s.ToDestroy.ToList();
                s.ToDestroy.Clear();
                foreach (var obj in list) DestroyNow(obj);
            }
        }

        private static void SendToStarted(string name)
        {
            foreach (var c in s.Components.ToList())
                if (c.m_Started && c.m_EnabledCalled && !c.m_Destroyed)
                    Send(c, name);
        }

        #endregion
    }
}
