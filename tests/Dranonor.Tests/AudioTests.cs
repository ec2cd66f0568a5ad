/*
 * Drives N_AudioManager as a running scene would. Boot registers each test clip as both an
 * addressable and a Resource under one key, adds loop-point assets, builds the mixer and manager
 * in a scene builder, loads the scene and steps two frames. Tests then play through the BGM, SE,
 * ME, Voice and BGS channels and advance time with EngineHost.Run or Step. They check the
 * AudioSources found by clip name, the mixer decibels read by Db and the captured Log. The save
 * tests also read and rewrite files under save/.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Dranonor.Audio;
using Dranonor.Audio.Param;
using Dranonor.Sound;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;
using Object = UnityEngine.Object;

namespace Dranonor.Tests
{
    public class AudioTests : EngineTest
    {
        /// <summary>
        /// Public fields on a Serializable class, so JsonUtility writes all three of them.
        /// </summary>
        [Serializable]
        public class Sample
        {
            public int level;
            public string title;
            public List<int> items = new List<int>();
        }

        private AudioMixer _mixer;

        /// <summary>An N_AudioManager in a scene as a user sets it up: the mixer and its groups, a listener, clips as
        /// addressables and Resources, loop points in both (Bgm1 1..4 s in Resources, Bgm2 2..6 s as an addressable).
        /// Two frames let Start and the addressables' catalog run.</summary>
        private N_AudioManager Boot()
        {
            // The lengths matter later: Me at 0.5 s finishes within the ME test's 0.6 s run, and
            // Bgm1 and Bgm2 at 10 s outlast their loop ends of 4 and 6 s.
            foreach (var (name, seconds) in new[] { ("Bgm1", 10f), ("Bgm2", 10f), ("Se", 1f), ("Me", 0.5f), ("Voice", 2f) })
            {
                var clip = EngineHost.CreateAudioClip(name, seconds);
                EngineHost.RegisterAddressable("Audio/" + name, clip);
                EngineHost.RegisterResource("Audio/" + name, clip);
            }
            EngineHost.RegisterResource("Audio/Bgm/BgmLoopScrObj", Loops("Bgm1", 1, 4));
            EngineHost.RegisterAddressable("Audio/BgmLoopScrObj", Loops("Bgm2", 2, 6));
            EngineHost.RegisterScene("Audio", () =>
            {
                // Built inside the builder, so each boot, also after EngineHost.Reset, gets a new
                // mixer and _mixer follows it.
                _mixer = EngineHost.CreateAudioMixer("Master", "BGM", "SE", "Voice");
                var audio = new GameObject("N_AudioManager").AddComponent<N_AudioManager>();
                Set(audio, "audioMixer", _mixer);
                foreach (var (field, group) in new[] { ("masterAudioGroup", "Master"), ("bgmAudioGroup", "BGM"), ("seAudioGroup", "SE"), ("voiceAudioGroup", "Voice") })
                    Set(audio, field, _mixer.FindMatchingGroups(group)[0]);
                audio.listenerTarget = new GameObject("Listener").transform;
            });
            EngineHost.LoadFirstScene("Audio");
            EngineHost.Step(2);
            return N_AudioManager.Instance;
        }

        private static BgmLoopScrObj Loops(string name, float start, float end)
        {
            var loops = ScriptableObject.CreateInstance<BgmLoopScrObj>();
            loops.loopDatas.Add(new BGMLoop { name = name, loopStartTime = start, loopEndTime = end });
            return loops;
        }

        /// <summary>A private serialized field, as the scene file sets it.</summary>
        private static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

        private static AudioClip Res(string name) => Resources.Load<AudioClip>("Audio/" + name);

        /// <summary>
        /// Matches by clip name over every AudioSource in the scene, so a source whose clip was
        /// cleared no longer shows up.
        /// </summary>
        private static AudioSource[] Sources(string clip) =>
            Object.FindObjectsOfType<AudioSource>().Where(s => s.clip != null && s.clip.name == clip).ToArray();

        /// <summary>
        /// Order is Master, BGM, SE, Voice; a parameter the mixer does not expose gives NaN, which
        /// fails any equality check.
        /// </summary>
        private float[] Db() => new[] { "Master", "BGM", "SE", "Voice" }.Select(p => _mixer.GetFloat(p, out var db) ? db : float.NaN).ToArray();

        [Fact]
        public void J9_Play_AddressableBgmLoopsAndIsKept_VoiceAndBgs_UnknownPathPlaysNothing()
        {
            var m = Boot();
            m.BGM.Play("Audio/Bgm1");
            EngineHost.Step();
            var bgm = Sources("Bgm1").Single();
            Assert.True(bgm.isPlaying && bgm.loop);
            // The clip loaded by path stays in addressableAudioKeep under that same path.
            Assert.Same(bgm.clip, m.addressableAudioKeep["Audio/Bgm1"]);
            m.BGM.Stop();
            // Replaying the kept path plays at once on the same source, with no frame needed for
            // loading.
            m.BGM.Play("Audio/Bgm1");
            Assert.True(bgm.isPlaying);

            m.Voice.Play("chara1", "Audio/Voice");
            m.BGS.Play(Res("Se"));
            m.BGS.VolumeChange("bgs", 0.4f);
            // A pan of 3 is expected to be clamped to 1 on the source.
            m.BGS.ChangePanStereo("bgs", 3);
            EngineHost.Step();
            Assert.Equal("Voice", m.Voice.GetPlayName("chara1"));
            Assert.Equal(10, m.Voice.AllAudioComponents.Count);
            Assert.Equal("Se", m.BGS.GetAudioFileName("bgs"));
            var bgs = Sources("Se").Single();
            Assert.Equal((0.4f, 1f, true), (bgs.volume, bgs.panStereo, bgs.isPlaying));
            // Two release actions are pending from the path loads, and AddressableRelease runs and
            // clears them.
            Assert.Equal(2, m.addressableReleaseActions.Count);
            m.AddressableRelease();
            Assert.Empty(m.addressableReleaseActions);

            // An unknown path logs the coloured notice rather than an error, and still stops the
            // BGM that was playing.
            m.BGM.Play("Audio/None");
            Assert.Contains("<color=#FFEB04FF>該当ファイルが存在しません：パス：Audio/None</color>", Log);
            Assert.False(bgm.isPlaying);
            Assert.DoesNotContain("Error", Log);

            // All 10 voice sources held by characters: a known one keeps its source, a new one still plays.
            for (int i = 2; i <= 10; i++) m.Voice.Play(EngineHost.CreateAudioClip("v" + i, 2f), new PlayParam { ID = "chara" + i });
            // Runs on a background thread joined with a 5 s limit, so if the two plays hang the
            // assertion fails instead of the test blocking.
            var full = new Thread(() =>
            {
                m.Voice.Play(EngineHost.CreateAudioClip("again", 2f), new PlayParam { ID = "chara1" });
                m.Voice.Play(EngineHost.CreateAudioClip("v11", 2f), new PlayParam { ID = "chara11" });
            }) { IsBackground = true };
            full.Start();
            Assert.True(full.Join(5000));
            Assert.Equal(("again", "v11"), (m.Voice.GetPlayName("chara1"), m.Voice.GetPlayName("chara11")));
        }

        [Fact]
        public void Fade_InReachesVolume_OutEndsStopped_RePlay_SaveResumes_AllStop()
        {
            var m = Boot();
            // Over 1 s the volume rises from 0 to 0.5: about 0.25 halfway through, and exactly 0.5
            // after 1.1 s.
            m.BGM.Play(Res("Bgm1"), new PlayParam { FadeInTime = 1, Volume = 0.5f });
            var bgm = Sources("Bgm1").Single();
            Assert.Equal(0f, bgm.volume);
            EngineHost.Run(0.5f);
            Assert.InRange(bgm.volume, 0.2f, 0.3f);
            EngineHost.Run(0.6f);
            Assert.Equal(0.5f, bgm.volume);

            // Fading out over 1 s leaves the source still playing near 0.25 halfway, then silent
            // and stopped at the end.
            m.BGM.Stop(new StopParam { FadeOutTime = 1 });
            EngineHost.Run(0.5f);
            Assert.True(bgm.isPlaying);
            Assert.InRange(bgm.volume, 0.2f, 0.3f);
            EngineHost.Run(0.6f);
            Assert.Equal((0f, false), (bgm.volume, bgm.isPlaying));

            m.BGM.RePlay(new RePlayParam { MyVolume = 0.8f });
            Assert.True(bgm.isPlaying);
            Assert.Equal(0.8f, bgm.volume);
            // Bgm1 is about 3 s in, before its 4 s loop end, when Save records it; RePlaySave
            // brings back that clip and time on the same source after Bgm2 took it.
            EngineHost.Run(3);
            m.BGM.Save();
            m.BGM.Play(Res("Bgm2"));
            EngineHost.Run(1);
            Assert.Equal("Bgm2", bgm.clip.name);
            m.BGM.RePlaySave();
            Assert.Equal("Bgm1", bgm.clip.name);
            Assert.InRange(bgm.time, 2.95f, 3.05f);

            // AllAudioStop also clears the clip, so Sources would no longer find this source by
            // name.
            m.AllAudioStop();
            Assert.False(bgm.isPlaying);
            Assert.Null(bgm.clip);
        }

        [Fact]
        public void Listener_VolumeFallsWithDistance_ZeroBeyond_PanByXOffset()
        {
            var m = Boot();
            var target = new GameObject("Source").transform;
            // The listener stays at the origin, so this target is 5 away, half the range of 10.
            // Volume 0.8 is expected to halve to 0.4, and the x offset of 3 to give a pan of 0.15.
            target.position = new Vector3(3, 4, 0);
            m.SE.PlayListenerPan("Audio/Se", target, 10, new PlayParam { Volume = 0.8f });
            EngineHost.Step();
            var se = Sources("Se").Single();
            Assert.Equal(0.4f, se.volume, 4);
            Assert.Equal(0.15f, se.panStereo, 4);

            // Twelve away is past the range, so the volume is 0, and a target on the left gives a
            // pan of -1.
            target.position = new Vector3(-12, 0, 0);
            EngineHost.Step();
            Assert.Equal((0f, -1f), (se.volume, se.panStereo));
        }

        [Fact]
        public void FourthPlayOfClipRestartsOldest_MeFinishRunsStopActionOnce()
        {
            var m = Boot();
            for (int i = 0; i < 3; i++)
            {
                m.SE.Play(Res("Se"));
                EngineHost.Run(0.1f);
            }
            var oldest = Sources("Se").OrderByDescending(s => s.time).First();
            Assert.InRange(oldest.time, 0.25f, 0.35f);
            // A fourth play of the same clip starts no new source: three stay playing, and the
            // oldest, about 0.3 s in, restarts from 0.
            m.SE.Play(Res("Se"));
            Assert.Equal(3, Sources("Se").Count(s => s.isPlaying));
            Assert.Equal(0f, oldest.time);

            int stops = 0;
            // Me lasts 0.5 s. It is unfinished after one frame and finished after 0.6 s more, and
            // a further 0.5 s must not run StopAction a second time.
            m.ME.Play(Res("Me"), new PlayParam { StopAction = () => stops++ });
            EngineHost.Step();
            Assert.False(m.ME.CheckFinished());
            EngineHost.Run(0.6f);
            Assert.True(m.ME.CheckFinished());
            EngineHost.Run(0.5f);
            Assert.Equal(1, stops);
            // An id that no SE source plays gives null rather than true or false.
            Assert.Null(m.SE.CheckFinished("none"));
        }

        [Fact]
        public void LoopPoints_FromResourcesAndAddressable_JumpBack_StoppedSourceSafe()
        {
            var m = Boot();
            // With TimeScaleFlg the source follows Time.timeScale, so 9 s at 0.5 advance the clip
            // 4.5 s. Passing the Resources loop end of 4 it jumps back to 1, ending near 1.5.
            m.BGM.Play(Res("Bgm1"), new PlayParam { TimeScaleFlg = true });
            var bgm = Sources("Bgm1").Single();
            Time.timeScale = 0.5f;
            EngineHost.Run(9f);
            Assert.InRange(bgm.time, 1.45f, 1.55f);

            m.BGM.Stop();
            // One frame after Stop lets the loop check meet a stopped source, which must log no
            // error.
            EngineHost.Step();
            m.BGM.Play(Res("Bgm2"));
            // 6.5 s of Bgm2 pass the addressable loop end of 6 and jump back to 2, ending near
            // 2.5, on the same source Bgm1 used.
            EngineHost.Run(6.5f);
            Assert.Same(bgm, Sources("Bgm2").Single());
            Assert.InRange(bgm.time, 2.45f, 2.55f);
            Assert.DoesNotContain("Error", Log);
        }

        [Fact]
        public void J10_Volumes_SetMixerDecibels_SavedAndAppliedAtStart()
        {
            var m = Boot();
            Assert.All(Db(), db => Assert.Equal(-12f, db, 3));
            // Expected mapping: volume 1 gives 0 dB, 0.5 gives -20, 0.25 gives -30 and mute gives
            // -80; BGMVolume 1.5 is clamped to 1.
            m.MasterVolume = 0.5f;
            m.BGMVolume = 1.5f;
            m.SeVolume = 0.25f;
            m.VoiceMute = true;
            Assert.Equal(new[] { -20f, 0f, -30f, -80f }, Db());
            Assert.Equal(1f, m.BGMVolume);
            m.AudioSettingSave();
            Assert.True(File.Exists("save/audiosave.json"));

            EngineHost.Reset();
            m = Boot();
            Assert.Equal((0.5f, 0.25f, true), (m.MasterVolume, m.SeVolume, m.VoiceMute));
            Assert.Equal(new[] { -20f, 0f, -30f, -80f }, Db());
            m.VoiceMute = false;
            Assert.Equal(-12f, Db()[3], 3);
        }

        [Fact]
        public void MuteAndZeroVolume_GiveMinus80()
        {
            var m = Boot();
            // Volume and mute are kept apart: BGM stays at -80 though its volume is set to 0.5
            // after muting, SeVolume -1 is clamped to 0, and volume 0 gives -80 like mute.
            m.MasterVolume = 0;
            m.BGMMute = true;
            m.BGMVolume = 0.5f;
            m.SeVolume = -1;
            m.VoiceVolume = 0.5f;
            m.VoiceMute = true;
            Assert.Equal(new[] { -80f, -80f, -80f, -80f }, Db());
            Assert.Equal((0f, 0.5f, 0f), (m.MasterVolume, m.BGMVolume, m.SeVolume));
        }

        [Fact]
        public void J11_SaveFiles_HashedPlainSteam_JsonResourcesAndAppFile_SafeCreateDirectory()
        {
            var data = new Sample { level = 3, title = "勇者", items = { 1, 2 } };
            // The hashed format writes a 32-character check as its first line, followed by the
            // Base64 JSON that the tamper test decodes.
            NJsonSave.SaveData("slot/a.json", data);
            Assert.Equal(32, File.ReadAllLines("save/slot/a.json")[0].Length);
            Assert.Equivalent(data, NJsonSave.LoadData<Sample>("slot/a.json"));
            NJsonSave.SaveData("b.json", data, false);
            Assert.Equal(JsonUtility.ToJson(data), File.ReadAllText("save/b.json"));
            Assert.Equivalent(data, NJsonSave.LoadData<Sample>("b.json", false));
            // The id is appended to the folder name, giving save765/c.json, so a plain load of
            // c.json finds nothing and returns null.
            NJsonSave.SteamSaveData("c.json", data, "765");
            Assert.True(File.Exists("save765/c.json"));
            Assert.Equivalent(data, NJsonSave.SteamLoadData<Sample>("c.json", "765"));
            Assert.Null(NJsonSave.LoadData<Sample>("c.json"));

            EngineHost.RegisterResource("Json/sample", new TextAsset("{\"level\":5,\"title\":\"x\"}"));
            Assert.Equal(5, NJson.ReadJsonResources<Sample>("Json/sample").level);
            NJson.SaveJsonAppFile("app.json", data);
            // The app file is pretty-printed JSON with a four-space indent, written under
            // Application.dataPath.
            Assert.Contains("\n    \"level\": 3,", File.ReadAllText(Application.dataPath + "/app.json"));
            Assert.Equivalent(data, NJson.ReadJsonAppFile<Sample>("app.json"));
            Assert.Null(NJson.ReadJsonAppFile<Sample>("none.json"));
            Assert.Contains("none.json", Log);

            // Non-null when the directory was created, null when it already exists.
            Assert.NotNull(NDirectory.SafeCreateDirectory("dir"));
            Assert.Null(NDirectory.SafeCreateDirectory("dir"));
        }

        [Fact]
        public void TamperedOrMissingSave_LoadsAsDefault()
        {
            var first = new AudioSave.FirstSettingData { FstBgmVolume = 0.3f };
            new AudioSave { bgmVolume = 0.2f, bgmMuteFlg = true }.Save();
            Assert.Equal((0.2f, true), (AudioSave.Load(first).bgmVolume, AudioSave.Load(first).bgmMuteFlg));

            var lines = File.ReadAllLines("save/audiosave.json");
            // The JSON is changed from 0.2 to 0.9 and re-encoded, but the first line is kept, so
            // the check no longer fits and Load falls back to FirstSettingData: 0.3 and unmuted.
            var json = Encoding.UTF8.GetString(Convert.FromBase64String(lines[1])).Replace("0.2", "0.9");
            File.WriteAllLines("save/audiosave.json", new[] { lines[0], Convert.ToBase64String(Encoding.UTF8.GetBytes(json)) });
            var loaded = AudioSave.Load(first);
            Assert.Equal((0.3f, false), (loaded.bgmVolume, loaded.bgmMuteFlg));
            // A file with only the check line, and then no file at all, also load as the defaults.
            File.WriteAllLines("save/audiosave.json", new[] { lines[0] });
            Assert.Equal(0.3f, AudioSave.Load(first).bgmVolume);
            File.Delete("save/audiosave.json");
            Assert.Equal(0.3f, AudioSave.Load(first).bgmVolume);
        }
    }
}
