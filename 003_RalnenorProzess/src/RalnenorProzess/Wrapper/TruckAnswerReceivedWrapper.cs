using System;
using System.Linq;
using LogistikInterface.Statemachines;
using LogistikInterface.Statemachines.Wrapper;
using LogistikInterface;

namespace RalnenorProzess.Wrapper
{
    /// <summary>
    /// Wrapper Class for SM_TruckAnswerReceived
    /// </summary>
    class TruckAnswerReceivedWrapper : BasicStatemachineWrapper<SM_TruckAnswerReceived>
    {
        /// <summary>
        /// Sub-wrapper for the reply sub-machine; the guards hand it the job data and event before
        /// the reply state runs.
        /// </summary>
        private readonly ReplyToWmsWrapper sendReplyTruckAnswer;
        /// <summary>
        /// Created with the same message as this wrapper; it receives the job data in
        /// readReceivedData before any relocation handling.
        /// </summary>
        private readonly TruckAnswerSingleAndMultiJobsWrapper singleAndMultiJob;

        /// <summary>
        /// Payload values sent to the counter component, so 0 means increase and 1 means decrease;
        /// the component reading them must agree.
        /// </summary>
        private const int INCREASE_CE_COUNTER = 0;
        private const int DECREASE_CE_COUNTER = 1;
        private const GlobalContext.JobKind JOB_KIND = GlobalContext.JobKind.TRUCK_JOB;

        private TruckJobData truckJobData;
        private int informationCode;
        private string locationInMsg;
        private int actionInMsg;

        /// <summary>
        /// TruckAnswerReceivedWrapper Constructor
        /// </summary>
        /// <param name="msg">LogistikInterface TruckAnswerReceived message is the consumed with this state machine</param>
        /// <param name="stateFramework">Statemachine-Framework which the depending statemachine should embed</param>
        /// <param name="timerEventHandler">TimerEvent which this Wrapper and the depending statemachine should listen to</param>
        /// <param name="truckJob">Current WMS job from the truck. May contain some relevant information for processing, e.g. action. (if null no processing and error-handling possible)</param>
        public TruckAnswerReceivedWrapper(LIMessage msg, LIStateFramework stateFramework, TimerEventHandler timerEventHandler, TruckJobData truckJob)
            : base(msg, new SM_TruckAnswerReceived(), stateFramework, timerEventHandler)
        {
            // Initialize the pending message delegation for all used sub-state machines
            sendReplyTruckAnswer = new ReplyToWmsWrapper(Statemachine.GetSubmachine_State007SendReplyTruckAnswer(), this.stateFramework, this.timerEventHandler, false);
            // Registered right after creation so pending-message answers for the reply sub-machine
            // reach that wrapper rather than this one.
            this.stateFramework.WrapperManager.InitializeMessageDelegation(sendReplyTruckAnswer);

            singleAndMultiJob = new TruckAnswerSingleAndMultiJobsWrapper(msg, Statemachine.GetSubmachine_State009ProcessingSingleAndMultiJobs(), this.stateFramework, this.timerEventHandler);
            // The sub-wrapper is built here but gets its job data only later, in readReceivedData;
            // until then its job data is null.
            this.stateFramework.WrapperManager.InitializeMessageDelegation(singleAndMultiJob);

            // May be null; readReceivedData checks for this and quits instead of processing the
            // reply.
            truckJobData = truckJob;
        }

