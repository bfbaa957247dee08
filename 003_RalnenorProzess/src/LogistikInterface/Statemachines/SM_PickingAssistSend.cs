/*
 * Runs one picking-assist send as a hierarchical state machine. Each state method either handles
 * an event and returns null, or returns its parent state method, so State003PickingAssistSend
 * catches what its substates ignore and TopState is the root. After an initial action, a DO_
 * signal picks a path: send the position and wait in a nested conversion submachine, memorize the
 * position, or prepare same-position or opposite-side data that is then saved with a timestamp.
 * Every path ends in State002FinalState, which stops the machine after EV_SUBMACHINE_FINISHED has
 * been queued. The actual work is done by subscribers to the public action events, which are
 * raised on entry, on exit or during a transition.
 */
#pragma warning disable 162
#pragma warning disable 219
#pragma warning disable 1591


using ComponentFrame;
using ComponentFrame.I18n;

namespace LogistikInterface.Statemachines
{
    //----------------------------------------------------------------------
    internal partial class SM_PickingAssistSend : LIBaseStatemachine
    {
        /// <summary>
        /// Nesting depth below TopState: State003PickingAssistSend and its substates form two
        /// levels. The constructor copies this value into the base class.
        /// </summary>
        public const int MAX_NESTING_DEPTH = 2;
        /// <summary>
        /// Size of the state array built for each transition and handed to both execExitChain and
        /// execEntryChain.
        /// </summary>
        public const int CHAIN_TOTAL_LENGTH = 11;

        public event ActionEventHandler        initializePickingAssist;	        // in state InitPickingAssistSend
        public event ActionEventHandler        memorizePickPosition;	        // in state MemorizePickPositionAndQuit
        public event ActionEventHandler        setDataForSamePosition;	        // in state SamePosition
        public event ActionEventHandler        setDataForOppSide;	        // in state OppSideEasy
        public event ActionEventHandler        initWaitForConverterAnswerSm;	        // in state WaitForConverterAnswer
        public event ActionEventHandler        resetParkingConversionWaitAndReceiveAnswerWrapper;	        // in state WaitForConverterAnswer
        public event ActionEventHandler        checkReceivedOppSideWithLpkAnswer;	        // in state OppSideWithLpkReceiveAnswer
        public event ActionEventHandler        memorizePickPositionAndTimestamp;	        // in state SavePosAndStartTimer
        public event ActionEventHandler        sendPositionToLpk;	        // in state InitPickingAssistSend
        public event ActionEventHandler        processConvertedData;	        // in state WaitForConverterAnswer
        /// <summary>
        /// Nested conversion machine that runs while in State010WaitForConverterAnswer. It is
        /// created once with this object, and every reset() makes this machine its parent again.
        /// </summary>
        protected SM_ConversionWaitAndReceiveAnswer m_submachineOf_State010WaitForConverterAnswer = new SM_ConversionWaitAndReceiveAnswer();

        public SM_PickingAssistSend()
        {
            m_maxNestingDepth = MAX_NESTING_DEPTH;
        }

        /// <summary>
        /// Puts the machine back at TopState under the given parent and resets the nested
        /// submachine with this machine as its parent, so a later EvInit starts from the root.
        /// </summary>
        public override void reset(LIBaseStatemachine parentStatemachine)
        {
            m_stateFunc = new StateFunc(TopState);
            m_parentStatemachine = parentStatemachine;
            m_submachineOf_State010WaitForConverterAnswer.reset(this);
        }

        /// <summary>
        /// Returns the same submachine instance that State010WaitForConverterAnswer drives, which
        /// reset() re-parents.
        /// </summary>
        public SM_ConversionWaitAndReceiveAnswer GetSubmachine_State010WaitForConverterAnswer()
        {
            return m_submachineOf_State010WaitForConverterAnswer;
        }

