// The Unity player's part for the main screen: the two scenes the code loads, built in code as the scene files would
// set them, and the blank placeholder assets they use.
using System.Collections.Generic;
using System.Reflection;
using Doozy.Engine.UI;
using Dranonor;
using Dranonor.Audio;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

namespace Example
{
    public static class MainScreen
    {
        /// <summary>
        /// Each movie clip registered below is 4 seconds long, and the BGM clip is 30 seconds long.
        /// </summary>
        public const float MovieLength = 4f;
        public const float BgmLength = 30f;
        /// <summary>
        /// The BGM loop section runs from 2 s to 25 s, so it lies inside the 30 s clip.
        /// </summary>
        public const float BgmLoopStart = 2f;
        public const float BgmLoopEnd = 25f;
        public const string Link1Url = "https://example.com/link1";
        public const string Link2Url = "https://example.com/link2";

        /// <summary>Registers the scenes and assets, and loads "Main" as the first scene.</summary>
        public static void Start()
        {
            // Register comes first because the builders for the N_SceneManager and Main scenes are
            // registered only there.
            Register();
            EngineHost.LoadFirstScene(SceneName.Main);
        }

        /// <summary>The build holds an end clip for the first endClips slots.</summary>
        public static void Register(int endClips = 3)
        {
            var bgm = EngineHost.CreateAudioClip("BGM", BgmLength);
            // Movie/Movie_1 to Movie/Movie_3 are always registered. Movie/Movie_End_i is added
            // only while i <= endClips. For example, endClips = 1 adds only Movie_End_1, 0 adds
            // none, and anything above 3 still adds all three.
            for (int i = 1; i <= 3; i++)
            {
                EngineHost.RegisterResource("Movie/Movie_" + i, EngineHost.CreateVideoClip("Movie_" + i, MovieLength));
                if (i <= endClips) EngineHost.RegisterResource("Movie/Movie_End_" + i, EngineHost.CreateVideoClip("Movie_End_" + i, MovieLength));
            }
            // This same clip object is passed to the Main builder below, so the addressable BGM
            // and the scene's playAudioClip are one clip.
            EngineHost.RegisterAddressable(AddPath._Main.Audio.BGM._BGM, bgm);
            var loops = ScriptableObject.CreateInstance<BgmLoopScrObj>();
            // The loop entry uses bgm.name, so its name matches the clip registered above.
            loops.loopDatas.Add(new BGMLoop { name = bgm.name, loopStartTime = BgmLoopStart, loopEndTime = BgmLoopEnd });
            EngineHost.RegisterAddressable(AddPath._Data.Audio._BgmLoopScrObj, loops);

            EngineHost.RegisterScene(SceneName.N_SceneManager, BuildManagerScene);
            // Scenes are registered as builder delegates. The lambda captures bgm, so each Main
            // build reuses the one clip.
            EngineHost.RegisterScene(SceneName.Main, () => BuildMainScene(bgm));
        }

        private static void BuildManagerScene()
        {
            new GameObject("N_SceneManager").AddComponent<N_SceneManager>();
            // The mixer gets one group for each name given. Each lookup below takes element [0],
            // so it assumes its name matches at least one group.
            var mixer = EngineHost.CreateAudioMixer("Master", "BGM", "SE", "Voice");
            var audio = new GameObject("N_AudioManager").AddComponent<N_AudioManager>();
            // Set is used through reflection here because these audio fields are private
            // serialized fields, as the summary of Set notes.
            Set(audio, "audioMixer", mixer);
            Set(audio, "masterAudioGroup", mixer.FindMatchingGroups("Master")[0]);
            Set(audio, "bgmAudioGroup", mixer.FindMatchingGroups("BGM")[0]);
            Set(audio, "seAudioGroup", mixer.FindMatchingGroups("SE")[0]);
            Set(audio, "voiceAudioGroup", mixer.FindMatchingGroups("Voice")[0]);
        }

