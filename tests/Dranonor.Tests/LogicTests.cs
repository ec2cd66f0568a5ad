/*
 * Tests for pure game logic with no scene objects: shortest-path routing on a graph, nested phase
 * managers, the LPhase and update state machines, the manager list, and the type-keyed store. Each
 * test drives the object through a sequence of calls and compares a log of callbacks against the
 * expected order. N_StoreManager keeps its instances between calls, and the store test relies on
 * that.
 */
using System.Collections.Generic;
using System.Linq;
using Dranonor;
using Dranonor.Algorithm.Routing;
using Dranonor.LPhase;
using Dranonor.NAbstract;
using Dranonor.Store;
using Dranonor.Store.Interface;
using Dranonor.Update;
using Xunit;

namespace Dranonor.Tests
{
    public class LogicTests : EngineTest
    {
        [Fact]
        public void Routing_FindsShortestPath_UnreachableGivesEmpty_ZeroCostCounts()
        {
            var graph = new Graph();
            var a = new Node("A");
            var b = new Node("B");
            var c = new Node("C");
            var d = new Node("D");
            var island = new Node("Island");
            foreach (var n in new[] { a, b, c, d, island }) graph.AddNode(n);
            // Costs: A-B-C-D is 1+0+1=2, A-C-D is 3, and A-B-D is 6. So the zero-cost B-C edge
            // must count for the cheapest route to go through B.
            graph.AddEdge(a, b, 1);
            graph.AddEdge(b, d, 5);
            graph.AddEdge(a, c, 2);
            graph.AddEdge(c, d, 1);
            graph.AddEdge(b, c, 0);

            var routing = new ASterRouting();
            routing.FindShortestPath(graph, a);

            Assert.Equal(new[] { "A", "B", "C", "D" }, routing.GetPath(a, d).Select(n => n.Name));
            // A node with no edges gives an empty path rather than null.
            Assert.Empty(routing.GetPath(a, island));
        }

        class TestPhase : APhaseBase
        {
            public TestPhase(string name, List<string> log)
            {
                PhaseInAction = () => log.Add(name + " in");
                PhaseOutAction = () => log.Add(name + " end");
                PhaseUpdateAction = () => log.Add(name + " update");
            }
        }

        [Fact]
        public void PhaseManager_EndsChildrenFirst_UpdatesParentFirst_IgnoresSamePhase()
        {
            var log = new List<string>();
            var manager = new PhaseManager();
            var parent = new TestPhase("parent", log);
            var child = new TestPhase("child", log);

            // Each phase owns a child PhaseManager. Changing to the phase that is already current
            // is ignored, so "parent in" is logged only once.
            manager.CngPhase(parent);
            parent.PhaseManager.CngPhase(child);
            manager.CngPhase(parent);
            // Update runs the parent before its child. Changing phase ends the child before the
            // parent, then enters the next phase.
            manager.Update();
            manager.CngPhase(new TestPhase("next", log));

            Assert.Equal(new[] { "parent in", "child in", "parent update", "child update", "child end", "parent end", "next in" }, log);
        }

        class TestState : IUpdateState
        {
            private readonly string _name;
            private readonly List<string> _log;

            public TestState(string name, List<string> log)
            {
                _name = name;
                _log = log;
            }

            public void OnEnter() => _log.Add(_name + " enter");
            public void OnExit() => _log.Add(_name + " exit");
            public void OnUpdate() => _log.Add(_name + " update");
            public void OnFixedUpdate() => _log.Add(_name + " fixed");
            public void OnLateUpdate() => _log.Add(_name + " late");
        }

        class TestManager : ANManager
        {
        }

        [Fact]
        public void StateMachines_LPhaseExitsBeforeEnter_UpdateMachineStopsAndRestarts_ManagersRun()
        {
            var log = new List<string>();
            var lPhases = new LPhaseManager();
            // CngPhase exits the current phase and enters the new one right away, before any
            // Update.
            lPhases.CngPhase(new LPhase.LPhase { OnEnter = () => log.Add("A enter"), OnExit = () => log.Add("A exit") });
            lPhases.CngPhase(new LPhase.LPhase { OnEnter = () => log.Add("B enter"), OnUpdate = () => log.Add("B update") });
            lPhases.Update();
            Assert.Equal(new[] { "A enter", "A exit", "B enter", "B update" }, log);

            log.Clear();
            var machine = new UpdateStateMachine();
            machine.Start(new TestState("S1", log));
            // Starting a second state exits the first. Stop suppresses Update, and ReStart resumes
            // S2 without entering it again.
            machine.Start(new TestState("S2", log));
            machine.Stop();
            machine.Update();
            machine.ReStart();
            machine.Update();
            machine.FixedUpdateAction();
            machine.LateUpdateAction();
            Assert.Equal(new[] { "S1 enter", "S1 exit", "S2 enter", "S2 update", "S2 fixed", "S2 late" }, log);

            log.Clear();
            var managers = new NManagerManager();
            var first = new TestManager { OnUpdateAction = () => log.Add("first"), OnResetAction = () => log.Add("reset") };
            managers.AddNManager(first);
            // Adding the same manager twice still leaves it updating once. In the log, second's
            // update comes before first's.
            managers.AddNManager(first);
            managers.AddNManager(new TestManager { OnUpdateAction = () => log.Add("second") });
            managers.Update();
            // Once first is removed, Reset no longer calls its reset action, so "reset" never
            // appears.
            managers.RemoveNManager(first);
            managers.Reset();
            Assert.Equal(new[] { "second", "first" }, log);
        }

        class Counter : IStore
        {
            public int Count;
        }

        [Fact]
        public void StoreManager_GetCreatesOnce_ReGetReplaces_RemoveDrops()
        {
            // Get creates one instance per type and returns that same instance on later calls.
            var counter = N_StoreManager.Get<Counter>();
            counter.Count = 3;
            Assert.Same(counter, N_StoreManager.Get<Counter>());

            // ReGet replaces the stored instance with a new one that has default fields.
            var fresh = N_StoreManager.ReGet<Counter>();
            Assert.NotSame(counter, fresh);
            Assert.Equal(0, fresh.Count);

            // RemoveType and RemoveAll both drop the stored instance, so the next Get creates a
            // new one.
            N_StoreManager.RemoveType<Counter>();
            Assert.NotSame(fresh, N_StoreManager.Get<Counter>());
            var kept = N_StoreManager.Get<Counter>();
            N_StoreManager.RemoveAll<Counter>();
            Assert.NotSame(kept, N_StoreManager.Get<Counter>());
        }
    }
}
