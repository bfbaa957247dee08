using System;
using System.Collections.Generic;

namespace LogistikInterface.Statemachines
{
	/// <summary>
	/// The state machines of one component and their event queue. Events are handled one at a
	/// time, each to its end (run to completion): an event posted while one is handled, from an
	/// action or another thread, waits in the queue.
	/// </summary>
	public class LIStateFramework
	{
		private class QueuedEvent
		{
			public LIBaseStatemachine statemachine;
			public LIEvent pEvent;
		}

		private readonly object sync = new object();
		private readonly LinkedList<QueuedEvent> queue = new LinkedList<QueuedEvent>();
		private readonly List<LIBaseStatemachine> statemachines = new List<LIBaseStatemachine>();
		private bool isDispatching;

		/// <summary>Sender of the framework's log messages (the component).</summary>
		internal string ownerName = string.Empty;

		public Wrapper.WrapperManager WrapperManager { get; private set; }

		public LIStateFramework()
		{
			WrapperManager = new Wrapper.WrapperManager(this);
		}

		public void addStatemachine(LIBaseStatemachine sm)
		{
			lock (sync)
			{
				sm.framework = this;
				if (!statemachines.Contains(sm))
				{
					statemachines.Add(sm);
				}
			}
		}

		public void startStatemachines()
		{
			foreach (LIBaseStatemachine sm in getStatemachines())
			{
				sm.start();
			}
		}

		public void stopStatemachines()
		{
			run(() =>
			{
				foreach (LIBaseStatemachine sm in getStatemachines())
				{
					sm.stop();
				}
				queue.Clear();
			});
		}

		/// <summary>Hands a timer tick, passed on by the component's thread, to its machine.</summary>
		public void processTimerEvent(LIBaseStatemachine sm, int timerIndex, int timerCount)
		{
			run(() => sm.processTimerTick(timerIndex, timerCount));
		}

		private LIBaseStatemachine[] getStatemachines()
		{
			lock (sync)
			{
				return statemachines.ToArray();
			}
		}

		/// <summary>
		/// Queues an event for the machine, dispatched from its current state (signals go to the
		/// root machine, timer and completion events to their own).
		/// </summary>
		internal void post(LIBaseStatemachine sm, LIEvent pEvent, bool atFront)
		{
			lock (sync)
			{
				QueuedEvent item = new QueuedEvent { statemachine = sm, pEvent = pEvent };
				if (atFront)
				{
					queue.AddFirst(item);
				}
				else
				{
					queue.AddLast(item);
				}
				run(() => { });
			}
		}

		/// <summary>
		/// Runs the action, then the queue until it is empty; inside a running dispatch it only
		/// runs the action (the outer dispatch goes on with the queue).
		/// </summary>
		internal void run(Action action)
		{
			lock (sync)
			{
				if (isDispatching)
				{
					action();
					return;
				}
				isDispatching = true;
				try
				{
					action();
					while (queue.Count > 0)
					{
						QueuedEvent item = queue.First.Value;
						queue.RemoveFirst();
						try
						{
							item.statemachine.handleEvent(item.pEvent);
						}
						catch (Exception exc)
						{
							log("log_error", "State machine error: " + exc.Message);
						}
					}
					statemachines.RemoveAll(sm => sm.wasStarted && !sm.isRunning());
				}
				finally
				{
					isDispatching = false;
				}
			}
		}

		internal void log(string command, string text)
		{
			LIMainFrame main = LIMainFrame.runningMain;
			if (main != null && (command != "log_detailed" || main.isDetailedLoggingActive()))
			{
				main.submitMessage(new LIMessage(ownerName, new string[0], command, new LIMessageCommandVersion(1, 0), LIMessageKind.Information, text));
			}
		}
	}

	/// <summary>
	/// Signal names of the machines (StatemachineSignals.registerSignals) for the debug window,
	/// which this build doesn't have: they are kept, nothing shows them.
	/// </summary>
	public class Simulation
	{
		private static readonly Simulation instance = new Simulation();
		private readonly Dictionary<string, string> signalNames = new Dictionary<string, string>();

		public static Simulation Instance
		{
			get { return instance; }
		}

		public void registerSignal(string sm, int signal, string name)
		{
			lock (signalNames)
			{
				signalNames[sm + "." + signal] = name;
			}
		}

		public static void endDebug()
		{
			lock (instance.signalNames)
			{
				instance.signalNames.Clear();
			}
		}
	}
}

namespace LogistikInterface.Statemachines.Statemachines.GenericStatemachines
{
	public abstract class GenericSMBase
	{
		public enum GenericSMEvents
		{
			ERROR = 11
		}
	}
}
