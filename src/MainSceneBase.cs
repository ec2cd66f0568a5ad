/*
 * Drives the Main scene. Initialize shows the loading object. In builds the phase manager, wires
 * the link, audio and video buttons, and loads an intro clip and an end clip for each active
 * button from Resources. It then plays slot 0 and starts a coroutine that ticks the phase manager
 * every frame; that coroutine's first step hides the loading object. PlayVideo records the slot in
 * m_playVideoNo, and VideoEndAction reads it to choose which end clip to use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Doozy.Engine.UI;
using Dranonor;
using Script.Main.Phase;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class MainSceneBase : SceneBase<MainSceneBase.Param>
{
    public class Param : SceneParam
    {
		public override string SceneName => "Main";
    }

    public override IEnumerator Apply(Param param)
    {
        yield break;
    }

    public override IEnumerator Initialize()
    {
        loadingObject.SetActive(true);
        return base.Initialize();
    }

    public override IEnumerator In()
    {
        m_phase = new PhaseManager();
        m_mainPhase = new MainPhase();
        m_phase.CngPhase(m_mainPhase);
        
        link1Btn.onClick.AddListener(() => { URLJump(link1BtnURL); });
        link2Btn.onClick.AddListener(() => { URLJump(link2BtnURL); });

        // The overlay button is shown only when _体験版モード is true, and clicking it opens
        // link2BtnURL.
        _クリック禁止UI.gameObject.SetActive(_体験版モード);
        _クリック禁止UI.onClick.AddListener(() => { URLJump(link2BtnURL);});
        
        m_videoClips = new List<VideoClip>();
        m_videoEndClips = new List<VideoClip>();
        // Both clip lists get one entry per button, null for inactive buttons, so indices match
        // uiButtons and videoPlayers. With three buttons and the second hidden, the lists are
        // [Movie_1, null, Movie_3].
        for (int i = 0; i < uiButtons.Count; i++)
        {
            m_videoClips.Add(null);
            m_videoEndClips.Add(null);
            if (!uiButtons[i].gameObject.activeSelf)
            {
                continue;
            }

            m_videoClips[i] = (VideoClip)Resources.Load("Movie/Movie_" + (i + 1));
            videoPlayers[i].clip = m_videoClips[i];
            m_videoEndClips[i] = (VideoClip)Resources.Load("Movie/Movie_End_" + (i + 1));

            // A per-iteration copy, so each listener keeps its own index; capturing i directly
            // would give every button the loop's final value.
            int slot = i;
            uiButtons[i].Button.onClick.AddListener(() => { PlayVideo(slot); });
            videoPlayers[i].loopPointReached += VideoEndAction;
        }

        PlayVideo(0);
        
        // Sliders use a 0–100 scale against the stored volume: a slider value of 75 stores 0.75,
        // and each change is saved at once.
        bgmSlider.value = N_AudioManager.Instance.BGMVolume * 100;
        bgmSlider.onValueChanged.AddListener(value =>
        {
            N_AudioManager.Instance.BGMVolume = value / 100;
            N_AudioManager.Instance.AudioSettingSave();
        });
        seSlider.value = N_AudioManager.Instance.SeVolume * 100;
        seSlider.onValueChanged.AddListener(value =>
        {
            N_AudioManager.Instance.SeVolume = value / 100;
            N_AudioManager.Instance.AudioSettingSave();

            // The SE volume also sets audio track 0 of every video player. The loop below applies
            // the current value once at start.
            foreach (var videoPlayer in videoPlayers)
            {
                videoPlayer.SetDirectAudioVolume(0, N_AudioManager.Instance.SeVolume);
            }
        });
        foreach (var videoPlayer in videoPlayers)
        {
            videoPlayer.SetDirectAudioVolume(0, (N_AudioManager.Instance.SeVolume));
        }
        
        // Only the clip asset's name is used, composed into the path Audio/BGM/<name>.
        N_AudioManager.Instance.BGM.Play($"Audio/BGM/{playAudioClip.name}");
        
        m_phaseUpdate = PhaseUpdate();
        StartCoroutine(m_phaseUpdate);
        yield return null;
    }

    public float movie余裕時間 = 0.5f;
    public bool _体験版モード;
    public Button _クリック禁止UI;
    public Button link1Btn;
    public string link1BtnURL;
    public Button link2Btn;
    public string link2BtnURL;
    public List<VideoPlayer> videoPlayers;
    public Sprite playBtnImg;
    public Color playBtnTextColor;
    public Sprite offBtnImg;
    public Color offBtnTextColor;
    public List<UIButton> uiButtons;
    public AudioClip playAudioClip;

    public Slider bgmSlider;
    public Slider seSlider;
    public GameObject loadingObject;
    int m_playVideoNo;
    List<VideoClip> m_videoClips;
    List<VideoClip> m_videoEndClips;
    
    PhaseManager m_phase;
    IEnumerator m_phaseUpdate;
    
    MainPhase m_mainPhase;

    /// <summary>
    /// Resets every button to the off look and hides every player, then shows and highlights slot
    /// no. It reassigns the intro clip, so a slot whose clip was swapped to its end clip starts
    /// over with the intro. Playback begins movie余裕時間 seconds in (0.5 by default).
    /// </summary>
    void PlayVideo(int no)
    {
        foreach (var btn in uiButtons)
        {
            btn.Button.image.sprite = offBtnImg;
            btn.TextLabel.color = offBtnTextColor;
        }
        for (int i = 0; i < videoPlayers.Count; i++)
        {
            videoPlayers[i].gameObject.SetActive(false);
        }
        videoPlayers[no].gameObject.SetActive(true);

        uiButtons[no].Button.image.sprite = playBtnImg;
        uiButtons[no].TextLabel.color = playBtnTextColor;
        
        m_playVideoNo = no;
        videoPlayers[no].clip = m_videoClips[no];
        videoPlayers[no].time = movie余裕時間; 
        videoPlayers[no].Play();
    }

    /// <summary>
    /// Runs on loopPointReached and swaps in the end clip of the slot last passed to PlayVideo. A
    /// slot with no end clip keeps its current clip.
    /// </summary>
    void VideoEndAction(VideoPlayer videoPlayer)
    {
        if (m_videoEndClips[m_playVideoNo] != null)
        {
            videoPlayer.clip = m_videoEndClips[m_playVideoNo];
        }
    }

    void URLJump(string url)
    {
        // Parsing through Uri yields the absolute form; a relative or malformed string throws
        // UriFormatException.
        Application.OpenURL(new Uri(url).AbsoluteUri);
    }

    /// <summary>
    /// The loop runs until the coroutine is stopped or the object is destroyed.
    /// </summary>
    public IEnumerator PhaseUpdate()
    {
        loadingObject.SetActive(false);
        while (true)
        {
            m_phase.Update();
            yield return null;
        }
    }
    public override IEnumerator Out()
    {
        yield return null;
        
    }
}
