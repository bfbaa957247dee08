/*
 * Drives replies to the WMS as a loop of states under State003ReplyToWms, whose entry clears the
 * counters and calls initializeReplyParameter. LoopCheck asks for the next section.
 * EV_READY_TO_COM ends the loop through replyDone, while EV_REPLY_TO_COOR_NEEDED walks through
 * CheckLaterReply, CompareTruckEvent and CheckGroupValues. Each of these returns to LoopCheck on
 * EV_DO_NEXT_REPLY or goes one step further on EV_DO_CHECK_FOR_REPLY. The last step waits on timer
 * 1 before Send. internalVariables is the shared state: secCounter counts returns to LoopCheck,
 * and delayOfReply sets the wait.
 */
#pragma warning disable 162
#pragma warning disable 219
#pragma warning disable 1591

using System;
using System.Threading;

using ComponentFrame;
using ComponentFrame.I18n;

namespace LogistikInterface.Statemachines
{
    //----------------------------------------------------------------------
    internal partial class SM_ReplyToWms : LIBaseStatemachine
    {
        /// <summary>
        /// Working values kept across states. The struct and its fields are public, so code outside
        /// the class can reach them.
        /// </summary>
        public struct InternalVariables
		{
			/// <summary>
			/// Set to 0 on entering State003ReplyToWms and raised by one on each EV_DO_NEXT_REPLY
			/// from CheckLaterReply, Send, CompareTruckEvent or CheckGroupValues back to LoopCheck.
			/// For example, two such returns leave it at 2.
			/// </summary>
			public int secCounter;
			/// <summary>
			/// Due time given to m_timer[1].Change in State011WaitForDelay. It is set to 0 on
			/// entering State003ReplyToWms, but only after initializeReplyParameter returns true.
			/// </summary>
			public int delayOfReply;
		}

		public const int MAX_NESTING_DEPTH = 2;
        public const int CHAIN_TOTAL_LENGTH = 11;

        public InternalVariables internalVariables;
        public event ActionEventHandler        initializeReplyParameter;	        // in state ReplyToWms
        public event ActionEventHandler        getNextSectionToProcess;	        // in state LoopCheck
        public event ActionEventHandler        resetDoSendReply;	        // in state CheckLaterReply
        public event ActionEventHandler        checkLaterReply;	        // in state CheckLaterReply
        public event ActionEventHandler        sendReplyOrOsd;	        // in state Send
        public event ActionEventHandler        compareTruckEvent;	        // in state CompareTruckEvent
        public event ActionEventHandler        checkGroupValues;	        // in state CheckGroupValues
        public event ActionEventHandler        replyDone;	        // in state LoopCheck

        public SM_ReplyToWms()
        {
            m_maxNestingDepth = MAX_NESTING_DEPTH;
        }

        public override void reset(LIBaseStatemachine parentStatemachine)
        {
            m_stateFunc = new StateFunc(TopState);
            m_parentStatemachine = parentStatemachine;
        }

