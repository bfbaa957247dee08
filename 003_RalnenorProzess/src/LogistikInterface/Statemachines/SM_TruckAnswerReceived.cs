/*
 * Handles one truck reply as a hierarchical state machine. After reset, Init handling moves from
 * TopState into State003TruckAnswerReceived and then into State018CheckReceivedData. That state's
 * entry reads the received data, and its readyForReading signal picks the next state by asking
 * guard handlers in a fixed order. Each state function handles Entry, Exit, Init or its own
 * signals and returns its enclosing state, TopState or State003TruckAnswerReceived, for anything
 * else. Actions and guards are outside handlers subscribed to the public events, and two states
 * host submachines (SM_ReplyToWms and SM_TruckAnswerSingleAndMultiJobs) that get events first
 * while running. internalError signals lead to State032RewriteCurrentJob and from there to
 * State002FinalState, which stops the machine.
 */
using System;
namespace LogistikInterface.Statemachines
{
internal partial class SM_TruckAnswerReceived : LIBaseStatemachine
{
    /// <summary>
    /// Handed to the base class as m_maxNestingDepth. The parent states returned below put
    /// State003TruckAnswerReceived, State032RewriteCurrentJob and State002FinalState directly under
    /// TopState, and every other state under State003TruckAnswerReceived, so leaves sit two levels
    /// below TopState.
    /// </summary>
    public const int MAX_NESTING_DEPTH = 2;
    /// <summary>
    /// Length of the exitChain array that each transition allocates fresh and passes to both
    /// execExitChain and execEntryChain.
    /// </summary>
    public const int CHAIN_TOTAL_LENGTH = 11;


    /// <summary>
    /// Only sets the nesting limit; the current state function and the submachines' parent are set
    /// by reset, not here.
    /// </summary>
    public SM_TruckAnswerReceived()
    {
        m_maxNestingDepth = MAX_NESTING_DEPTH;
    }
    /// <summary>
    /// Values the state functions read and write during a run, held in a public field so code
    /// outside the class can read or change them.
    /// </summary>
    public struct InternalVariables {
		/// <summary>
		/// Due time in milliseconds given to timer 1 when State035WaitState is entered.
		/// </summary>
		public int waitingBeforeRepeat;
		/// <summary>
		/// Int flag written during transitions out of CheckReceivedData: 1 when
		/// isDestinationReached leads into State009ProcessingSingleAndMultiJobs, and 0 when
		/// isJobCompleted leads there or isNewJobAcceptedByTruckAndNowActive leads into
		/// State025ErrorCheckForDelete.
		/// </summary>
		public int isDestReached;
    }
    
    /// <summary>
    /// Because this is a struct field, writes such as internalVariables.isDestReached = 1 change
    /// the stored value in place.
    /// </summary>
    public InternalVariables internalVariables;

    /// <summary>
    /// Action handlers run on state entry or as transition actions through executeActionEvent,
    /// which also gets the event parameter and the handler, state and machine names. Its bool
    /// result is checked in State014RestartedByDriver and in the fallback branch of
    /// CheckReceivedData; the other calls ignore it.
    /// </summary>
    public event ActionEventHandler decreasesCeCounter;
    public event ActionEventHandler setSkipFurtherTruckReplies;
    public event ActionEventHandler increaseCeCounter;
    public event ActionEventHandler readReceivedData;
    public event ActionEventHandler errorCheckForDelete;
    public event ActionEventHandler setPickingAssist;
    public event ActionEventHandler compareTimestamp;
    public event ActionEventHandler repeatingOrderDueTo101;
    public event ActionEventHandler repeatOrder;
    public event ActionEventHandler rewriteCurrentJob;
    public event ActionEventHandler processUnknownInformationCode;
    /// <summary>
    /// Guard handlers are asked only in CheckReceivedData's readyForReading branch, through
    /// executeGuardEvent and without the event parameter; the first guard that returns true decides
    /// the target state.
    /// </summary>
    public event GuardEventHandler isNewJobIn;
    public event GuardEventHandler isNewJobAcceptedByTruckButFirstRequiredTurnNowActive;
    public event GuardEventHandler isTurnPositionReached;
    public event GuardEventHandler isTurnCompleted;
    public event GuardEventHandler isOriginalJobAcceptedByTruckAndNowActive;
    public event GuardEventHandler isPutAwayNotPossibleYet;
    public event GuardEventHandler isRetrievalNotPossibleYet;
    public event GuardEventHandler isInductiveGuideLost;
    public event GuardEventHandler isEmergencyStop;
    public event GuardEventHandler isGlobalTimeout;
    public event GuardEventHandler isOtherError;
    public event GuardEventHandler isInUnexpectedState;
    public event GuardEventHandler isConnectionTimeout;
    public event GuardEventHandler isDestinationReached;
    public event GuardEventHandler isJobCompleted;
    public event GuardEventHandler isLastAndNotYetToUsDeletedOrOverwrittenJobRestartedByDriver;
    public event GuardEventHandler isCancelledByDriver;
    public event GuardEventHandler isNewJobAcceptedByTruckAndNowActive;
    public event GuardEventHandler isDeleteOldJobSuccess;
    public event GuardEventHandler isNewJobNotAcceptedByTruckWrongTelegram;

