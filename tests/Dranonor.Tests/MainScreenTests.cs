/*
 * Drives the main screen through the engine host and checks what it shows and plays. Boot hides
 * the loading object and starts the first video and looping music. Video buttons swap which player
 * is shown and restyle every button. The two sliders pass volumes on to the audio manager, the
 * mixer, the save data and the video players, and link clicks log URL openings. Each test starts
 * from Boot, which registers the screen and steps until the scene manager reports it is in.
 */
using System.Linq;
using Dranonor.Sound;
using Example;
using UnityEngine;
using Xunit;

namespace Dranonor.Tests
{
    public class MainScreenTests : EngineTest
    {
        private static MainSceneBase Boot(int endClips = 3)
        {
            // Steps at most 600 times waiting for IsIn, then once more after it turns true. If
            // IsIn never comes, the loop just ends and the later asserts fail.
            MainScreen.Register(endClips);
            EngineHost.LoadFirstScene(SceneName.Main);
            for (int i = 0; i < 600 && !N_SceneManager.IsIn; i++) EngineHost.Step();
            EngineHost.Step();
            return Object.FindObjectOfType<MainSceneBase>();
        }

        private static Vector2 Centre(Component ui)
        {
            // rect.center is in local space relative to the pivot, so transforming it gives the
            // element's middle in world space whatever its pivot.
            var rect = (RectTransform)ui.transform;
            return rect.TransformPoint(rect.rect.center);
        }

        /// <summary>
        /// Single throws unless exactly one AudioSource is playing, so each use also asserts that
        /// only the music is sounding.
        /// </summary>
        private static AudioSource Bgm => Object.FindObjectsOfType<AudioSource>().Single(s => s.isPlaying);

        [Fact]
        public void J1_Boot_HidesLoading_PlaysFirstVideoAndBgm()
        {
            var main = Boot();

            Assert.True(N_SceneManager.IsApply);
            Assert.False(main.loadingObject.activeSelf);
            Assert.Equal(new[] { true, false, false }, main.videoPlayers.Select(p => p.gameObject.activeSelf));
            var first = main.videoPlayers[0];
            Assert.Equal("Movie_1", first.clip.name);
            Assert.True(first.isPlaying);
            // Playback is expected to be just over half a second in by the time Boot returns.
            Assert.InRange(first.time, 0.5, 0.6);
            Assert.Equal("BGM", Bgm.clip.name);
            Assert.True(Bgm.loop);
            Assert.DoesNotContain("Error", Log);
        }

        [Fact]
        public void J2_VideoButton_ShowsItsVideo_EndClipFollows_NoEndClipKeepsClip()
        {
            var main = Boot(endClips: 2);

            // Behind the trial blocker: the handlers are called directly.
            main.uiButtons[1].Button.onClick.Invoke();
            // Only the pressed player's object is active, and its button alone gets the play
            // sprite and text colour.
            Assert.Equal(new[] { false, true, false }, main.videoPlayers.Select(p => p.gameObject.activeSelf));
            Assert.Equal("Movie_2", main.videoPlayers[1].clip.name);
            Assert.Equal(new[] { main.offBtnImg, main.playBtnImg, main.offBtnImg }, main.uiButtons.Select(b => b.Button.image.sprite));
            Assert.Equal(new[] { main.offBtnTextColor, main.playBtnTextColor, main.offBtnTextColor }, main.uiButtons.Select(b => b.TextLabel.color));
            // Running one movie length lets video 2 finish, and with endClips 2 it is expected to
            // switch to its end clip; video 3 below keeps Movie_3.
            EngineHost.Run(MainScreen.MovieLength);
            Assert.Equal("Movie_End_2", main.videoPlayers[1].clip.name);

            main.uiButtons[2].Button.onClick.Invoke();
            EngineHost.Run(MainScreen.MovieLength);
            Assert.Equal("Movie_3", main.videoPlayers[2].clip.name);
        }

        [Fact]
        public void J3_Sliders_SetAndSaveVolumes_SeSetsVideoSound()
        {
            var main = Boot();

            main.bgmSlider.value = 35;
            Assert.Equal(0.35f, N_AudioManager.Instance.BGMVolume, 4);
            Bgm.outputAudioMixerGroup.audioMixer.GetFloat("BGM", out var db);
            // Volume maps linearly onto -40..0 dB, so 0.35 gives (1 - 0.35) * -40 = -26 dB.
            Assert.Equal((1 - 0.35f) * -40, db, 3);
            Assert.Equal(0.35f, AudioSave.Load().bgmVolume, 4);

            main.seSlider.value = 20;
            Assert.Equal(0.2f, N_AudioManager.Instance.SeVolume, 4);
            // The SE volume also sets direct audio track 0 on every video player, shown or not.
            Assert.All(main.videoPlayers, p => Assert.Equal(0.2f, p.GetDirectAudioVolume(0), 4));
        }

        [Fact]
        public void J4_Links_OpenUrls_TrialBlockerOpensLink2()
        {
            var main = Boot();

            // Unlike J2's direct Invoke, these are real clicks at screen points, so the blocker's
            // raycast matters.
            EngineHost.Click(Centre(main.link1Btn));
            Assert.Contains("OpenURL: " + MainScreen.Link1Url, Log);

            Assert.True(main._クリック禁止UI.gameObject.activeSelf);
            // With the blocker active, a click on video button 1 opens Link2 instead, and video 0
            // stays shown, so the button's handler did not run.
            EngineHost.Click(Centre(main.uiButtons[1]));
            Assert.Contains("OpenURL: " + MainScreen.Link2Url, Log);
            Assert.True(main.videoPlayers[0].gameObject.activeSelf);
        }
    }
}