        /// <summary>
        /// Initializes the statemachine of the wrapper object
        /// </summary>
        protected override void initStatemachine()
        {
            //Assign Action and Guard Methodhandling
            Statemachine.readReceivedData += new ActionEventHandler(Statemachine_readReceivedData);
            // Each guard compares the single information code read in readReceivedData, so at most
            // one of these code guards can be true for a reply.
            Statemachine.isNewJobIn += new GuardEventHandler(Statemachine_isNewJobIn);
            // Code 20 is only compared; unlike the other guards it sets no event, no lifecycle
            // state and no reply data.
            Statemachine.isDeleteOldJobSuccess += new GuardEventHandler(Statemachine_isDeleteOldJobSuccess);
            Statemachine.isTurnCompleted += new GuardEventHandler(Statemachine_isTurnCompleted);
            Statemachine.isOriginalJobAcceptedByTruckAndNowActive += new GuardEventHandler(Statemachine_isOriginalJobAcceptedByTruckAndNowActive);
            Statemachine.isPutAwayNotPossibleYet += new GuardEventHandler(Statemachine_isPutAwayNotPossibleYet);
            Statemachine.isRetrievalNotPossibleYet += new GuardEventHandler(Statemachine_isRetrievalNotPossibleYet);
            Statemachine.isInductiveGuideLost += new GuardEventHandler(Statemachine_isInductiveGuideLost);
            Statemachine.isEmergencyStop += new GuardEventHandler(Statemachine_isEmergencyStop);
            Statemachine.isGlobalTimeout += new GuardEventHandler(Statemachine_isGlobalTimeout);
            Statemachine.isOtherError += new GuardEventHandler(Statemachine_isOtherError);
            Statemachine.isInUnexpectedState += new GuardEventHandler(Statemachine_isInUnexpectedState);
            Statemachine.isConnectionTimeout += new GuardEventHandler(Statemachine_isConnectionTimeout);
            Statemachine.isNewJobNotAcceptedByTruckWrongTelegram += new GuardEventHandler(Statemachine_isNewJobNotAcceptedByTruckWrongTelegram);
            Statemachine.isCancelledByDriver += new GuardEventHandler(Statemachine_isCancelledByDriver);
            Statemachine.isLastAndNotYetToUsDeletedOrOverwrittenJobRestartedByDriver += new GuardEventHandler(Statemachine_isLastAndNotYetToUsDeletedOrOverwrittenJobRestartedByDriver);
            Statemachine.isNewJobAcceptedByTruckAndNowActive += new GuardEventHandler(Statemachine_isNewJobAcceptedByTruckAndNowActive);
            Statemachine.isNewJobAcceptedByTruckButFirstRequiredTurnNowActive += new GuardEventHandler(Statemachine_isNewJobAcceptedByTruckButFirstRequiredTurnNowActive);
            Statemachine.isTurnPositionReached += new GuardEventHandler(Statemachine_isTurnPositionReached);
            Statemachine.isDestinationReached += new GuardEventHandler(Statemachine_isDestinationReached);
            Statemachine.isJobCompleted += new GuardEventHandler(Statemachine_isJobCompleted);
            // The CE counter actions only send a message when the counter is active in settings
            // and the job's action matches the configured pattern.
            Statemachine.increaseCeCounter += new ActionEventHandler(Statemachine_increaseCeCounter);
            Statemachine.decreasesCeCounter += new ActionEventHandler(Statemachine_decreasesCeCounter);
            Statemachine.setSkipFurtherTruckReplies += new ActionEventHandler(Statemachine_setSkipFurtherTruckReplies);
            Statemachine.processUnknownInformationCode += new ActionEventHandler(Statemachine_processUnknownInformationCode);
            Statemachine.setPickingAssist += new ActionEventHandler(Statemachine_setPickingAssist);
            Statemachine.errorCheckForDelete += new ActionEventHandler(Statemachine_errorCheckForDelete);
            Statemachine.compareTimestamp += new ActionEventHandler(Statemachine_compareTimestamp);
            Statemachine.rewriteCurrentJob += new ActionEventHandler(Statemachine_rewriteCurrentJob);
            // Code 101 has its own repeat path with a bounded number of retries.
            Statemachine.repeatingOrderDueTo101 += new ActionEventHandler(Statemachine_repeatingOrderDueTo101);
            Statemachine.repeatOrder += new ActionEventHandler(Statemachine_repeatOrder);

            // Call base method to complete missing initializations
            base.initStatemachine();
        }

        /// <summary>
        /// If forklift decides to overwrite its current job with a new received one (e.g. in Truck-App menu), it will send a new Job. A reply will be sent. But the processData.CurrentJob is not anymore the same.
        /// This method will check, if the current job is still the same. If not, the truck is to be treated as if it currently is without a job. Also we won't overwrite the current job in those cases.
        /// </summary>
        /// <param name="sender">LIBaseStatemachine of the calling statemachine</param>
        /// <param name="param">Parameter for this function determined with the trigger's second parameter</param>
        private void Statemachine_rewriteCurrentJob(LIBaseStatemachine sender, object param)
        {
            // The job may have been replaced by another state machine while this reply was
            // processed; in that case the copy held here is only marked cancelled and is not
            // written back as the current job.
            if (truckJobData.Equals(ProcessData.Instance.CurrentJob) == false)
            {
                GlobalContext.Instance.submitDetailedLog("While processing truck answer, current job has been changed by another statemachine.");
                truckJobData.LifecycleEvent = GlobalContext.TruckJobLifecycleEvents.CANCELLED;

                //just to be sure that the last truck job is really the current one
                if (truckJobData.Equals(ProcessData.Instance.LastJob))
                {
                    // Assigning a job that already compares equal keeps the stored LastJob
                    // pointing at this instance with its cancelled lifecycle state.
                    ProcessData.Instance.LastJob = truckJobData;
                }
            }
            else
            {
                // Writes back the lifecycle and event changes made to this job while the reply was
                // handled.
                ProcessData.Instance.CurrentJob = truckJobData;
            }

            statemachine.trigger((int)SM_TruckAnswerReceived.Event.QUIT);
        }

        /// <summary>
        /// Process unknown information code. A notice will be sent to log and we will quit processing in this state-machine.
        /// </summary>
        /// <param name="sender">LIBaseStatemachine of the calling statemachine</param>
        /// <param name="param">Parameter for this function determined with the trigger's second parameter</param>
        private void Statemachine_processUnknownInformationCode(LIBaseStatemachine sender, object param)
        {
            // Reached when no guard matched; the code is logged as-is, because this reply was not
            // mapped to any event.
            helperSubmitErrorLogAndTriggerQuit("Received unknown information code " + informationCode.ToString() + " in RalnenorProzess. No processing possible.");
        }

