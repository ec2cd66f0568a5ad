/*
 * Drives the Range of an IFade component on the same object over time, with 0 revealing the screen
 * and 1 covering it. A fade is a coroutine that interpolates linearly from the current Range to
 * the target. Starting a new fade or calling SetRange stops the running one first, so an
 * interrupted fade never runs its callback. Fade_Color and Fade_ImgSet set the RawImage directly.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 同じオブジェクトのIFadeを時間で動かすフェード
/// FadeInで画面を出し(Range 0)、FadeOutで画面を覆う(Range 1)
/// </summary>
public class N_Fade : MonoBehaviour
{
    private IFade _fade;
    private RawImage _rawImage;
    private Coroutine _fadeCoroutine;

    private IFade Fade
    {
        get
        {
            // The cast makes Unity's destroyed-object check apply, so a destroyed IFade is looked
            // up again.
            if ((_fade as UnityEngine.Object) == null)
                _fade = GetComponent<IFade>();
            return _fade;
        }
    }

    private RawImage RawImage
    {
        get
        {
            if (_rawImage == null)
                _rawImage = GetComponent<RawImage>();
            return _rawImage;
        }
    }

    public void Fade_Color(Color color)
    {
        RawImage.color = color;
    }

    public void Fade_ImgSet(Texture texture)
    {
        RawImage.texture = texture;
    }

    /// <summary>
    /// 実行中のフェードを止めて、すぐに範囲を設定する
    /// </summary>
    public void SetRange(float range)
    {
        StopFade();
        Fade.Range = range;
    }

    public void FadeIn(float time, Action compAction = null)
    {
        StartFade(0, time, compAction);
    }

    public void FadeOut(float time, Action compAction = null)
    {
        StartFade(1, time, compAction);
    }

    private void StartFade(float targetRange, float time, Action compAction)
    {
        StopFade();
        _fadeCoroutine = StartCoroutine(FadeCoroutine(targetRange, time, compAction));
    }

    private void StopFade()
    {
        if (_fadeCoroutine != null)
        {
            StopCoroutine(_fadeCoroutine);
            _fadeCoroutine = null;
        }
    }

    private IEnumerator FadeCoroutine(float targetRange, float time, Action compAction)
    {
        // A fade starts from the current Range, so even a half-finished one takes the full time.
        // For example, going from 1 to 0 over 2 s gives 0.75 at 0.5 s.
        float startRange = Fade.Range;
        float elapsed = 0;
        // When time is 0 or less the loop is skipped, and the target is set at once.
        while (elapsed < time)
        {
            Fade.Range = Mathf.Lerp(startRange, targetRange, elapsed / time);
            yield return null;
            elapsed += Time.deltaTime;
        }

        Fade.Range = targetRange;
        _fadeCoroutine = null;
        // 終わったら一度だけ通知
        compAction?.Invoke();
    }
}
