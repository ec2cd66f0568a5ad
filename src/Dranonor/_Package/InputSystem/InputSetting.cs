/*
 * Builds an input action asset from embedded JSON with a single "UI" map, which holds three button
 * actions: Submit, Cancel and Menu. Each action is bound to one keyboard key and one gamepad
 * button. The class exposes the asset as an IInputActionCollection2 by forwarding every call to
 * it. Callers create an instance, call Enable, then look actions up with FindAction or enumerate
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.InputSystem;

namespace Dranonor._Package.InputSystem
{
    /// <summary>
    /// InputSetting.inputactionsから生成される入力クラス
    /// 各アクションのbindings[0]がキーボード、bindings[1]がゲームパッド
    /// </summary>
    public class InputSetting : IInputActionCollection2
    {
        public InputActionAsset asset { get; }

        public InputSetting()
        {
            // Each new InputSetting parses the JSON again and gets its own separate asset, so
            // enabling one instance leaves the others disabled.
            asset = InputActionAsset.FromJson(@"{
                ""name"": ""InputSetting"",
                ""maps"": [
                    {
                        ""name"": ""UI"",
                        ""id"": ""6f1d2a51-3c4b-4e8a-9a0b-1c2d3e4f5a60"",
                        ""actions"": [
                            { ""name"": ""Submit"", ""type"": ""Button"", ""id"": ""0b7e9c21-5d3f-4a6e-8c1b-2d4f6a8c0e11"" },
                            { ""name"": ""Cancel"", ""type"": ""Button"", ""id"": ""1c8f0d32-6e4a-4b7f-9d2c-3e5a7b9d1f22"" },
                            { ""name"": ""Menu"", ""type"": ""Button"", ""id"": ""2d9a1e43-7f5b-4c8a-ae3d-4f6b8cae2a33"" }
                        ],
                        ""bindings"": [
                            { ""name"": """", ""id"": ""a1b2c3d4-0001-4000-8000-000000000001"", ""path"": ""<Keyboard>/enter"", ""action"": ""Submit"" },
                            { ""name"": """", ""id"": ""a1b2c3d4-0002-4000-8000-000000000002"", ""path"": ""<Gamepad>/buttonSouth"", ""action"": ""Submit"" },
                            { ""name"": """", ""id"": ""a1b2c3d4-0003-4000-8000-000000000003"", ""path"": ""<Keyboard>/escape"", ""action"": ""Cancel"" },
                            { ""name"": """", ""id"": ""a1b2c3d4-0004-4000-8000-000000000004"", ""path"": ""<Gamepad>/buttonEast"", ""action"": ""Cancel"" },
                            { ""name"": """", ""id"": ""a1b2c3d4-0005-4000-8000-000000000005"", ""path"": ""<Keyboard>/tab"", ""action"": ""Menu"" },
                            { ""name"": """", ""id"": ""a1b2c3d4-0006-4000-8000-000000000006"", ""path"": ""<Gamepad>/start"", ""action"": ""Menu"" }
                        ]
                    }
                ]
            }");
        }

        /// <summary>
        /// Enabling the asset enables every map in it, which here is just the UI map.
        /// </summary>
        public void Enable() => asset.Enable();

        /// <summary>
        /// The lookup takes an action name or id. It returns null on a miss unless throwIfNotFound
        /// is true.
        /// </summary>
        public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false) => asset.FindAction(actionNameOrId, throwIfNotFound);

        /// <summary>
        /// Enumeration yields the actions of all maps in the asset.
        /// </summary>
        public IEnumerator<InputAction> GetEnumerator() => asset.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