        /// <summary>
        /// Processes the errorCheckForDelete for decision between quit or further processing.
        /// </summary>
        /// <param name="sender">LIBaseStatemachine of the calling statemachine</param>
        /// <param name="param">Parameter for this function determined with the trigger's second parameter</param>
        private void Statemachine_errorCheckForDelete(LIBaseStatemachine sender, object param)
        {
            //special handling for delete: The information "new job accepted by truck and active" can also mean for this wrapper the following:
            // The truck has nothing to do, the driver will select a new menu-choice to get something to do. -> a job is active without having an action (and this is the information)
            if (truckJobData.TruckActionCode == -1 || (truckJobData.WmsSubTruckAction.Equals(GlobalContext.TruckActions.DELETE)))
            {
                // A job with action code -1 or a DELETE sub-action has no work the truck could
                // have started, so "accepted and active" is ignored rather than reported.
                helperSubmitErrorLogAndTriggerQuit("Received info NewJobAcceptedByTruckAndNowActive for Delete (either in the message or out expected job) which is not valid. Ignoring this reply.");
            }
            else
            {
                statemachine.trigger((int)SM_TruckAnswerReceived.Event.TRUCKANSWERRECEIVED);
            }
        }

        /// <summary>
        /// The Wrapper tries to set a pickingAssist option, could fail. Tried to convert the param to the truckJobData.
        /// </summary>
        /// <param name="sender">LIBaseStatemachine of the calling statemachine</param>
        /// <param name="param">Parameter for this function determined with the trigger's second parameter</param>
        private void Statemachine_setPickingAssist(LIBaseStatemachine sender, object param)
        {
            // Try a conversion of the parameter.
            try
            {
                // The cast throws when param is not a TruckJobData, and the catch ends the
                // machine. A null param passes the cast, and truckJobData then becomes null.
                truckJobData = (TruckJobData)param;
            }
            catch
            {
                helperSubmitErrorLogAndTriggerQuit("Conversion of truckJobData failed. Unexpected error in TruckAnswerReceived. Quit.");
                return;
            }
            // Picking assist is offered only once the destination is reached, only for picking
            // actions, and only while one of the assist flags is set.
            if (Statemachine.internalVariables.isDestReached == 1)
            {
                if (truckJobData.WmsSubTruckAction.Equals(GlobalContext.TruckActions.PICKING) || truckJobData.WmsSubTruckAction.Equals(GlobalContext.TruckActions.PICKING_AT_LAST_POSITION))
                {
                    if (GlobalContext.Instance.pickingAssistSamePos || GlobalContext.Instance.pickingAssistOppositeSide)
                    {
                        statemachine.trigger((int)SM_TruckAnswerReceived.Event.TRUCKPICKINGASSIST);
                        return;
                    }
                }
            }
            statemachine.trigger((int)SM_TruckAnswerReceived.Event.QUIT);
        }

        /// <summary>
        /// PickingAssist events
        /// </summary>
        /// <param name="sender">LIBaseStatemachine of the calling statemachine</param>
        /// <param name="param">Parameter for this function determined with the trigger's second parameter</param>
        private void Statemachine_compareTimestamp(LIBaseStatemachine sender, object param)
        {
            // triggers
            // PICKINGASSIST_REACTED	Picking assist reacted
            // QUIT		Truck answer was not reflected because forklift inputs

            // compare the timestamps
            if (GlobalContext.Instance.pickingAssistSamePos || GlobalContext.Instance.pickingAssistOppositeSide)
            {
                // The timestamp difference is multiplied by 1000 and compared with 2000. For
                // example, a difference of 3 gives 3000, which is over the limit. The flags are
                // then cleared and the machine quits without a WMS event.
                if (((GlobalContext.Instance.getTimestampNow() - GlobalContext.Instance.pickingAssistTimestamp) * 1000) > 2000)
                {
                    resetPickingAssistVariables();
                    statemachine.trigger((int)SM_TruckAnswerReceived.Event.QUIT);
                    return;
                }

                // Same-position assist is checked first, so when both flags are set, only the
                // same-position event is sent.
                if (GlobalContext.Instance.pickingAssistSamePos && GlobalContext.Instance.iniPickingAssistUseSamePositionPickingAssistant)
                {
                    setEventWmsPickingAssistSamePosition();
                    resetPickingAssistVariables();
                    statemachine.trigger((int)SM_TruckAnswerReceived.Event.PICKINGASSIST_REACTED);
                    return;
                }

                if (GlobalContext.Instance.pickingAssistOppositeSide && GlobalContext.Instance.iniPickingAssistUseOppositeSidePickingAssistant)
                {
                    setEventWmsPickingAssistOtherSide();
                    resetPickingAssistVariables();
                    statemachine.trigger((int)SM_TruckAnswerReceived.Event.PICKINGASSIST_REACTED);
                    return;
                }
                // Flags were set but the matching assistant is disabled in settings; they are
                // cleared so they do not carry over to the next reply.
                resetPickingAssistVariables();
            }
            statemachine.trigger((int)(SM_TruckAnswerReceived.Event.QUIT));
        }

