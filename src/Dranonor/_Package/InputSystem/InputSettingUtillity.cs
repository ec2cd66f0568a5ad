/*
 * Static helpers around an InputSetting action set and its rebinding data. GetInputSetting
 * subscribes once to the input event stream to track the last keyboard, mouse or gamepad used. It
 * then builds a new InputSetting, loads any overrides saved in PlayerPrefs and enables it. Save
 * and reset write or delete the override JSON under one PlayerPrefs key. GetKeyName picks binding
 * 0 or 1 by last device and turns the path into display text, mapping gamepad control names to
 * TextMeshPro sprite tags.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Layouts;
using System.Collections.Generic;

namespace Dranonor._Package.InputSystem
{
    public static class InputSettingUtillity
    {
        /// <summary>
        /// Single PlayerPrefs key shared by load, save and reset.
        /// </summary>
        private const string RebindDataName = "RebindData";

        /// <summary>
        /// Null until the first event arrives after GetInputSetting subscribes.
        /// </summary>
        private static InputDevice _lastUsedDevice = null;
        /// <summary>
        /// Stops repeated GetInputSetting calls from adding the handler more than once.
        /// </summary>
        private static bool _isSettingFlg;
        private static void OnInputEvent(UnityEngine.InputSystem.LowLevel.InputEventPtr eventPtr, InputDevice device)
        {
            // Events from other device kinds leave the last device unchanged.
            if (device is Keyboard || device is Mouse || device is Gamepad)
            {
                _lastUsedDevice = device;
            }
        }

        /// <summary>
        /// 入力関連の処理
        /// </summary>
        /// <returns></returns>
        public static InputSetting GetInputSetting()
        {
            // The hook is added once, but each call still returns a new InputSetting.
            if (!_isSettingFlg) UnityEngine.InputSystem.InputSystem.onEvent += OnInputEvent;
            _isSettingFlg = true;

            var inputSetting = new InputSetting();

            ReLoadKeyConfig(inputSetting);
            inputSetting.Enable();

            return inputSetting;
        }

        /// <summary>
        /// PlaterPrefsからキーコンフィグのデータを読み込む
        /// </summary>
        /// <param name="Input"></param>
        public static void ReLoadKeyConfig(InputSetting input)
        {
            if (PlayerPrefs.HasKey(RebindDataName))
            {
                //キーの設定を反映する
                var displayedString = PlayerPrefs.GetString(RebindDataName);
                // Only overrides are stored, so bindings without one keep their defaults.
                input.LoadBindingOverridesFromJson(displayedString);
            }
            else
            {
                Debug.Log("◆保存されたkeyConfigデータがありませんでした");
            }
        }

        /// <summary>
        /// PlayerからキーコンのデータをPlayerPrefsに保存する
        /// </summary>
        /// <param name="Input"></param>
        public static void SaveKeyConfig(PlayerInput playerInput)
        {
            var rebinds = playerInput.actions.SaveBindingOverridesAsJson();
            PlayerPrefs.SetString(RebindDataName, rebinds);   //キーの設定を保存する
            PlayerPrefs.Save();
        }

        /// <summary>
        /// キーの設定を初期化する
        /// </summary>
        /// <param name="input"></param>
        /// <param name="bindingActions"></param>
        /// <param name="buindingId"></param>
        public static void ResetKeyConfig(InputSetting input, List<InputActionReference> bindingActions, int buindingId)
        {
            //入力関連
            foreach (var bindingAction in bindingActions)
            {
                // Clears the override at that binding index on each listed action.
                bindingAction.action.RemoveBindingOverride(buindingId); //bindingIdは0～１の範囲
            }

            // With the key gone, the next ReLoadKeyConfig finds no saved data.
            PlayerPrefs.DeleteKey(RebindDataName);

            //キーの設定を反映する
            var displayedString = PlayerPrefs.GetString(RebindDataName);
            input.LoadBindingOverridesFromJson(displayedString);
        }


        /// <summary>
        /// 入力キーを取得
        /// </summary>
        /// <param name="inputAction"></param>
        /// <returns></returns>
        public static string GetKeyName(InputAction inputAction)
        {
            // Keyboard, mouse or no device yet gives index 0 and a gamepad gives 1, so each action
            // needs a binding at index 1 for gamepad display.
            int bindingID = 0;

            if (_lastUsedDevice is Keyboard || _lastUsedDevice is Mouse)
            {
                bindingID = 0;
            }
            if (_lastUsedDevice is Gamepad)
            {
                bindingID = 1;
            }


            // OmitDevice drops the device prefix, giving names such as "Button South" that
            // GetGamePadSpriteStr can match.
            return GetGamePadSpriteStr(
                InputControlPath.ToHumanReadableString(inputAction.bindings[bindingID].effectivePath,
                InputControlPath.HumanReadableStringOptions.OmitDevice, null));
        }


        /// <summary>
        /// Builds TextMeshPro's sprite rich-text tag: 2 becomes "&lt;sprite=2&gt;".
        /// </summary>
        private static string GetSpriteNo(int no) => $"<sprite={no}>";

        /// <summary>
        /// ゲームパッドの名前を返してあげます
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetGamePadSpriteStr(string name)
        {
            // Names without a case pass through as plain text, so keyboard keys show their own
            // name; "Button South" becomes "<sprite=2>".
            switch (name)
            {
                //TMP_Spriteの順番をゲーム上へ表示させたい画像の順番(名前)に合わせて記述してください
                default: return name;
                case "Button East": return GetSpriteNo(1);
                case "Button South": return GetSpriteNo(2);
                case "Button West": return GetSpriteNo(3);
                case "Button North": return GetSpriteNo(0);
                case "Start": return GetSpriteNo(4);
                case "Select": return GetSpriteNo(5);
                case "Right Shoulder": return GetSpriteNo(7);
                case "Right Trigger": return GetSpriteNo(9);
                case "Left Shoulder": return GetSpriteNo(8);
                case "Left Trigger": return GetSpriteNo(10);
            }
        }

        public static string GetKeyBoradSpriteStr(string name)
        {
            // Digits map one index up, so "0" gives sprite 1 and "9" gives 10, and both Alt keys
            // share index 12.
            switch (name)
            {
                //TMP_Spriteの順番をゲーム上へ表示させたい画像の順番(名前)に合わせて記述してください
                default: return name;

                //記号
                case "Tab": return GetSpriteNo(0);
                case "0": return GetSpriteNo(1);
                case "1": return GetSpriteNo(2);
                case "2": return GetSpriteNo(3);
                case "3": return GetSpriteNo(4);
                case "4": return GetSpriteNo(5);
                case "5": return GetSpriteNo(6);
                case "6": return GetSpriteNo(7);
                case "7": return GetSpriteNo(8);
                case "8": return GetSpriteNo(9);
                case "9": return GetSpriteNo(10);

                //文字
                case "A": return GetSpriteNo(11);

                //左Alt
                case "Left Alt": return GetSpriteNo(12);
                    //右Alt
                case "Right Alt": return GetSpriteNo(12);
            }
        }
    }
}
