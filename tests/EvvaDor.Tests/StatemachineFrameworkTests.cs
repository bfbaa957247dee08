/*
 * Checks the transition rules of LIStateFramework on a small machine whose state functions log
 * every event they handle. A state function handles an event and returns null, or returns its
 * parent so the framework passes the event upward. Go runs the exit chain, then the action, then
 * the entry chain, so a failing action cuts the transition after the exits. Timer ticks are
 * recorded and replayed later to show that a tick fired before its state was left is dropped.
 */
using System.Collections.Generic;
using System.Threading;
using LogistikInterface.Statemachines;
using Xunit;

namespace LogistikInterface.Tests
{
    /// <summary>
    /// The rules of the framework's state machines (ComponentFrame) that EvvaDor's and
    /// RalnenorProzess's generated machines rest on, on a small machine in the generated style:
    /// Top > A > {A1, A2}, Top > B.
    /// </summary>
    public class StatemachineFrameworkTests
    {
        private class Machine : LIBaseStatemachine
        {
            public readonly List<string> Log = new List<string>();
            public readonly List<int[]> Ticks = new List<int[]>();
            public ActionEventHandler action;

            public Machine()
            {
                m_maxNestingDepth = 2;
                // Each tick's timer index and count are stored so the test can feed them back
                // through processTimerEvent in any order.
                TimerEvent += (sm, index, count) => { lock (Ticks) Ticks.Add(new[] { index, count }); };
            }

            public override void reset(LIBaseStatemachine parentStatemachine)
            {
                m_stateFunc = TopState;
                m_parentStatemachine = parentStatemachine;
            }

            protected override StateFunc TopState(LIEvent e)
            {
                if (e.type == LIEventType.INIT) m_stateFunc = A;
                return null;
            }

            private bool Logged(string state, LIEvent e)
            {
                // CHECK and SIGNAL return false so the state goes on to test the signal; COMP_DONE
                // is logged only for A1, the one leaf that completes at start.
                if (e.type == LIEventType.CHECK || e.type == LIEventType.SIGNAL || (e.type == LIEventType.COMP_DONE && state != "A1")) return false;
                // The event type indexes the name array, so a TIMER event with param 1 is logged
                // as "TIMER1".
                Log.Add(state + "." + new[] { "", "INIT", "ENTRY", "EXIT", "REENTRY", "STOP", "TIMER" + e.param, "COMP_DONE" }[(int)e.type]);
                return true;
            }

            private void Go(StateFunc target, LIEvent e)
            {
                var chain = new StateFunc[11];
                execExitChain(chain, target, e.param);
                // When executeActionEvent returns false the entry chain is skipped, leaving the
                // machine after its exits.
                if (!executeActionEvent(action, e.param, "action", "x", "Machine")) return;
                execEntryChain(chain, target, e.param);
            }

            private StateFunc A(LIEvent e)
            {
                // INIT picks the default substate before logging, so entering A continues into A1.
                if (e.type == LIEventType.INIT) m_stateFunc = A1;
                if (Logged("A", e)) return null;
                if (e.signal == 20) { Go(B, e); return null; }
                return TopState;
            }

            private StateFunc A1(LIEvent e)
            {
                if (Logged("A1", e)) return null;
                if (e.signal == 21) { Go(A2, e); return null; }
                return A;
            }

            private StateFunc A2(LIEvent e)
            {
                if (Logged("A2", e)) return null;
                return A;
            }

            private StateFunc B(LIEvent e)
            {
                // B arms timer 1 once for 10 ms on entry; exit raises that timer's count and stops
                // it, so ticks carrying the old count are out of date.
                if (e.type == LIEventType.ENTRY) m_timer[1].Change(10, Timeout.Infinite);
                if (e.type == LIEventType.EXIT) { m_curTimerCount[1]++; m_timer[1].Change(Timeout.Infinite, Timeout.Infinite); }
                if (Logged("B", e)) return null;
                if (e.signal == 22) { Go(B, e); return null; }
                return TopState;
            }
        }

        private static Machine Started(LIStateFramework framework)
        {
            var sm = new Machine();
            framework.addStatemachine(sm);
            framework.startStatemachines();
            return sm;
        }

        [Fact]
        public void Transitions_ExitToTheCommonParent_EnterInitThenEntry_SignalsFromActionsWaitTheirTurn()
        {
            var sm = Started(new LIStateFramework());
            Assert.Equal(new[] { "A.INIT", "A.ENTRY", "A1.INIT", "A1.ENTRY", "A1.COMP_DONE" }, sm.Log);

            sm.Log.Clear();
            // The trigger fires only when the log holds just "A1.EXIT", that is during the action
            // of the transition to A2.
            sm.action = (s, p) => { if (sm.Log.Count == 1) s.trigger(20); };
            sm.trigger(21);
            // A is the common parent of A1 and A2; 20, triggered in the action, runs after A2 was entered
            Assert.Equal(new[] { "A1.EXIT", "A2.INIT", "A2.ENTRY", "A2.EXIT", "A.EXIT", "B.INIT", "B.ENTRY" }, sm.Log);
        }

        [Fact]
        public void FailingAction_StopsTheTransitionAfterTheExits_StopAndStartInAnAction_RestartsTheMachine()
        {
            var sm = Started(new LIStateFramework());
            sm.Log.Clear();
            sm.action = (s, p) => { throw new System.InvalidOperationException(); };
            sm.trigger(21);
            Assert.Equal(new[] { "A1.EXIT" }, sm.Log);

            // Stopping and starting inside the action restarts from TopState, giving the whole
            // initial sequence again.
            sm.action = (s, p) => { s.stop(); s.start(); };
            sm.Log.Clear();
            sm.trigger(20);
            Assert.Equal(new[] { "A.EXIT", "A.INIT", "A.ENTRY", "A1.INIT", "A1.ENTRY", "A1.COMP_DONE" }, sm.Log);
            Assert.True(sm.isRunning());
        }

        [Fact]
        public void TimerTick_ReachesItsState_UnlessTheStateWasLeftSinceItFired()
        {
            var framework = new LIStateFramework();
            var sm = Started(framework);
            sm.trigger(20);
            Gui.WaitUntil(() => { lock (sm.Ticks) return sm.Ticks.Count == 1; }, 5000, "tick");
            // The second tick is needed so that the first, which carries the count from before
            // this reentry, can be replayed.
            sm.trigger(22); // B to B: leaves and enters B again
            Gui.WaitUntil(() => { lock (sm.Ticks) return sm.Ticks.Count == 2; }, 5000, "second tick");
            sm.Log.Clear();
            // The first tick's count no longer matches B's counter, so nothing is logged.
            framework.processTimerEvent(sm, sm.Ticks[0][0], sm.Ticks[0][1]);
            Assert.Empty(sm.Log);
            framework.processTimerEvent(sm, sm.Ticks[1][0], sm.Ticks[1][1]);
            Assert.Equal(new[] { "B.TIMER1" }, sm.Log);
        }
    }
}
