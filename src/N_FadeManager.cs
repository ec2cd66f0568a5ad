/*
 * A singleton front for the N_Fade component on the same GameObject, forwarding range, fade,
 * texture and colour calls to it. Start sets the fade colour to black.
 */
using UnityEngine;
using Dranonor;

public class N_FadeManager : Singleton_MonoBehaviour<N_FadeManager>
{
    private N_Fade _nFade = null;
    /// <summary>
    /// Looks up the component lazily, so calls made before Start still find it.
    /// </summary>
    private N_Fade NFade
    {
        get
        {
            if (_nFade == null)
                _nFade = GetComponent<N_Fade>();
            return _nFade;
        }
    }

    void Start()
    {
        _nFade = GetComponent<N_Fade>();
        if (_nFade != null)
        {
            _nFade.Fade_Color(Color.black);
        }
    }

    public void SetRange(float range)
    {
        // Halts any coroutines started on this manager before the range is set directly.
        StopAllCoroutines();
        NFade.SetRange(range);
    }

    public void FadeIn(float time)
    {
        // Without an N_Fade component, fades are skipped silently.
        if (NFade == null)
            return;
        NFade.FadeIn(time);
    }

    public void FadeIn(float time, System.Action compAction)
    {
        if (NFade == null)
            return;
        NFade.FadeIn(time, compAction);
    }

    public void FadeOut(float time)
    {
        if (NFade == null)
            return;
        NFade.FadeOut(time);
    }

    public void FadeOut(float time, System.Action compAction)
    {
        NFade.FadeOut(time, compAction);
    }

    public void SetFadeTexture(string resoucesPath)
    {
        // The as-cast yields null when the path is missing or is not a Texture, and that null is
        // passed on to Fade_ImgSet.
        Texture tex = Resources.Load(resoucesPath, typeof(Texture)) as Texture;
        NFade.Fade_ImgSet(tex);
    }

    public void SetFadeColor(Color color)
    {
        NFade.Fade_Color(color);
    }
}
