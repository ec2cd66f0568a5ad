/*
 * In the editor, Reset fills button from this object and text from the first TextMeshProUGUI under
 * that button, including the button's own object.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Dranonor
{
    public class TextButton : MonoBehaviour
    {
        public Button button;
        public TextMeshProUGUI text;

        private void Reset()
        {
            button = GetComponent<Button>();
            text = button.GetComponentInChildren<TextMeshProUGUI>();
        }
    }
}
