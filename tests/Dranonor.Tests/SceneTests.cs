/*
 * Exercises the scene framework through small recording types. Two scenes log each lifecycle step,
 * with the manager's IsApply and IsIn flags, into the shared Events list. Presenters count
 * initialisations, a ticker counts each update callback, and phases log entry and exit. Boot
 * registers a manager scene and both scenes, loads SceneA and usually steps until it is in. The
 * tests then check transition order, the held loading transition, singleton and focus handling,
 * phase nesting, presenter lookup and when NMonoBehaviour callbacks begin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using _myProject.Script._NLib.N_Lib.Precenter;
using Dranonor.Phase;
using Dranonor.View;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

namespace Dranonor.Tests
{
    /// <summary>
    /// Each param names its target scene through SceneName, so a ParamB passed to Transition brings
    /// in the scene registered as SceneB.
    /// </summary>
    public class ParamA : SceneParam
    {
        public override string SceneName => "SceneA";
    }

    public class ParamB : SceneParam
    {
        public override string SceneName => "SceneB";
    }

    /// <summary>A scene of one's own that records its steps (with IsApply/IsIn as +/-) in SceneTests.Events.</summary>
    public abstract class RecordingScene<T> : SceneBase<T> where T : SceneParam, new()
    {
        /// <summary>
        /// Keeps the exact instance passed to Apply, so tests can assert with Assert.Same that the
        /// param given to Transition arrived.
        /// </summary>
        public T applied;
        /// <summary>
        /// Counted rather than logged, so per-frame calls do not flood Events.
        /// </summary>
        public int starts, updates;

        private void Rec(string what) => SceneTests.Rec(name + " " + what);
        /// <summary>
        /// Awake records whether the manager's loading object is active at that moment; J5 expects
        /// it shown while the next scene loads.
        /// </summary>
        public override void AwakeVoid() => Rec("load" + (SceneTests.Loading != null && SceneTests.Loading.activeSelf ? " (loading shown)" : ""));
        public override void StartVoid() => starts++;
        public override void UpdateVoid() => updates++;
        private void OnDestroy() => Rec("unload");

        public override IEnumerator Initialize()
        {
            Rec("Initialize");
            yield return null;
        }

        public override IEnumerator Apply(T param)
        {
            applied = param;
            Rec("Apply");
            yield return null;
        }

        public override IEnumerator In()
        {
            Rec("In");
            yield return null;
        }

        public override IEnumerator Out()
        {
            Rec("Out");
            yield return null;
        }

        public override IEnumerator Exit()
        {
            Rec("Exit");
            // Logs first, then returns the base Exit coroutine so its own steps still run.
            return base.Exit();
        }
    }

    public class SceneA : RecordingScene<ParamA>
    {
    }

    public class SceneB : RecordingScene<ParamB>
    {
    }

    public class PresA : NScenePresenter
    {
        public int inits;
        /// <summary>
        /// Counts calls, so J6 can check that each presenter is initialised exactly once.
        /// </summary>
        public override void Initialize() => inits++;
    }

    public class PresB : PresA
    {
    }

    /// <summary>
    /// Counts each callback kind separately, so J7 can compare per-frame, fixed-step and
    /// NUpdate_FPS rates.
    /// </summary>
    public class Ticker : NMonoBehaviour
    {
        public int awakes, starts, updates, fixedTicks, fpsTicks;
        public override void NAwake() => awakes++;
        public override void NStart() => starts++;
        public override void NUpdate() => updates++;
        public override void NUpdate_Fixed() => fixedTicks++;
        public override void NUpdate_FPS() => fpsTicks++;
    }

    public class Counter : Singleton_MonoBehaviour<Counter>
    {
    }

    public class Ph : AScenePhase
    {
        public int updates;

        public Ph(string name)
        {
            // The in and out coroutines are created here at construction. Mark records whether
            // IsPhaseIn is already true when it runs, which J6 expects on exit but not on entry.
            PhaseInAction = Mark(name + " in");
            PhaseOutAction = Mark(name + " out");
            PhaseUpdateAction = () => updates++;
        }

        private IEnumerator Mark(string what)
        {
            SceneTests.Events.Add(what + (IsPhaseIn ? " (IsPhaseIn)" : ""));
            yield return null;
        }
    }

    public class Wait : N_PresenterBase<float>
    {
        private float _seconds;
        /// <summary>
        /// Stores the duration that Execute waits for.
        /// </summary>
        public override void Apply(float param, Action onCompleate = null) => _seconds = param;
        /// <summary>
        /// NCoroutine.WaitFixedTime is scaled by Time.timeScale, as J6's timing shows.
        /// </summary>
        protected override IEnumerator Execute() => NCoroutine.WaitFixedTime(_seconds);
    }

    public class SceneTests : EngineTest
    {
        /// <summary>
        /// These are static because the scene components write through SceneTests.Rec without a
        /// test instance. The constructor resets them because xUnit builds a new instance for each
        /// test.
        /// </summary>
        internal static readonly List<string> Events = new List<string>();
        internal static GameObject Loading;

        public SceneTests()
        {
            Events.Clear();
            Loading = null;
        }

        /// <summary>
        /// Appends IsApply then IsIn as + or -. For example, "B In +-" means B's In ran with
        /// IsApply already true but IsIn still false.
        /// </summary>
        internal static void Rec(string what) =>
            Events.Add(what + " " + (N_SceneManager.IsApply ? "+" : "-") + (N_SceneManager.IsIn ? "+" : "-"));

        private static GameObject Child(Transform parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            return go;
        }

        /// <summary>Registers the two scenes and the manager scene, loads SceneA first and runs until it is in.</summary>
        private static SceneA Boot(bool untilIn = true)
        {
            // The common manager scene builds the N_SceneManager with a Loading child as its
            // loading object and keeps that child in the static field for scenes and asserts.
            EngineHost.RegisterScene(N_SceneManager.CommonSceneName, () =>
            {
                var manager = new GameObject("N_SceneManager").AddComponent<N_SceneManager>();
                manager.loadingObject = Loading = Child(manager.transform, "Loading");
            });
            EngineHost.RegisterScene("SceneA", () =>
            {
                var root = new GameObject("A").AddComponent<SceneA>();
                // SceneA's root holds the scene, a Presenter child with PresA and a View below
                // that with a Ticker, so J6 can find PresA starting from the view.
                Child(Child(root.transform, "Presenter").AddComponent<PresA>().transform, "View").AddComponent<Ticker>();
            });
            // SceneB has no presenter, only a View with a Ticker directly under its root.
            EngineHost.RegisterScene("SceneB", () => Child(new GameObject("B").AddComponent<SceneB>().transform, "View").AddComponent<Ticker>());
            EngineHost.LoadFirstScene("SceneA");
            // With untilIn false, the caller gets SceneA while it is still being set up, which the
            // phase and ticker tests need to watch the time before Apply.
            if (untilIn) StepUntil(() => N_SceneManager.IsIn);
            return Object.FindObjectOfType<SceneA>();
        }

        private static void StepUntil(Func<bool> done)
        {
            // Bounded at 600 steps, so a condition that never holds ends in the assert below
            // instead of hanging.
            for (int i = 0; i < 600 && !done(); i++) EngineHost.Step();
            Assert.True(done());
        }

        /// <summary>Runs until the scene whose root has that name is in.</summary>
        private static void StepUntilIn(string root) => StepUntil(() => N_SceneManager.IsIn && Events.Any(e => e.StartsWith(root + " In")));

        [Fact]
        public void J5_Transition_OutExitUnloadLoadInitializeApplyIn_WithTheParam()
        {
            Boot();
            // Clearing after Boot leaves only the transition's own steps.
            Events.Clear();
            var param = new ParamB();
            N_SceneManager.Instance.Transition(param, () => Rec("onLoadComp"));
            StepUntilIn("B");

            // A's Out and Exit run with both flags +, then A unloads. B loads with both flags -
            // and the loading object shown. The callback fires after the load and before
            // Initialize. IsApply turns true between Apply and In, while In still sees IsIn false.
            Assert.Equal(new[]
            {
                "A Out ++", "A Exit ++", "A unload ++", "B load (loading shown) --", "onLoadComp --",
                "B Initialize --", "B Apply --", "B In +-"
            }, Events);
            var b = Object.FindObjectOfType<SceneB>();
            Assert.Same(param, b.applied);
            // Loading is hidden again, the active scene is SceneB and SceneA is no longer loaded.
            Assert.False(Loading.activeSelf);
            Assert.Equal("SceneB", SceneManager.GetActiveScene().name);
            Assert.False(SceneManager.GetSceneByName("SceneA").isLoaded);
            Assert.DoesNotContain("Error", Log);
        }

        [Fact]
        public void J5_LoadingScene_HeldAtNinetyPercent_ThenTransition_ErrorWithoutStart()
        {
            Boot();
            Events.Clear();
            var manager = N_SceneManager.Instance;
            // Calling the transition before LoadingSceneStart is expected only to log an error and
            // start nothing.
            manager.LoadingSceneTransition(new ParamB());
            Assert.Contains("LoadingSceneTransition()は、LoadingScene()を実行してから呼び出してください", Log);

            var progress = new List<float>();
            // progress.Add receives each load progress that is reported.
            manager.LoadingSceneStart(new ParamB(), progress.Add);
            EngineHost.Step(10);
            Assert.NotEmpty(progress);
            // Progress stays below 1 while the load is held waiting, and no part of the switch has
            // begun: B is not loaded and A's Out has not run.
            Assert.All(progress, p => Assert.InRange(p, 0f, 0.99f));
            Assert.Contains("ロード切り替え待ち", Log);
            Assert.False(SceneManager.GetSceneByName("SceneB").isLoaded);
            Assert.DoesNotContain(Events, e => e.StartsWith("A Out"));

            var param = new ParamB();
            manager.LoadingSceneTransition(param);
            StepUntilIn("B");
            Assert.Same(param, Object.FindObjectOfType<SceneB>().applied);
            // Each entry is cut at its last space to drop the flags. The filter removes an entry
            // ending in " load"; "A unload" stays, because "unload" has no space before "load".
            Assert.Equal(new[] { "A Out", "A Exit", "A unload", "B Initialize", "B Apply", "B In" },
                Events.Select(e => e.Substring(0, e.LastIndexOf(' '))).Where(e => !e.EndsWith(" load")));
        }

        [Fact]
        public void J5_ManagerScene_Singletons_LoadIfNotLoaded_QuitAndFocus()
        {
            Boot();
            Assert.True(GameManager.IsLoaded);
            Assert.Equal("SceneA", SceneManager.GetActiveScene().name);
            var counter = Counter.Instance;
            // Boot registers no Manager_Scene, yet the singleton is expected to live in a scene of
            // that name.
            Assert.Equal("Manager_Scene", counter.gameObject.scene.name);
            // A second Counter is destroyed within one step and the duplicate is logged, while
            // Instance still points at the first.
            var duplicate = new GameObject("Dup").AddComponent<Counter>();
            EngineHost.Step();
            Assert.True(duplicate == null);
            Assert.Contains("シングルトン重複：Dup：削除", Log);
            Assert.Same(counter, Counter.Instance);

            // Requests for scenes already loaded, including the repeated SceneB, must not add
            // copies: the list below holds each scene once.
            NSceneManager.LoadSceneIfNotAlreadyLoaded(N_SceneManager.CommonSceneName);
            NSceneManager.LoadSceneIfNotAlreadyLoaded("SceneB");
            NSceneManager.LoadSceneIfNotAlreadyLoaded("SceneB");
            EngineHost.Step();
            var names = Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name).ToList();
            Assert.Equal(new[] { "SceneA", "N_SceneManager", "Manager_Scene", "SceneB" }, names);

            var manager = N_SceneManager.Instance;
            var heard = new List<string>();
            manager.onApplicationFocusEnter.AddListener(() => heard.Add("enter"));
            manager.onApplicationFocusExit.AddListener(() => heard.Add("exit"));
            manager.onApplicationQuitAction.AddListener(() => heard.Add("quit"));
            // Losing focus, regaining it and quitting must reach the three UnityEvents in that
            // order.
            EngineHost.Focus(false);
            EngineHost.Focus(true);
            EngineHost.Quit();
            Assert.Equal(new[] { "exit", "enter", "quit" }, heard);
        }

        [Fact]
        public void J6_Phases_ChildEndsFirst_UpdatesHeldUntilApplied()
        {
            // Phases are set before the scene is in, to check that their updates are held until
            // Apply.
            var a = Boot(untilIn: false);
            Ph p1 = new Ph("P1"), c1 = new Ph("C1"), p2 = new Ph("P2");
            a.scenePhaseManager.CngPhase(p1);
            EngineHost.Step();
            // C1 is nested under P1 through P1's own phase manager.
            p1.scenePhaseManager.CngPhase(c1);
            EngineHost.Step();
            Assert.False(N_SceneManager.IsApply);
            // Nothing updates while IsApply is false: both phases and the scene's UpdateVoid stay
            // at zero.
            Assert.Equal(0, p1.updates + c1.updates + a.updates);

            StepUntil(() => N_SceneManager.IsIn);
            Assert.True(p1.updates > 0 && c1.updates > 0 && a.updates > 0);
            Assert.True(p1.IsPhaseIn && c1.IsPhaseIn);
            Events.Clear();
            a.scenePhaseManager.CngPhase(p2);
            EngineHost.Step(5);
            // Requesting the current phase again must log nothing: Events holds only the three
            // entries of the first switch.
            a.scenePhaseManager.CngPhase(p2);
            EngineHost.Step(5);
            // Child C1 leaves before its parent P1, and P2 enters only after both have left. Each
            // out sees IsPhaseIn true, while P2's in sees it false.
            Assert.Equal(new[] { "C1 out (IsPhaseIn)", "P1 out (IsPhaseIn)", "P2 in" }, Events);
            Assert.True(p2.IsPhaseIn);
            Assert.True(a.scenePhaseManager.PhaseTypeCheck<Ph>());

            // ExitPhase runs P2's out and leaves no Ph phase current.
            a.scenePhaseManager.ExitPhase();
            EngineHost.Step();
            Assert.Equal("P2 out (IsPhaseIn)", Events.Last());
            Assert.False(a.scenePhaseManager.PhaseTypeCheck<Ph>());
        }

        [Fact]
        public void J6_Presenters_GetPAddsMissing_GetThrows_PlayWaitsGameTime()
        {
            var a = Boot();
            var presenter = Object.FindObjectOfType<PresA>();
            var view = Object.FindObjectOfType<Ticker>();
            // Booting initialised PresA once and started SceneA once.
            Assert.Equal((1, 1), (presenter.inits, a.starts));
            Assert.Same(presenter, a.GetP<PresA>());
            // Get finds PresA from the view beneath it, but throws with this message for a type
            // that is not attached. GetP instead adds a missing presenter to the scene root,
            // initialises it once, logs that in colour and returns the same component on later
            // calls.
            Assert.Same(presenter, NScenePresenter.Get<PresA>(view));
            var error = Assert.Throws<Exception>(() => { NScenePresenter.Get<PresB>(view); });
            Assert.Equal("PresBがアタッチされていません", error.Message);

            var added = a.GetP<PresB>();
            Assert.Same(a.gameObject, added.gameObject);
            Assert.Equal(1, added.inits);
            Assert.Same(added, a.GetP<PresB>());
            Assert.Contains("<color=#FFEB04FF>PresBをSceneBaseに追加しました</color>", Log);

            var wait = new Wait();
            wait.Apply(0.5f);
            var done = false;
            // At timeScale 0.5, the 0.5 s wait needs 1.0 s of real time: after 0.9 s it is still
            // pending, and after 1.1 s it has finished.
            Time.timeScale = 0.5f;
            wait.Play(view, () => done = true);
            EngineHost.Run(0.9f);
            Assert.False(done);
            EngineHost.Run(0.2f);
            Assert.True(done);
        }

        [Fact]
        public void J7_NMonoBehaviour_StartsWhenApplied_UpdatesOnlyWhileApplied()
        {
            Boot(untilIn: false);
            var ticker = Object.FindObjectOfType<Ticker>();
            EngineHost.Step();
            // Before Apply, the view's Ticker gets no NAwake, NStart or NUpdate at all; once in,
            // NAwake and NStart have each run once.
            Assert.Equal(0, ticker.awakes + ticker.starts + ticker.updates);
            StepUntil(() => N_SceneManager.IsIn);
            Assert.Equal((1, 1), (ticker.awakes, ticker.starts));

            // Frames are 1/60 s apart, as the 60 updates show, and the fixed step is 1/30 s. So
            // one second gives 60 updates, 30 fixed ticks and 30 FPS ticks. At timeScale 0.5 only
            // the fixed ticks halve, to 15.
            Time.fixedDeltaTime = 1f / 30f;
            ticker.updates = ticker.fixedTicks = ticker.fpsTicks = 0;
            EngineHost.Run(1f);
            Assert.Equal((60, 30, 30), (ticker.updates, ticker.fixedTicks, ticker.fpsTicks));
            Time.timeScale = 0.5f;
            ticker.updates = ticker.fixedTicks = ticker.fpsTicks = 0;
            EngineHost.Run(1f);
            Assert.Equal((60, 15, 30), (ticker.updates, ticker.fixedTicks, ticker.fpsTicks));

            N_SceneManager.Instance.Transition(new ParamB());
            Ticker next = null;
            // Steps until B is in and its Ticker has started, checking each frame that the new
            // Ticker gets nothing while IsApply is false. next is looked up lazily because
            // SceneB's objects exist only after it loads.
            for (int i = 0; i < 600 && !(N_SceneManager.IsIn && next?.starts > 0); i++)
            {
                EngineHost.Step();
                next = next ?? Object.FindObjectOfType<SceneB>()?.GetComponentInChildren<Ticker>();
                if (next != null && !N_SceneManager.IsApply) Assert.Equal(0, next.awakes + next.starts + next.updates);
            }
            Assert.Equal((1, 1), (next.awakes, next.starts));
            // One more step after start is enough for per-frame updates to run.
            EngineHost.Step();
            Assert.True(next.updates > 0);
        }
    }
}