    /// <summary>
    /// Puts the current state back at TopState under the given parent and resets both submachines
    /// with this machine as their parent. Init handling in TopState and State003TruckAnswerReceived
    /// then moves the current state down to State018CheckReceivedData.
    /// </summary>
    public override void reset(LIBaseStatemachine parentStatemachine)
    {
        m_stateFunc = new StateFunc(TopState);
        m_parentStatemachine = parentStatemachine;
        m_submachineOf_State007SendReplyTruckAnswer.reset(this);
        m_submachineOf_State009ProcessingSingleAndMultiJobs.reset(this);
    }
    /// <summary>
    /// Created with this machine and reused across resets; reset, and the Init, Reentry, Stop and
    /// Exit handling in State007SendReplyTruckAnswer, drive it.
    /// </summary>
    protected SM_ReplyToWms m_submachineOf_State007SendReplyTruckAnswer = new SM_ReplyToWms();
    public SM_ReplyToWms GetSubmachine_State007SendReplyTruckAnswer()
    {
        return m_submachineOf_State007SendReplyTruckAnswer;
    }

    /// <summary>
    /// Created with this machine and reused across resets; driven by reset and by
    /// State009ProcessingSingleAndMultiJobs.
    /// </summary>
    protected SM_TruckAnswerSingleAndMultiJobs m_submachineOf_State009ProcessingSingleAndMultiJobs = new SM_TruckAnswerSingleAndMultiJobs();

    public SM_TruckAnswerSingleAndMultiJobs GetSubmachine_State009ProcessingSingleAndMultiJobs()
    {
        return m_submachineOf_State009ProcessingSingleAndMultiJobs;
    }

