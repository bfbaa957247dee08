/*
 * Runs the truck-job sending submachine by answering the callbacks of SM_SendTruckJob. Each
 * handler reads or updates one shared TruckJobData and usually answers by firing a trigger back
 * into the machine. The constructor builds and registers child wrappers for two WMS reply
 * submachines and the conversion submachine. A picking-assist wrapper is built later, and only for
 * picking actions. Job data arrives through setJobData and can be replaced by rewriteTruckJob;
 * rewriteCurrentJob then publishes it to ProcessData, and the 0/1 decisions on conversion and
 * picking assist go into the machine's internal variables.
 */
using LogistikInterface;
using LogistikInterface.Statemachines;
using LogistikInterface.Statemachines.Wrapper;

namespace RalnenorProzess.Wrapper
{
    internal class SendTruckJobWrapper : BasicStatemachineWrapper<SM_SendTruckJob>
    {
        private const GlobalContext.JobKind JOB_KIND = GlobalContext.JobKind.TRUCK_JOB;
        /// <summary>
        /// The job shared by every handler. It is set by setJobData and replaced by
        /// rewriteTruckJob; only rewriteCurrentJob and sendToTruck check it for null before use.
        /// </summary>
        private TruckJobData truckJobData;
        private readonly ConversionWrapper conversionWrapper;
        /// <summary>
        /// Not built in the constructor: setIsPickingAssistUsed creates a new instance each time it
        /// selects picking assist, so it holds the job data current at that moment.
        /// </summary>
        private PickingAssistSendWrapper pickingAssistSend;
        /// <summary>
        /// Built once, but handed the current job and its event only when
        /// setEventWmsBeforeSendToTruck runs.
        /// </summary>
        private readonly ReplyToWmsWrapper sendReplyBeforeSendToTruckWrapper;
        private readonly ReplyToWmsWrapper sendReplyInvalidEmptyPalCollectHeightOffset;

        /// <summary>
        /// Passes null as the first base argument. Each child wrapper is registered with the
        /// WrapperManager right after it is created so its submachine gets message delegation.
        /// </summary>
        public SendTruckJobWrapper(SM_SendTruckJob statemachine, LIStateFramework stateFramework, TimerEventHandler timerEventHandler) : base(null, statemachine, stateFramework, timerEventHandler)
        {
            sendReplyBeforeSendToTruckWrapper = new ReplyToWmsWrapper(Statemachine.GetSubmachine_State005SendReplyBeforeSendToTruck(), this.stateFramework, this.timerEventHandler, false);
            this.stateFramework.WrapperManager.InitializeMessageDelegation(sendReplyBeforeSendToTruckWrapper);

            sendReplyInvalidEmptyPalCollectHeightOffset = new ReplyToWmsWrapper(Statemachine.GetSubmachine_State018SendReplyInvalidEmptyPalCollectHeightOffset(), this.stateFramework, this.timerEventHandler, false);
            this.stateFramework.WrapperManager.InitializeMessageDelegation(sendReplyInvalidEmptyPalCollectHeightOffset);

            conversionWrapper = new ConversionWrapper(Statemachine.GetSubmachine_State028Conversion(), this.stateFramework, this.timerEventHandler);
            this.stateFramework.WrapperManager.InitializeMessageDelegation(conversionWrapper);
        }

