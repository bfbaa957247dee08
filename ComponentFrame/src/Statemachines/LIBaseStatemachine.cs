using System;
using System.Collections.Generic;
using System.Threading;

namespace LogistikInterface.Statemachines
{
	public delegate void ActionEventHandler(LIBaseStatemachine sender, object param);
	public delegate bool GuardEventHandler(LIBaseStatemachine sender);
	public delegate void TimerEventHandler(LIBaseStatemachine sender, int timerIndex, int timerCount);

	/// <summary>
	/// The kinds of event a state function sees. The generated machines name the same role in
	/// different ways; each name is an alias of its role.
	/// </summary>
	public enum LIEventType
	{
		SIGNAL = 0,
		INIT = 1, Init = INIT, init = INIT, EvInit = INIT, REINIT = INIT, GOINIT = INIT,
		ENTRY = 2, Entry = ENTRY, entry = ENTRY, EvEntry = ENTRY, Data = ENTRY,
		EXIT = 3, Exit = EXIT, exit = EXIT, EvExit = EXIT,
		REENTRY = 4, Reentry = REENTRY, reentry = REENTRY, EvResume = REENTRY,
		STOP = 5, Stop = STOP, stop = STOP, EvSuspend = STOP, STOPMACHINE = STOP,
		TIMER = 6, TIMEOUT = TIMER, Timeout = TIMER, timerExpired = TIMER, EvTimeout = TIMER,
		// sent to a state right after it was entered
		COMP_DONE = 7, Done = COMP_DONE, CHAINEVENT = COMP_DONE, start = COMP_DONE, EvStart = COMP_DONE, START = COMP_DONE,
		FINAL = COMP_DONE, TransitionTo1 = COMP_DONE,
		// asks a state for its parent; no state handles it
		CHECK = 8, Check = CHECK, EmptyTrigger = CHECK, enter = CHECK, EvNonDescript = CHECK, INTERNAL = CHECK, CANCEL = CHECK,
		TransitionTo2 = CHECK,
		SIGINT = 9, timeout = SIGINT, EvActTmOut = SIGINT, TERMINATE = SIGINT, TransitionTo3 = SIGINT
	}

	public class LIEvent
	{
		public LIEventType type;
		public int signal;
		public object param;

		public LIEvent(LIEventType type, int signal, object param)
		{
			this.type = type;
			this.signal = signal;
			this.param = param;
		}
	}

	/// <summary>
	/// Base of the generated hierarchical state machines. A state function returns null when it
	/// handled the event, else its parent state; TopState returns null for everything. Signals are
	/// queued in the component's LIStateFramework and dispatched from the root machine (a parent's
	/// submachine state hands them to its running child); timer and completion events go to the
	/// machine that owns them.
	/// </summary>
	public abstract class LIBaseStatemachine : IDisposable
	{
		public delegate StateFunc StateFunc(LIEvent pEvent);

		private const int TIMER_COUNT = 3;
		private const int SIGNAL_TIMEOUT = 12;
		// bounds the walk up to TopState (m_maxNestingDepth is only informative)
		private const int MAX_PATH_LENGTH = 32;

		protected StateFunc m_stateFunc;
		protected LIBaseStatemachine m_parentStatemachine;
		protected int m_maxNestingDepth;
		protected Timer[] m_timer = new Timer[TIMER_COUNT];
		protected int[] m_curTimerCount = new int[TIMER_COUNT];

		public event TimerEventHandler TimerEvent;

		internal LIStateFramework framework;
		internal bool wasStarted;
		private bool running;
		// raised by every start and stop: a transition begun before it is not finished
		private int generation;
		private int transitionGeneration;
		// the state whose function is handling the current event
		private StateFunc m_source;

		protected LIBaseStatemachine()
		{
			for (int i = 0; i < TIMER_COUNT; i++)
			{
				m_timer[i] = new Timer(timerElapsed, i, Timeout.Infinite, Timeout.Infinite);
			}
		}

		public abstract void reset(LIBaseStatemachine parentStatemachine);
		protected abstract StateFunc TopState(LIEvent pEvent);