    #region Top State
    /// <summary>
    /// Outermost state: Init moves the current state into State003TruckAnswerReceived, and every
    /// other event ends here with null, so nothing is passed further up.
    /// </summary>
    protected override StateFunc TopState(LIEvent pEvent)
    {
        switch(pEvent.type)
        {
            case LIEventType.Init:
            {
                m_stateFunc = new StateFunc(State003TruckAnswerReceived);
            }break;
            default:
            { 
			}break;
        }
        return null;
    } //$NON-NULL$
    /// <summary>
    /// Parent of most states: Init continues the descent into State018CheckReceivedData, Entry
    /// clears the repeat wait, and any other event goes up to TopState.
    /// </summary>
    protected StateFunc State003TruckAnswerReceived(LIEvent pEvent)
    {
        switch(pEvent.type)
        {
            case LIEventType.Init:
            {
                m_stateFunc = new StateFunc(State018CheckReceivedData);
            }break;
            case LIEventType.Entry:
            {
                // Clearing the wait here gives State035WaitState a zero due time, unless the
                // public field is written before the wait state is entered.
                internalVariables.waitingBeforeRepeat = 0;
            }break;

            default:
            {
                return new StateFunc(TopState);
            }
        }
        return null;
    } //$NON-NULL$
    /// <summary>
    /// Hosts the SM_ReplyToWms submachine. Init, Reentry and Stop are forwarded to it and consumed
    /// at once. Other events go to it first while it runs, and only those it declines reach this
    /// state's own Entry, Exit and connectionTimeout handling.
    /// </summary>
    protected StateFunc State007SendReplyTruckAnswer(LIEvent pEvent)
    {
        switch(pEvent.type)
        {
            case LIEventType.Init:
            {
                // Init reinitialises the submachine with the event parameter instead of descending
                // further in this machine.
                m_submachineOf_State007SendReplyTruckAnswer.reinit(pEvent.param);
            }return null;
            case LIEventType.Reentry:
            {
                m_submachineOf_State007SendReplyTruckAnswer.reentry();
            }return null;
            case LIEventType.Stop:
            {
                m_submachineOf_State007SendReplyTruckAnswer.stop();
            }return null;
		}

        // Transition, Entry and Exit events are this state's own business and are kept from the
        // submachine; Exit closes the submachine further down instead.
        if(     pEvent.type == LIEventType.TransitionTo1
             || pEvent.type == LIEventType.TransitionTo2 
             || pEvent.type == LIEventType.TransitionTo3 
             || pEvent.type == LIEventType.Entry 
             || pEvent.type == LIEventType.Exit 
				)
		{ // don't propagate to sub-machines
		}
        else if(m_submachineOf_State007SendReplyTruckAnswer.isRunning() && m_submachineOf_State007SendReplyTruckAnswer.handleEvent(pEvent))
        {
			// The submachine consumed the event, so this state does not act on it. A submachine
			// that is not running is skipped by the short-circuit, and its handleEvent is not
			// called.
			return null;
        }

        switch(pEvent.type)
        {
            case LIEventType.Entry :
            {
            }break;
            case LIEventType.Exit :
            {
                // Leaving the state shuts the submachine down first and then clears its debug
                // trace.
                m_submachineOf_State007SendReplyTruckAnswer.exit();
                m_submachineOf_State007SendReplyTruckAnswer.debugClear("Leaving submachine of State007SendReplyTruckAnswer");
           }break;
            default:
            {
                switch(pEvent.signal)
                {
                    // Reached only after the submachine declined the signal; the timeout goes to
                    // State032RewriteCurrentJob, which lies outside State003TruckAnswerReceived.
                    case (int)LIEventId.connectionTimeout:
                    {
                        StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                        StateFunc entryTarget = new StateFunc(State032RewriteCurrentJob);

                        execExitChain(exitChain, entryTarget, pEvent.param);
                        execEntryChain(exitChain, entryTarget, pEvent.param);
                    }break;
                    default:
                    {
                        // Other signals go up to State003TruckAnswerReceived, which passes them on
                        // to TopState.
                        return new StateFunc(State003TruckAnswerReceived);
                    }
                }
            }break;
        } //$NON-NULL$
        return null;
    } //$NON-NULL$
    /// <summary>
    /// Hosts SM_TruckAnswerSingleAndMultiJobs in the same way State007SendReplyTruckAnswer hosts
    /// its submachine. It is entered after CheckReceivedData sees the destination reached or the
    /// job completed, or after ErrorCheckForDelete reports deleteOldJobSuccess.
    /// </summary>
    protected StateFunc State009ProcessingSingleAndMultiJobs(LIEvent pEvent)
    {
        switch(pEvent.type)
        {
            case LIEventType.Init:
            {
                m_submachineOf_State009ProcessingSingleAndMultiJobs.reinit(pEvent.param);
            }return null;
            case LIEventType.Reentry:
            {
                m_submachineOf_State009ProcessingSingleAndMultiJobs.reentry();
            }return null;
            case LIEventType.Stop:
            {
                m_submachineOf_State009ProcessingSingleAndMultiJobs.stop();
            }return null;
		}

        if(     pEvent.type == LIEventType.TransitionTo1
             || pEvent.type == LIEventType.TransitionTo2 
             || pEvent.type == LIEventType.TransitionTo3 
             || pEvent.type == LIEventType.Entry 
             || pEvent.type == LIEventType.Exit 
				)
		{ // don't propagate to sub-machines
		}
        else if(m_submachineOf_State009ProcessingSingleAndMultiJobs.isRunning() && m_submachineOf_State009ProcessingSingleAndMultiJobs.handleEvent(pEvent))
        {
			return null;
        }

        switch(pEvent.type)
        {
            case LIEventType.Entry :
            {
            }break;
            case LIEventType.Exit :
            {
                m_submachineOf_State009ProcessingSingleAndMultiJobs.exit();
                m_submachineOf_State009ProcessingSingleAndMultiJobs.debugClear("Leaving submachine of State009ProcessingSingleAndMultiJobs");
           }break;
            default:
            {
                switch(pEvent.signal)
                {
                    // This state reacts to the isConnectionTimeout signal, not to the
                    // connectionTimeout signal that State007SendReplyTruckAnswer uses, and goes to
                    // State029CallPickingAssist.
                    case (int)LIEventId.isConnectionTimeout:
                    {
                        StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                        StateFunc entryTarget = new StateFunc(State029CallPickingAssist);

                        execExitChain(exitChain, entryTarget, pEvent.param);
                        execEntryChain(exitChain, entryTarget, pEvent.param);
                    }break;
                    default:
                    {
                        return new StateFunc(State003TruckAnswerReceived);
                    }
                }
            }break;
        } //$NON-NULL$
        return null;
    } //$NON-NULL$
    /// <summary>
    /// Entered when the isLastAndNotYetToUsDeletedOrOverwrittenJobRestartedByDriver guard holds;
    /// entry lowers the counter and then marks further truck replies to be skipped.
    /// </summary>
    protected StateFunc State014RestartedByDriver(LIEvent pEvent)
    {
        switch(pEvent.type)
        {
            case LIEventType.Entry :
            {
                // If decreasesCeCounter reports failure, entry stops here and
                // setSkipFurtherTruckReplies is not run. A later restartedByDriver signal still
                // leads to State007SendReplyTruckAnswer.
                if(!executeActionEvent(decreasesCeCounter, pEvent.param, "decreasesCeCounter", "RestartedByDriver", "SM_TruckAnswerReceived"))
                    return null;
                executeActionEvent(setSkipFurtherTruckReplies, pEvent.param, "setSkipFurtherTruckReplies", "RestartedByDriver", "SM_TruckAnswerReceived");
            }break;
            default:
            {
                switch(pEvent.signal)
                {
                    case (int)LIEventId.restartedByDriver:
                    {
                        StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                        StateFunc entryTarget = new StateFunc(State007SendReplyTruckAnswer);

                        execExitChain(exitChain, entryTarget, pEvent.param);
                        execEntryChain(exitChain, entryTarget, pEvent.param);
                    }break;
                    default:
                    {
                        return new StateFunc(State003TruckAnswerReceived);
                    }
                }
            }break;
        } //$NON-NULL$
        return null;
    } //$NON-NULL$
    /// <summary>
    /// Entered from isCancelledByDriver. Entry raises the counter, and a following
    /// restartedByDriver signal sends the reply the same way as State014RestartedByDriver.
    /// </summary>
    protected StateFunc State016CancelledByDriver(LIEvent pEvent)
    {
        switch(pEvent.type)
        {
            case LIEventType.Entry :
            {
                executeActionEvent(increaseCeCounter, pEvent.param, "increaseCeCounter", "CancelledByDriver", "SM_TruckAnswerReceived");
            }break;
            default:
            {
                switch(pEvent.signal)
                {
                    case (int)LIEventId.restartedByDriver:
                    {
                        StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                        StateFunc entryTarget = new StateFunc(State007SendReplyTruckAnswer);

                        execExitChain(exitChain, entryTarget, pEvent.param);
                        execEntryChain(exitChain, entryTarget, pEvent.param);
                    }break;
                    default:
                    {
                        return new StateFunc(State003TruckAnswerReceived);
                    }
                }
            }break;
        } //$NON-NULL$
        return null;
    } //$NON-NULL$
    /// <summary>
    /// Entry asks readReceivedData to read the truck data. The reply is judged when readyForReading
    /// arrives, and internalError goes to State032RewriteCurrentJob.
    /// </summary>
    protected StateFunc State018CheckReceivedData(LIEvent pEvent)
    {
        switch(pEvent.type)
        {
            case LIEventType.Entry :
            {
                executeActionEvent(readReceivedData, pEvent.param, "readReceivedData", "CheckReceivedData", "SM_TruckAnswerReceived");
            }break;
            default:
            {
                switch(pEvent.signal)
                {
                    // Guards run in a fixed priority order and the first true one wins. For
                    // example, a reply for which both isNewJobIn and isDestinationReached hold
                    // goes to State007SendReplyTruckAnswer, and isDestinationReached is never
                    // asked.
                    case (int)LIEventId.readyForReading:
                    {
                        // A driver restart of the last job is checked before any other guard and
                        // leads to State014RestartedByDriver.
                        if(executeGuardEvent(isLastAndNotYetToUsDeletedOrOverwrittenJobRestartedByDriver, "isLastAndNotYetToUsDeletedOrOverwrittenJobRestartedByDriver", "CheckReceivedData", "SM_TruckAnswerReceived"))
                        {
                            StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                            StateFunc entryTarget = new StateFunc(State014RestartedByDriver);

                            execExitChain(exitChain, entryTarget, pEvent.param);
                            execEntryChain(exitChain, entryTarget, pEvent.param);
 
                        }
                        else if(
                           (executeGuardEvent(isNewJobIn, "isNewJobIn", "CheckReceivedData", "SM_TruckAnswerReceived"))
                        || (executeGuardEvent(isNewJobAcceptedByTruckButFirstRequiredTurnNowActive, "isNewJobAcceptedByTruckButFirstRequiredTurnNowActive", "CheckReceivedData", "SM_TruckAnswerReceived"))
                        || (executeGuardEvent(isTurnPositionReached, "isTurnPositionReached", "CheckReceivedData", "SM_TruckAnswerReceived"))
                        || (executeGuardEvent(isTurnCompleted, "isTurnCompleted", "CheckReceivedData", "SM_TruckAnswerReceived"))
                        || (executeGuardEvent(isOriginalJobAcceptedByTruckAndNowActive, "isOriginalJobAcceptedByTruckAndNowActive", "CheckReceivedData", "SM_TruckAnswerReceived"))
                        || (executeGuardEvent(isPutAwayNotPossibleYet, "isPutAwayNotPossibleYet", "CheckReceivedData", "SM_TruckAnswerReceived"))
                        || (executeGuardEvent(isRetrievalNotPossibleYet, "isRetrievalNotPossibleYet", "CheckReceivedData", "SM_TruckAnswerReceived"))
                        || (executeGuardEvent(isInductiveGuideLost, "isInductiveGuideLost", "CheckReceivedData", "SM_TruckAnswerReceived"))
                        || (executeGuardEvent(isEmergencyStop, "isEmergencyStop", "CheckReceivedData", "SM_TruckAnswerReceived"))
                        || (executeGuardEvent(isGlobalTimeout, "isGlobalTimeout", "CheckReceivedData", "SM_TruckAnswerReceived"))
                        || (executeGuardEvent(isOtherError, "isOtherError", "CheckReceivedData", "SM_TruckAnswerReceived"))
                        || (executeGuardEvent(isInUnexpectedState, "isInUnexpectedState", "CheckReceivedData", "SM_TruckAnswerReceived"))
                        || (executeGuardEvent(isConnectionTimeout, "isConnectionTimeout", "CheckReceivedData", "SM_TruckAnswerReceived"))
                        )
                        {
                            // Thirteen guards share this branch, and || stops at the first true
                            // one, so the remaining guard handlers are not called; the reply goes
                            // out through State007SendReplyTruckAnswer.
                            StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                            StateFunc entryTarget = new StateFunc(State007SendReplyTruckAnswer);

                            execExitChain(exitChain, entryTarget, pEvent.param);
                            execEntryChain(exitChain, entryTarget, pEvent.param);
 
                        }
                        else if(executeGuardEvent(isDestinationReached, "isDestinationReached", "CheckReceivedData", "SM_TruckAnswerReceived"))
                        {
                            StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                            StateFunc entryTarget = new StateFunc(State009ProcessingSingleAndMultiJobs);

                            execExitChain(exitChain, entryTarget, pEvent.param);
                            // Set after the exit chain and before the entry chain, so the flag is
                            // already in place when State009ProcessingSingleAndMultiJobs is
                            // entered and its submachine reinitialised.
                            internalVariables.isDestReached = 1;
						
                            execEntryChain(exitChain, entryTarget, pEvent.param);
 
                        }
                        else if(executeGuardEvent(isJobCompleted, "isJobCompleted", "CheckReceivedData", "SM_TruckAnswerReceived"))
                        {
                            StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                            StateFunc entryTarget = new StateFunc(State009ProcessingSingleAndMultiJobs);

                            execExitChain(exitChain, entryTarget, pEvent.param);
                            // Same target as the destination branch above; only the flag value 0
                            // tells the two paths apart.
                            internalVariables.isDestReached = 0;
						
                            execEntryChain(exitChain, entryTarget, pEvent.param);
 
                        }
                        else if(executeGuardEvent(isDeleteOldJobSuccess, "isDeleteOldJobSuccess", "CheckReceivedData", "SM_TruckAnswerReceived"))
                        {
                            StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                            // Goes straight to State032RewriteCurrentJob, without the
                            // ErrorCheckForDelete step that the accepted-job branch takes.
                            StateFunc entryTarget = new StateFunc(State032RewriteCurrentJob);

                            execExitChain(exitChain, entryTarget, pEvent.param);
                            execEntryChain(exitChain, entryTarget, pEvent.param);
 
                        }
                        else if(executeGuardEvent(isNewJobNotAcceptedByTruckWrongTelegram, "isNewJobNotAcceptedByTruckWrongTelegram", "CheckReceivedData", "SM_TruckAnswerReceived"))
                        {
                            StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                            // A rejected telegram leads to State033CheckIfOrderShouldBeRepeated,
                            // which may resend the order after a wait.
                            StateFunc entryTarget = new StateFunc(State033CheckIfOrderShouldBeRepeated);

                            execExitChain(exitChain, entryTarget, pEvent.param);
                            execEntryChain(exitChain, entryTarget, pEvent.param);
 
                        }
                        else if(executeGuardEvent(isCancelledByDriver, "isCancelledByDriver", "CheckReceivedData", "SM_TruckAnswerReceived"))
                        {
                            StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                            StateFunc entryTarget = new StateFunc(State016CancelledByDriver);

                            execExitChain(exitChain, entryTarget, pEvent.param);
                            execEntryChain(exitChain, entryTarget, pEvent.param);
 
                        }
                        else if(executeGuardEvent(isNewJobAcceptedByTruckAndNowActive, "isNewJobAcceptedByTruckAndNowActive", "CheckReceivedData", "SM_TruckAnswerReceived"))
                        {
                            StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                            StateFunc entryTarget = new StateFunc(State025ErrorCheckForDelete);

                            execExitChain(exitChain, entryTarget, pEvent.param);
                            // Cleared before ErrorCheckForDelete is entered; that state's
                            // deleteOldJobSuccess transition into
                            // State009ProcessingSingleAndMultiJobs leaves the value unchanged.
                            internalVariables.isDestReached = 0;
						
                            execEntryChain(exitChain, entryTarget, pEvent.param);
 
                        }
                        else
                        {
                            // No guard matched, so the reply is handled as an unknown information
                            // code before the job is rewritten.
                            StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                            StateFunc entryTarget = new StateFunc(State032RewriteCurrentJob);

                            execExitChain(exitChain, entryTarget, pEvent.param);
                            // Runs as a transition action between exit and entry. If
                            // processUnknownInformationCode reports failure, the method returns
                            // before execEntryChain, so State032RewriteCurrentJob's entry and its
                            // rewriteCurrentJob action do not run for this event.
                            if(!executeActionEvent(processUnknownInformationCode, pEvent.param, "processUnknownInformationCode", "CheckReceivedData", "SM_TruckAnswerReceived"))
                                return null;
						
                            execEntryChain(exitChain, entryTarget, pEvent.param);
 
                        }
                    }break;
                    // An internalError while reading skips all guards and goes to
                    // State032RewriteCurrentJob.
                    case (int)LIEventId.internalError:
                    {
                        StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                        StateFunc entryTarget = new StateFunc(State032RewriteCurrentJob);

                        execExitChain(exitChain, entryTarget, pEvent.param);
                        execEntryChain(exitChain, entryTarget, pEvent.param);
 
                    }break;
                    default:
                    {
                        return new StateFunc(State003TruckAnswerReceived);
                    }
                }
            }break;
        } //$NON-NULL$
        return null;
    } //$NON-NULL$
    /// <summary>
    /// Entry runs errorCheckForDelete. deleteOldJobSuccess continues into
    /// State009ProcessingSingleAndMultiJobs with isDestReached still 0 from the entering
    /// transition, and internalError leads to State032RewriteCurrentJob.
    /// </summary>
    protected StateFunc State025ErrorCheckForDelete(LIEvent pEvent)
    {
        switch(pEvent.type)
        {
            case LIEventType.Entry :
            {
                executeActionEvent(errorCheckForDelete, pEvent.param, "errorCheckForDelete", "ErrorCheckForDelete", "SM_TruckAnswerReceived");
            }break;
            default:
            {
                switch(pEvent.signal)
                {
                    case (int)LIEventId.internalError:
                    {
                        StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                        StateFunc entryTarget = new StateFunc(State032RewriteCurrentJob);

                        execExitChain(exitChain, entryTarget, pEvent.param);
                        execEntryChain(exitChain, entryTarget, pEvent.param);
                    }break;
                    case (int)LIEventId.deleteOldJobSuccess:
                    {
                        StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                        StateFunc entryTarget = new StateFunc(State009ProcessingSingleAndMultiJobs);

                        execExitChain(exitChain, entryTarget, pEvent.param);
                        execEntryChain(exitChain, entryTarget, pEvent.param);
                    }break;
                    default:
                    {
                        return new StateFunc(State003TruckAnswerReceived);
                    }
                }
            }break;
        } //$NON-NULL$
        return null;
    } //$NON-NULL$
    /// <summary>
    /// Reached from State009ProcessingSingleAndMultiJobs on isConnectionTimeout. Entry runs
    /// setPickingAssist, and the setPickingAssist signal moves on to
    /// State030PickingAssistReceivedPosReached.
    /// </summary>
    protected StateFunc State029CallPickingAssist(LIEvent pEvent)
    {
        switch(pEvent.type)
        {
            case LIEventType.Entry :
            {
                executeActionEvent(setPickingAssist, pEvent.param, "setPickingAssist", "CallPickingAssist", "SM_TruckAnswerReceived");
            }break;
            default:
            {
                switch(pEvent.signal)
                {
                    case (int)LIEventId.internalError:
                    {
                        StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                        StateFunc entryTarget = new StateFunc(State032RewriteCurrentJob);

                        execExitChain(exitChain, entryTarget, pEvent.param);
                        execEntryChain(exitChain, entryTarget, pEvent.param);
                    }break;
                    case (int)LIEventId.setPickingAssist:
                    {
                        StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                        StateFunc entryTarget = new StateFunc(State030PickingAssistReceivedPosReached);

                        execExitChain(exitChain, entryTarget, pEvent.param);
                        execEntryChain(exitChain, entryTarget, pEvent.param);
                    }break;
                    default:
                    {
                        return new StateFunc(State003TruckAnswerReceived);
                    }
                }
            }break;
        } //$NON-NULL$
        return null;
    } //$NON-NULL$
    /// <summary>
    /// Entry runs compareTimestamp. restartedByDriver sends the reply through
    /// State007SendReplyTruckAnswer, and internalError goes to State032RewriteCurrentJob.
    /// </summary>
    protected StateFunc State030PickingAssistReceivedPosReached(LIEvent pEvent)
    {
        switch(pEvent.type)
        {
            case LIEventType.Entry :
            {
                executeActionEvent(compareTimestamp, pEvent.param, "compareTimestamp", "PickingAssistReceivedPosReached", "SM_TruckAnswerReceived");
            }break;
            default:
            {
                switch(pEvent.signal)
                {
                    case (int)LIEventId.restartedByDriver:
                    {
                        StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                        StateFunc entryTarget = new StateFunc(State007SendReplyTruckAnswer);

                        execExitChain(exitChain, entryTarget, pEvent.param);
                        execEntryChain(exitChain, entryTarget, pEvent.param);
                    }break;
                    case (int)LIEventId.internalError:
                    {
                        StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                        StateFunc entryTarget = new StateFunc(State032RewriteCurrentJob);

                        execExitChain(exitChain, entryTarget, pEvent.param);
                        execEntryChain(exitChain, entryTarget, pEvent.param);
                    }break;
                    default:
                    {
                        return new StateFunc(State003TruckAnswerReceived);
                    }
                }
            }break;
        } //$NON-NULL$
        return null;
    } //$NON-NULL$
    /// <summary>
    /// Entry runs repeatingOrderDueTo101. repeatOrder leads to the pause in State035WaitState
    /// before State034RepeatOrder, while isConnectionTimeout sends the reply without a repeat.
    /// </summary>
    protected StateFunc State033CheckIfOrderShouldBeRepeated(LIEvent pEvent)
    {
        switch(pEvent.type)
        {
            case LIEventType.Entry :
            {
                executeActionEvent(repeatingOrderDueTo101, pEvent.param, "repeatingOrderDueTo101", "CheckIfOrderShouldBeRepeated", "SM_TruckAnswerReceived");
            }break;
            default:
            {
                switch(pEvent.signal)
                {
                    case (int)LIEventId.isConnectionTimeout:
                    {
                        StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                        StateFunc entryTarget = new StateFunc(State007SendReplyTruckAnswer);

                        execExitChain(exitChain, entryTarget, pEvent.param);
                        execEntryChain(exitChain, entryTarget, pEvent.param);
                    }break;
                    case (int)LIEventId.repeatOrder:
                    {
                        StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                        StateFunc entryTarget = new StateFunc(State035WaitState);

                        execExitChain(exitChain, entryTarget, pEvent.param);
                        execEntryChain(exitChain, entryTarget, pEvent.param);
                    }break;
                    default:
                    {
                        return new StateFunc(State003TruckAnswerReceived);
                    }
                }
            }break;
        } //$NON-NULL$
        return null;
    } //$NON-NULL$
    /// <summary>
    /// Entry resends through repeatOrder. Only isConnectionTimeout is handled here, leading to
    /// State032RewriteCurrentJob; every other signal goes up to State003TruckAnswerReceived.
    /// </summary>
    protected StateFunc State034RepeatOrder(LIEvent pEvent)
    {
        switch(pEvent.type)
        {
            case LIEventType.Entry :
            {
                executeActionEvent(repeatOrder, pEvent.param, "repeatOrder", "RepeatOrder", "SM_TruckAnswerReceived");
            }break;
            default:
            {
                switch(pEvent.signal)
                {
                    case (int)LIEventId.isConnectionTimeout:
                    {
                        StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                        StateFunc entryTarget = new StateFunc(State032RewriteCurrentJob);

                        execExitChain(exitChain, entryTarget, pEvent.param);
                        execEntryChain(exitChain, entryTarget, pEvent.param);
                    }break;
                    default:
                    {
                        return new StateFunc(State003TruckAnswerReceived);
                    }
                }
            }break;
        } //$NON-NULL$
        return null;
    } //$NON-NULL$
    /// <summary>
    /// Timed pause on timer 1 between State033CheckIfOrderShouldBeRepeated and State034RepeatOrder.
    /// </summary>
    protected StateFunc State035WaitState(LIEvent pEvent)
    {
        switch(pEvent.type)
        {
            case LIEventType.Entry:
            {
                // Arms timer 1 once, with waitingBeforeRepeat as the due time and a period of -1,
                // so it does not repeat. With the 0 set on entry to State003TruckAnswerReceived,
                // the timer is due at once.
                m_timer[1].Change(internalVariables.waitingBeforeRepeat, -1);
            }break;
            case LIEventType.Exit:
            {
                // Leaving the state raises the count kept for timer 1 and disables the timer with
                // -1, -1, so no further tick is scheduled after the state is gone.
                m_curTimerCount[1] = m_curTimerCount[1] + 1;
                m_timer[1].Change(-1, -1);
            }break;
            case LIEventType.Timeout:
            {
                // The timeout parameter is the timer index. Only timer 1 leads to
                // State034RepeatOrder; other timeouts go up to State003TruckAnswerReceived.
                if(pEvent.param.Equals(1))
                {
                    StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                    StateFunc entryTarget = new StateFunc(State034RepeatOrder);

                    execExitChain(exitChain, entryTarget, pEvent.param);
                    execEntryChain(exitChain, entryTarget, pEvent.param);
                }
                else
                {
                    return new StateFunc(State003TruckAnswerReceived);
                }
            }break;
            default:
            {
                // Any other event is not handled here and goes up to State003TruckAnswerReceived.
                return new StateFunc(State003TruckAnswerReceived);
            }
        } //$NON-NULL$
        return null;
    } //$NON-NULL$
    /// <summary>
    /// Sits directly under TopState, outside State003TruckAnswerReceived. Entry runs
    /// rewriteCurrentJob, internalError ends the machine through State002FinalState, and other
    /// events go to TopState.
    /// </summary>
    protected StateFunc State032RewriteCurrentJob(LIEvent pEvent)
    {
        switch(pEvent.type)
        {
            case LIEventType.Entry :
            {
                executeActionEvent(rewriteCurrentJob, pEvent.param, "rewriteCurrentJob", "RewriteCurrentJob", "SM_TruckAnswerReceived");
            }break;
            default:
            {
                switch(pEvent.signal)
                {
                    case (int)LIEventId.internalError:
                    {
                        StateFunc[] exitChain = new StateFunc[CHAIN_TOTAL_LENGTH];
                        StateFunc entryTarget = new StateFunc(State002FinalState);

                        execExitChain(exitChain, entryTarget, pEvent.param);
                        execEntryChain(exitChain, entryTarget, pEvent.param);
                    }break;
                    default:
                    {
                        return new StateFunc(TopState);
                    }
                }
            }break;
        } //$NON-NULL$
        return null;
    } //$NON-NULL$
    #endregion
    #region Final state 

    /// <summary>
    /// Entry stops the machine through base.stop(); any other event is passed to TopState.
    /// </summary>
    protected StateFunc State002FinalState(LIEvent pEvent)
    {
        switch(pEvent.type)
            {
                case LIEventType.Entry:
                {
                    base.stop(); 
                }break;
                default:
                {
                    return new StateFunc(TopState);
                }
            }
        return null;
    } //$NON-NULL$
    #endregion

}
}