        /// <summary>
        /// The machine is marked as a submachine and every callback is attached before
        /// base.initStatemachine runs.
        /// </summary>
        protected override void initStatemachine()
        {
            IsSubmachine = true;

            Statemachine.setIsConversionUsed += Statemachine_setIsConversionUsed;
            Statemachine.setIsPickingAssistUsed += Statemachine_setIsPickingAssistUsed;
            Statemachine.initConversionStatemachine += Statemachine_initConversionStatemachine;
            Statemachine.checkAndShowMessageBox += Statemachine_checkAndShowMessageBox;
            Statemachine.checkOperationQuitted += Statemachine_checkOperationQuitted;
            Statemachine.setEventWmsBeforeSendToTruck += Statemachine_setEventWmsBeforeSendToTruck;
            Statemachine.setEventWmsInvalidEmptyPalCollectHeightOffset += Statemachine_setEventWmsInvalidEmptyPalCollectHeightOffset;
            Statemachine.logInvalidEmptyPalCollectHeightOffset += Statemachine_logInvalidEmptyPalCollectHeightOffset;
            Statemachine.sendToTruck += Statemachine_sendToTruck;
            Statemachine.prepareEmptyPalStackHeightOffset += Statemachine_prepareEmptyPalStackHeightOffset;
            Statemachine.updateCurrentJobData += Statemachine_updateCurrentJobData;
            Statemachine.rewriteCurrentJob += Statemachine_rewriteCurrentJob;
            Statemachine.rewriteTruckJob += Statemachine_rewriteTruckJob;
            Statemachine.resetRepeatCounterIfTruckAnswersWith101 += Statemachine_resetRepeatCounterIfTruckAnswersWith101;

            base.initStatemachine();
        }

        /// <summary>
        /// Stores the reference as given, without copying it; later handlers modify this same
        /// object.
        /// </summary>
        internal void setJobData(TruckJobData jobData)
        {
            truckJobData = jobData;
        }

        /// <summary>
        /// Clears a counter held in GlobalContext that other code shares.
        /// </summary>
        private void Statemachine_resetRepeatCounterIfTruckAnswersWith101(LIBaseStatemachine sender, object param)
        {
            GlobalContext.Instance.counterOfOrderRepeatingIfTruckAnswersWith101 = 0;
        }

        /// <summary>
        /// Hands the conversion wrapper the job held at this moment; a later rewriteTruckJob does
        /// not update the conversion wrapper's copy of the reference.
        /// </summary>
        private void Statemachine_initConversionStatemachine(LIBaseStatemachine sender, object param)
        {
            // initializes the state machine
            conversionWrapper.setJobData(truckJobData);
        }

        /// <summary>
        /// Replaces the job with the object passed in param, which is expected to be the converted
        /// job.
        /// </summary>
        private void Statemachine_rewriteTruckJob(LIBaseStatemachine sender, object param)
        {
            try
            {
                // A null param casts to null without error; only a param of another type throws
                // here, and that path logs the error and fires error_detected.
                truckJobData = (TruckJobData)param;
            }
            catch
            {
                GlobalContext.Instance.submitErrorLog("Unexpected error while rewriting the converted data.");
                Statemachine.trigger(SM_SendTruckJob.TRIGGERS.error_detected);
                return;
            }
        }

        /// <summary>
        /// Finishes the job once an answer is available: null job, changed current job or success
        /// all end with time_dependency, and only the success path writes CurrentJob.
        /// </summary>
        private void Statemachine_rewriteCurrentJob(LIBaseStatemachine sender, object param)
        {
            if (truckJobData == null)
            {
                statemachine.trigger(SM_SendTruckJob.TRIGGERS.time_dependency);
                return;
            }

            // When the job awaiting the truck answer is no longer the current job, it is marked
            // CANCELLED and copied to LastJob only if LastJob equals it; the machine then moves on
            // without touching CurrentJob.
            if (truckJobData.Equals(ProcessData.Instance.CurrentJob) == false)
            {
                // During the wait for the TT answer the current job was already switched by another state machine.
                GlobalContext.Instance.submitDetailedLog("While waiting for an answer of the LPK, current job has been changed by another statemachine.");
                truckJobData.LifecycleEvent = GlobalContext.TruckJobLifecycleEvents.CANCELLED;
                if (truckJobData.Equals(ProcessData.Instance.LastJob))
                {
                    ProcessData.Instance.LastJob = truckJobData;
                }
                statemachine.trigger(SM_SendTruckJob.TRIGGERS.time_dependency);
                return;
            }

            // Equality held, so the stored CurrentJob is replaced by this instance. If Equals
            // compares by value, this can swap in a different object that carries the fields
            // updated here.
            ProcessData.Instance.CurrentJob = truckJobData;
            statemachine.trigger(SM_SendTruckJob.TRIGGERS.time_dependency);
        }

