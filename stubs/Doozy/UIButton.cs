// Stand-in for Doozy UI's UIButton: its Button is the Button on its GameObject, its TextLabel a Text.
using UnityEngine;
using UnityEngine.UI;

namespace Doozy.Engine.UI
{
    public class UIButton : MonoBehaviour
    {
        [SerializeField] private Text m_TextLabel;

        public Button Button => GetComponent<Button>();

        public Text TextLabel
        {
            get => m_TextLabel;
            set => m_TextLabel = value;
        }
    }
}