		internal LIBaseStatemachine Root
		{
			get { return m_parentStatemachine == null ? this : m_parentStatemachine.Root; }
		}

		internal LIStateFramework Framework
		{
			get
			{
				LIBaseStatemachine root = Root;
				if (root.framework == null)
				{
					root.framework = new LIStateFramework();
				}
				return root.framework;
			}
		}

		#region start, stop, submachine calls
		public void start()
		{
			Framework.run(() => reinit(null));
		}

		public void reinit(object param)
		{
			disarmTimers();
			reset(m_parentStatemachine);
			generation++;
			running = true;
			wasStarted = true;
			enter(TopState, param);
		}

		public void stop()
		{
			generation++;
			List<StateFunc> active = getPath(m_stateFunc);
			LIEvent stopEvent = new LIEvent(LIEventType.STOP, 0, null);
			foreach (StateFunc state in active)
			{
				state(stopEvent);
			}
			running = false;
			disarmTimers();
		}

		public void reentry()
		{
			List<StateFunc> active = getPath(m_stateFunc);
			active.Reverse();
			foreach (StateFunc state in active)
			{
				state(new LIEvent(LIEventType.REENTRY, 0, null));
			}
		}

		public void exit()
		{
			foreach (StateFunc state in getPath(m_stateFunc))
			{
				if (!isTopState(state))
				{
					state(new LIEvent(LIEventType.EXIT, 0, null));
				}
			}
			running = false;
			m_stateFunc = TopState;
		}

		public bool isRunning()
		{
			return running;
		}

		public void debugClear(string text)
		{
		}

		/// <summary>
		/// Walks from the current state up until a state handles the event. True when a state
		/// below TopState handled it.
		/// </summary>
		public bool handleEvent(LIEvent pEvent)
		{
			if (!running)
			{
				return false;
			}
			StateFunc state = m_stateFunc;
			while (state != null)
			{
				m_source = state;
				StateFunc parent = state(pEvent);
				if (parent == null)
				{
					return !isTopState(state);
				}
				state = parent;
			}
			return false;
		}
		#endregion

		#region signals
		public void trigger(int signal)
		{
			triggerSignal(signal, null, false);
		}

		public void triggerSignal(int signal, object param, bool atFront)
		{
			Framework.post(Root, new LIEvent(LIEventType.SIGNAL, signal, param), atFront);
		}

		protected void enqueue(int signal)
		{
			trigger(signal);
		}

		protected void enqueue(uint signal)
		{
			trigger((int)signal);
		}
		#endregion

		#region transitions
		/// <summary>
		/// Exits from the current state up to the common ancestor of the handling state and the
		/// target, and writes the states to enter (top down, null-terminated) into chain.
		/// </summary>
		protected void execExitChain(StateFunc[] chain, StateFunc target, object param)
		{
			transitionGeneration = generation;
			List<StateFunc> sourcePath = getPath(m_source);
			List<StateFunc> targetPath = getPath(target);
			int ancestor = 1;
			while (ancestor < targetPath.Count && indexOf(sourcePath, targetPath[ancestor]) < 0)
			{
				ancestor++;
			}
			StateFunc commonAncestor = ancestor < targetPath.Count ? targetPath[ancestor] : null;
			LIEvent exitEvent = new LIEvent(LIEventType.EXIT, 0, param);
			foreach (StateFunc state in getPath(m_stateFunc))
			{
				if (commonAncestor == null || state.Equals(commonAncestor))
				{
					break;
				}
				state(exitEvent);
			}
			for (int i = 0; i < chain.Length; i++)
			{
				chain[i] = ancestor - 1 - i >= 0 ? targetPath[ancestor - 1 - i] : null;
			}
			m_stateFunc = commonAncestor ?? TopState;
		}

		/// <summary>
		/// Enters the chain of execExitChain; nothing when the machine was stopped or started
		/// meanwhile.
		/// </summary>
		protected void execEntryChain(StateFunc[] chain, StateFunc target, object param)
		{
			if (transitionGeneration != generation)
			{
				return;
			}
			for (int i = 0; i < chain.Length && chain[i] != null && !chain[i].Equals(target); i++)
			{
				m_stateFunc = m_source = chain[i];
				chain[i](new LIEvent(LIEventType.ENTRY, 0, param));
			}
			enter(target, param);
		}