        /// <summary>
        /// Copies the four WMS location and turn fields onto the truck fields, overwriting earlier
        /// truck values. It dereferences the job without a null check.
        /// </summary>
        private void Statemachine_updateCurrentJobData(LIBaseStatemachine sender, object param)
        {
            truckJobData.TruckLocation = truckJobData.WmsLocation;
            truckJobData.TruckLocationTurn = truckJobData.WmsLocationTurn;
            truckJobData.TruckRelocation = truckJobData.WmsRelocation;
            truckJobData.TruckRelocationTurn = truckJobData.WmsRelocationTurn;
        }

        /// <summary>
        /// Only EMPTY_PAL_COLLECT jobs get a real offset, which starts at the ini default and is
        /// adjusted by matching dynamic changers. Any other action gets -1. Success fires
        /// return_from_method; a failed adjustment fires time_dependency instead.
        /// </summary>
        private void Statemachine_prepareEmptyPalStackHeightOffset(LIBaseStatemachine sender, object param)
        {
            if (truckJobData.WmsSubTruckAction.Equals(GlobalContext.TruckActions.EMPTY_PAL_COLLECT))
            {
                // in case of invalid syntax, nevertheless no error raise in this method !!!
                truckJobData.EmptyPalStackingHeightOffset = GlobalContext.Instance.iniEmptyPalDefaultEmptyPalStackingHeightOffsetInMm;
                // If an exception occurs, changers that had already matched leave their additions
                // in the offset.
                try
                {
                    helperChangeEmptyPalStackingHeightOffset();
                }
                catch
                {
                    GlobalContext.Instance.submitErrorLog("Unexpected error while preparing empty pal stack height offset.");
                    statemachine.trigger(SM_SendTruckJob.TRIGGERS.time_dependency);
                    return;
                }
            }
            else
            {
                truckJobData.EmptyPalStackingHeightOffset = -1;
            }
            // Reached for both the EMPTY_PAL_COLLECT path and the -1 path, but never after a
            // caught exception.
            statemachine.trigger(SM_SendTruckJob.TRIGGERS.return_from_method);
        }

        /// <summary>
        /// Runs its checks in order: null job, SendToTruck switched off, the no-transmission regex
        /// matches WmsInput, and action code 99. The first check that hits logs and ends the
        /// handler through time_dependency without sending.
        /// </summary>
        private void Statemachine_sendToTruck(LIBaseStatemachine sender, object param)
        {
            try
            {
                if (truckJobData == null)
                {
                    helperSubmitLogAndTriggerQuit("TruckJobData is null - stop statemachine.");
                    return;
                }

                if (GlobalContext.Instance.iniGeneralSendToTruck == false)
                {
                    helperSubmitLogAndTriggerQuit(truckJobData.WmsInput + " not send to truck. (SendToTruck = false)");
                    return;
                }

                // A null regex setting disables this check; otherwise a match on WmsInput
                // suppresses transmission.
                if (GlobalContext.Instance.iniGeneralOptionalRegexNoTransmissionToTruck != null &&
                    LIStaticHelpers.isRegExMatch(GlobalContext.Instance.iniGeneralOptionalRegexNoTransmissionToTruck, truckJobData.WmsInput))
                {
                    helperSubmitLogAndTriggerQuit(truckJobData.WmsInput + " not send to truck.");
                    return;
                }

                if (truckJobData.TruckActionCode == 99) // unknown action wanted by the WMS
                {
                    GlobalContext.Instance.submitErrorLog("Unexpected error while sending message sendCommandToLSTruck: Unknown action.");
                    statemachine.trigger(SM_SendTruckJob.TRIGGERS.time_dependency);
                    return;
                }

                // Passes the literal TRUCK_JOB kind and false for the last argument.
                GlobalContext.Instance.sendToTruckDependingOnCoversion(truckJobData, GlobalContext.JobKind.TRUCK_JOB, false);
            }
            catch (System.Exception e)
            {
                // Only the exception message is logged. Execution then falls through to the same
                // time_dependency trigger as a successful send.
                GlobalContext.Instance.submitErrorLog("Unexpected error while sending message sendCommandToLSTruck: " + e.Message);
            }
            statemachine.trigger(SM_SendTruckJob.TRIGGERS.time_dependency);
        }

