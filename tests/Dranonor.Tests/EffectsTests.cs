/*
 * Covers the screen fade, the object pool and the DOTween helpers. MakeFade builds a FadeUI with
 * its private material, render texture and rule texture set through reflection, adds N_Fade and
 * N_FadeManager, and steps one frame. The fade tests then drive N_FadeManager.Instance and advance
 * time with EngineHost.Run, checking FadeUI.Range, the material and the RawImage. The pool tests
 * use Bullet to count the Initialize and Release calls made by N_PoolManager and PoolObject. The
 * tween tests check positions after timed runs, including tweens grouped by owner and id through
 * SetTargetId.
 */
using System;
using System.Reflection;
using DG.Tweening;
using Dranonor.Extensions;
using Dranonor.Extensions.UnityEngine.UI;
using DSystem.Pool;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Dranonor.Tests
{
    public class EffectsTests : EngineTest
    {
        public class Bullet : PoolMonoBehaviour
        {
            public int initialized, released;
            public override void Initialize() => initialized++;
            public override void Release() => released++;
        }

        /// <summary>A fade object as the editor would make it: N_FadeManager, N_Fade and FadeUI with its material, render texture and rule.</summary>
        private static FadeUI MakeFade(out Material material, out Texture rule)
        {
            var ui = new GameObject("Fade").AddComponent<FadeUI>();
            material = new Material(Shader.Find("Fade"));
            rule = new Texture2D(8, 8);
            // Sets the private material, render texture and rule texture; the rule is later
            // expected as the material's mainTexture.
            foreach (var (field, value) in new (string, object)[] { ("mat", material), ("rt", new RenderTexture(8, 8, 0)), ("texture", rule) })
                typeof(FadeUI).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ui, value);
            ui.gameObject.AddComponent<N_Fade>();
            ui.gameObject.AddComponent<N_FadeManager>();
            // One frame lets the added components start before tests call N_FadeManager.Instance.
            EngineHost.Step();
            return ui;
        }

        [Fact]
        public void J12_Fade_OutAndIn_ColourTexture_DrawsTheRange()
        {
            var ui = MakeFade(out var material, out var rule);
            var image = ui.GetComponent<RawImage>();
            Assert.Equal(Color.black, image.color);

            int done = 0;
            // A 0.5 s fade out is about half done after 0.25 s. After 0.55 s the range, mirrored
            // in the material's _Range, is 1, and the callback has run once.
            N_FadeManager.Instance.FadeOut(0.5f, () => done++);
            EngineHost.Run(0.25f);
            Assert.InRange(ui.Range, 0.4f, 0.6f);
            EngineHost.Run(0.3f);
            Assert.Equal(1f, ui.Range);
            Assert.Equal(1f, material.GetFloat("_Range"));
            Assert.Same(rule, material.mainTexture);
            Assert.True(ui.GetComponent<Mask>().enabled);
            Assert.Equal(1, done);

            N_FadeManager.Instance.FadeIn(0.5f);
            EngineHost.Run(0.6f);
            Assert.Equal(0f, material.GetFloat("_Range"));

            var tex = new Texture2D(4, 4);
            EngineHost.RegisterResource("Fade/Rule", tex);
            // The texture is loaded from Resources by path and goes to the RawImage.
            N_FadeManager.Instance.SetFadeTexture("Fade/Rule");
            N_FadeManager.Instance.SetFadeColor(Color.red);
            Assert.Same(tex, image.texture);
            Assert.Equal(Color.red, image.color);
        }

        [Fact]
        public void J12_FadeAction_RunsOnce_SetRangeStopsTheFade_NoFadeDoesNothing()
        {
            var ui = MakeFade(out _, out _);
            var manager = N_FadeManager.Instance;
            int outs = 0, ins = 0;
            manager.FadeOut(0.2f, () => outs++);
            // A 1 s run, well past the 0.2 s fade, still calls the callback only once.
            EngineHost.Run(1f);
            Assert.Equal(1, outs);

            manager.FadeIn(0.5f, () => ins++);
            EngineHost.Run(0.2f);
            // SetRange midway through the fade in stops it: the range stays 0.75 and the fade-in
            // callback never runs.
            manager.SetRange(0.75f);
            EngineHost.Run(1f);
            Assert.Equal(0.75f, ui.Range);
            Assert.Equal(0, ins);
            Assert.Equal(1, outs);

            // With N_Fade destroyed, and one frame for the destroy to take effect, fade calls
            // change nothing and run no callback.
            UnityEngine.Object.Destroy(ui.GetComponent<N_Fade>());
            EngineHost.Step();
            manager.FadeIn(0.1f);
            manager.FadeIn(0.1f, () => ins++);
            manager.FadeOut(0.1f);
            EngineHost.Run(0.5f);
            Assert.Equal(0.75f, ui.Range);
            Assert.Equal(0, ins);
        }

        [Fact]
        public void J13_Pool_GetRelease_ReusesTheClone()
        {
            var manager = new GameObject("Pools").AddComponent<N_PoolManager>();
            var prefab = new GameObject("Bullet").AddComponent<Bullet>();
            prefab.transform.position = new Vector3(5, 5, 0);
            var parent = new GameObject("Parent").transform;
            parent.position = new Vector3(1, 2, 0);

            // The first Get makes a Bullet_Pool child of the manager and a clone under the given
            // parent. The clone sits at the world origin despite the parent's and the prefab's
            // positions, and is keyed by the prefab's instance id.
            var a = manager.Get(prefab, parent);
            Assert.NotSame(prefab, a);
            Assert.Equal("Bullet_Pool", manager.transform.GetChild(0).name);
            Assert.Same(parent, a.transform.parent);
            Assert.Equal(Vector3.zero, a.transform.position);
            Assert.True(a.gameObject.activeSelf);
            Assert.Equal(prefab.GetInstanceID(), a.poolObjectsKey);
            Assert.Equal(1, a.initialized);

            int inits = 0, releases = 0;
            a.onInitializedAction = () => inits++;
            a.onReleasedAction = () => releases++;
            int stopped = 0;
            a.onParticleSystemStoppedAction = () => stopped++;
            // Stopping the added ParticleSystem fires the stopped action at once.
            a.gameObject.AddComponent<ParticleSystem>().Stop();
            Assert.Equal(1, stopped);
            manager.Release(a);
            Assert.False(a.gameObject.activeSelf);
            Assert.Equal((1, 1), (a.released, releases));

            // The released clone comes back and is initialized again; with it in use, the next Get
            // makes a new clone under Bullet_Pool.
            var b = manager.Get(prefab);
            Assert.Same(a, b);
            Assert.True(b.gameObject.activeSelf);
            Assert.Equal((2, 1), (b.initialized, inits));
            var c = manager.Get(prefab);
            Assert.NotSame(a, c);
            Assert.Same(manager.transform.Find("Bullet_Pool"), c.transform.parent);
        }

        [Fact]
        public void J13_Pool_ReleaseOfAStranger_ManagerDeactivates_PoolThrowsWithItsName()
        {
            var manager = new GameObject("Pools").AddComponent<N_PoolManager>();
            var stranger = new GameObject("Stranger").AddComponent<Bullet>();
            // The manager only deactivates an object it never made, and does not call its Release.
            manager.Release(stranger);
            Assert.False(stranger.gameObject.activeSelf);
            Assert.Equal(0, stranger.released);

            var pool = new PoolObject<Bullet>(new GameObject("Bullet").AddComponent<Bullet>());
            var first = pool.Get();
            pool.Get();
            pool.Release(first);
            // PoolCount counts the idle object, not the one still out.
            Assert.Equal(1, pool.PoolCount);
            // Releasing an object this pool never gave out throws, and the message names the
            // object.
            var e = Assert.Throws<Exception>(() => pool.Release(stranger));
            Assert.Contains("Stranger", e.Message);
        }

        [Fact]
        public void J15_MoveAddXY_AnchorPosTo()
        {
            var t = new GameObject("Mover").transform;
            t.localPosition = new Vector3(2, 3, 4);
            // Adding 3 to x over 0.5 s from 2 gives about 3.5 halfway and 5 at the end; the later
            // add to y leaves y at 2 and z untouched.
            t.DOLocalMoveAddX(3, 0.5f);
            EngineHost.Run(0.25f);
            Assert.Equal(3.5f, t.localPosition.x, 1);
            EngineHost.Run(0.3f);
            t.DOLocalMoveAddY(-1, 0.5f);
            EngineHost.Run(0.6f);
            Assert.Equal(new Vector3(5, 2, 4), t.localPosition);

            var canvas = new GameObject("Canvas").AddComponent<RectTransform>();
            canvas.position = new Vector3(100, 50, 0);
            var self = new GameObject("Self").AddComponent<RectTransform>();
            self.SetParent(canvas, false);
            var destination = new GameObject("Destination").AddComponent<RectTransform>();
            destination.position = new Vector3(300, 200, 0);
            // The destination at (300, 200) plus the offset (10, -5) gives the expected world
            // position (310, 195).
            self.DoAnchoredPosTo(destination, 0.5f, new Vector2(10, -5));
            EngineHost.Run(0.6f);
            Assert.Equal(new Vector3(310, 195, 0), self.position);
        }

        [Fact]
        public void J15_DemoButtons_TargetIdReplacesTheRunningTween_PlainMoveDoesNot()
        {
            var demo = new GameObject("Demo").AddComponent<DemoDranonorDoTween>();
            demo.testObject = new GameObject("Test");
            var t = demo.testObject.transform;
            demo.TestDoTweenBtn2();
            EngineHost.Run(1.1f);
            Assert.Equal(-400f, t.localPosition.x);

            demo.TestDoTweenBtn1();
            EngineHost.Run(0.5f);
            Assert.Equal(-200f, t.localPosition.x, 0);
            // A second Btn1 press mid-run does not replace the running tween, and x ends back at
            // -400.
            demo.TestDoTweenBtn1();
            EngineHost.Run(0.5f);
            Assert.Equal(-300f, t.localPosition.x, 0);
            EngineHost.Run(1.6f);
            Assert.Equal(-400f, t.localPosition.x);

            demo.TestDoTweenBtn2();
            EngineHost.Run(0.5f);
            // A second Btn2 press shares the target id and replaces the running tween, ending at
            // 400.
            demo.TestDoTweenBtn2();
            EngineHost.Run(2f);
            Assert.Equal(400f, t.localPosition.x);
        }

        [Fact]
        public void J15_TargetIdOverloads_Replace_TweenDiesWithItsGameObject()
        {
            var owner = new GameObject("Owner").AddComponent<DemoDranonorDoTween>();
            var t = new GameObject("Mover").transform;
            t.DOLocalMoveX(100, 2).SetTargetId(owner, 7);
            // Same owner and id 7, given once as the component and once as its GameObject, so the
            // second tween replaces the first and x ends at -10.
            t.DOLocalMoveX(-10, 0.5f).SetTargetId(owner.gameObject, 7);
            EngineHost.Run(2.5f);
            Assert.Equal(-10f, t.localPosition.x);
            // The id "s" passed as object and as string matches too, so x ends at -20.
            t.DOLocalMoveX(100, 2).SetTargetId(owner, (object)"s");
            t.DOLocalMoveX(-20, 0.5f).SetTargetId(owner, "s");
            EngineHost.Run(2.5f);
            Assert.Equal(-20f, t.localPosition.x);

            bool completed = false;
            t.DOLocalMoveX(500, 1).SetTargetId(owner, 9).onComplete = () => completed = true;
            EngineHost.Run(0.5f);
            // Destroying the owner's GameObject kills its tweens: x freezes part way, between 200
            // and 300, and onComplete never runs.
            UnityEngine.Object.Destroy(owner.gameObject);
            EngineHost.Step();
            var stopped = t.localPosition.x;
            EngineHost.Run(1f);
            Assert.Equal(stopped, t.localPosition.x);
            Assert.InRange(stopped, 200f, 300f);
            Assert.False(completed);
        }
    }
}