        /// <summary>
        /// Sets the flag to drop all future truck replies for this work - if desired in settings.
        /// </summary>
        /// <param name="sender">LIBaseStatemachine of the calling statemachine</param>
        /// <param name="param">Parameter for this function determined with the trigger's second parameter</param>
        private void Statemachine_setSkipFurtherTruckReplies(LIBaseStatemachine sender, object param)
        {
            if (GlobalContext.Instance.iniRepliesSkipRepliesForDriverRestartedJob == true)
            {
                // Other code that reads this flag drops later replies for this job; here it is
                // only set, and only when the setting allows it.
                truckJobData.SkipAllFurtherTruckRepliesForThisJob = true;
            }
            // This trigger continues the machine whether or not the flag was set.
            statemachine.trigger((int)SM_TruckAnswerReceived.Event.PICKINGASSIST_REACTED);
        }

        /// <summary>
        /// Decreases the Ce counter
        /// </summary>
        /// <param name="sender">LIBaseStatemachine of the calling statemachine</param>
        /// <param name="param">Parameter for this function determined with the trigger's second parameter</param>
        private void Statemachine_decreasesCeCounter(LIBaseStatemachine sender, object param)
        {
            updateCeCounter(DECREASE_CE_COUNTER);
        }

        /// <summary>
        /// Increases the Ce counter
        /// </summary>
        /// <param name="sender">LIBaseStatemachine of the calling statemachine</param>
        /// <param name="param">Parameter for this function determined with the trigger's second parameter</param>
        private void Statemachine_increaseCeCounter(LIBaseStatemachine sender, object param)
        {
            updateCeCounter(INCREASE_CE_COUNTER);
            // Unlike the decrease action, the increase action fires PICKINGASSIST_REACTED to move
            // the machine on; the decrease action triggers nothing.
            statemachine.trigger((int)(SM_TruckAnswerReceived.Event.PICKINGASSIST_REACTED));
        }

        /// <summary>
        /// Reads the data received by the truck
        /// </summary>
        /// <param name="sender">LIBaseStatemachine of the calling statemachine</param>
        /// <param name="param">Parameter for this function determined with the trigger's second parameter</param>
        private void Statemachine_readReceivedData(LIBaseStatemachine sender, object param)
        {
            try
            {
                // Passed on before the null check, so the sub-wrapper can also receive null;
                // processing then quits before the sub-machine runs.
                singleAndMultiJob.setTruckJobData(truckJobData);
                if (truckJobData == null)
                {
                    helperSubmitErrorLogAndTriggerQuit("Error: Received processSendCommandToLSTruckInformation, but no current job available. Quit processing.");
                    return;
                }

                // Expected payload: [0] information code (int), [1] location (string), [3] action
                // (int). Any cast or index failure falls into the catch below and ends the
                // machine.
                object[] data = (object[])msg.data;
                informationCode = (int)data[0];
                locationInMsg = (string)data[1];
                actionInMsg = (int)data[3];

                //Added for turn-position to get rid of the special-OSD in the truck as soon as the driver reached the turn-wire
                if (informationCode != 32)
                {
                    //otherwise, Dummy OSD always hides if truck sends valid telegram, e.g. job-answer
                    if (GlobalContext.Instance.parkingLiMsgToRemovePermanantTurnForksOsd != null)
                    {
                        // The parked message that removes the turn-forks OSD goes out for every
                        // code except 32, since code 32 is the turn-position reply that needs the
                        // OSD kept.
                        LIMainFrame.runningMain.submitMessage(GlobalContext.Instance.parkingLiMsgToRemovePermanantTurnForksOsd);
                    }
                }
                
                statemachine.trigger((int)SM_TruckAnswerReceived.Event.PROCESSDATA);
            }
            catch
            {
                // The error is shown on the OSD as well as logged, because the machine quits
                // without replying to the WMS.
                GlobalContext.Instance.sendErrorToOsd(LIDisplayLanguage.Instance.getTextFromKey(GlobalContext.Instance.internalName, "OsdErrorTruckRoutine").Replace("%1", "readReceivedData."));
                helperSubmitErrorLogAndTriggerQuit("Error parsing the data in processSendCommandToLSTruckInformation");
            }
        }