        private void Statemachine_logInvalidEmptyPalCollectHeightOffset(LIBaseStatemachine sender, object param)
        {
            GlobalContext.Instance.submitErrorLog("Unexpected error: Invalid empty pal collect height offset.");
        }

        /// <summary>
        /// The reply wrapper gets the job and the event before the event is set in ProcessData, so
        /// the reply submachine can read both.
        /// </summary>
        private void Statemachine_setEventWmsInvalidEmptyPalCollectHeightOffset(LIBaseStatemachine sender, object param)
        {
            sendReplyInvalidEmptyPalCollectHeightOffset.setJobData(truckJobData, GlobalContext.Events.WMS_INVALID_EMPTY_PAL_COLLECT_HEIGHT_OFFSET);
            ProcessData.Instance.setEvents(GlobalContext.Events.WMS_INVALID_EMPTY_PAL_COLLECT_HEIGHT_OFFSET, GlobalContext.JobKind.TRUCK_JOB);
        }

        private void Statemachine_setEventWmsBeforeSendToTruck(LIBaseStatemachine sender, object param)
        {
            sendReplyBeforeSendToTruckWrapper.setJobData(truckJobData, GlobalContext.Events.WMS_BEFORE_SEND_TO_TRUCK);
            ProcessData.Instance.setEvents(GlobalContext.Events.WMS_BEFORE_SEND_TO_TRUCK, GlobalContext.JobKind.TRUCK_JOB);
        }

        /// <summary>
        /// Branches on the global noMoreActionAtAll flag: when it is set, time_dependency is fired;
        /// otherwise use is fired.
        /// </summary>
        private void Statemachine_checkOperationQuitted(LIBaseStatemachine sender, object param)
        {
            if (GlobalContext.Instance.noMoreActionAtAll == true)
            {
                statemachine.trigger(SM_SendTruckJob.TRIGGERS.time_dependency);
            }
            else
            {
                statemachine.trigger(SM_SendTruckJob.TRIGGERS.use);
            }
        }

        /// <summary>
        /// Shows nothing when the ini switch is off or when the action has no OSD text.
        /// </summary>
        private void Statemachine_checkAndShowMessageBox(LIBaseStatemachine sender, object param)
        {
            // send message if ini file setting indicates
            if (GlobalContext.Instance.iniGeneralSendToMessageBox == false)
            {
                return;
            }

            // get text
            string text = getOsdText();

            //send text if it exists
            if (text != null && text.Equals(string.Empty) == false)
            {
                // Group names in the text are replaced from one dictionary built by merging the
                // global groups, constants and colors with this job's regex group values. The
                // three ini group variables are passed along as well. The job's RegexGroupData is
                // read only on this path.
                LIStaticHelpers.showPlainMsgBox(LIStaticHelpers.replaceGroupNamesToDictionaryValues(text,
                    LIStaticHelpers.mergeDictionaries(
                        GlobalContext.Instance.globalGroupValuesAndConstantsAndColors,
                        new[] {
                            truckJobData.RegexGroupData.GroupValues,
                        }),
                    new[] { 
                        GlobalContext.Instance.iniRegexGroupVarX, 
                        GlobalContext.Instance.iniRegexGroupVarG,
                        GlobalContext.Instance.iniRegexGroupVarY
                    }));
            }
        }

