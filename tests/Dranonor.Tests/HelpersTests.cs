/*
 * Tests for the project's helper extensions (maths, direction checks, collections, data tables,
 * path trees, scene objects, rigidbodies, sibling order, animators and animation combos), run
 * through EngineHost. Each test builds its objects, drives frames with EngineHost.Step or Run
 * where the behaviour under test is deferred to a later frame, then asserts on results or on event
 * logs. Animator tests share two builders: NewAnimator adds one state per tuple, and Events makes
 * a behaviour that records each callback as "state event". The console text captured by EngineTest
 * is read through Log.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using _myProject.Script._NLib.N_Lib.UnityEngine;
using Dranonor._DataBase;
using Dranonor.Extensions;
using Dranonor.Extensions.UnityEngine;
using UnityEngine;
using Xunit;

namespace Dranonor.Tests
{
    public class HelpersTests : EngineTest
    {
        /// <summary>
        /// The only field set by the constructor is private, so reading State back from a copy
        /// shows whether the copy carried a private field declared on the base class.
        /// </summary>
        public abstract class Item
        {
            private string _state;
            public string Name;
            protected Item(string state) => _state = state;
            public string State => _state;
        }

        public class Lamp : Item
        {
            private Lamp() : base(null) { }
            public Lamp(string state) : base(state) { }
        }

        /// <summary>
        /// Rotates the unit x vector, so Dir(90) gives (0, 1); the direction tests use it to land
        /// just inside or just outside a sector edge.
        /// </summary>
        static Vector2 Dir(float degrees) => new Vector2(1, 0).RotateVector2(degrees);

        static GameObject Child(string name, GameObject parent)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go;
        }

        [Fact]
        public void Maths_AnglesVectorsColoursFramesAndDebug()
        {
            // From (2, 1) to (2, 3) the difference is (0, 2), which points straight up, giving 90
            // degrees.
            Assert.Equal(90f, new Vector2(2, 1).GetAngle(new Vector2(2, 3)), 3);
            Assert.Equal(-45f, NVector2.GetAngle(Vector2.zero, new Vector2(1, -1)), 3);
            Assert.True(NVector2.GetDirection(new Vector2(1, 1), new Vector2(1, 5)) == new Vector2(0, 1));
            Assert.True(Dir(90) == new Vector2(0, 1));
            // SetX and SetZ each replace one component, so (1, 2, 3) becomes (7, 2, 9); adding
            // zero and cloning must leave it unchanged.
            Assert.Equal(new Vector3(7, 2, 9), new Vector3(1, 2, 3).SetX(7).SetZ(9).AddValue(Vector3.zero).Clone());
            // IsBetween(3, 1, 1) is true and IsBetween(1, 3, 3.01) is false, so the test expects
            // the bounds in either order, with an equal lower and upper bound still counting as a
            // match.
            Assert.True(NMathf.IsBetween(3, 1, 1) && !NMathf.IsBetween(1, 3, 3.01f));
            Assert.Equal(0.25f, NColor.ChangeAlpha(Color.red, 0.25f).a);
            Assert.Equal(NColor.HexToColor("#FF8000"), NColor.HexToColor("ff8000"));
            // 0x80 is 128, so the green channel is 128/255; the line before shows a leading '#'
            // and letter case make no difference.
            Assert.Equal(128 / 255f, NColor.HexToColor("FF8000").g);
            // 1.5 s giving 90 frames and 30 frames giving 0.5 s both imply a rate of 60 frames per
            // second.
            Assert.Equal(90, NFrame.ConvertSecToFrame(1.5f));
            Assert.Equal(0.5f, NFrame.ConvertFrameToSec(30));
            NDebug.LogColor("hi", Color.red);
            Assert.Contains("<color=#FF0000FF>hi</color>", Log);
            EngineHost.Step();
            // After a single step, the frame rate read back is 60.
            Assert.Equal(60f, NDebug.GetFps(), 2);
            var b = new GameObject("b");
            b.transform.position = new Vector3(-1, 0, 5);
            // a sits at the origin and b at (-1, 0, 5), so the angle points along negative x, 180
            // degrees, and z plays no part.
            Assert.Equal(180f, new GameObject("a").GetAngle2D(b), 3);
        }

        [Fact]
        public void DirectionChecks_DeadZoneAndSectorEdges()
        {
            // Both components below 0.1 count as no direction, while an x of exactly 0.1 already
            // reads as right.
            Assert.False(new Vector2(0.09f, -0.09f).RightCheck());
            Assert.True(new Vector2(0.1f, 0).RightCheck());
            // Each direction covers about 60 degrees around its axis: right spans roughly -30 to
            // 30, so 61 degrees reads as up only, and 59 degrees lies in the unclaimed diagonal
            // band between right and up.
            Assert.True(Dir(61).UpCheck() && !Dir(61).RightCheck());
            Assert.False(Dir(59).UpCheck() || Dir(59).RightCheck());
            Assert.True(Dir(29).RightCheck() && Dir(-29).RightCheck() && !Dir(-31).RightCheck());
            Assert.True(Dir(-61).DownCheck() && !Dir(-59).DownCheck());
            // Left wraps across 180 degrees, so 179, -179 and 151 are left, while 149 and -149
            // fall just outside it.
            Assert.True(Dir(179).LeftCheck() && Dir(-179).LeftCheck() && Dir(151).LeftCheck());
            Assert.False(Dir(149).LeftCheck() || Dir(-149).LeftCheck());
        }

        [Fact]
        public void Collections_ListsTablesCopiesIdsPathsAndNames()
        {
            var list = new List<int> { 1, 2, 3, 4 };
            var copy = list.CopyList();
            // TopToBtm moves the first item to the end: [1,2,3,4] becomes [2,3,4,1]. Two BtmToTop
            // calls then move the last item to the front twice: [1,2,3,4], then [4,1,2,3].
            copy.TopToBtm();
            Assert.Equal(new[] { 2, 3, 4, 1 }, copy);
            copy.BtmToTop();
            copy.BtmToTop();
            Assert.Equal(new[] { 4, 1, 2, 3 }, copy);
            copy.Shuffle();
            Assert.Equal(list, copy.OrderBy(x => x));
            Assert.Contains(list.GetRandom(), list);
            // SetActiveAll returns the list it was given, so it can be chained directly onto the
            // constructor.
            var objects = new List<GameObject> { new GameObject("x"), new GameObject("y") }.SetActiveAll(false);
            Assert.All(objects, o => Assert.False(o.activeSelf));

            var table = new DataTable("Items");
            table.Columns.Add("id", typeof(int));
            table.Columns.Add("name");
            table.Rows.Add(1, "a");
            table.Rows.Add(2, "b");
            Assert.Same(table, new List<DataTable> { new DataTable("Other"), table }.GetDt_Name("Items"));
            var nl = System.Environment.NewLine;
            // Each row is written as its cells, each followed by a tab, then a line break, giving
            // "1\ta\t" and "2\tb\t".
            Assert.Equal("1\ta\t" + nl + "2\tb\t" + nl, table.CheckTextData());
            var same = table.Copy();
            // CheckModifiedDt returns true while the two tables hold the same cells; after one
            // cell changes, or against null, it returns false.
            Assert.True(table.CheckModifiedDt(same));
            same.Rows[1]["name"] = "c";
            Assert.False(table.CheckModifiedDt(same) || table.CheckModifiedDt(null));

            var data = new PathData { Name = "n" };
            var dataCopy = data.DeepCopy();
            Assert.True(dataCopy != data && dataCopy.Name == "n" && dataCopy.PathDatas == data.PathDatas);
            // The copy is requested as the abstract base Item; the result still has the private
            // field set through Lamp's constructor, since State reads "on".
            var lamp = new Lamp("on") { Name = "n" }.DeepCopy<Item>();
            Assert.Equal(("n", "on"), (lamp.Name, lamp.State));
            // The left operand is constructed first, so each new NGGId has an ID one higher than
            // the one before it.
            Assert.Equal(new NGGId().ID + 1, new NGGId().ID);

            var audio = new ResoucesPathDatas();
            audio.PathDatas.Add(new PathData { Name = "BGM", PathDatas = { new PathData { Name = "Title" }, new PathData { Name = "Battle" } } });
            var root = new ResoucesPathDatas();
            // AddResoucesPathData places audio's tree under a new "Audio" entry.
            // GetPaths("Audio/BGM") then lists the full path of each child, in the order the
            // children were added.
            root.AddResoucesPathData(audio, "Audio");
            Assert.Equal(new[] { "Audio/BGM/Title", "Audio/BGM/Battle" }, root.GetPaths("Audio/BGM"));
            Assert.Equal("Battle", root.PathDatas[0].PathDatas[0].GetDirPathData("Battle").Name);
            Assert.Null(root.PathDatas[0].GetDirPathData("BGM"));

            var go = new GameObject("saved");
            go.transform.position = new Vector3(1, 2, 3);
            var save = new SaveTransformData();
            save.SetPostionData(go);
            go.transform.position = Vector3.zero;
            // The position saved before the object moved is returned; an object that was never
            // saved gives null.
            Assert.Equal(new Vector3(1, 2, 3), save.GetPostionData(go).position);
            Assert.Null(save.GetPostionData(objects[0]));

            // These generated name lists hold exactly one entry each in this build.
            Assert.Equal(new[] { "Default" }, SortingLayerName.GetList());
            Assert.Equal(new[] { "Audio/BgmLoopScrObj" }, AddPath._Data.Audio.GetList());
            Assert.Equal(new[] { "Audio/BGM/BGM" }, AddPath._Main.Audio.BGM.GetList());
        }

        [Fact]
        public void WeightedRandom_FitsRatesToList_ZeroTotalGivesLast()
        {
            var list = new List<string> { "a", "b", "c" };
            // Two rates for three items: GetRandom pads the list with a weight of 1 for "c" and
            // edits it in place to [0,5,1]. A weight of 0 means "a" is never picked over 50 draws.
            var rates = new List<int> { 0, 5 };
            for (int i = 0; i < 50; i++) Assert.NotEqual("a", list.GetRandom(rates));
            Assert.Equal(new[] { 0, 5, 1 }, rates);
            // Four rates are cut down to the three items, leaving [0,0,0]; with a total of 0, the
            // last item "c" is returned.
            var zero = new List<int> { 0, 0, 0, 9 };
            Assert.Equal("c", list.GetRandom(zero));
            Assert.Equal(new[] { 0, 0, 0 }, zero);
        }

        [Fact]
        public void DataFallbacks_MissingColumnsBadValuesBoolWordsAndMissingPaths()
        {
            var table = new DataTable();
            foreach (var c in new[] { "s", "i", "f", "b1", "b2", "b3", "b4" }) table.Columns.Add(c);
            var row = table.Rows.Add("x", "x", "x", "TRUE", "On", "1", "yes");
            // A missing column gives "" for strings and 0 for numbers, and an unparsable "x" also
            // gives 0, so the four numeric reads add up to 0.
            Assert.Equal("", row.GetDataString("none"));
            Assert.Equal(0f, row.GetDataInt("none") + row.GetDataInt("i") + row.GetDataFloat("none") + row.GetDataFloat("f"));
            // "TRUE", "On" and "1" read as true, while "yes" and a missing column read as false.
            Assert.True(row.GetDataBool("b1") && row.GetDataBool("b2") && row.GetDataBool("b3"));
            Assert.False(row.GetDataBool("b4") || row.GetDataBool("none"));

            var root = new ResoucesPathDatas();
            root.PathDatas.Add(new PathData { Name = "Audio", PathDatas = { new PathData { Name = "BGM", PathDatas = { new PathData { Name = "Title" } } } } });
            // An empty result comes back for an unknown first segment, an unknown second segment,
            // and a path ending at a leaf with no children.
            Assert.Empty(root.GetPaths("Video/BGM"));
            Assert.Empty(root.GetPaths("Audio/SE"));
            Assert.Empty(root.GetPaths("Audio/BGM/Title"));
        }

        [Fact]
        public void SceneObjects_FindLayersDestroyRaycastActiveStatesAndBodies()
        {
            ActiveObjectSettingManager manager = null;
            GameObject root = null, arm = null, hidden = null, other = null;
            // The callback builds the scene when LoadFirstScene runs. The objects are captured in
            // the outer locals so the test can use them afterwards.
            EngineHost.RegisterScene("S", () =>
            {
                root = new GameObject("Root");
                arm = Child("Arm", root);
                Child("ArmTip", arm);
                hidden = Child("Hidden", root);
                Child("HiddenArm", hidden);
                hidden.SetActive(false);
                other = new GameObject("Other");
                var setting = root.AddComponent<ActiveObjectSetting>();
                setting.activeObjectDatas.Add(new ActiveObjectSetting.ActiveObjectData { gameObject = arm, active = false });
                var all = other.AddComponent<ActiveObjectAllSetting>();
                all.allSettingDatas.Add(new ActiveObjectAllSettingData { activeObjectDatas = { new ActiveObjectSetting.ActiveObjectData { gameObject = hidden, active = true } } });
                manager = other.AddComponent<ActiveObjectSettingManager>();
                manager.activeObjectSettings.Add(setting);
            });
            EngineHost.LoadFirstScene("S");
            // Loading the scene applies the ActiveObjectAllSetting entry, which turns Hidden on.
            // The test then turns it off again so the inactive-branch checks below have an
            // inactive branch.
            Assert.True(hidden.activeSelf);
            hidden.SetActive(false);

            // Without the include-inactive flag, FindDeep does not look inside the inactive Hidden
            // branch.
            Assert.Null(root.FindDeep("HiddenArm"));
            Assert.Equal("HiddenArm", root.FindDeep("HiddenArm", true).name);
            // FindDeepIndexOf matches every name that contains "Arm", in depth order; with the
            // inactive flag, HiddenArm is included too, making 3.
            Assert.Equal(new[] { "Arm", "ArmTip" }, root.FindDeepIndexOf("Arm").Select(g => g.name));
            Assert.Equal(3, root.FindDeepIndexOf("Arm", true).Count);
            Assert.Equal(new[] { "Arm", "Hidden" }, root.GetChildren().Select(t => t.name));
            // Hidden and HiddenArm are inactive, so only Root, Arm and ArmTip are counted, 3 of
            // the 5 transforms.
            Assert.Equal(3, root.GetComponentList<Transform>().Count);
            root.SetLayerChildrens(8);
            // SetLayerChildrens also reaches descendants inside the inactive branch.
            Assert.Equal(8, root.FindDeep("HiddenArm", true).layer);

            var near = Child("Near", root).AddComponent<BoxCollider2D>();
            near.transform.position = new Vector3(5, 0, 0);
            near.size = new Vector2(2, 2);
            near.gameObject.layer = 8;
            // Other sits at the origin, so the ray runs along +x from (0, 0). The 2x2 box centred
            // at x=5 has its left face at x=4, so the hit is at (4, 0) with distance 4. The second
            // ray, 3 units up, passes above the box's top edge at y=1.
            var hit = other.RaycastAndDraw(0, 0, new Vector2(1, 0), 10, 1 << 8);
            Assert.Same(near, hit.collider);
            Assert.True(hit.point == new Vector2(4, 0) && hit.distance == 4f);
            Assert.Null(other.RaycastAndDraw(0, 3, new Vector2(1, 0), 10, 1 << 8).collider);

            // The manager applies the ActiveObjectSetting it was given, which sets Arm inactive.
            manager.SetActiveObjectData();
            Assert.False(arm.activeSelf);

            // Destruction is deferred, so Arm, Hidden and Near are still there until the next step
            // removes all three.
            root.DestroyChildObject();
            Assert.Equal(3, root.transform.childCount);
            EngineHost.Step();
            Assert.Equal(0, root.transform.childCount);

            var body = other.AddComponent<Rigidbody2D>();
            body.bodyType = RigidbodyType2D.Kinematic;
            body.velocity = new Vector2(3, 4);
            body.angularVelocity = 5;
            // Pause makes the body Static and zeroes its velocity. Resume restores the body type,
            // velocity and angular velocity that were saved.
            body.Pause();
            Assert.True(body.bodyType == RigidbodyType2D.Static && body.velocity == Vector2.zero);
            body.Resume();
            Assert.True(body.bodyType == RigidbodyType2D.Kinematic && body.velocity == new Vector2(3, 4) && body.angularVelocity == 5);
            var free = new GameObject("free").AddComponent<Rigidbody2D>();
            free.velocity = new Vector2(1, 0);
            // Resume on a body that was never paused leaves its body type and velocity as they
            // were.
            free.Resume();
            Assert.True(free.bodyType == RigidbodyType2D.Dynamic && free.velocity == new Vector2(1, 0));
        }

        [Fact]
        public void SiblingMoves_FromBeforeAndAfterReference_AndInstanceIdOfOtherType()
        {
            var parent = new GameObject("p");
            var t = Enumerable.Range(0, 4).Select(i => Child("c" + i, parent).transform).ToArray();
            string Order() => string.Join(",", parent.GetChildren().Select(c => c.name));
            // MoveBelow puts the moved transform directly before the reference in sibling order,
            // and MoveAbove puts it directly after. Both cases are checked with the moved item
            // starting before and after the reference.
            t[0].MoveBelow(t[2]);
            Assert.Equal("c1,c0,c2,c3", Order());
            t[3].MoveBelow(t[0]);
            Assert.Equal("c1,c3,c0,c2", Order());
            t[1].MoveAbove(t[3]);
            Assert.Equal("c3,c1,c0,c2", Order());
            t[2].MoveAbove(t[3]);
            Assert.Equal("c3,c2,c1,c0", Order());
            // A transform under a different parent leaves this parent's order unchanged.
            new GameObject("elsewhere").transform.MoveBelow(t[0]);
            Assert.Equal("c3,c2,c1,c0", Order());

            Assert.Same(parent, NDataGet.FindObjectFromInstanceID<GameObject>(parent.GetInstanceID()));
            // The ID belongs to a GameObject, so asking for a Transform gives null, while asking
            // for Component by the transform's own ID finds it.
            Assert.Null(NDataGet.FindObjectFromInstanceID<Transform>(parent.GetInstanceID()));
            Assert.Same(parent.transform, NDataGet.FindObjectFromInstanceID<Component>(parent.transform.GetInstanceID()));
        }

        static Animator NewAnimator(params (string name, float length, bool loop, StateMachineBehaviour behaviour)[] states)
        {
            var animator = new GameObject("anim").AddComponent<Animator>();
            foreach (var s in states)
            {
                // A length of 0 creates a state with no clip; Animation_StateEventsNamesAndTimes
                // uses this for the "Empty" state.
                var clip = s.length > 0 ? EngineHost.CreateAnimationClip(s.name + "_clip", s.length, s.loop) : null;
                EngineHost.AddAnimatorState(animator, s.name, clip, s.behaviour == null ? new StateMachineBehaviour[0] : new[] { s.behaviour });
            }
            return animator;
        }

        static NStateMachineBehaviour Events(string state, List<string> log)
        {
            // Each event handler records the state label followed by the event word, so tests can
            // assert on the exact order of callbacks.
            NStateMachineBehaviour.OnAnimatorEvent E(string e) => (a, s, l) => log.Add(state + " " + e);
            var b = ScriptableObject.CreateInstance<NStateMachineBehaviour>();
            (b.OnStateEnterEvent, b.OnStateExitEvent, b.OnStateUpdateEvent) = (E("enter"), E("exit"), E("update"));
            (b.OnStateMoveEvent, b.OnStateIKEvent, b.OnStateEndEvent) = (E("move"), E("ik"), E("end"));
            return b;
        }

        [Fact]
        public void Animation_StateEventsNamesAndTimes()
        {
            var log = new List<string>();
            var animator = NewAnimator(("Idle", 1f, true, Events("idle", log)), ("Attack", 0.5f, false, Events("attack", log)), ("Empty", 0, false, null));
            EngineHost.Step();
            // The first state added, Idle, becomes the default state. One step fires its enter,
            // update, move and IK callbacks, in that order.
            Assert.Equal(new[] { "idle enter", "idle update", "idle move", "idle ik" }, log);
            Assert.Equal("Idle_clip", animator.NowAnimeName());
            // CheckStateName accepts both the short name and the layer-qualified name.
            Assert.True(animator.CheckStateName("Idle") && animator.CheckStateName("Base Layer.Idle") && !animator.CheckStateName("Attack"));
            animator.SetNowAnimeTime(0.75f);
            Assert.Equal(0.75f, animator.NowAnimeTime());
            // Idle loops, so its time keeps climbing past 1 (0.75 + 0.5 > 1.2), and no end event
            // fires.
            EngineHost.Run(0.5f);
            Assert.True(animator.NowAnimeTime() > 1.2f);
            Assert.DoesNotContain("idle end", log);

            log.Clear();
            animator.Play("Attack", 0);
            EngineHost.Run(0.4f);
            // Switching state fires the old state's exit before the new state's enter. The 0.5 s
            // Attack clip has not ended at 0.4 s, and after a further 0.2 s it has ended exactly
            // once.
            Assert.Equal(new[] { "idle exit", "attack enter", "attack update" }, log.Take(3));
            Assert.DoesNotContain("attack end", log);
            EngineHost.Run(0.2f);
            Assert.Equal(1, log.Count(e => e == "attack end"));
            animator.Play("Empty", 0);
            // A state with no clip reports an empty name.
            Assert.Equal("", animator.NowAnimeName());
        }

        [Fact]
        public void AnimatorCombo_PlaysEachEntryForItsLoopCount_ThenCompletesOnce()
        {
            var log = new List<string>();
            // Builds combo callbacks that record each entry's start, loop and end, so the test can
            // check their order.
            AnimatorCombo.AnimeComboParam Param(string name) => new AnimatorCombo.AnimeComboParam
            {
                StartAction = () => log.Add(name + " start"),
                LoopAction = () => log.Add(name + " loop"),
                EndAction = () => log.Add(name + " end"),
            };
            var animator = NewAnimator(("Idle", 1f, true, null), ("A", 0.31f, true, null), ("B", 0.22f, false, null));
            var combo = new AnimatorCombo(animator);
            combo.AddComboData("A", 3, 0, Param("A"));
            combo.AddComboData("B", 1, 0, Param("B"));
            combo.OnCompleateAction = () => log.Add("done");
            combo.Start();
            // 120 steps leave more time than A's three 0.31 s passes plus B's 0.22 s need.
            // CheckUpdate has to run after every step for the combo to advance.
            for (int i = 0; i < 120; i++)
            {
                EngineHost.Step();
                combo.CheckUpdate();
            }
            // A loop count of 3 gives a start, two loop callbacks and an end. A count of 1 gives
            // only a start and an end. The completion action runs once, after the last entry.
            Assert.Equal(new[] { "A start", "A loop", "A loop", "A end", "B start", "B end", "done" }, log);
        }
    }
}
