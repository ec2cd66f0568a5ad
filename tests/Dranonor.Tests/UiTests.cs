/*
 * Builds small UI hierarchies in code and checks the Dranonor UI helpers against them. Covered are
 * selecters and their manager, automatic grid navigation, RectTransform size and position
 * extensions, colour and alpha helpers, scroll positioning, canvas and screen conversions,
 * render-texture cameras, aspect letterboxing and pointer hit checks. Ui makes a RectTransform
 * child with an anchored position and size. Items wires three selecters into a manager and then
 * calls SettingNavigate. Clicks go through EngineHost at a screen position, while submits go
 * straight into each object's EventTrigger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using _myProject.Script.N_Lib.UnityEngine.DranonorUI;
using Dranonor.Extensions.UnityEngine;
using Dranonor.Extensions.UnityEngine.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Dranonor.Extensions.UnityEngine.UI.SelectableExtension;
using Object = UnityEngine.Object;

namespace Dranonor.Tests
{
    public class UiTests : EngineTest
    {
        /// <summary>
        /// Appends one letter per callback (S select, U submit, D deselect), so the order of calls
        /// can be compared as a string.
        /// </summary>
        public class Item : DranonorUiSelecter
        {
            public string log = "";
            public override void OnSelect() => log += "S";
            public override void OnSubmit() => log += "U";
            public override void OnDeSelect() => log += "D";
        }

        private static RectTransform Ui(string name, Component parent, float x, float y, float w, float h)
        {
            var rect = new GameObject(name).AddComponent<RectTransform>();
            // worldPositionStays false keeps the anchored position and size relative to the new
            // parent instead of converting the current world pose.
            rect.SetParent(parent == null ? null : parent.transform, false);
            rect.anchoredPosition = new Vector2(x, y);
            rect.sizeDelta = new Vector2(w, h);
            return rect;
        }

        private static T Ui<T>(string name, Component parent, float x, float y, float w, float h) where T : Component =>
            Ui(name, parent, x, y, w, h).gameObject.AddComponent<T>();

        // An event system, and an overlay canvas where Unity puts it on a 1920x1080 screen.
        private static Canvas MakeCanvas()
        {
            new GameObject("EventSystem").AddComponent<EventSystem>();
            return Ui<Canvas>("Canvas", null, 960, 540, 1920, 1080);
        }

        // Sets a private serialized field, as the inspector does.
        private static void Set<T>(T target, string field, object value)
        {
            // The field is looked up on T itself, so callers name the declaring base type, as
            // Items does with DranonorUiSelecter. Enum fields accept an int, converted by
            // Enum.ToObject.
            var f = typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
            f.SetValue(target, f.FieldType.IsEnum ? Enum.ToObject(f.FieldType, value) : value);
        }

        private static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"{expected} != {actual}");

        /// <summary>
        /// On the overlay canvas, a UI object's world position equals its screen position in
        /// pixels.
        /// </summary>
        private static void Click(Component ui) => EngineHost.Click(ui.transform.position);

        // The submit key, as the input module gives it to the selected object.
        private static void Submit(Component ui) => ui.GetComponent<EventTrigger>().OnSubmit(new BaseEventData(EventSystem.current));

        /// <summary>
        /// The order is up, down, left, right, as every Links and Nav assertion expects.
        /// </summary>
        private static Selectable[] Links(Selectable s) =>
            new[] { s.navigation.selectOnUp, s.navigation.selectOnDown, s.navigation.selectOnLeft, s.navigation.selectOnRight };

        // Three selecters a, b, c side by side, each with an Image to be clicked on, in the manager's list.
        private static List<Item> Items(DranonorUiSelecterManager manager, Component canvas)
        {
            // The Images make the items raycast targets. a, b and c sit at x -300, -100 and 100
            // from the canvas centre, which is screen x 660, 860 and 1060.
            var items = new[] { "a", "b", "c" }.Select((id, i) => Ui<Image>(id, canvas, -300 + 200 * i, 0, 100, 100).gameObject.AddComponent<Item>()).ToList();
            // Each id is the object's name, which the manager later reports as CurrentID.
            foreach (var item in items) Set<DranonorUiSelecter>(item, "id", item.name);
            manager.uiSelecters = items.Cast<DranonorUiSelecter>().ToList();
            manager.SettingNavigation();
            return items;
        }

        [Fact]
        public void J18_Selecters_SelectSubmitDeselect_SimpleView_TriggerEntries_Reselect()
        {
            EngineHost.RegisterScene("UI", () =>
            {
                Ui<NSimpleSelecterUiView>("View", MakeCanvas(), 0, 300, 100, 100);
                new GameObject("Reselecter").AddComponent<N_UIReselecter>();
            });
            EngineHost.LoadFirstScene("UI");
            var manager = new GameObject("Manager").AddComponent<DranonorUiSelecterManager>();
            var items = Items(manager, Object.FindObjectOfType<Canvas>());
            int submitted = 0;
            items[1].OnSubmitAction = () => submitted++;
            // By default the list is linked vertically and wraps: a goes up to c and down to b,
            // with no sideways links.
            Assert.Equal(new[] { items[2].Selectable, items[1].Selectable, null, null }, Links(items[0].Selectable));
            // CurrentID starts empty before any selecter is selected or submitted.
            Assert.Equal("", manager.CurrentID);

            // Selecting a and then clicking b logs S then D on a. b's click gives U then S, and
            // the submit key adds a second U, so OnSubmitAction counts 2 and CurrentID becomes b.
            items[0].Selectable.Select();
            Click(items[1]);
            Submit(items[1]);
            Assert.Equal(("SD", "USU", 2, "b"), (items[0].log, items[1].log, submitted, manager.CurrentID));
            EngineHost.Step();
            // A click on empty canvas deselects b, and by the next step b is selected again, so b
            // logs D then S while CurrentID stays b.
            EngineHost.Click(new Vector2(5, 5));
            EngineHost.Step();
            Assert.Equal(("USUDS", "b"), (items[1].log, manager.CurrentID));

            var view = Object.FindObjectOfType<NSimpleSelecterUiView>();
            string seen = "";
            view.OnSelectAction = () => seen += "S";
            view.OnSubmitAction = () => seen += "U";
            view.OnDeSelectAction = () => seen += "D";
            // The simple view fires its actions on select and submit, and selecting item a moves
            // focus away and fires its deselect action.
            view.selectable.Select();
            Assert.True(view.IsSelected);
            Submit(view);
            items[0].Selectable.Select();
            Assert.Equal(("SUD", false), (seen, view.IsSelected));

            var trigger = view.GetComponent<EventTrigger>();
            // SetEventAction replaces the Submit entry's listeners, so the view's own submit no
            // longer adds U. AddEventAction appends to it, so one submit adds ! then +.
            trigger.SetEventAction(EventTriggerType.Submit, _ => seen += "!");
            trigger.SetEventAction(EventTriggerType.PointerClick, _ => { });
            trigger.AddEventAction(EventTriggerType.Submit, _ => seen += "+");
            Submit(view);
            // The trigger is expected to hold five entries here, and RemoveAllListener empties the
            // list.
            Assert.Equal(("SUD!+", 5), (seen, trigger.triggers.Count));
            trigger.RemoveAllListener();
            Assert.Empty(trigger.triggers);
        }

        [Fact]
        public void J18_AutoSettingNavigate_DropsEmptyRows_WrapsUnevenRows_EdgeOptions()
        {
            new GameObject("EventSystem").AddComponent<EventSystem>();
            Button B() => new GameObject().AddComponent<Button>();
            Button a = B(), b = B(), c = B(), d = B(), e = B(), f = B(), top = B(), right = B();
            void Nav(Selectable s, params Selectable[] upDownLeftRight) => Assert.Equal(upDownLeftRight, Links(s));

            // The empty middle row is removed from the list in place, leaving a,b,c above d,e, and
            // the first button becomes selected.
            var rows = new List<List<Button>> { new() { a, b, c }, new(), new() { d, e } };
            rows.AutoSettingNavigate();
            Assert.Equal(2, rows.Count);
            Assert.Same(a.gameObject, EventSystem.current.currentSelectedGameObject);
            // Navigation wraps both ways by default. a goes up and down to d, left to c and right
            // to b. c has no cell below in the short row, so it goes to e, that row's last. e goes
            // up to b and sideways to d.
            Nav(a, d, d, c, b);
            Nav(c, e, e, b, a);
            Nav(e, b, b, d, d);

            rows.Add(new() { f });
            // With loops off, edges lead to the given TopSelectable and RightSelectable, or to
            // null where none is given. f, alone in the last row, goes up to d, down and left to
            // null, and right to right.
            rows.AutoSettingNavigate(new NavigateSetParam { SideLoop = false, VerticalLoop = false, TopSelectable = top, RightSelectable = right });
            Nav(a, top, d, null, b);
            Nav(c, top, e, b, right);
            Nav(f, d, null, null, right);
        }

        [Fact]
        public void J18_Manager_NotInteractableDoesNotSubmit_EnableRestoresEach_SidewaysStopsAtEnds()
        {
            var canvas = MakeCanvas();
            var manager = new GameObject("Manager").AddComponent<DranonorUiSelecterManager>();
            // b横Flg true with loopFlg false links the list sideways without wrapping. a's left and
            // c's right point back at themselves, and no up or down links are set.
            manager.b横Flg = true;
            manager.loopFlg = false;
            var items = Items(manager, canvas);
            Assert.Equal(new[] { null, null, items[0].Selectable, items[1].Selectable }, Links(items[0].Selectable));
            Assert.Same(items[2].Selectable, items[2].Selectable.navigation.selectOnRight);

            // A non-interactable b ignores both click and submit, and after Disable a click on a
            // does nothing either, so both logs stay empty.
            items[1].Selectable.interactable = false;
            Click(items[1]);
            Submit(items[1]);
            manager.Disable();
            Click(items[0]);
            Assert.Equal(("", ""), (items[0].log, items[1].log));
            // Enable restores each item's own interactable state instead of turning all of them
            // on: b stays off.
            manager.Enable();
            Assert.Equal(new[] { true, false, true }, items.Select(i => i.Selectable.interactable));
            Click(items[0]);
            // A click on a gives U then S, the same order b showed in the first test.
            Assert.Equal("US", items[0].log);
        }

        [Fact]
        public void J19_SizesPositionsColoursSpritesResetWiringAndFps()
        {
            EngineHost.RegisterScene("UI", () =>
            {
                var button = Ui<Button>("Button", MakeCanvas(), 0, 0, 200, 50);
                Ui<TextMeshProUGUI>("Label", button, 0, 0, 200, 50);
                button.gameObject.AddComponent<TextButton>();
                button.gameObject.AddComponent<Image>().alphaHitTestMinimumThreshold = 0.5f;
                button.gameObject.AddComponent<ImageHitAlpha>();
            });
            EngineHost.LoadFirstScene("UI");
            var textButton = Object.FindObjectOfType<TextButton>();
            // TextButton is expected to have found the Button and its Label child by load time,
            // and the threshold set to 0.5 at setup reads back as 0.
            Assert.Equal(("Button", "Label", 0f), (textButton.button.name, textButton.text.name, textButton.GetComponent<Image>().alphaHitTestMinimumThreshold));

            var canvas = textButton.transform.parent;
            var panel = Ui("Panel", canvas, 100, 50, 400, 300);
            var child = Ui("Child", panel, 10, 20, 50, 60);
            // SetSize then SetHeight leaves 80 by 30. The canvas anchored position sums the
            // offsets up the chain: 960 + 100 + 10 = 1070 and 540 + 50 + 20 = 610.
            child.SetSize(80, 40);
            child.SetHeight(30);
            Assert.Equal((80f, 30f, new Vector2(1070, 610)), (child.GetWidth(), child.GetHeight(), child.GetCanvasAnchoredPostion()));
            // The delta is the child's offset from the panel, (10, 20).
            Assert.Equal(new Vector2(10, 20), RectTransformExtension.GetUIPositionDelta(child, panel));
            var other = Ui("Other", canvas, -300, -200, 10, 10);
            // MatchPositionTo copies the world position, even though other has a different parent.
            other.MatchPositionTo(child);
            Assert.Equal(child.position, other.position);
            // Scaling the panel by 2 doubles the child's offset inside it: 960 + 100 + 2 * 10 =
            // 1080 and 540 + 50 + 2 * 20 = 630. The scale is then reset for the later asserts.
            panel.localScale = new Vector3(2, 2, 1);
            Assert.Equal(new Vector2(1080, 630), child.GetCanvasAnchoredPostion());
            panel.localScale = Vector3.one;

            var sync = Ui<ContainsSizeSynchro>("Sync", canvas, 0, 0, 10, 20);
            // Points the synchro at the panel and sets its enum field to 1. After a step, its size
            // is expected to be (10, 300): width kept, height taken from the panel's 300.
            Set(sync, "target", panel);
            Set(sync, "_縦シンクロ", 1);
            var row = new GameObject("Row").AddComponent<ObjectLayoutGroup>();
            // The third child (index 2) is expected at 2 * (0.5, 2, 0) = (1, 4, 0).
            row.spanVector3 = new Vector3(0.5f, 2, 0);
            for (int i = 0; i < 3; i++) new GameObject("Cell").transform.SetParent(row.transform);
            // One FPSViewer sits on a legacy Text and one on a TextMeshProUGUI, so both text kinds
            // are checked.
            var fps = new[] { typeof(Text), typeof(TextMeshProUGUI) }.Select(t => new GameObject("Fps", t, typeof(FPSViewer))).ToList();
            string Shown() => fps[0].GetComponent<Text>().text + fps[1].GetComponent<TextMeshProUGUI>().text;
            // A 0.02 s frame shows FPS:50 on both texts, while the 1/120 s frame below is expected
            // to show FPS:60, not 120.
            EngineHost.FrameTime = 0.02f;
            EngineHost.Step();
            Assert.Equal((new Vector2(10, 300), new Vector3(1, 4, 0), "FPS:50FPS:50"), (((RectTransform)sync.transform).sizeDelta, row.transform.GetChild(2).position, Shown()));
            EngineHost.FrameTime = 1f / 120;
            EngineHost.Step();
            Assert.Equal("FPS:60FPS:60", Shown());

            var image = child.gameObject.AddComponent<Image>();
            var kept = Ui<RawImage>("Kept", panel, 0, 0, 10, 10);
            // The group colour is applied to the graphics under the panel, except those listed in
            // notCngGraphics.
            var group = panel.gameObject.AddComponent<CanvasGroupColor>();
            group.notCngGraphics.Add(kept);
            group.SetGroupColor(Color.red);
            // SetAlpha clamps: -1 gives alpha 0 on the red image, and 1.5 gives 1 on the excluded
            // RawImage, which stays white. Calling it on a null Image must not throw.
            image.SetAlpha(-1);
            kept.SetAlpha(1.5f);
            ((Image)null).SetAlpha(1);
            Assert.Equal((new Color(1, 0, 0, 0), Color.white), (image.color, kept.color));

            var sprite = new GameObject("Sprite").AddComponent<SpriteRenderer>();
            // 64x32 pixels at 32 pixels per unit is 2x1 units, and the scale doubles that to 4x2.
            sprite.sprite = Sprite.Create(new Texture2D(64, 32), new Rect(0, 0, 64, 32), Vector2.zero, 32);
            sprite.transform.localScale = new Vector3(2, 2, 1);
            sprite.SetAlpha(0.25f);
            Assert.Equal((new Vector2(4, 2), 0.25f), (sprite.GetSpriteUnitSize(), sprite.color.a));
        }

        [Fact]
        public void J19_Scroll_BottomTopCentreAndAuto_WithPadding_ShortContentGivesZero()
        {
            // The viewport is 200 high and the content 1000, made of padding 10 top and 30 bottom
            // plus ten items 96 high, with a top pivot; the scroll range is therefore 800.
            var scroll = Ui<ScrollRect>("Scroll", MakeCanvas(), 0, 0, 100, 200);
            scroll.viewport = Ui("Viewport", scroll.transform, 0, 0, 100, 200);
            var content = scroll.content = Ui("Content", scroll.viewport, 0, 0, 100, 1000);
            content.anchorMin = content.anchorMax = content.pivot = new Vector2(0.5f, 1);
            var layout = content.gameObject.AddComponent<VerticalLayoutGroup>();
            layout.padding = new RectOffset(0, 0, 10, 30);
            var items = Enumerable.Range(0, 10).Select(i => Ui("Item" + i, content, 0, 0, 100, 96).gameObject).ToList();
            EngineHost.Step();

            // Bottom-aligning the last item gives normalized 0 and moves the content up 800. With
            // the layout passed, the first item's top counts the padding and scrolls fully to 1.
            // Without it, the item's own top at 10 is used: 1 - 10/800 = 0.9875.
            Assert.Equal(0f, scroll.ScrollToBeBottom(items[9], layout));
            Assert.Equal(800f, content.anchoredPosition.y);
            Assert.Equal(1f, scroll.ScrollToBeTop(items[0], layout));
            Assert.Equal(0.9875f, scroll.ScrollToBeTop(items[0]));
            // Item 5 spans 490 to 586, so its centre is 538. Centring it in the 200-high viewport
            // needs a scroll of 438, and 1 - 438/800 = 0.4525.
            Assert.Equal(0.4525f, scroll.CenteringMove(items[5]), 4);
            // Auto picks bottom alignment for the last item (0). For the first item, the expected
            // value below is the same 0.9875 as top alignment without the layout.
            Assert.Equal((0f, 0f), (scroll.ScrollToBeAuto(items[9], layout), scroll.verticalNormalizedPosition));
            scroll.ScrollToBeAuto(items[0], layout);
            Assert.Equal(0.9875f, scroll.verticalNormalizedPosition);

            // Once the content is shorter than the viewport, ScrollToBeTop returns 0 and the
            // content's anchored y is expected at 10.
            content.sizeDelta = new Vector2(100, 150);
            Assert.Equal(0f, scroll.ScrollToBeTop(items[0]));
            Assert.Equal(10f, content.anchoredPosition.y, 3);
        }

        [Fact]
        public void J20_RenderTexturesFollowerCursorAndScreenConversions()
        {
            EngineHost.RegisterScene("UI", () =>
            {
                // 1 world unit a pixel: the camera canvas lies unscaled on the camera's view.
                var main = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
                main.orthographicSize = 540;
                main.transform.position = new Vector3(0, 0, -10);
                var canvas = Ui<CanvasScaler>("CameraCanvas", null, 0, 0, 1920, 1080).GetComponent<Canvas>();
                canvas.renderMode = RenderMode.ScreenSpaceCamera;
                canvas.worldCamera = main;
                // The marker follows a target on the camera canvas. The overlay RawImage gets a
                // render texture, and UICameraView is told which RawImage shows its output and
                // where UI particles live.
                Ui<ObjectToCanvasUiView>("Marker", canvas, 0, 0, 10, 10);
                var screen = Ui<RawImage>("Screen", MakeCanvas(), 0, 0, 1920, 1080);
                screen.gameObject.AddComponent<RawImageToRenderTexture>().targetRenderTexture = new RenderTexture(8, 8, 0);
                var view = new GameObject("UICamera", typeof(Camera)).AddComponent<UICameraView>();
                view.mainUiRawImage = screen;
                view.uiParticleParent = new GameObject("Particles").transform;
            });
            EngineHost.LoadFirstScene("UI");
            var canvases = Object.FindObjectsOfType<Canvas>();
            var target = new GameObject("Target").transform;
            target.position = new Vector3(100, 50, 0);
            var marker = Object.FindObjectOfType<ObjectToCanvasUiView>();
            // After a step, the marker sits on the target's world point, since that canvas maps
            // world units one to one.
            marker.SetTarget(target);
            EngineHost.Step();
            Near(target.position, marker.transform.position);
            var view = Object.FindObjectOfType<UICameraView>();
            // The UI camera draws into a screen-sized texture, and that same texture is shown on
            // the main RawImage.
            var texture = view.camera.targetTexture;
            Assert.Equal((1920, 1080, texture), (texture.width, texture.height, view.mainUiRawImage.texture));
            var drawn = Object.FindObjectOfType<RawImageToRenderTexture>().targetRenderTexture;
            // A non-zero updateCount shows the render texture has been written to.
            Assert.NotEqual(0u, drawn.updateCount);

            // Mouse (1060, 640) is 100 right and 100 up from the screen centre (960, 540), so both
            // canvases report (100, 100).
            EngineHost.SetMousePosition(new Vector2(1060, 640));
            Near(new Vector2(100, 100), canvases[0].GetCursorPosition());
            Assert.Equal((new Vector2(100, 100), false), (canvases[1].GetCursorPosition(), NMouse.IsOutsideScreen()));
            canvases[0].GetComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);
            // The expected z of 10 matches the camera's distance from the target, from -10 to 0.
            Near(new Vector3(100, 50, 10), canvases[0].GetComponent<CanvasScaler>().GetObjectLocalPostion(target));
            // World (100, 50) lands at screen (1060, 590), and at (100, 50) on the camera canvas.
            Near(new Vector2(1060, 590), target.position.ToScreenPositionCaseScreenSpaceOverlay());
            Near(new Vector2(100, 50), target.position.ToScreenPositionCaseScreenSpaceCamera(canvases[0]));
            // The view spans ±960 by ±540. y 500 is inside, but a 50 top gap cuts the limit to
            // 490. x -950 lies beyond the -940 edge that a 20 left gap leaves.
            Assert.Equal((true, false, false), (new Vector2(0, 500).IsInCamera(), new Vector2(0, 500).IsInCamera(gapTop: 50), new Vector2(-950, 0).IsInCamera(gapLeft: 20)));
            EngineHost.SetMousePosition(new Vector2(-1, 5));
            Assert.True(NMouse.IsOutsideScreen());

            // Resizing to 1440 wide frees the old texture and makes a new 1440x1080 one, and the
            // particle parent scales by 1440/1920 = 0.75.
            EngineHost.SetScreenSize(1440, 1080);
            EngineHost.Step();
            Assert.True(texture == null);
            texture = view.camera.targetTexture;
            Assert.Equal((1440, 1080, texture), (texture.width, texture.height, view.mainUiRawImage.texture));
            Assert.Equal(Vector3.one * 0.75f, view.uiParticleParent.localScale);
        }

        [Fact]
        public void J20_CameraAspectFix_LetterboxesWideAndTallScreens_PostFixDrawsThroughATexture()
        {
            var scaler = new GameObject("Canvas").AddComponent<CanvasScaler>();
            var main = new GameObject("Main Camera").AddComponent<Camera>();
            main.gameObject.AddComponent<CameraAspectFix>();
            var post = new GameObject("Post Camera", typeof(Camera)).AddComponent<PostCameraAspectFix>();
            post.mainCamera = main;
            post.postDrawTexture = Ui<RawImage>("Post", scaler, 0, 0, 16, 9);

            // 2560x1080 is wider than 16:9, so a 1920-wide viewport is centred: width 0.75 and x
            // 0.125, matching on height. 1080x1440 is taller: the 16:9 height 607.5 is 0.421875 of
            // 1440, and y = (1 - 0.421875)/2 = 0.2890625, matching on width.
            foreach (var (w, h, rect, match) in new[] { (2560, 1080, new Rect(0.125f, 0, 0.75f, 1), 1f), (1080, 1440, new Rect(0, 0.2890625f, 1, 0.421875f), 0f) })
            {
                EngineHost.SetScreenSize(w, h);
                EngineHost.Step();
                Assert.Equal((rect, rect, match), (main.rect, post.GetComponent<Camera>().rect, scaler.matchWidthOrHeight));
                // The main camera draws into a screen-sized texture that the post RawImage shows.
                // The RawImage's size is its 16x9 start divided by the viewport fractions.
                Assert.Equal((w, h, main.targetTexture), (main.targetTexture.width, main.targetTexture.height, post.postDrawTexture.texture));
                Assert.Equal(new Vector2(16 / rect.width, 9 / rect.height), post.postDrawTexture.rectTransform.sizeDelta);
            }
        }

        [Fact]
        public void J20_HitCheck_EntersOnceAndExitsOnce()
        {
            // The 100x100 rect is centred at screen (960, 540), so along y 540 it covers x 910 to
            // 1010.
            var hit = Ui<RectTransformHitCheck>("Hit", MakeCanvas(), 0, 0, 100, 100);
            // Enter is true only on the first frame inside, and exit only on the first frame
            // outside. Moving within (980) or staying out (1300) reports neither, and re-entering
            // at 960 reports enter again.
            foreach (var (x, enter, exit) in new[] { (1200f, false, false), (960f, true, false), (980f, false, false), (1200f, false, true), (1300f, false, false), (960f, true, false) })
            {
                EngineHost.SetMousePosition(new Vector2(x, 540));
                Assert.Equal((enter, exit), (hit.CheckEnterPointer(), hit.CheckExitPointer()));
            }
        }
    }
}