        /// <summary>
        /// Root state. EvInit descends to State003PickingAssistSend; every other event is swallowed
        /// by returning null, since there is no parent left to delegate to.
        /// </summary>
        protected override StateFunc TopState(LIEvent pEvent)
        {
            if ((pEvent.type == LIEventType.EvInit))
            {
				m_stateFunc = new StateFunc(State003PickingAssistSend);
				return null;
            }
            else
            {
				return null;
            }
        }
        /// <summary>
        /// Parent of all working states. Its EvInit picks State005InitPickingAssistSend as the
        /// initial substate. EV_READY_TO_COM is handled here for every substate that does not
        /// handle it itself (State005, State007, State008, State010, State011), so it ends the
        /// machine from any of them.
        /// </summary>
        protected StateFunc State003PickingAssistSend(LIEvent pEvent)
        {
            if ((pEvent.type == LIEventType.EvInit))
            {
				m_stateFunc = new StateFunc(State005InitPickingAssistSend);
				return null;
            }
            else if ((pEvent.type == LIEventType.EvEntry))
            {
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.EV_READY_TO_COM))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State002FinalState);
				execExitChain(execChain, target, pEvent.param);
				// The finish signal is queued between exiting and entering, so it is already
				// pending when the entry of State002FinalState calls stop().
				enqueue((uint)SignalID.EV_SUBMACHINE_FINISHED);
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else
            {
				return new StateFunc(TopState);
            }
        }
        /// <summary>
        /// First working state. Its entry action runs once, then it waits for one of four DO_
        /// signals that choose the branch; any other signal goes to State003PickingAssistSend.
        /// </summary>
        protected StateFunc State005InitPickingAssistSend(LIEvent pEvent)
        {
            if ((pEvent.type == LIEventType.EvEntry))
            {
				executeActionEvent(initializePickingAssist, pEvent.param, "initializePickingAssist", "InitPickingAssistSend", "SM_PickingAssistSend");
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.DO_SEND_POSITION_TO_LPK))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State010WaitForConverterAnswer);
				execExitChain(execChain, target, pEvent.param);
				// sendPositionToLpk runs after the exit chain. If it returns false, the method
				// returns early and the entry chain into State010WaitForConverterAnswer is not
				// run.
				if (!executeActionEvent(sendPositionToLpk, pEvent.param, "sendPositionToLpk", "InitPickingAssistSend", "SM_PickingAssistSend")) {
				   return null;
				}
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.DO_MEMORIZE_POSITION))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State006MemorizePickPositionAndQuit);
				execExitChain(execChain, target, pEvent.param);
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.DO_OPPSIDE_EASY_PARK))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State008OppSideEasy);
				execExitChain(execChain, target, pEvent.param);
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.DO_SAME_POSITION_PARK))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State007SamePosition);
				execExitChain(execChain, target, pEvent.param);
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else
            {
				return new StateFunc(State003PickingAssistSend);
            }
        }
        /// <summary>
        /// Ends the memorize branch. The position is memorized on entry, and EV_READY_TO_COM leads
        /// to the final state. This handler takes precedence over the same signal in
        /// State003PickingAssistSend, with the same result.
        /// </summary>
        protected StateFunc State006MemorizePickPositionAndQuit(LIEvent pEvent)
        {
            if ((pEvent.type == LIEventType.EvEntry))
            {
				executeActionEvent(memorizePickPosition, pEvent.param, "memorizePickPosition", "MemorizePickPositionAndQuit", "SM_PickingAssistSend");
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.EV_READY_TO_COM))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State002FinalState);
				execExitChain(execChain, target, pEvent.param);
				enqueue((uint)SignalID.EV_SUBMACHINE_FINISHED);
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else
            {
				return new StateFunc(State003PickingAssistSend);
            }
        }
        /// <summary>
        /// SamePosition and OppSideEasy have the same shape: they set data on entry, then DATA_SENT
        /// moves to State012SavePosAndStartTimer.
        /// </summary>
        protected StateFunc State007SamePosition(LIEvent pEvent)
        {
            if ((pEvent.type == LIEventType.EvEntry))
            {
				executeActionEvent(setDataForSamePosition, pEvent.param, "setDataForSamePosition", "SamePosition", "SM_PickingAssistSend");
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.DATA_SENT))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State012SavePosAndStartTimer);
				execExitChain(execChain, target, pEvent.param);
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else
            {
				return new StateFunc(State003PickingAssistSend);
            }
        }
        /// <summary>
        /// Entered directly from State005InitPickingAssistSend and, after an LPK answer, from
        /// State011OppSideWithLpkReceiveAnswer.
        /// </summary>
        protected StateFunc State008OppSideEasy(LIEvent pEvent)
        {
            if ((pEvent.type == LIEventType.EvEntry))
            {
				executeActionEvent(setDataForOppSide, pEvent.param, "setDataForOppSide", "OppSideEasy", "SM_PickingAssistSend");
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.DATA_SENT))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State012SavePosAndStartTimer);
				execExitChain(execChain, target, pEvent.param);
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else
            {
				return new StateFunc(State003PickingAssistSend);
            }
        }
        /// <summary>
        /// Hosts the nested SM_ConversionWaitAndReceiveAnswer. The region first maps lifecycle
        /// events onto the submachine: EvInit reinitializes it with the event parameter, EvResume
        /// re-enters it and EvSuspend stops it.
        /// </summary>
        protected StateFunc State010WaitForConverterAnswer(LIEvent pEvent)
        {
            #region Execution of enclosing submachines

            if (pEvent.type == LIEventType.EvInit)
            {
                m_submachineOf_State010WaitForConverterAnswer.reinit(pEvent.param);
                return null;
            }
            else if (pEvent.type == LIEventType.EvResume)
            {
                m_submachineOf_State010WaitForConverterAnswer.reentry();
                return null;
            }
            else if (pEvent.type == LIEventType.EvSuspend)
            {
                m_submachineOf_State010WaitForConverterAnswer.stop();
                return null;
            }
            else if (pEvent.type != LIEventType.EvActTmOut && pEvent.type != LIEventType.EvNonDescript && pEvent.type != LIEventType.EvStart && pEvent.type != LIEventType.EvEntry && pEvent.type != LIEventType.EvExit
             && m_submachineOf_State010WaitForConverterAnswer.isRunning() && m_submachineOf_State010WaitForConverterAnswer.handleEvent(pEvent))
            {
                return null;
            }
            #endregion

            if ((pEvent.type == LIEventType.EvEntry))
            {
				executeActionEvent(initWaitForConverterAnswerSm, pEvent.param, "initWaitForConverterAnswerSm", "WaitForConverterAnswer", "SM_PickingAssistSend");
				return null;
            }
            else if ((pEvent.type == LIEventType.EvExit))
            {
				m_submachineOf_State010WaitForConverterAnswer.exit();
				m_submachineOf_State010WaitForConverterAnswer.debugClear("Leaving submachine of State010WaitForConverterAnswer");
				executeActionEvent(resetParkingConversionWaitAndReceiveAnswerWrapper, pEvent.param, "resetParkingConversionWaitAndReceiveAnswerWrapper", "WaitForConverterAnswer", "SM_PickingAssistSend");
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.DATA_ANSWER_POSITION_TO_LPK))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State011OppSideWithLpkReceiveAnswer);
				execExitChain(execChain, target, pEvent.param);
				// processConvertedData runs after the exit chain. A false result skips entering
				// State011OppSideWithLpkReceiveAnswer.
				if (!executeActionEvent(processConvertedData, pEvent.param, "processConvertedData", "WaitForConverterAnswer", "SM_PickingAssistSend")) {
				   return null;
				}
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.EV_CONV_ANSWER_OK))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State002FinalState);
				execExitChain(execChain, target, pEvent.param);
				enqueue((uint)SignalID.EV_SUBMACHINE_FINISHED);
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.EV_CONV_ANSWER_TIMEOUT))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State002FinalState);
				execExitChain(execChain, target, pEvent.param);
				enqueue((uint)SignalID.EV_SUBMACHINE_FINISHED);
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else
            {
				return new StateFunc(State003PickingAssistSend);
            }
        }
        /// <summary>
        /// After the entry check, one of two signals chooses the way on: DO_OPPSIDE_EASY_AFTER_LPK
        /// goes to State008OppSideEasy, and DO_MEMORIZE_POSITION_AFTER_LPK goes to
        /// State006MemorizePickPositionAndQuit.
        /// </summary>
        protected StateFunc State011OppSideWithLpkReceiveAnswer(LIEvent pEvent)
        {
            if ((pEvent.type == LIEventType.EvEntry))
            {
				executeActionEvent(checkReceivedOppSideWithLpkAnswer, pEvent.param, "checkReceivedOppSideWithLpkAnswer", "OppSideWithLpkReceiveAnswer", "SM_PickingAssistSend");
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.DO_OPPSIDE_EASY_AFTER_LPK))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State008OppSideEasy);
				execExitChain(execChain, target, pEvent.param);
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.DO_MEMORIZE_POSITION_AFTER_LPK))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State006MemorizePickPositionAndQuit);
				execExitChain(execChain, target, pEvent.param);
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else
            {
				return new StateFunc(State003PickingAssistSend);
            }
        }
        /// <summary>
        /// Common end of SamePosition and OppSideEasy. It saves position and timestamp on entry and
        /// finishes on EV_READY_TO_COM.
        /// </summary>
        protected StateFunc State012SavePosAndStartTimer(LIEvent pEvent)
        {
            if ((pEvent.type == LIEventType.EvEntry))
            {
				executeActionEvent(memorizePickPositionAndTimestamp, pEvent.param, "memorizePickPositionAndTimestamp", "SavePosAndStartTimer", "SM_PickingAssistSend");
				return null;
            }
            else if ((pEvent.signal == (uint)SignalID.EV_READY_TO_COM))
            {
				StateFunc[] execChain = new StateFunc[CHAIN_TOTAL_LENGTH];
				StateFunc target = new StateFunc(State002FinalState);
				execExitChain(execChain, target, pEvent.param);
				enqueue((uint)SignalID.EV_SUBMACHINE_FINISHED);
				execEntryChain(execChain, target, pEvent.param);
				return null;
            }
            else
            {
				return new StateFunc(State003PickingAssistSend);
            }
        }
        /// <summary>
        /// The final state is a direct child of TopState, not of State003PickingAssistSend, so
        /// entering it leaves the working hierarchy. Its entry calls stop(), and any later event is
        /// passed to TopState, which ignores it.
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