        /// <summary>
        /// EvInit queues EV_DO_NEXT_REPLY before moving to State003ReplyToWms, which has no initial
        /// substate. That queued signal is what first takes the machine into LoopCheck.
        /// </summary>
        protected override StateFunc TopState(LIEvent pEvent)
        {
            if ((pEvent.type == LIEventType.EvInit))
            {
				enqueue((uint)SignalID.EV_DO_NEXT_REPLY);
				m_stateFunc = new StateFunc(State003ReplyToWms);
				return null;
            }
            else
            {
				return null;
            }
        }
        /// <summary>
        /// Parent of all loop states. Events they do not handle end up here, and then at TopState.
        /// </summary>
        protected StateFunc State003ReplyToWms(LIEvent pEvent)
        {
            if ((pEvent.type == LIEventType.EvEntry))
            {
				// The counter is cleared before the handler runs, so the handler sees 0.
				// delayOfReply is zeroed only after a true result, which also replaces any value
				// the handler wrote to it.
				internalVariables.secCounter = 0;
				if (!executeActionEvent(initializeReplyParameter, pEvent.param, "initializeReplyParameter", "ReplyToWms", "SM_ReplyToWms")) {
				   return null;
				}
				internalVariables.delayOfReply = 0;
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.EV_DO_NEXT_REPLY))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State004LoopCheck);
				execExitChain(execChain, target, pEvent.param);
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else
            {
				return new StateFunc(TopState);
            }
        }
        protected StateFunc State004LoopCheck(LIEvent pEvent)
        {
            if ((pEvent.type == LIEventType.EvEntry))
            {
				executeActionEvent(getNextSectionToProcess, pEvent.param, "getNextSectionToProcess", "LoopCheck", "SM_ReplyToWms");
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.EV_READY_TO_COM))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State002FinalState);
				execExitChain(execChain, target, pEvent.param);
				// replyDone runs between exit and entry. A false result skips entering
				// State002FinalState, so stop() is not called.
				if (!executeActionEvent(replyDone, pEvent.param, "replyDone", "LoopCheck", "SM_ReplyToWms")) {
				   return null;
				}
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.EV_REPLY_TO_COOR_NEEDED))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State005CheckLaterReply);
				execExitChain(execChain, target, pEvent.param);
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else
            {
				return new StateFunc(State003ReplyToWms);
            }
        }
        protected StateFunc State005CheckLaterReply(LIEvent pEvent)
        {
            if ((pEvent.type == LIEventType.EvEntry))
            {
				// resetDoSendReply must return true before checkLaterReply runs; otherwise
				// checkLaterReply is skipped on this entry.
				if (!executeActionEvent(resetDoSendReply, pEvent.param, "resetDoSendReply", "CheckLaterReply", "SM_ReplyToWms")) {
				   return null;
				}
				executeActionEvent(checkLaterReply, pEvent.param, "checkLaterReply", "CheckLaterReply", "SM_ReplyToWms");
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.EV_DO_NEXT_REPLY))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State004LoopCheck);
				execExitChain(execChain, target, pEvent.param);
				// Incremented between the exit and entry chains, so the entry action of LoopCheck
				// already sees the new count.
				internalVariables.secCounter++;
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.EV_DO_CHECK_FOR_REPLY))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State009CompareTruckEvent);
				execExitChain(execChain, target, pEvent.param);
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else
            {
				return new StateFunc(State003ReplyToWms);
            }
        }
        /// <summary>
        /// Reached only from the timeout of State011WaitForDelay. It sends on entry and returns to
        /// LoopCheck on EV_DO_NEXT_REPLY.
        /// </summary>
        protected StateFunc State006Send(LIEvent pEvent)
        {
            if ((pEvent.type == LIEventType.EvEntry))
            {
				executeActionEvent(sendReplyOrOsd, pEvent.param, "sendReplyOrOsd", "Send", "SM_ReplyToWms");
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.EV_DO_NEXT_REPLY))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State004LoopCheck);
				execExitChain(execChain, target, pEvent.param);
				internalVariables.secCounter++;
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else
            {
				return new StateFunc(State003ReplyToWms);
            }
        }
        /// <summary>
        /// Second check step. It returns to LoopCheck on EV_DO_NEXT_REPLY and advances to
        /// CheckGroupValues on EV_DO_CHECK_FOR_REPLY.
        /// </summary>
        protected StateFunc State009CompareTruckEvent(LIEvent pEvent)
        {
            if ((pEvent.type == LIEventType.EvEntry))
            {
				executeActionEvent(compareTruckEvent, pEvent.param, "compareTruckEvent", "CompareTruckEvent", "SM_ReplyToWms");
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.EV_DO_NEXT_REPLY))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State004LoopCheck);
				execExitChain(execChain, target, pEvent.param);
				internalVariables.secCounter++;
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.EV_DO_CHECK_FOR_REPLY))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State010CheckGroupValues);
				execExitChain(execChain, target, pEvent.param);
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else
            {
				return new StateFunc(State003ReplyToWms);
            }
        }
        /// <summary>
        /// Third check step. EV_DO_CHECK_FOR_REPLY here starts the delayed send through
        /// State011WaitForDelay.
        /// </summary>
        protected StateFunc State010CheckGroupValues(LIEvent pEvent)
        {
            if ((pEvent.type == LIEventType.EvEntry))
            {
				executeActionEvent(checkGroupValues, pEvent.param, "checkGroupValues", "CheckGroupValues", "SM_ReplyToWms");
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.EV_DO_NEXT_REPLY))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State004LoopCheck);
				execExitChain(execChain, target, pEvent.param);
				internalVariables.secCounter++;
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.EV_DO_CHECK_FOR_REPLY))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State011WaitForDelay);
				execExitChain(execChain, target, pEvent.param);
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else
            {
				return new StateFunc(State003ReplyToWms);
            }
        }
        /// <summary>
        /// Entry arms timer 1 with delayOfReply as due time and Timeout.Infinite as period, so it
        /// fires at most once. Exit raises m_curTimerCount[1] and disarms the timer, whichever
        /// transition leaves the state.
        /// </summary>
        protected StateFunc State011WaitForDelay(LIEvent pEvent)
        {
            if ((pEvent.type == LIEventType.EvEntry))
            {
				m_timer[1].Change(internalVariables.delayOfReply, Timeout.Infinite);
				return null;
            }
            else if ((pEvent.type == LIEventType.EvExit))
            {
    			m_curTimerCount[1]++;
                m_timer[1].Change(Timeout.Infinite, Timeout.Infinite);
				return null;
            }
            else if ((pEvent.type == LIEventType.EvTimeout) && (pEvent.param.Equals(1)))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State006Send);
				execExitChain(execChain, target, pEvent.param);
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else
            {
				return new StateFunc(State003ReplyToWms);
            }
        }
        /// <summary>
        /// Direct child of TopState. Its entry stops the machine, and later events go to TopState,
        /// which ignores everything except EvInit.
        /// </summary>
        protected StateFunc State002FinalState(LIEvent pEvent)
        {
            if ((pEvent.type == LIEventType.EvEntry))
            {
				stop();
				return null;
            }
            else
            {
				return new StateFunc(TopState);
            }
        }
    }
}