        /// <summary>
        /// Processing the repeat order after number of invalid telegram replies from truck. Also starts a repeated order send process - if specified in the settings.
        /// We have to check also at this point, if the order is still valid. 
        /// </summary>
        /// <param name="sender">LIBaseStatemachine of the calling statemachine</param>
        /// <param name="param">Parameter for this function determined with the trigger's second parameter</param>
        private void Statemachine_repeatingOrderDueTo101(LIBaseStatemachine sender, object param)
        {
            // Set before any decision, so the repeat state always uses the current configured wait
            // time.
            Statemachine.internalVariables.waitingBeforeRepeat = GlobalContext.Instance.iniTruckAnswerWaitingTimeBeforeSendingTheOrderAgainInMs;

            // A configured count of zero or less turns repeating off entirely.
            if (GlobalContext.Instance.iniTruckAnswerNumberOfRepeatingOrderIfTruckAnswersWithInvalidTelegram <= 0)
            {
                statemachine.trigger((int)SM_TruckAnswerReceived.Event.NO_REPEAT);
            }
            else
            {
                // The counter is global and is never reset in this class. Once it reaches the
                // limit, every later 101 reply skips the repeat.
                if (GlobalContext.Instance.counterOfOrderRepeatingIfTruckAnswersWith101 >= GlobalContext.Instance.iniTruckAnswerNumberOfRepeatingOrderIfTruckAnswersWithInvalidTelegram)
                {
                    statemachine.trigger((int)SM_TruckAnswerReceived.Event.NO_REPEAT);
                }
                else
                {
                    //Check if location to repeat in message is still the current one. We don't want to repeat an old job leading to positioning error.
                    if (GlobalContext.Instance.currentLoc.Equals(locationInMsg) && GlobalContext.Instance.currentAction.Equals(actionInMsg))
                    {
                        statemachine.trigger((int)SM_TruckAnswerReceived.Event.REPEAT_ORDER);
                    }
                    else
                    {
                        GlobalContext.Instance.submitLog("No repeat of order with location " + locationInMsg + " because current loc is " + GlobalContext.Instance.currentLoc);
                        statemachine.trigger((int)SM_TruckAnswerReceived.Event.NO_REPEAT);
                    }

                    // Counts each attempt within the limit, including those skipped because the
                    // location changed. With a limit of 3, three 101 replies use up all retries.
                    GlobalContext.Instance.counterOfOrderRepeatingIfTruckAnswersWith101++;
                }
            }
        }

        /// <summary>
        /// Repeat the last order, e.g. we got an invalid reply 101 from truck
        /// </summary>
        /// <param name="sender">LIBaseStatemachine of the calling statemachine</param>
        /// <param name="param">Parameter for this function determined with the trigger's second parameter</param>
        private void Statemachine_repeatOrder(LIBaseStatemachine sender, object param)
        {
            //no reply to WMS about invalid message (=101), so we need here the info in the logs so that debugging isn't impossible
            GlobalContext.Instance.submitLog("Received 101, that's the reason why the order will be repeated. No reply for 101 will be sent."); 
            //we are ignoring here the current relocation flags and so on. Never touch a running system :-)
            GlobalContext.Instance.sendMessageToTruck(GlobalContext.Instance.currentAction, GlobalContext.Instance.currentLoc, GlobalContext.Instance.currentLocForTurn, GlobalContext.Instance.currentEmptyPalStackingHeightOffset, GlobalContext.JobKind.TRUCK_JOB);
            // Ends with NO_REPEAT after sending, so the machine does not loop back into the repeat
            // decision.
            statemachine.trigger((int)SM_TruckAnswerReceived.Event.NO_REPEAT);
        }

        /// <summary>
        /// Guard: Processes the decision if the code is either "70" for isJobFinished or something else.
        /// </summary>
        /// <returns>True if the information code matches</returns>
        private bool Statemachine_isJobCompleted(LIBaseStatemachine sender)
        {
            // This guard and the code 30 and 40 guards do not pass job data to the reply wrapper;
            // they set only the event and the lifecycle state.
            return checkCodeAndSetEvent(70, GlobalContext.Events.TRUCK_DONE, GlobalContext.TruckJobLifecycleEvents.DONE);
        }

        /// <summary>
        /// Guard: Processes the decision if the code is either "40" for isDestinationReached or something else.
        /// </summary>
        /// <returns>True if the information code matches</returns>
        private bool Statemachine_isDestinationReached(LIBaseStatemachine sender)
        {
            return checkCodeAndSetEvent(40, GlobalContext.Events.TRUCK_AT_DESTINATION, GlobalContext.TruckJobLifecycleEvents.IN_PROCESS);
        }

        /// <summary>
        /// Guard: Processes the decision if the code is either "32" for isTurnPositionReached or something else.
        /// </summary>
        /// <returns>True if the information code matches</returns>
        private bool Statemachine_isTurnPositionReached(LIBaseStatemachine sender)
        {
            // Uses the overload without a lifecycle argument, so the job's lifecycle state stays
            // as it was.
            return checkCodeAndSetJobDataAndEvent(32, GlobalContext.Events.TRUCK_AT_TURN_DESTINATION);
        }