        /// <summary>
        /// Needs at least one picking-assist ini option and an action of PICKING or
        /// PICKING_AT_LAST_POSITION. For example, PICKING with only the same-position option on
        /// gives 1 and a new wrapper, while RETRIEVAL gives 0 under any options.
        /// </summary>
        private void Statemachine_setIsPickingAssistUsed(LIBaseStatemachine sender, object param)
        {
            if (GlobalContext.Instance.iniPickingAssistUseOppositeSidePickingAssistant ||
                GlobalContext.Instance.iniPickingAssistUseSamePositionPickingAssistant)
            {
                if ((truckJobData.WmsSubTruckAction.Equals(GlobalContext.TruckActions.PICKING) ||
                    truckJobData.WmsSubTruckAction.Equals(GlobalContext.TruckActions.PICKING_AT_LAST_POSITION)))
                {
                    Statemachine.internalVariables.isPickingAssistUsed = 1;

                    // initializes the state machine
                    pickingAssistSend = new PickingAssistSendWrapper(Statemachine.GetSubmachine_State017StartPickingAssist(), stateFramework, timerEventHandler, truckJobData);
                    this.stateFramework.WrapperManager.InitializeMessageDelegation(pickingAssistSend);

                    return;
                }
            }
            Statemachine.internalVariables.isPickingAssistUsed = 0;
        }

        /// <summary>
        /// First decides from the configuration, where a non-empty component name gives 1. The four
        /// actions listed then force the result to 0, so a DELETE job skips conversion even when a
        /// component is configured.
        /// </summary>
        private void Statemachine_setIsConversionUsed(LIBaseStatemachine sender, object param)
        {
            // conversion is turned off - skip it
            Statemachine.internalVariables.isConversionUsed = (!GlobalContext.Instance.iniGeneralConversionComponentName.Equals(string.Empty)) ? 1 : 0;

            if (   truckJobData.WmsSubTruckAction.Equals(GlobalContext.TruckActions.DELETE)
                || truckJobData.WmsSubTruckAction.Equals(GlobalContext.TruckActions.STOP_REPLY)
                || truckJobData.WmsSubTruckAction.Equals(GlobalContext.TruckActions.UNGUIDED_RUN)
                || truckJobData.WmsSubTruckAction.Equals(GlobalContext.TruckActions.QUIT_WAREHOUSE_NAVIGATION)
            )
            {
                Statemachine.internalVariables.isConversionUsed = 0;
            }
        }

