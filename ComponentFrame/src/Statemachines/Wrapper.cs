using System.Collections.Generic;

namespace LogistikInterface.Statemachines.Wrapper
{
	public interface IStatemachineWrapper
	{
		LIBaseStatemachine BaseStatemachine { get; }
		void initialize();
		void processPendingMessage(int id, LIMessage msg);
	}

	/// <summary>
	/// Joins a state machine to the component: the wrapper subscribes its actions (and the timer
	/// handler) in initStatemachine, once, when the WrapperManager initializes it.
	/// </summary>
	public abstract class BasicStatemachineWrapper<T> : IStatemachineWrapper where T : LIBaseStatemachine
	{
		protected LIMessage msg;
		protected T statemachine;
		protected LIStateFramework stateFramework;
		protected TimerEventHandler timerEventHandler;
		private bool isInitialized;

		protected BasicStatemachineWrapper(LIMessage msg, T statemachine, LIStateFramework stateFramework, TimerEventHandler timerEventHandler)
		{
			this.msg = msg;
			this.statemachine = statemachine;
			this.stateFramework = stateFramework;
			this.timerEventHandler = timerEventHandler;
		}

		public T Statemachine
		{
			get { return statemachine; }
		}

		public LIBaseStatemachine BaseStatemachine
		{
			get { return statemachine; }
		}

		/// <summary>Set by wrappers of machines that run inside a parent machine.</summary>
		protected bool IsSubmachine { get; set; }

		protected virtual void initStatemachine()
		{
			statemachine.TimerEvent += timerEventHandler;
		}

		public void initialize()
		{
			if (!isInitialized)
			{
				isInitialized = true;
				initStatemachine();
			}
		}

		public abstract void processPendingMessage(int id, LIMessage msg);
	}

	/// <summary>
	/// The wrappers of a component's root machines. A root machine runs from its start to its final
	/// state; stopped ones are dropped when the next one is added.
	/// </summary>
	public class WrapperManager
	{
		private readonly LIStateFramework stateFramework;
		private readonly List<IStatemachineWrapper> wrappers = new List<IStatemachineWrapper>();

		public WrapperManager(LIStateFramework stateFramework)
		{
			this.stateFramework = stateFramework;
		}

		/// <summary>Initializes the wrapper of a submachine (its parent starts it).</summary>
		public void InitializeMessageDelegation(IStatemachineWrapper wrapper)
		{
			wrapper.initialize();
		}

		public void AddStatemachineAndInitialize(IStatemachineWrapper wrapper)
		{
			wrapper.initialize();
			lock (wrappers)
			{
				wrappers.RemoveAll(w => w.BaseStatemachine.wasStarted && !w.BaseStatemachine.isRunning());
				wrappers.Add(wrapper);
			}
			stateFramework.addStatemachine(wrapper.BaseStatemachine);
			if (!wrapper.BaseStatemachine.isRunning())
			{
				wrapper.BaseStatemachine.start();
			}
		}

		/// <summary>
		/// A reply that a wrapper waits for. No wrapper registers one: the components match their
		/// replies themselves.
		/// </summary>
		public bool ProcessPendingMessageReply(LIMessage msg)
		{
			return false;
		}

		public void RemoveAndDisposeAllStatemachines()
		{
			IStatemachineWrapper[] all;
			lock (wrappers)
			{
				all = wrappers.ToArray();
				wrappers.Clear();
			}
			stateFramework.run(() =>
			{
				foreach (IStatemachineWrapper wrapper in all)
				{
					wrapper.BaseStatemachine.stop();
					wrapper.BaseStatemachine.Dispose();
				}
			});
		}
	}
}