        /// <summary>
        /// Guard: Processes the decision if the code is either "31" for isNewJobAcceptedByTruckButFirstRequiredTurnNowActive or something else.
        /// </summary>
        /// <returns>True if the information code matches</returns>
        private bool Statemachine_isNewJobAcceptedByTruckButFirstRequiredTurnNowActive(LIBaseStatemachine sender)
        {
            return checkCodeAndSetJobDataAndEvent(31, GlobalContext.Events.TRUCK_TURN_HANDLING_STARTED);
        }

        /// <summary>
        /// Guard: Processes the decision if the code is either "30" for isNewJobAcceptedByTruckAndNowActive or something else.
        /// </summary>
        /// <returns>True if the information code matches</returns>
        private bool Statemachine_isNewJobAcceptedByTruckAndNowActive(LIBaseStatemachine sender)
        {
            return checkCodeAndSetEvent(30, GlobalContext.Events.TRUCK_STARTED, GlobalContext.TruckJobLifecycleEvents.IN_PROCESS);
        }


        /// <summary>
        /// Guard: Processes the decision if the code is either "103" for isLastAndNotYetToUsDeletedOrOverwrittenJobRestartedByDriver or something else.
        /// </summary>
        /// <returns>True if the information code matches</returns>
        private bool Statemachine_isLastAndNotYetToUsDeletedOrOverwrittenJobRestartedByDriver(LIBaseStatemachine sender)
        {
            return checkCodeAndSetJobDataAndEvent(103, GlobalContext.Events.TRUCK_DRIVER_CANCELLED_JOB_RESTARTED, GlobalContext.TruckJobLifecycleEvents.IN_PROCESS);
        }

        /// <summary>
        /// Guard: Processes the decision if the code is either "102" for isCancelledByDriver or something else.
        /// </summary>
        /// <returns>True if the information code matches</returns>
        private bool Statemachine_isCancelledByDriver(LIBaseStatemachine sender)
        {
            return checkCodeAndSetJobDataAndEvent(102, GlobalContext.Events.TRUCK_DRIVER_CANCEL, GlobalContext.TruckJobLifecycleEvents.CANCELLED);
        }

        /// <summary>
        /// Guard: Processes the decision if the code is either "101" for isNewJobNotAcceptedByTruckWrongTelegram or something else.
        /// </summary>
        /// <returns>True if the information code matches</returns>
        private bool Statemachine_isNewJobNotAcceptedByTruckWrongTelegram(LIBaseStatemachine sender)
        {
            // Sets the reply data, but the repeat path logs that no WMS reply is sent for 101.
            return checkCodeAndSetJobDataAndEvent(101, GlobalContext.Events.TRUCK_NOT_ACCEPTED_BY_TRUCK);
        }

        /// <summary>
        /// Guard: Processes the decision if the code is either "255" for isOtherError or something else.
        /// </summary>
        /// <returns>True if the information code matches</returns>
        private bool Statemachine_isOtherError(LIBaseStatemachine sender)
        {
            return checkCodeAndSetJobDataAndEvent(255, GlobalContext.Events.TRUCK_GENERAL_ERROR);
        }

        /// <summary>
        /// Guard: Processes the decision if the code is either "254" for isInUnexpectedState or something else.
        /// </summary>
        /// <returns>True if the information code matches</returns>
        private bool Statemachine_isInUnexpectedState(LIBaseStatemachine sender)
        {
            return checkCodeAndSetJobDataAndEvent(254, GlobalContext.Events.TRUCK_IN_UNEXPECTED_STATE);
        }

        /// <summary>
        /// Guard: Processes the decision if the code is either "253" for isConnectionTimeout or something else.
        /// </summary>
        /// <returns>True if the information code matches</returns>
        private bool Statemachine_isConnectionTimeout(LIBaseStatemachine sender)
        {
            return checkCodeAndSetJobDataAndEvent(253, GlobalContext.Events.TRUCK_CONNECTION_TIMEOUT);
        }

        /// <summary>
        /// Guard: Processes the decision if the code is either "106" for isGlobalTimeout or something else.
        /// </summary>
        /// <returns>True if the information code matches</returns>
        private bool Statemachine_isGlobalTimeout(LIBaseStatemachine sender)
        {
            return checkCodeAndSetJobDataAndEvent(106, GlobalContext.Events.TRUCK_TIMEOUT);
        }

        /// <summary>
        /// Guard: Processes the decision if the code is either "105" for isEmergencyStop or something else.
        /// </summary>
        /// <returns>True if the information code matches</returns>
        private bool Statemachine_isEmergencyStop(LIBaseStatemachine sender)
        {
            return checkCodeAndSetJobDataAndEvent(105, GlobalContext.Events.TRUCK_EMERGENCY_STOP);
        }

        /// <summary>
        /// Guard: Processes the decision if the code is either "104" for isInductiveGuideLost or something else.
        /// </summary>
        /// <returns>True if the information code matches</returns>
        private bool Statemachine_isInductiveGuideLost(LIBaseStatemachine sender)
        {
            return checkCodeAndSetJobDataAndEvent(104, GlobalContext.Events.TRUCK_INDUCTIVE_GUIDE_LOST);
        }