        /// <summary>
        /// Maps the job's sub-action to its OSD text from the ini settings.
        /// </summary>
        private string getOsdText()
        {
            switch (truckJobData.WmsSubTruckAction)
            {
                case GlobalContext.TruckActions.RETRIEVAL:
                    return GlobalContext.Instance.iniOsdTextOnNew_Retrieval;
                case GlobalContext.TruckActions.PUTAWAY:
                    return GlobalContext.Instance.iniOsdTextOnNew_PutAway;
                case GlobalContext.TruckActions.RETRIEVAL_PUTAWAY_LOADSENSOR_DEPENDENT:
                    return GlobalContext.Instance.iniOsdTextOnNew_RetrievalOrPutAwayLoadSensorDependent;
                case GlobalContext.TruckActions.RELOCATION:
                    return GlobalContext.Instance.iniOsdTextOnNew_Relocation;
                case GlobalContext.TruckActions.PICKING:
                    return GlobalContext.Instance.iniOsdTextOnNew_OrderPicking;
                case GlobalContext.TruckActions.GOTO_CABIN:
                    return GlobalContext.Instance.iniOsdTextOnNew_GoToPositionWithCabin;
                case GlobalContext.TruckActions.GOTO_FORKS:
                    return GlobalContext.Instance.iniOsdTextOnNew_GoToPositionWithForks;
                case GlobalContext.TruckActions.UNGUIDED_RUN:
                    return GlobalContext.Instance.iniOsdTextOnNew_OneUnguidedRun;
                case GlobalContext.TruckActions.DELETE:
                    return GlobalContext.Instance.iniOsdTextOnNew_Delete;
                case GlobalContext.TruckActions.EMPTY_PAL_COLLECT:
                    return GlobalContext.Instance.iniOsdTextOnNew_EmptyPalCollect;
                case GlobalContext.TruckActions.QUIT_WAREHOUSE_NAVIGATION:
                    return GlobalContext.Instance.iniOsdTextOnNew_QuitWarehouseNavigation;
                case GlobalContext.TruckActions.PUTAWAY_TO_LAST_RETRIEVAL_OR_PICKING_POS:
                    return GlobalContext.Instance.iniOsdTextOnNew_PutawayToLastPickingOrRetrieval;
                case GlobalContext.TruckActions.PICKING_AT_LAST_POSITION:
                    return GlobalContext.Instance.iniOsdTextOnNew_PickingAtLastPosition;
                case GlobalContext.TruckActions.RETRIEVAL_AT_LAST_POSITION:
                    return GlobalContext.Instance.iniOsdTextOnNew_RetrievalAtLastPosition;
                case GlobalContext.TruckActions.GOTO_LAST_CABIN:
                    return GlobalContext.Instance.iniOsdTextOnNew_GoToLastPositionWithCabin;
                case GlobalContext.TruckActions.GOTO_LAST_FORKS:
                    return GlobalContext.Instance.iniOsdTextOnNew_GoToLastPositionWithForks;
                // Actions without a case, such as STOP_REPLY, return empty, which
                // checkAndShowMessageBox treats as nothing to show.
                default: 
                    return string.Empty;
            }
        }

        /// <summary>
        /// Shared exit for the send checks: the text is logged as a normal log entry, then
        /// time_dependency is fired.
        /// </summary>
        private void helperSubmitLogAndTriggerQuit(string logText)
        {
            GlobalContext.Instance.submitLog(logText);
            statemachine.trigger(SM_SendTruckJob.TRIGGERS.time_dependency); // cancels sub-statemachines and routes to end state
            return;
        }

        /// <summary>
        /// The offset adjustment is cumulative. For example, a default of 100 with two matching
        /// changers of +20 and -50 ends at 70, in changer index order.
        /// </summary>
        private void helperChangeEmptyPalStackingHeightOffset()
        {
            // Loops as many times as iniEmptyPalNumberOfDynamicOffsetChangers says, indexing
            // iniEmptyPalDynamicOffsetChanger by position.
            for (int i = 0; i < GlobalContext.Instance.iniEmptyPalNumberOfDynamicOffsetChangers; i++)
            {
                try
                {
                    // Each changer names a group whose value in the job's regex data is tested
                    // against that changer's pallet type regex.
                    string regEx = GlobalContext.Instance.iniEmptyPalDynamicOffsetChanger[i].palletTypeRegex;
                    string palType =
                        truckJobData.RegexGroupData.getElement(
                            GlobalContext.Instance.iniEmptyPalDynamicOffsetChanger[i].palletTypeMatch);
                    if (LogistikInterface.LIStaticHelpers.isRegExMatch(regEx, palType))
                    {
                        int calculated = truckJobData.EmptyPalStackingHeightOffset +
                                         GlobalContext.Instance.iniEmptyPalDynamicOffsetChanger[i].addOrSubOffset;
                        truckJobData.EmptyPalStackingHeightOffset = calculated;
                    }
                }
                catch
                {
                    // Any failure is rethrown as a plain Exception without the original details.
                    // The caller catches it and logs its own message.
                    throw new System.Exception();
                }
            }
        }

        /// <summary>
        /// This wrapper does not process pending messages directly; every id is logged as an error
        /// and the message is dropped.
        /// </summary>
        public override void processPendingMessage(int id, LIMessage msg)
        {
            GlobalContext.Instance.submitErrorLog("Received an invalid id in processPendingMessage of SendTruckJob");
        }
    }
}
