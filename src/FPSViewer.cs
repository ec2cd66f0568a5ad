/*
 * Shows the frame rate of the last frame, capped at 60, on whichever Text or TextMeshProUGUI sits
 * on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FPSViewer : MonoBehaviour {
    Text _nText;
    TextMeshProUGUI _tmpText;

    void Start()
    {
        _nText = GetComponent<Text>();
        _tmpText = GetComponent<TextMeshProUGUI>();
    }

    void Update()
    {
        // 1 / deltaTime, rounded: 0.02 s gives 50, while 0.0125 s gives 80 and is clamped to 60.
        int fps = (int)System.Math.Round(1f / Time.deltaTime);
        if (fps > 60) fps = 60;
        if (_nText != null)
        {
            _nText.text = "FPS:" + fps;
        }
        if (_tmpText != null)
        {
            _tmpText.text = "FPS:" + fps;
        }
    }
}
