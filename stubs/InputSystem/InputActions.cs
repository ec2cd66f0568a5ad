// Stand-in for Unity's Input System (UnityEngine.InputSystem): action assets read from the .inputactions JSON, their
// maps, actions and bindings, binding overrides saved and loaded as JSON, and references to actions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.InputSystem
{
    /// <summary>What the class generated from an .inputactions file shares with the asset: its actions.</summary>
    public interface IInputActionCollection2 : IEnumerable<InputAction>
    {
        InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false);
    }

    public struct InputBinding
    {
        public Guid id { get; internal set; }
        public string path { get; internal set; }
        public string overridePath { get; internal set; }
        public string action { get; internal set; }

        /// <summary>The override where there is one, else the path.</summary>
        public string effectivePath => overridePath ?? path;
    }

    public sealed class InputAction
    {
        internal readonly List<InputBinding> m_Bindings = new List<InputBinding>();

        internal InputAction(InputActionMap map, string name, Guid id)
        {
            actionMap = map;
            this.name = name;
            this.id = id;
        }

        public string name { get; }
        public Guid id { get; }
        public InputActionMap actionMap { get; }
        public bool enabled { get; private set; }
        public IReadOnlyList<InputBinding> bindings => m_Bindings.AsReadOnly();

        /// <summary>
        /// Enable only sets the flag in this stub and no controls are read, whereas in the Input
        /// System an enabled action starts responding to input on its bound controls.
        /// </summary>
        public void Enable() => enabled = true;

        internal void SetOverride(int bindingIndex, string path)
        {
            var binding = m_Bindings[bindingIndex];
            binding.overridePath = path;
            m_Bindings[bindingIndex] = binding;
        }

        internal bool Matches(string nameOrId) =>
            string.Equals(name, nameOrId, StringComparison.OrdinalIgnoreCase) || Guid.TryParse(nameOrId, out var guid) && guid == id;
    }

    public sealed class InputActionMap
    {
        internal readonly List<InputAction> m_Actions = new List<InputAction>();

        internal InputActionMap(string name)
        {
            this.name = name;
        }

        public string name { get; }

        public InputAction FindAction(string nameOrId) => m_Actions.FirstOrDefault(a => a.Matches(nameOrId));

        public void Enable() => m_Actions.ForEach(a => a.Enable());
    }

    public class InputActionAsset : ScriptableObject, IInputActionCollection2
    {
        internal readonly List<InputActionMap> m_ActionMaps = new List<InputActionMap>();

        /// <summary>Reads the JSON form of an .inputactions file: maps with their actions and bindings, ids as given.</summary>
        public static InputActionAsset FromJson(string json)
        {
            var asset = CreateInstance<InputActionAsset>();
            using var document = JsonDocument.Parse(json);
            var root = document.RootElement;
            asset.name = Text(root, "name");
            foreach (var m in root.GetProperty("maps").EnumerateArray())
            {
                var map = new InputActionMap(Text(m, "name"));
                foreach (var a in m.GetProperty("actions").EnumerateArray())
                    map.m_Actions.Add(new InputAction(map, Text(a, "name"), Id(a)));
                foreach (var b in m.GetProperty("bindings").EnumerateArray())
                {
                    // Only the id, path and action of a binding are read, and names, groups,
                    // interactions, processors and composite flags are ignored. A composite entry
                    // and its parts therefore all become plain bindings of their action, unlike
                    // the Input System, which reads them as one composite whose parts feed a
                    // single value.
                    var binding = new InputBinding { id = Id(b), path = Text(b, "path"), action = Text(b, "action") };
                    map.FindAction(binding.action)?.m_Bindings.Add(binding);
                }
                asset.m_ActionMaps.Add(map);
            }
            return asset;
        }

        private static string Text(JsonElement e, string property) => e.TryGetProperty(property, out var v) ? v.GetString() : "";

        private static Guid Id(JsonElement e) => Guid.TryParse(Text(e, "id"), out var guid) ? guid : Guid.NewGuid();

        /// <summary>Finds an action by name, "map/action" or id.</summary>
        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
        {
            var slash = actionNameOrId.IndexOf('/');
            var mapName = slash < 0 ? null : actionNameOrId.Substring(0, slash);
            var actionName = actionNameOrId.Substring(slash + 1);
            var action = m_ActionMaps
                .Where(m => mapName == null || string.Equals(m.name, mapName, StringComparison.OrdinalIgnoreCase))
                .Select(m => m.FindAction(actionName)).FirstOrDefault(a => a != null);
            if (action == null && throwIfNotFound)
                throw new ArgumentException($"No action '{actionNameOrId}' in '{name}'", nameof(actionNameOrId));
            return action;
        }

        public void Enable() => m_ActionMaps.ForEach(m => m.Enable());

        public IEnumerator<InputAction> GetEnumerator() => m_ActionMaps.SelectMany(m => m.m_Actions).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Binding overrides: set, removed, and saved or loaded as JSON ({"bindings":[{"action","id","path"}]}).</summary>
    public static class InputActionRebindingExtensions
    {
        private sealed class Overrides
        {
            public List<Override> bindings { get; set; } = new List<Override>();
        }

        private sealed class Override
        {
            public string action { get; set; }
            public string id { get; set; }
            public string path { get; set; }
        }

        public static void ApplyBindingOverride(this InputAction action, int bindingIndex, string path) => action.SetOverride(bindingIndex, path);

        public static void RemoveBindingOverride(this InputAction action, int bindingIndex) => action.SetOverride(bindingIndex, null);

        public static string SaveBindingOverridesAsJson(this IInputActionCollection2 actions)
        {
            var overrides = new Overrides();
            foreach (var action in actions)
                foreach (var binding in action.m_Bindings.Where(b => b.overridePath != null))
                    overrides.bindings.Add(new Override { action = action.actionMap.name + "/" + action.name, id = binding.id.ToString(), path = binding.overridePath });
            return JsonSerializer.Serialize(overrides);
        }

        /// <summary>Removes every override of the actions, then applies those in the JSON to the bindings of the same id.</summary>
        public static void LoadBindingOverridesFromJson(this IInputActionCollection2 actions, string json)
        {
            // The Input System's version takes a removeExisting argument that defaults to true;
            // this stub has none, so the overrides of these actions are always cleared before the
            // JSON is applied.
            foreach (var action in actions)
                for (int i = 0; i < action.m_Bindings.Count; i++)
                    action.SetOverride(i, null);
            if (string.IsNullOrEmpty(json)) return;
            foreach (var o in JsonSerializer.Deserialize<Overrides>(json).bindings)
            {
                foreach (var action in actions)
                {
                    var index = action.m_Bindings.FindIndex(b => b.id.ToString() == o.id);
                    if (index >= 0) action.SetOverride(index, o.path);
                }
            }
        }
    }

    /// <summary>An asset that points at one action; its name is "map/action".</summary>
    public class InputActionReference : ScriptableObject
    {
        private InputAction m_Action;

        public InputAction action => m_Action;

        public static InputActionReference Create(InputAction action)
        {
            var reference = CreateInstance<InputActionReference>();
            reference.m_Action = action;
            reference.name = action.actionMap.name + "/" + action.name;
            return reference;
        }
    }
}
