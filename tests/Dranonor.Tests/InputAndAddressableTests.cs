/*
 * Tests for key-config input helpers and addressable loading, run through EngineHost. The input
 * tests start from InputSettingUtillity.GetInputSetting, change bindings or the last used device,
 * and check the displayed key text, sprite tags and the saved PlayerPrefs data. The addressable
 * tests register assets with EngineHost, then load them by path or label as coroutines, callbacks
 * or yield instructions; results arrive only after a frame step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Dranonor._Package.InputSystem;
using Dranonor._Package.InputSystem.View;
using Script.Addressable;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

namespace Dranonor.Tests
{
    public class InputAndAddressableTests : EngineTest
    {
        [Fact]
        public void KeyConfigTextView_ShowsKeyOfItsBinding_ThenWaitsWhileBinding()
        {
            var setting = InputSettingUtillity.GetInputSetting();
            // When nothing has been saved yet, GetInputSetting writes this message to the console.
            Assert.Contains("保存されたkeyConfigデータがありませんでした", Log);
            var go = new GameObject("Key", typeof(TextMeshProUGUI));
            var slider = new GameObject("Slider").AddComponent<RawImage>();
            slider.transform.SetParent(go.transform);
            var view = go.AddComponent<KeyConfigTextView>();
            // sliderImage is a private field, so it is set through reflection.
            typeof(KeyConfigTextView).GetField("sliderImage", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, slider);
            view.bindingAction = InputActionReference.Create(setting.FindAction("Submit"));
            view.InputSetting = setting;
            view.BuindingId = 1;

            EngineHost.Step();
            // Binding 1 of Submit is shown as sprite tag 2, and the slider stays hidden while no
            // rebinding is in progress.
            Assert.Equal("<sprite=2>", go.GetComponent<TextMeshProUGUI>().text);
            Assert.False(slider.gameObject.activeSelf);

            // While bingingFlg is set, the view shows the waiting text, turns the slider on and
            // uses SliderXScale as the slider's x scale.
            view.bingingFlg = true;
            view.SliderXScale = 0.5f;
            EngineHost.Step();
            Assert.Equal("入力待機中...", go.GetComponent<TextMeshProUGUI>().text);
            Assert.True(slider.gameObject.activeSelf);
            Assert.Equal(0.5f, slider.transform.localScale.x);
        }

        [Fact]
        public void KeyConfig_OverrideIsSavedReloadedAndReset()
        {
            var first = InputSettingUtillity.GetInputSetting();
            var player = new GameObject("Player").AddComponent<PlayerInput>();
            player.actions = first.asset;
            var submit = first.FindAction("Submit");
            submit.ApplyBindingOverride(0, "<Keyboard>/space");
            // SaveKeyConfig stores the override, and the next GetInputSetting call reads it back.
            // The map-qualified name "UI/Submit" finds the same action, while Cancel keeps its
            // default binding.
            InputSettingUtillity.SaveKeyConfig(player);

            var second = InputSettingUtillity.GetInputSetting();
            Assert.Equal("<Keyboard>/space", second.FindAction("UI/Submit").bindings[0].effectivePath);
            Assert.Equal("<Keyboard>/escape", second.FindAction("Cancel").bindings[0].effectivePath);

            // ResetKeyConfig clears the override on the referenced action, even though it came
            // from the first setting, and on the same action in the setting passed in. It also
            // deletes the "RebindData" PlayerPrefs key.
            InputSettingUtillity.ResetKeyConfig(second, new List<InputActionReference> { InputActionReference.Create(submit) }, 0);
            Assert.Equal("<Keyboard>/enter", submit.bindings[0].effectivePath);
            Assert.Equal("<Keyboard>/enter", second.FindAction("Submit").bindings[0].effectivePath);
            Assert.False(PlayerPrefs.HasKey("RebindData"));
        }

        [Fact]
        public void KeyName_FollowsLastUsedDevice_NamesWithoutSpriteStayAsTheyAre()
        {
            var setting = InputSettingUtillity.GetInputSetting();
            var cancel = setting.FindAction("Cancel");

            // The last device to send input decides the form of the name: a gamepad gives a sprite
            // tag, and a keyboard key with no sprite gives its plain name.
            EngineHost.FeedInputEvent(new Gamepad());
            Assert.Equal("<sprite=1>", InputSettingUtillity.GetKeyName(cancel));
            EngineHost.FeedInputEvent(new Keyboard());
            Assert.Equal("Escape", InputSettingUtillity.GetKeyName(cancel));

            Assert.Equal("<sprite=12>", InputSettingUtillity.GetKeyBoradSpriteStr(
                InputControlPath.ToHumanReadableString("<Keyboard>/leftAlt", InputControlPath.HumanReadableStringOptions.OmitDevice)));
            // A name that has no sprite is returned unchanged.
            Assert.Equal("Q", InputSettingUtillity.GetKeyBoradSpriteStr("Q"));
        }

        private class Loader : MonoBehaviour
        {
            public AudioClip Clip;

            /// <summary>
            /// Initialize has to finish before Exist is called;
            /// AddressableAsset_ExistBeforeInitThrows shows Exist throws otherwise. An unknown path
            /// ends the coroutine without setting Clip.
            /// </summary>
            public IEnumerator Load(string path)
            {
                yield return AddressableAsset.Initialize();
                if (!AddressableAsset.Exist(path)) yield break;
                var load = AddressableAsset<AudioClip>.LoadAsync(path);
                yield return load;
                Clip = load.Result;
            }
        }

        [Fact]
        public void Addressable_InitializesThenLoadsByPath_AsCallbackAndAsYieldInstruction()
        {
            var hit = EngineHost.CreateAudioClip("hit", 1f);
            EngineHost.RegisterAddressable("Audio/Se/Hit", hit, "se");
            var loader = new GameObject("Loader").AddComponent<Loader>();
            var second = new GameObject("Second").AddComponent<Loader>();
            // Two coroutines initialize and load at the same time, and both get the same clip
            // within 4 steps.
            loader.StartCoroutine(loader.Load("Audio/Se/Hit"));
            second.StartCoroutine(second.Load("Audio/Se/Hit"));
            EngineHost.Step(4);
            Assert.Same(hit, loader.Clip);
            Assert.Same(hit, second.Clip);
            // A path with a space after the slash still matches the registered one.
            Assert.True(AddressableAsset.Exist("Audio/Se/ Hit"));
            Assert.False(AddressableAsset.Exist("Audio/Se/Miss"));

            AudioClip loaded = null;
            Action release = null;
            // The callback form runs only on the next step and hands back a release action with
            // the clip.
            AddressableAsset<AudioClip>.LoadAsync("Audio/Se/Hit", (clip, data) => (loaded, release) = (clip, data.releaseAction));
            Assert.Null(loaded);
            EngineHost.Step();
            Assert.Same(hit, loaded);
            Assert.NotNull(release);
        }

        [Fact]
        public void LoadMultipleSprite_GivesSpritesOfTheAddress_OnTheMainThreadDuringTheFrame()
        {
            var texture = new Texture2D(64, 32);
            var left = Sprite.Create(texture, new Rect(0, 0, 32, 32), Vector2.zero);
            var right = Sprite.Create(texture, new Rect(32, 0, 32, 32), Vector2.zero);
            // Two sprites registered under one address come back together, in the order they were
            // registered.
            EngineHost.RegisterAddressable("UI/Icons", left);
            EngineHost.RegisterAddressable("UI/Icons", right);
            IList<Sprite> sprites = null;
            var thread = -1;

            AddressableAsset.LoadMultipleSprite("UI/Icons", result => (sprites, thread) = (result, Environment.CurrentManagedThreadId));
            Assert.Null(sprites);
            EngineHost.Step();
            Assert.Equal(new[] { left, right }, sprites);
            // The callback runs on the test's own thread during the step.
            Assert.Equal(Environment.CurrentManagedThreadId, thread);
        }

        [Fact]
        public void Addressable_ExistBeforeInitThrows_UnknownPathCallsOnError_LabelLoadsAllItsAssets()
        {
            // Calling Exist before Initialize throws.
            Assert.Throws<Exception>(() => AddressableAsset.Exist("Audio/Se/Hit"));

            var hit = EngineHost.CreateAudioClip("hit", 1f);
            var jump = EngineHost.CreateAudioClip("jump", 1f);
            EngineHost.RegisterAddressable("Audio/Se/Hit", hit, "se");
            EngineHost.RegisterAddressable("Audio/Se/Jump", jump, "se");
            EngineHost.RegisterAddressable("Audio/Bgm/Title", EngineHost.CreateAudioClip("title", 60f), "bgm");

            var errors = 0;
            // An unknown path calls the error callback once and never the success callback. After
            // one step the handle stops waiting, and its Result is null.
            var missing = AddressableAsset<AudioClip>.LoadAsync("Audio/Se/Miss", (clip, data) => Assert.Fail("loaded"), () => errors++);
            List<AudioClip> labelled = null;
            // Loading by the "se" label returns both se clips in registration order and leaves out
            // the bgm clip. It keeps waiting until a step has passed.
            var label = AddressableAssetLabel<AudioClip>.LoadAsync("se", (results, data) => labelled = results);
            Assert.True(label.keepWaiting);
            EngineHost.Step();

            Assert.Equal(1, errors);
            Assert.False(missing.keepWaiting);
            Assert.Null(missing.Result);
            Assert.Equal(new[] { hit, jump }, labelled);
            Assert.NotNull(label.releaseAction);
        }
    }
}