		/// <summary>
		/// INIT then ENTRY to the state; where one of them moves the machine to a substate, the
		/// states down to it are entered the same way. Then a completion event for this machine.
		/// </summary>
		private void enter(StateFunc target, object param)
		{
			int startGeneration = generation;
			while (true)
			{
				m_stateFunc = m_source = target;
				target(new LIEvent(LIEventType.INIT, 0, param));
				if (startGeneration != generation || indexOf(getPath(m_stateFunc), target) < 0)
				{
					return;
				}
				target(new LIEvent(LIEventType.ENTRY, 0, param));
				List<StateFunc> path = getPath(m_stateFunc);
				int index = indexOf(path, target);
				if (startGeneration != generation || index < 0)
				{
					return;
				}
				if (index == 0)
				{
					break;
				}
				for (int i = index - 1; i > 0; i--)
				{
					m_stateFunc = m_source = path[i];
					path[i](new LIEvent(LIEventType.ENTRY, 0, param));
				}
				target = path[0];
			}
			Framework.post(this, new LIEvent(LIEventType.COMP_DONE, 0, param), true);
		}

		/// <summary>
		/// The state and its parents up to TopState; a state answers a CHECK event with its parent.
		/// </summary>
		private List<StateFunc> getPath(StateFunc state)
		{
			List<StateFunc> path = new List<StateFunc>();
			LIEvent check = new LIEvent(LIEventType.CHECK, 0, null);
			while (state != null && path.Count < MAX_PATH_LENGTH)
			{
				path.Add(state);
				state = isTopState(state) ? null : state(check);
			}
			return path;
		}

		private static int indexOf(List<StateFunc> path, StateFunc state)
		{
			return path.FindIndex(s => s.Equals(state));
		}

		private static bool isTopState(StateFunc state)
		{
			return state.Method.Name == "TopState";
		}
		#endregion

		#region actions, guards
		/// <summary>False when the action threw; a missing handler counts as done.</summary>
		protected bool executeActionEvent(ActionEventHandler handler, object param, string action, string state, string sm)
		{
			if (handler == null)
			{
				Framework.log("log_detailed", sm + "." + state + ": no handler for action " + action);
				return true;
			}
			try
			{
				handler(this, param);
				return true;
			}
			catch (Exception exc)
			{
				Framework.log("log_error", sm + "." + state + ": action " + action + " failed: " + exc.Message);
				return false;
			}
		}

		/// <summary>False when the guard is missing or threw.</summary>
		protected bool executeGuardEvent(GuardEventHandler handler, string guard, string state, string sm)
		{
			try
			{
				return handler != null && handler(this);
			}
			catch (Exception exc)
			{
				Framework.log("log_error", sm + "." + state + ": guard " + guard + " failed: " + exc.Message);
				return false;
			}
		}
		#endregion

		#region timers
		private void timerElapsed(object index)
		{
			int timerIndex = (int)index;
			int count = m_curTimerCount[timerIndex];
			TimerEventHandler handler = TimerEvent;
			if (handler != null)
			{
				handler(this, timerIndex, count);
			}
			else
			{
				Framework.processTimerEvent(this, timerIndex, count);
			}
		}

		/// <summary>The TIMER event of a tick that no exit or stop made stale since it fired.</summary>
		internal void processTimerTick(int timerIndex, int timerCount)
		{
			if (m_curTimerCount[timerIndex] == timerCount)
			{
				handleEvent(new LIEvent(LIEventType.TIMER, SIGNAL_TIMEOUT, timerIndex));
			}
		}

		private void disarmTimers()
		{
			for (int i = 0; i < TIMER_COUNT; i++)
			{
				m_curTimerCount[i]++;
				m_timer[i].Change(Timeout.Infinite, Timeout.Infinite);
			}
		}

		public void Dispose()
		{
			foreach (Timer timer in m_timer)
			{
				timer.Dispose();
			}
		}
		#endregion
	}
}