        /// <summary>
        /// Guard: Processes the decision if the code is either "60" for isRetrievalNotPossibleYet or something else.
        /// </summary>
        /// <returns>True if the information code matches</returns>
        private bool Statemachine_isRetrievalNotPossibleYet(LIBaseStatemachine sender)
        {
            return checkCodeAndSetJobDataAndEvent(60, GlobalContext.Events.TRUCK_RETRIEVAL_NOT_POSSIBLE);
        }

        /// <summary>
        /// Guard: Processes the decision if the code is either "50" for isPutAwayNotPossibleYet or something else.
        /// </summary>
        /// <returns>True if the information code matches</returns>
        private bool Statemachine_isPutAwayNotPossibleYet(LIBaseStatemachine sender)
        {
            return checkCodeAndSetJobDataAndEvent(50, GlobalContext.Events.TRUCK_PUT_AWAY_NOT_POSSIBLE);
        }

        /// <summary>
        /// Guard: Processes the decision if the code is either "34" for isOriginalJobAcceptedByTruckAndNowActive" or something else.
        /// </summary>
        /// <returns>True if the information code matches</returns>
        private bool Statemachine_isOriginalJobAcceptedByTruckAndNowActive(LIBaseStatemachine sender)
        {
            return checkCodeAndSetJobDataAndEvent(34, GlobalContext.Events.TRUCK_AFTER_TURN_ORIGINAL_JOB_STARTED);
        }

        /// <summary>
        /// Guard: Processes the decision if the code is either "33" for isTurnCompleted or something else.
        /// </summary>
        /// <returns>True if the information code matches</returns>
        private bool Statemachine_isTurnCompleted(LIBaseStatemachine sender)
        {
            return checkCodeAndSetJobDataAndEvent(33, GlobalContext.Events.TRUCK_TURN_DONE);
        }

        /// <summary>
        /// Guard: Processes the decision if the code is either "20" for isDeleteOldJobSuccess or something else.
        /// </summary>
        /// <returns>True if the information code matches</returns>
        private bool Statemachine_isDeleteOldJobSuccess(LIBaseStatemachine sender)
        {
            // A successful delete sets no event, so ProcessData still holds the previous truck job
            // event.
            return isInformationCodeIn(20);
        }

        /// <summary>
        /// Guard: Processes the decision if the code is either "1" for isNewJobIn or something else.
        /// </summary>
        /// <returns>True if the information code matches</returns>
        private bool Statemachine_isNewJobIn(LIBaseStatemachine sender)
        {
            return checkCodeAndSetJobDataAndEvent(1, GlobalContext.Events.TRUCK_NEW_JOB);
        }

        /// <summary>
        /// Helper method for submitting an error log and for closing the statemachine by triggering QUIT
        /// </summary>
        /// <param name="logText">Text of the Error log</param>
        private void helperSubmitErrorLogAndTriggerQuit(string logText)
        {
            GlobalContext.Instance.submitErrorLog(logText);
            statemachine.trigger((int)SM_TruckAnswerReceived.Event.QUIT);
        }

        /// <summary>
        /// Updates the Ce Counter with the most current counter by sending a message to the ceCounterWatcher
        /// </summary>
        /// <param name="increaseOrDecrease">Is either INCRESE_CE_COUNTER or DECREASE_CE_COUNTER</param>
        private void updateCeCounter(int increaseOrDecrease)
        {

            if (GlobalContext.Instance.ceCounterActive == false)
            {
                return;
            }

            // Builds the string to match from the job's regex group values, replacing the
            // configured var-X and var-G group names. Null RegexGroupData on the job would throw
            // here.
            string actionToMatchAgainst = LIStaticHelpers.replaceGroupNamesToDictionaryValues(GlobalContext.Instance.iniTruckActionWhatToMatchAgainst, truckJobData.RegexGroupData.GroupValues, new LIStaticHelpers.RegexGroupMultipleValue[] { GlobalContext.Instance.iniRegexGroupVarX, GlobalContext.Instance.iniRegexGroupVarG });

            if (LIStaticHelpers.isRegExMatch(GlobalContext.Instance.iniCeCounterActiveActionRegexToMatch, actionToMatchAgainst) == true)
            {
                sendMsg2CeCounter(increaseOrDecrease);
            }
        }

        /// <summary>
        /// Common check if the information code is "codeIn", then set the event in processData with event passed by eventToSet and return true for condition markers which are checked with this method beforehand
        /// </summary>
        /// <param name="codeIn">The information code, e.g. 30, 33, etc.</param>
        /// <param name="eventToSet">Event which will be set in processData only if codeIn matches the wanted information</param>
        /// <returns>True if the information code is equivalent to the code2Compare</returns>
        private bool checkCodeAndSetEvent(int codeIn, GlobalContext.Events eventToSet, GlobalContext.TruckJobLifecycleEvents lifecycleEvents)
        {
            bool result = isInformationCodeIn(codeIn);
            if (result == true)
            {
                // The event is stored globally for TRUCK_JOB before the lifecycle state is set on
                // this job instance.
                ProcessData.Instance.setEvents(eventToSet, GlobalContext.JobKind.TRUCK_JOB);
                truckJobData.LifecycleEvent = lifecycleEvents;
            }
            return result;
        }

