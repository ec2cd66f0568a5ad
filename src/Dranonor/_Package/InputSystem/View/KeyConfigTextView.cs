/*
 * UI label showing the current binding of one action at index BuindingId in the assigned
 * InputSetting. Gamepad names are turned into sprite tags and the slider image is hidden. While
 * bingingFlg is set it instead shows the slider and a waiting message. Nothing happens until
 * InputSetting is assigned.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.InputSystem;

namespace Dranonor._Package.InputSystem.View
{
    public class KeyConfigTextView : MonoBehaviour
    {
        [SerializeField]
        private RawImage sliderImage = null;

        public InputActionReference bindingAction;
        [HideInInspector]
        public bool bingingFlg = false;
        [HideInInspector]
        public InputSetting InputSetting;

        private TextMeshProUGUI _text;
        private int _buindingId;
        private const string BuindingText = "入力待機中...";
        public int BuindingId { get => _buindingId; set => _buindingId = value; }
        public float SliderXScale
        {
            // Only the x axis scales, so the slider stretches or shrinks horizontally.
            set => sliderImage.transform.localScale = new Vector3(value, 1, 1);
        }

        private void Awake()
        {
            // Needs a TextMeshProUGUI on the same GameObject.
            _text = GetComponent<TextMeshProUGUI>();
            bingingFlg = false;
        }

        private void Update()
        {
            if (InputSetting == null) return;

            if (!bingingFlg)
            {
                // Looks the action up by name in InputSetting, so the text reflects that
                // instance's overrides rather than the referenced asset.
                string keyStr = InputControlPath.ToHumanReadableString(
                    InputSetting.FindAction(bindingAction.name).bindings[_buindingId].effectivePath,
                    InputControlPath.HumanReadableStringOptions.OmitDevice);

                sliderImage.gameObject.SetActive(false);
                // The gamepad mapping is used for every index; keyboard names pass through
                // unchanged.
                _text.text = InputSettingUtillity.GetGamePadSpriteStr(keyStr);
                return;
            }

            sliderImage.gameObject.SetActive(true);

            _text.text = BuindingText;
        }
    }
}
