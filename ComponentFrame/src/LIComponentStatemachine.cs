using System.Threading;
using LogistikInterface.Statemachines;

namespace LogistikInterface
{
	/// <summary>
	/// A component whose work runs in state machines. They are set up (initStatemachines) with the
	/// first message, "running" after a successful start, and run on the component's message
	/// thread: a timer tick comes back to it as an internal message.
	/// </summary>
	public abstract class LIComponentStatemachine : LIComponentSingle
	{
		private class StatemachineTimerMessage : LIMessage
		{
			public LIBaseStatemachine statemachine;
			public int timerIndex;
			public int timerCount;
		}

		protected LIStateFramework stateFramework = new LIStateFramework();
		private bool areStatemachinesInitialized;

		protected LIComponentStatemachine(string internalName)
			: base(internalName)
		{
			stateFramework.ownerName = internalName;
		}

		public abstract void initStatemachines();
		public abstract void processSingleMessageExceptStatemachineHandling(LIMessage msg);

		public sealed override void processSingleMessage(LIMessage msg)
		{
			if (!areStatemachinesInitialized)
			{
				areStatemachinesInitialized = true;
				initStatemachines();
			}
			StatemachineTimerMessage timerMessage = msg as StatemachineTimerMessage;
			if (timerMessage != null)
			{
				stateFramework.processTimerEvent(timerMessage.statemachine, timerMessage.timerIndex, timerMessage.timerCount);
			}
			else
			{
				processSingleMessageExceptStatemachineHandling(msg);
			}
		}

		protected void statemachine_TimerEvent(LIBaseStatemachine sender, int timerIndex, int timerCount)
		{
			enqueueMessage(new StatemachineTimerMessage { sender = getInternalName(), statemachine = sender, timerIndex = timerIndex, timerCount = timerCount });
			ThreadPool.QueueUserWorkItem(processMessages);
		}
	}
}