        /// <summary>
        /// Common check if the information code is "codeIn", then set the event in processData with event passed by eventToSet, set the jobData in replyToWmsWrapper and return true for condition markers which are checked with this method beforehand
        /// </summary>
        /// <param name="codeIn">The information code, e.g. 30, 33, etc.</param>
        /// <param name="eventToSet">Event which will be set in processData only if codeIn matches the wanted information</param>
        /// <returns>True if the information code is equivalent to the code2Compare</returns>
        private bool checkCodeAndSetJobDataAndEvent(int codeIn, GlobalContext.Events eventToSet)
        {
            bool result = isInformationCodeIn(codeIn);
            if (result == true)
            {
                // The reply data must be set before the machine enters the reply state, otherwise
                // the WMS reply would carry the previous job or event.
                sendReplyTruckAnswer.setJobData(truckJobData, eventToSet);
                ProcessData.Instance.setEvents(eventToSet, GlobalContext.JobKind.TRUCK_JOB);
            }
            return result;
        }

        /// <summary>
        /// Common check if the information code is "codeIn", then set the events in processData with event passed by eventToSet, set lifecycle event in truckJobData, set the jobData in replyToWmsWrapper and return true for condition markers which are checked with this method beforehand
        /// </summary>
        /// <param name="codeIn">The information code, e.g. 30, 33, etc.</param>
        /// <param name="eventToSet">Event which will be set in processData only if codeIn matches the wanted information</param>
        /// <param name="lifecycleEvent">TruckJobLifecycleEvent indicating when the Job is accepted</param>
        /// <returns>True if the information code is equivalent to the code2Compare</returns>
        private bool checkCodeAndSetJobDataAndEvent(int codeIn, GlobalContext.Events eventToSet, GlobalContext.TruckJobLifecycleEvents lifecycleEvent)
        {
            bool result = isInformationCodeIn(codeIn);
            if (result == true)
            {
                sendReplyTruckAnswer.setJobData(truckJobData, eventToSet);
                ProcessData.Instance.setEvents(eventToSet, GlobalContext.JobKind.TRUCK_JOB);

                truckJobData.LifecycleEvent = lifecycleEvent;
            }

            return result;
        }

        /// <summary>
        /// PICKING_ASSIST: set wms event for picking assist at same alley position
        /// </summary>
        private void setEventWmsPickingAssistSamePosition()
        {
            sendReplyTruckAnswer.setJobData(truckJobData, GlobalContext.Events.WMS_PICKING_ASSIST_SAME_POSITION);
            ProcessData.Instance.setEvents(GlobalContext.Events.WMS_PICKING_ASSIST_SAME_POSITION, GlobalContext.JobKind.TRUCK_JOB);
        }

        /// <summary>
        /// PICKING_ASSIST: set wms event for picking assist at other alley position
        /// </summary>
        private void setEventWmsPickingAssistOtherSide()
        {
            sendReplyTruckAnswer.setJobData(truckJobData, GlobalContext.Events.WMS_PICKING_ASSIST_OTHER_SIDE);
            ProcessData.Instance.setEvents(GlobalContext.Events.WMS_PICKING_ASSIST_OTHER_SIDE, GlobalContext.JobKind.TRUCK_JOB);
        }

        /// <summary>
        /// Common function for comparing the code with the informationCode 
        /// </summary>
        /// <param name="code2Compare">The code which the informationCode will be compared with</param>
        /// <returns>True if the informationCode equals code2Compare</returns>
        private bool isInformationCodeIn(int code2Compare)
        {
            return informationCode == code2Compare;
        }
        private void resetPickingAssistVariables()
        {
            GlobalContext.Instance.pickingAssistSamePos = false;
            GlobalContext.Instance.pickingAssistOppositeSide = false;
        }

        /// <summary>
        /// Sends the message to the ceCounterWatcher
        /// </summary>
        /// <param name="updateData">INCREASE_CE_COUNTER or DECREASE_CE_COUNTER</param>
        private void sendMsg2CeCounter(int updateData)
        {
            GlobalContext.Instance.sendLiMsg(GlobalContext.Instance.iniCeCounterComponentName, "ceCounterUpdate", new LIMessageCommandVersion(1, 0), LIMessageKind.General, updateData);
        }

        /// <summary>
        /// This method gets called if a pending message has been answered
        /// </summary>
        /// <param name="id">ID of the guaranteed message</param>
        /// <param name="msg">Answer message</param>
        public override void processPendingMessage(int id, LIMessage msg)
        {
            // This wrapper sends no guaranteed messages itself, so any answer that arrives here is
            // only logged.
            GlobalContext.Instance.submitErrorLog("Received an invalid id in processPendingMessage of TruckAnswerReceived.");
        }
    }
}