        /// <summary>A trial build: the blocker lies over the three video buttons.</summary>
        private static void BuildMainScene(AudioClip bgm)
        {
            var main = new GameObject("Main").AddComponent<MainSceneBase>();
            main.eventSystem = new GameObject("EventSystem").AddComponent<EventSystem>();

            // The canvas has no parent, so it is a root object; its RectTransform is made before
            // the Canvas component is added.
            var canvas = Ui("Canvas", null, new Vector2(960, 540), new Vector2(1920, 1080));
            canvas.gameObject.AddComponent<Canvas>();

            // The two sprites sit on blank 300x100 textures with a centred pivot. Their names
            // PlayButton and OffButton are what PrintState in Program reports for each button.
            var play = Sprite.Create(new Texture2D(300, 100), new Rect(0, 0, 300, 100), new Vector2(0.5f, 0.5f));
            play.name = "PlayButton";
            var off = Sprite.Create(new Texture2D(300, 100), new Rect(0, 0, 300, 100), new Vector2(0.5f, 0.5f));
            off.name = "OffButton";
            main.playBtnImg = play;
            main.offBtnImg = off;
            main.playBtnTextColor = Color.white;
            // PrintState labels a button "play" only when its label colour equals
            // playBtnTextColor; otherwise it labels it "off".
            main.offBtnTextColor = new Color(0.5f, 0.5f, 0.5f);

            main.uiButtons = new List<UIButton>();
            main.videoPlayers = new List<VideoPlayer>();
            // The buttons are stacked at x -700 and y 200, 0 and -200. Each is 120 high, so
            // together they span y -260 to 260.
            for (int i = 0; i < 3; i++)
            {
                var button = Ui("VideoButton" + (i + 1), canvas, new Vector2(-700, 200 - 200 * i), new Vector2(300, 120));
                // Every video button starts with the off sprite.
                button.gameObject.AddComponent<Image>().sprite = off;
                button.gameObject.AddComponent<Button>().image = button.GetComponent<Image>();
                var label = Ui("Label", button, Vector2.zero, new Vector2(300, 120)).gameObject.AddComponent<Text>();
                label.text = "Movie " + (i + 1);
                // With raycastTarget off, a click on the label is not caught by the Text, so it
                // reaches the button's Image.
                label.raycastTarget = false;
                var uiButton = button.gameObject.AddComponent<UIButton>();
                uiButton.TextLabel = label;
                main.uiButtons.Add(uiButton);

                // The video players are root objects, not children of the canvas. They are built
                // in the same loop as the buttons, so videoPlayers[i] and uiButtons[i] share an
                // index.
                var player = new GameObject("VideoPlayer" + (i + 1)).AddComponent<VideoPlayer>();
                player.isLooping = true;
                main.videoPlayers.Add(player);
            }

            main._体験版モード = true;
            // The blocker is centred at (-700, 0) and is 340 by 560, covering x -870 to -530 and y
            // -280 to 280. That covers all three 300-wide buttons spanning y -260 to 260.
            main._クリック禁止UI = ButtonObject("Blocker", canvas, new Vector2(-700, 0), new Vector2(340, 560));
            // The links span x 350 to 650 and 670 to 970, which leaves a 20-unit gap between them.
            main.link1Btn = ButtonObject("Link1", canvas, new Vector2(500, -400), new Vector2(300, 100));
            main.link1BtnURL = Link1Url;
            main.link2Btn = ButtonObject("Link2", canvas, new Vector2(820, -400), new Vector2(300, 100));
            main.link2BtnURL = Link2Url;
            // Both sliders run from 0 to 100 in whole steps, as set in SliderObject.
            main.bgmSlider = SliderObject("BGMSlider", canvas, new Vector2(300, 300));
            main.seSlider = SliderObject("SESlider", canvas, new Vector2(300, 150));
            main.playAudioClip = bgm;

            // Loading is added as the canvas's last child, so it fills the whole canvas and is
            // drawn over everything else.
            var loading = Ui("Loading", canvas, Vector2.zero, new Vector2(1920, 1080));
            loading.gameObject.AddComponent<Image>();
            main.loadingObject = loading.gameObject;
        }

        private static RectTransform Ui(string name, RectTransform parent, Vector2 position, Vector2 size)
        {
            // Adding a RectTransform to a new GameObject replaces its plain Transform.
            var rect = new GameObject(name).AddComponent<RectTransform>();
            // With a null parent the object stays a root. SetParent with false keeps the local
            // values set next, and the anchored position counts from the default centre anchors.
            if (parent != null) rect.SetParent(parent, false);
            rect.anchoredPosition = position;
            rect.sizeDelta = size;
            return rect;
        }

        private static Button ButtonObject(string name, RectTransform parent, Vector2 position, Vector2 size)
        {
            var rect = Ui(name, parent, position, size);
            var button = rect.gameObject.AddComponent<Button>();
            // The Image added here becomes the button's target graphic.
            button.image = rect.gameObject.AddComponent<Image>();
            return button;
        }

        private static Slider SliderObject(string name, RectTransform parent, Vector2 position)
        {
            // Every slider is 400 by 40 with a plain Image.
            var rect = Ui(name, parent, position, new Vector2(400, 40));
            rect.gameObject.AddComponent<Image>();
            var slider = rect.gameObject.AddComponent<Slider>();
            slider.minValue = 0;
            slider.maxValue = 100;
            slider.wholeNumbers = true;
            return slider;
        }

        /// <summary>A private serialized field, as the scene file sets it.</summary>
        private static void Set(Object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
