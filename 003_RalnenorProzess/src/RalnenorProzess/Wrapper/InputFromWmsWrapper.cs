/*
 * Runs one WMS telegram through the SM_InputFromWms statemachine. The constructor builds and
 * registers child wrappers for the reply, truck-send and conversion submachines, and
 * initStatemachine binds the action and guard handlers that the statemachine calls.
 * preParseJobData matches the raw input against the data-in regex, sorts it into an RS232 send, a
 * truck location request, an AutoId trigger or a truck job, and may delay telegrams that arrive
 * close together. parseJobData then resolves the truck action, handles the stop, quit, skip,
 * repeat and history cases, registers the job in ProcessData and picks the next event. All
 * handlers share newJob, jobKind and the match groups, so guards and event setters read whatever
 * the parse steps left there.
 */
using System;
using System.Collections.Generic;
using LogistikInterface;
using LogistikInterface.Statemachines;

namespace RalnenorProzess.Wrapper
{
    internal class InputFromWmsWrapper : LogistikInterface.Statemachines.Wrapper.BasicStatemachineWrapper
        <LogistikInterface.Statemachines.SM_InputFromWms>
    {
        /// <summary>
        /// Action code passed to sendMessageToTruck for a truck location request.
        /// </summary>
        private const int ACTION_CODE_TRUCK_LOCATION_REQUEST = 40;
        /// <summary>
        /// Exclusive lower bound for the configured RS232 replacement value. Together with the
        /// upper bound it accepts only 0 to 255, so the cast to byte cannot wrap.
        /// </summary>
        private const int RS_232_SEND_REPLACE_CNTL_CHAR_MIN = -1;
        /// <summary>
        /// Exclusive upper bound. A configured value of 256 or more turns the replacement off
        /// instead of wrapping to a byte.
        /// </summary>
        private const int RS_232_SEND_REPLACE_CNTL_CHAR_MAX = 256;
        /// <summary>
        /// Passed as the empty-pallet stacking height offset when the location request is sent.
        /// That request has no job that could supply an offset.
        /// </summary>
        private const int NO_EMPTY_PAL_STACK_HEIGHT_OFFSET_CONSTANT = -1;

        #region Local constants
        /// <summary>
        /// Raw telegram text from the WMS, fixed for the life of this wrapper. It is matched
        /// against the configured regexes and copied into every job object created here.
        /// </summary>
        private readonly string wmsInput;
        #endregion
        
        #region Local variables
        /// <summary>
        /// Kind of the current telegram. preParseJobData sets it to TRUCK_JOB first and the jobIs*
        /// checks may replace it. The guards read it to choose the branch, and setEvents receives
        /// it with every recorded event.
        /// </summary>
        private GlobalContext.JobKind jobKind;
        /// <summary>
        /// Named groups produced by matching wmsInput. They fill the templates for the action
        /// string, the storage locations and the RS232 content. It stays null if the data-in regex
        /// did not match.
        /// </summary>
        private Dictionary<string, string> matchResultGroupValues;
        /// <summary>
        /// String built from the what-to-match-against template. The action, ignore, AutoId,
        /// location and RS232 regexes are all tested against it.
        /// </summary>
        private string actionToMatchAgainst;
        /// <summary>
        /// Job built from this telegram. It starts as TruckJobData and is replaced by AutoIdData,
        /// TruckPositionData or Rs232JobData when one of those matches first. Many helpers cast it
        /// back to TruckJobData, so they must only run on the truck job path.
        /// </summary>
        private JobDataInterface newJob;
        #endregion

        #region Local readonly variables
        /// <summary>
        /// Snapshot of ProcessData's current job, taken in the constructor before this telegram can
        /// replace it. The skip and repeat-reply comparisons need the job that was running before
        /// this telegram, not the new one.
        /// </summary>
        private readonly TruckJobData stillRunningJobBeforeStartingNewJob;

        /// <summary>
        /// Each reply wrapper drives one reply submachine. The event handlers below hand it newJob
        /// and the event that the reply should report.
        /// </summary>
        private readonly ReplyToWmsWrapper sendReplyAfterReceivingSameJobWrapper;
        private readonly ReplyToWmsWrapper sendReplyWmsDataReceivedWrapper;
        private readonly ReplyToWmsWrapper sendReplyWmsDataReceivedWithoutMoreParsingWrapper;
        private readonly ReplyToWmsWrapper sendReplyInvalidWmsInputWrapper;
        private readonly ReplyToWmsWrapper sendReplyForRs232SendWrapper;
        private readonly ReplyToWmsWrapper sendReplyBeforeSendRequestTruckLocationWrapper;
        /// <summary>
        /// Receives the truck job through initConversionStatemachine before the conversion
        /// submachine runs. rewriteTruckJob takes its result back into newJob.
        /// </summary>
        private readonly ConversionWrapper conversionWrapper;

        /// <summary>
        /// Gets its job from the isJobTruckData guard, which passes ProcessData's current job at
        /// the moment the guard is evaluated.
        /// </summary>
        private readonly SendTruckJobWrapper sendTruckJobWrapper;
        #endregion

        #region Constructors
        /// <summary>
        /// Builds each child wrapper around a submachine of the new SM_InputFromWms and registers
        /// it with the WrapperManager, so messages for that submachine reach it. The snapshot of
        /// the running job is taken last, still before any handler here can change
        /// ProcessData.CurrentJob.
        /// </summary>
        public InputFromWmsWrapper(LIMessage msg, LIStateFramework stateFramework,
            TimerEventHandler timerEventHandler, string wmsInput) :
            base(msg, new SM_InputFromWms(), stateFramework, timerEventHandler)
        {

            #region Local constant assignment
            this.wmsInput = wmsInput;
            #endregion

            // Registration has to follow creation immediately. Without it, the messages for this
            // reply submachine would not be delegated to its wrapper.
            sendReplyWmsDataReceivedWrapper = new ReplyToWmsWrapper(Statemachine.GetSubmachine_State005SendReplyWmsDataReceived(), this.stateFramework, this.timerEventHandler, false);
            this.stateFramework.WrapperManager.InitializeMessageDelegation(sendReplyWmsDataReceivedWrapper);

            sendReplyWmsDataReceivedWithoutMoreParsingWrapper = new ReplyToWmsWrapper(Statemachine.GetSubmachine_State024SendReplyWmsDataReceivedWithoutMoreParsing(), this.stateFramework, this.timerEventHandler, false);
            this.stateFramework.WrapperManager.InitializeMessageDelegation(sendReplyWmsDataReceivedWithoutMoreParsingWrapper);

            // Only this reply wrapper is created with true as its last argument; every other reply
            // wrapper gets false.
            sendReplyAfterReceivingSameJobWrapper = new ReplyToWmsWrapper(Statemachine.GetSubmachine_State015SendReplyAfterReceivingSameJob(), this.stateFramework, this.timerEventHandler, true);
            this.stateFramework.WrapperManager.InitializeMessageDelegation(sendReplyAfterReceivingSameJobWrapper);

            sendReplyInvalidWmsInputWrapper = new ReplyToWmsWrapper(Statemachine.GetSubmachine_State006SendReplyInvalidWmsInput(), this.stateFramework, this.timerEventHandler, false);
            this.stateFramework.WrapperManager.InitializeMessageDelegation(sendReplyInvalidWmsInputWrapper);
            
            sendReplyForRs232SendWrapper = new ReplyToWmsWrapper(Statemachine.GetSubmachine_State017SendReplyForRs232Send(), this.stateFramework, this.timerEventHandler, false);
            this.stateFramework.WrapperManager.InitializeMessageDelegation(sendReplyForRs232SendWrapper);

            sendReplyBeforeSendRequestTruckLocationWrapper = new ReplyToWmsWrapper(Statemachine.GetSubmachine_State011SendReplyBeforeSendRequestTruckLocation(), this.stateFramework, this.timerEventHandler, false);
            this.stateFramework.WrapperManager.InitializeMessageDelegation(sendReplyBeforeSendRequestTruckLocationWrapper);

            sendTruckJobWrapper = new SendTruckJobWrapper(Statemachine.GetSubmachine_State014TruckJobTrigger(), this.stateFramework, this.timerEventHandler);
            this.stateFramework.WrapperManager.InitializeMessageDelegation(sendTruckJobWrapper);

            conversionWrapper = new ConversionWrapper(Statemachine.GetSubmachine_State019Conversion(), this.stateFramework, this.timerEventHandler);
            this.stateFramework.WrapperManager.InitializeMessageDelegation(conversionWrapper);

            // Taken here and not at parse time, so it still holds the previous job after
            // addNewTruckJob2ProcessData replaces CurrentJob.
            stillRunningJobBeforeStartingNewJob = ProcessData.Instance.CurrentJob;
        }
        #endregion
        
        #region Local functions

        /// <summary>
        /// Subscribes every handler before base.initStatemachine runs, so each action and guard
        /// already has a target when the base setup continues.
        /// </summary>
        protected override void initStatemachine()
        {
            /* actions */
            Statemachine.preCheckIgnoreDataIn += Statemachine_preCheckIgnoreDataIn;
            // preParseJobData classifies the telegram and parseJobData resolves a truck job. Each
            // picks the next state by triggering an event rather than by returning a value.
            Statemachine.preParseJobData += Statemachine_preParseJobData;
            Statemachine.parseJobData += Statemachine_parseJobData;
            Statemachine.processParseError += Statemachine_processParseError;
            Statemachine.processAndSendRs232Data += Statemachine_processAndSendRs232Data;
            Statemachine.setEventWmsDataReceived += statemachine_setEventWmsDataReceived;
            Statemachine.setEventRs232DataSent += statemachine_setEventRs232DataSent;
            Statemachine.setEventWmsInvalidAction += Statemachine_setEventWmsInvalidAction;
            Statemachine.setEventWmsInvalidData += Statemachine_setEventWmsInvalidData;
            Statemachine.setEventWmsBeforeSendToTruck += Statemachine_setEventWmsBeforeSendToTruck;
            Statemachine.logSkipJob += Statemachine_logSkipJob;
            Statemachine.sendRequestTruckLocation += Statemachine_sendRequestTruckLocation;
            Statemachine.setEventRepeatReplyForTruckJobs += Statemachine_setEventRepeatReplyForTruckJobs;

            // The conversion handlers: one sets the flag, one hands over the job, one takes the
            // converted job back.
            Statemachine.setIsConversionUsed += Statemachine_setIsConversionUsed;
            Statemachine.initConversionStatemachine += Statemachine_initConversionStatemachine;
            Statemachine.rewriteTruckJob += Statemachine_rewriteTruckJob;
            Statemachine.setEventWmsInvalidJob += Statemachine_setEventWmsInvalidJob;
            /* guards */
            Statemachine.isJobRs232Data += Statemachine_isJobRs232Data;
            // The guards return only booleans. isJobTruckData also passes the current job to
            // sendTruckJobWrapper as a side effect.
            Statemachine.isJobTruckData += Statemachine_isJobTruckData;
            Statemachine.isJobTruckLocation += Statemachine_isJobTruckLocation;
            Statemachine.IsJobJustAutoIdTrigger += Statemachine_IsJobJustAutoIdTrigger;
            // The base setup runs last, after every subscription is in place.
            base.initStatemachine();
        }

        /// <summary>
        /// Takes the converted job from the conversion submachine as the new job. If param is not a
        /// TruckJobData, the cast throws, and the conversion is reported as failed through
        /// evConversionFailed.
        /// </summary>
        private void Statemachine_rewriteTruckJob(LIBaseStatemachine sender, object param)
        {
            try
            {
                newJob = (TruckJobData)param;
            }
            catch
            {
                GlobalContext.Instance.submitErrorLog("Unexpected error while rewriting the converted data.");
                Statemachine.trigger((int)SM_InputFromWms.EVENTS.evConversionFailed);
            }
        }

        /// <summary>
        /// Hands the parsed truck job to the conversion wrapper. If newJob is not a TruckJobData,
        /// only an error is logged and no event is triggered.
        /// </summary>
        private void Statemachine_initConversionStatemachine(LIBaseStatemachine sender, object param)
        {
            try
            {
                conversionWrapper.setJobData((TruckJobData)newJob);
            }
            catch
            {
                GlobalContext.Instance.submitErrorLog("Unexpected error while parsing job data to truck job.");
            }
        }

        /// <summary>
        /// Sets isConversionUsed to 1 whenever a conversion component name is configured and to 0
        /// when the name is empty. parseJobData may later force it back to 0 for some actions.
        /// </summary>
        private void Statemachine_setIsConversionUsed(LIBaseStatemachine sender, object param)
        {
            Statemachine.internalVariables.isConversionUsed =
                    GlobalContext.Instance.iniGeneralConversionComponentName.Equals(System.String.Empty) ? 0 : 1;
            
        }

        /// <summary>
        /// Starts every telegram as a truck job. It then runs the checks in a fixed order: data-in
        /// match, action string, RS232, location request, AutoId. The first check that matches
        /// triggers its own event and ends the method. Only a plain truck job reaches the jobid and
        /// throttling steps.
        /// </summary>
        private void Statemachine_preParseJobData(LIBaseStatemachine sender, object param)
        {
            jobKind = GlobalContext.JobKind.TRUCK_JOB;
            newJob = new TruckJobData
            {
                WmsInput = wmsInput
            };

            // On a failed match the helper has already registered a job and triggered
            // evWmsInvalidData, so there is nothing left to do here.
            if (!inputDataMatchAndSortInGroups())
            {
                return;
            }
            parseTruckAction();
            // RS232 is checked before location and AutoId, so a telegram that matches several of
            // these regexes is treated as an RS232 send.
            if (jobIsRs232SendData())
            {
                return;
            }
            if (jobIsTruckLocationRequest())
            {
                return;
            }
            if (jobIsJustAutoIdTrigger())
            {
                return;
            }

            // Makes sure a "jobid" key exists, empty if the regex has no such group, before the
            // groups are added to the job's regex history.
            if (!matchResultGroupValues.ContainsKey("jobid"))
            {
                matchResultGroupValues.Add("jobid", String.Empty);
            }
            //add jobid var to regexHisctory, to get an matchresultvars with g1 being the jobID also. 
            newJob.RegexGroupData.addNewJob(matchResultGroupValues);

            // A waiting time of 0 turns throttling off, and the telegram goes straight on without
            // touching timestampOfLastOrder.
            if (GlobalContext.Instance.iniGeneralOptionalWaitingTimeInMsToHandleVariousTelegramsAtTheSameTime == 0)
            {
                statemachine.trigger((int)SM_InputFromWms.EVENTS.evWhereToStory);
                return;
            }

            // Current time in milliseconds since the Unix epoch, the same scale as
            // timestampOfLastOrder.
            var nowMillis = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
            var timeDiffLastTelegram = nowMillis - GlobalContext.Instance.timestampOfLastOrder;
            // The difference can be negative, because earlier delayed telegrams push
            // timestampOfLastOrder ahead of the clock. Example with a waiting time of 500: a
            // stored timestamp 400 ms in the future gives a difference of -400, so waitingTime
            // becomes 500 + 400 = 900 and the stored timestamp moves another 500 forward. A
            // difference of 200 gives 500 + 200 = 700.
            if (timeDiffLastTelegram < GlobalContext.Instance.iniGeneralOptionalWaitingTimeInMsToHandleVariousTelegramsAtTheSameTime)
            {
                GlobalContext.Instance.submitDetailedLog("Received telegrams too fast. Time difference: " + timeDiffLastTelegram);
                timeDiffLastTelegram = Math.Abs(timeDiffLastTelegram);
                Statemachine.internalVariables.waitingTime =
                    GlobalContext.Instance.iniGeneralOptionalWaitingTimeInMsToHandleVariousTelegramsAtTheSameTime + Convert.ToInt32(timeDiffLastTelegram);
                GlobalContext.Instance.submitDetailedLog("Waiting time is " + Statemachine.internalVariables.waitingTime + "ms for job " + wmsInput);
                // Reserves the next slot. Advancing the stored timestamp by one waiting interval,
                // instead of setting it to now, spaces a burst of telegrams one interval apart.
                GlobalContext.Instance.timestampOfLastOrder += GlobalContext.Instance.iniGeneralOptionalWaitingTimeInMsToHandleVariousTelegramsAtTheSameTime;
                statemachine.trigger((int)SM_InputFromWms.EVENTS.evWaitForNextTelegramPossibility);
            }
            else
            {
                // The telegram came in late enough, so it becomes the new reference point and
                // continues without a delay.
                GlobalContext.Instance.timestampOfLastOrder = nowMillis;
                statemachine.trigger((int)SM_InputFromWms.EVENTS.evWhereToStory);
            }
        }

        /// <summary>
        /// Resolves the truck action and decides between finishing, repeating the reply, reporting
        /// an error and sending to the truck. Each check helper triggers its own event when it
        /// returns true, so every early return here leaves the statemachine with an event already
        /// set.
        /// </summary>
        private void Statemachine_parseJobData(LIBaseStatemachine sender, object param)
        {
            // No configured action regex matched. An ignore-regex match finishes quietly; anything
            // else is reported as an invalid action.
            if (!isActionCheckedAndSet())
            {
                if (truckJobActionMatchIgnoreRegex())
                {
                    return;
                }
                statemachine.trigger((int)SM_InputFromWms.EVENTS.evInvalidAction);
                return;
            }
            if (truckJobMatchStopReplyRegex())
            {
                return;
            }
            if (truckJobNothingMatched())
            {
                return;
            }
            if (truckJobMatchQuitWarehouseNavigation())
            {
                return;
            }
            // Runs only after the action is known and the stop, no-match and quit cases are
            // handled.
            fillNewJobWmsLocations();

            // These actions always bypass conversion, whatever setIsConversionUsed decided
            // earlier.
            if (((TruckJobData) newJob).WmsSubTruckAction.Equals(GlobalContext.TruckActions.DELETE)
                  || ((TruckJobData) newJob).WmsSubTruckAction.Equals(GlobalContext.TruckActions.STOP_REPLY)
                  || ((TruckJobData) newJob).WmsSubTruckAction.Equals(GlobalContext.TruckActions.UNGUIDED_RUN)
                  || ((TruckJobData) newJob).WmsSubTruckAction.Equals(GlobalContext.TruckActions.QUIT_WAREHOUSE_NAVIGATION))
            {
                Statemachine.internalVariables.isConversionUsed = 0;
            }

            // Skip branch: the new job equals the previous one under the skip comparison. It ends
            // with evFinished and never reaches the history or send steps.
            if (GlobalContext.Instance.iniSkipJobIfCurrentAndLastJobAreEqual && 
                GlobalContext.Instance.compareJobEqualityForSkip(stillRunningJobBeforeStartingNewJob, (TruckJobData)newJob))
            {
                // Always 1 inside this branch, because the skip setting was already required to be
                // true to get here.
                Statemachine.internalVariables.isJobSkipped = GlobalContext.Instance.iniSkipJobIfCurrentAndLastJobAreEqual ? 1 : 0;

                // A cancelled previous job is never skipped. The equal job is registered again as
                // the current job.
                if (stillRunningJobBeforeStartingNewJob.LifecycleEvent.Equals(GlobalContext.TruckJobLifecycleEvents.CANCELLED))
                {
                    Statemachine.internalVariables.isJobSkipped = 0;
                }

                if (Statemachine.internalVariables.isJobSkipped == 0)
                {
                    addNewTruckJob2ProcessData();
                }

                //merge the dictionarys into the newjob
                ((TruckJobData)newJob).RegexGroupData.GroupValues = LIStaticHelpers.mergeDictionaries(newJob.RegexGroupData.GroupValues,
                    new[] {stillRunningJobBeforeStartingNewJob.RegexGroupData.GroupValues});
                
                // Set in both cases, skipped or not, so the reply state knows whether to repeat
                // the earlier reply.
                Statemachine.internalVariables.isReplyRepeated =
                    GlobalContext.Instance.compareJobEqualityForRepeatReply(stillRunningJobBeforeStartingNewJob, (TruckJobData)newJob) ? 1 : 0;
                statemachine.trigger((int)SM_InputFromWms.EVENTS.evFinished);
                return;
            }

            // The job is registered before the history functions run. The history helpers change
            // this same object afterwards, so ProcessData's current job receives their changes.
            addNewTruckJob2ProcessData();
            // On false a history helper has already triggered evFinish or evWmsInvalidJob.
            if (!isHistoryFunctionSetAndGoOn())
            {
                return;
            }

            // A repeated job gets the earlier reply repeated instead of being sent to the truck
            // again.
            if (GlobalContext.Instance.compareJobEqualityForRepeatReply(stillRunningJobBeforeStartingNewJob, (TruckJobData)newJob))
            {
                Statemachine.internalVariables.isReplyRepeated = 1;
                statemachine.trigger((int) SM_InputFromWms.EVENTS.evFinished);
                return;
            }

            //send to truck
            statemachine.trigger((int)SM_InputFromWms.EVENTS.evSendToTruck);
            return;
        }
        
        /// <summary>
        /// Finishes at once if the optional ignore regex matches the raw input. When it does not
        /// match, nothing is triggered and the statemachine goes on by its own transitions.
        /// </summary>
        private void Statemachine_preCheckIgnoreDataIn(LIBaseStatemachine sender, object param)
        {
            var isDataIn = false;
            if (GlobalContext.Instance.iniGeneralOptionalPreCheckedRegexIgnoreDataIn != null)
            {
                isDataIn = LIStaticHelpers.isRegExMatch(GlobalContext.Instance.iniGeneralOptionalPreCheckedRegexIgnoreDataIn, wmsInput);
            }

            if (!isDataIn)
            {
                return;
            }
            GlobalContext.Instance.submitLog("Received data " + wmsInput + " will be ignored.");
            statemachine.trigger((int)SM_InputFromWms.EVENTS.evFinish);
        }

        /// <summary>
        /// Builds the RS232 payload from the send-content template and the match groups. An empty
        /// result ends with an error log and evFinish.
        /// </summary>
        private void Statemachine_processAndSendRs232Data(LIBaseStatemachine sender, object param)
        {
            var rs232SendData = LIStaticHelpers.replaceGroupNamesToDictionaryValues(GlobalContext.Instance.iniRs232SendContent, matchResultGroupValues, 
                                new[] {GlobalContext.Instance.iniRegexGroupVarG, GlobalContext.Instance.iniRegexGroupVarX});
            if (rs232SendData.Equals(""))
            {
                GlobalContext.Instance.submitErrorLog("RS232Send - No data to sent available. Quit. ");
                statemachine.trigger((int)SM_InputFromWms.EVENTS.evFinish);
                return;
            }

            // ASCII encoding, so every character becomes exactly one byte. Characters outside
            // ASCII do not keep their value.
            var bytes = System.Text.Encoding.ASCII.GetBytes(rs232SendData);

            // Replacement is on only for configured values from 0 to 255.
            if (GlobalContext.Instance.iniRs232SendReplaceControlCharacterOnPos1InWholeDataWithAsciiNum >
                RS_232_SEND_REPLACE_CNTL_CHAR_MIN &&
                GlobalContext.Instance.iniRs232SendReplaceControlCharacterOnPos1InWholeDataWithAsciiNum <
                RS_232_SEND_REPLACE_CNTL_CHAR_MAX)
            {
                // Every byte equal to the first byte is replaced, including the first byte itself.
                // Example with the value 2: "#A#B" is sent as 2, 'A', 2, 'B'.
                var checkByte = bytes[0];
                for (var i = 0; i < bytes.Length; i++)
                {
                    if (bytes[i] == checkByte)
                    {
                        bytes[i] =
                            (byte)GlobalContext.Instance.iniRs232SendReplaceControlCharacterOnPos1InWholeDataWithAsciiNum;
                    }
                }
            }

            // The payload goes to the configured RS232 component as an "rs232Send" request,
            // version 1.0, with the argument array shown.
            GlobalContext.Instance.sendLiMsg(GlobalContext.Instance.iniRs232SendComponentName, "rs232Send",
                new LIMessageCommandVersion(1, 0),
                LIMessageKind.REQUEST, new object[] { 1, true, bytes });
            statemachine.trigger((int)SM_InputFromWms.EVENTS.evFinisheRs232Send);
        }

        /// <summary>
        /// Keeps the location job as the globally parked position, so the message id of the request
        /// can be stored on it. It finishes with evFinish whether or not the request was sent.
        /// </summary>
        private void Statemachine_sendRequestTruckLocation(LIBaseStatemachine sender, object param)
        {
            // This cast holds only on the location path, where jobIsTruckLocationRequest created a
            // TruckPositionData.
            GlobalContext.Instance.parkingWaitingTruckPosition = (TruckPositionData) newJob;

            if (GlobalContext.Instance.iniGeneralSendToTruck)
            {
                sendTruckLocationRequestToTruck();
            }
            else
            {
                GlobalContext.Instance.submitLog("Truck Location request not send to truck. (SendToTruck = false)");
            }

            statemachine.trigger((int)SM_InputFromWms.EVENTS.evFinish);
        }

        private void Statemachine_logSkipJob(LIBaseStatemachine sender, object param)
        {
            GlobalContext.Instance.submitLog("Job " + newJob.WmsInput +
                                             " was skipped.");
        }

        /// <summary>
        /// The guards compare jobKind as set by preParseJobData and its jobIs* helpers.
        /// </summary>
        private bool Statemachine_isJobTruckLocation(LIBaseStatemachine sender)
        {
            return jobKind.Equals(GlobalContext.JobKind.TRUCK_LOCATION_MONITORING);
        }

        /// <summary>
        /// Hands ProcessData's current job to the send wrapper before the transition. This is not
        /// necessarily newJob, for example after a skip.
        /// </summary>
        private bool Statemachine_isJobTruckData(LIBaseStatemachine sender)
        {
            if (jobKind.Equals(GlobalContext.JobKind.TRUCK_JOB))
            {
                sendTruckJobWrapper.setJobData(ProcessData.Instance.CurrentJob);
                return true;
            }

            return false;
        }

        private bool Statemachine_isJobRs232Data(LIBaseStatemachine sender)
        {
            return jobKind.Equals(GlobalContext.JobKind.RS232_SEND);
        }

        private bool Statemachine_IsJobJustAutoIdTrigger(LIBaseStatemachine sender)
        {
            return jobKind.Equals(GlobalContext.JobKind.AUTO_ID);
        }

        /// <summary>
        /// Finishes the statemachine after an input parse error, with only an error log.
        /// </summary>
        private void Statemachine_processParseError(LIBaseStatemachine sender, object param)
        {
            GlobalContext.Instance.submitErrorLog("Stop statemachine because of invalid input data.");
            statemachine.trigger((int)SM_InputFromWms.EVENTS.evFinish);
        }

        /// <summary>
        /// Prepares the repeated reply only. Unlike the other event setters it records no event in
        /// ProcessData.
        /// </summary>
        private void Statemachine_setEventRepeatReplyForTruckJobs(LIBaseStatemachine sender, object param)
        {
            sendReplyAfterReceivingSameJobWrapper.setJobData(newJob, GlobalContext.Events.WMS_VALID_DATA_RECEIVED);
        }

        /// <summary>
        /// Each event setter gives the reply wrapper the job and the event to report, and records
        /// the event under the current jobKind.
        /// </summary>
        private void statemachine_setEventRs232DataSent(LIBaseStatemachine sender, object param)
        {
            sendReplyForRs232SendWrapper.setJobData(newJob, GlobalContext.Events.RS232_SEND);
            ProcessData.Instance.setEvents(GlobalContext.Events.RS232_SEND, jobKind);
        }

        private void statemachine_setEventWmsDataReceived(LIBaseStatemachine sender, object param)
        {
            sendReplyWmsDataReceivedWrapper.setJobData(newJob, GlobalContext.Events.WMS_VALID_DATA_RECEIVED);
            sendReplyWmsDataReceivedWithoutMoreParsingWrapper.setJobData(newJob, GlobalContext.Events.WMS_VALID_DATA_RECEIVED);
            ProcessData.Instance.setEvents(GlobalContext.Events.WMS_VALID_DATA_RECEIVED, jobKind);
        }

        private void Statemachine_setEventWmsBeforeSendToTruck(LIBaseStatemachine sender, object param)
        {
            sendReplyBeforeSendRequestTruckLocationWrapper.setJobData(newJob, GlobalContext.Events.WMS_BEFORE_SEND_TO_TRUCK);
            ProcessData.Instance.setEvents(GlobalContext.Events.WMS_BEFORE_SEND_TO_TRUCK, jobKind);
        }

        /// <summary>
        /// Invalid data, invalid action and invalid job share one reply wrapper and differ only in
        /// the event they pass.
        /// </summary>
        private void Statemachine_setEventWmsInvalidData(LIBaseStatemachine sender, object param)
        {
            sendReplyInvalidWmsInputWrapper.setJobData(newJob, GlobalContext.Events.WMS_INVALID_DATA);
            ProcessData.Instance.setEvents(GlobalContext.Events.WMS_INVALID_DATA, jobKind);
        }

        private void Statemachine_setEventWmsInvalidAction(LIBaseStatemachine sender, object param)
        {
            sendReplyInvalidWmsInputWrapper.setJobData(newJob, GlobalContext.Events.WMS_INVALID_ACTION);
            ProcessData.Instance.setEvents(GlobalContext.Events.WMS_INVALID_ACTION, jobKind);
        }

        private void Statemachine_setEventWmsInvalidJob(LIBaseStatemachine sender, object param)
        {
            sendReplyInvalidWmsInputWrapper.setJobData(newJob, GlobalContext.Events.WMS_INVALID_JOB_GOTO_POS_NOT_POSSIBLE);
            ProcessData.Instance.setEvents(GlobalContext.Events.WMS_INVALID_JOB_GOTO_POS_NOT_POSSIBLE, jobKind);
        }
        
        #region parseTruckAction helpers

        /// <summary>
        /// Fills four WMS location fields from their templates and the match groups. It passes
        /// group variable X before G, while the RS232 content and the action string pass G before
        /// X.
        /// </summary>
        private void fillNewJobWmsLocations()
        {
            ((TruckJobData) newJob).WmsLocation =
                LIStaticHelpers.replaceGroupNamesToDictionaryValues(GlobalContext.Instance.iniGeneralStorageLocation, matchResultGroupValues,
                    new[] {GlobalContext.Instance.iniRegexGroupVarX, GlobalContext.Instance.iniRegexGroupVarG});
            ((TruckJobData) newJob).WmsLocationTurn =
                LIStaticHelpers.replaceGroupNamesToDictionaryValues(GlobalContext.Instance.iniGeneralStorageLocationTurn, matchResultGroupValues,
                    new[] {GlobalContext.Instance.iniRegexGroupVarX, GlobalContext.Instance.iniRegexGroupVarG});
            ((TruckJobData) newJob).WmsRelocation =
                LIStaticHelpers.replaceGroupNamesToDictionaryValues(GlobalContext.Instance.iniGeneralStorageLocationRelocationTo,
                    matchResultGroupValues, new[] {GlobalContext.Instance.iniRegexGroupVarX, GlobalContext.Instance.iniRegexGroupVarG});
            ((TruckJobData) newJob).WmsRelocationTurn =
                LIStaticHelpers.replaceGroupNamesToDictionaryValues(GlobalContext.Instance.iniGeneralStorageLocationRelocationToTurn, matchResultGroupValues,
                    new[] {GlobalContext.Instance.iniRegexGroupVarX, GlobalContext.Instance.iniRegexGroupVarG});
        }

        /// <summary>
        /// Returns true when the action needs no history data, or when the history update worked.
        /// On false an event has already been triggered. Any exception ends the statemachine with
        /// evFinish.
        /// </summary>
        private bool isHistoryFunctionSetAndGoOn()
        {
            try
            {
                if (((TruckJobData) newJob).WmsSubTruckAction.Equals(
                    GlobalContext.TruckActions.PUTAWAY_TO_LAST_RETRIEVAL_OR_PICKING_POS))
                    {
                        return helperUpdateNewTruckJobPutawayToLastRetrievalOrPickPos();
                    }

                    if (((TruckJobData) newJob).WmsSubTruckAction.Equals(GlobalContext.TruckActions.PICKING_AT_LAST_POSITION) ||
                               ((TruckJobData) newJob).WmsSubTruckAction.Equals(
                                   GlobalContext.TruckActions.RETRIEVAL_AT_LAST_POSITION) ||
                               ((TruckJobData) newJob).WmsSubTruckAction.Equals(GlobalContext.TruckActions.GOTO_LAST_CABIN) ||
                               ((TruckJobData) newJob).WmsSubTruckAction.Equals(GlobalContext.TruckActions.GOTO_LAST_FORKS))
                    {
                        return helperUpdateNewTruckJobOtherHistoryFunctions();
                    }
            }
            catch
            {
                GlobalContext.Instance.submitErrorLog("Unexpected error in  method isHistoryFunctionSetAndGoOn.");
                statemachine.trigger((int) SM_InputFromWms.EVENTS.evFinish);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the last picking or retrieval job with action code 1. Without such a job it logs
        /// and finishes.
        /// </summary>
        private bool helperUpdateNewTruckJobPutawayToLastRetrievalOrPickPos()
        {
            if (ProcessData.Instance.LastPickingOrRetrievalJob != null)
            {
                //send to truck
                return helperUpdateNewTruckJobWithHistoryData(ProcessData.Instance.LastPickingOrRetrievalJob, 1);
            }
            GlobalContext.Instance.submitLog("Putaway to last picking or retrieval position is not possible. No position found.");
            statemachine.trigger((int) SM_InputFromWms.EVENTS.evFinish);
            return false;
        }

        /// <summary>
        /// Maps each history action to its code: picking 3, retrieval 2, last cabin 13, last forks
        /// 12. These match what getTruckActionCode gives the same actions. Without a last job the
        /// telegram is reported as an invalid job, not just finished.
        /// </summary>
        private bool helperUpdateNewTruckJobOtherHistoryFunctions()
        {
            // Stays true only if none of the four cases matches. The single caller calls this only
            // for those four actions.
            bool flag = true;
            if (ProcessData.Instance.LastJob != null)
            {
                switch (((TruckJobData) newJob).WmsSubTruckAction)
                {
                    case GlobalContext.TruckActions.PICKING_AT_LAST_POSITION:
                        flag = helperUpdateNewTruckJobWithHistoryData(ProcessData.Instance.LastJob, 3);
                        break;
                    case GlobalContext.TruckActions.RETRIEVAL_AT_LAST_POSITION:
                        flag = helperUpdateNewTruckJobWithHistoryData(ProcessData.Instance.LastJob, 2);
                        break;
                    case GlobalContext.TruckActions.GOTO_LAST_CABIN:
                        flag = helperUpdateNewTruckJobWithHistoryData(ProcessData.Instance.LastJob, 13);
                        break;
                    case GlobalContext.TruckActions.GOTO_LAST_FORKS:
                        flag = helperUpdateNewTruckJobWithHistoryData(ProcessData.Instance.LastJob, 12);
                        break;
                }
            } else {
                GlobalContext.Instance.submitLog("It's not possible to go to last position. No position found.");
                statemachine.trigger((int) SM_InputFromWms.EVENTS.evWmsInvalidJob);
                return false;
            }
            return flag;
        }

        /// <summary>
        /// Rebuilds the new job from a history job. It takes over the stacking offset, resets the
        /// lifecycle to INIT, uses the history job's regex data and keeps the WMS action value from
        /// the new telegram. Then it resets the send fields and copies either the history job's
        /// location or, for GOTO_LAST_CABIN after a relocation, its relocation target.
        /// </summary>
        private bool helperUpdateNewTruckJobWithHistoryData(TruckJobData historyJob, int truckActionCode)
        {
            ((TruckJobData) newJob).EmptyPalStackingHeightOffset = historyJob.EmptyPalStackingHeightOffset;
          
            ((TruckJobData) newJob).LifecycleEvent = GlobalContext.TruckJobLifecycleEvents.INIT;

            // The "action" key is read before the group data is replaced, because the replacement
            // would lose the new telegram's action. A missing "action" group throws
            // KeyNotFoundException, which lands in the catch.
            try
            {
                //get the value of the action group because it is needed for transmitting it into the history job, but should not be changed inthe history reply
                var action = newJob.RegexGroupData.GroupValues["action"];
                // From here on the new job uses the history job's regex data.
                newJob.RegexGroupData = historyJob.RegexGroupData;

                //also add new regex actions variables from global variables
                newJob.RegexGroupData.GroupValues =
                    LIStaticHelpers.mergeDictionaries(GlobalContext.Instance.matchResultGlobalGroupValues,
                        new[] {newJob.RegexGroupData.GroupValues});
                //return the truck action, because it is read from the WMS and should not be changed
                newJob.RegexGroupData.GroupValues["action"] = action;
            }
            catch
            {
                GlobalContext.Instance.submitErrorLog(
                    "It's not possible to change action code, because no action is defined. Check regex for regex action group.");
                statemachine.trigger((int) SM_InputFromWms.EVENTS.evFinish);
                return false;
            }

            // Resets the message id, the reply skipping, the action code and all relocation
            // fields, so nothing is carried over from the history job except what the copy step
            // below sets.
            helperInitNewTruckJob(truckActionCode);
            
            // Code 13 is the GOTO_LAST_CABIN code. After a relocation, the last position is the
            // relocation target, not the original location.
            if (
                historyJob.WmsSubTruckAction.Equals(GlobalContext.TruckActions.RELOCATION) &&
                truckActionCode == 13)
            {
                helperSetNewJobWithHistoryDataIfHistoryJobIsRelocation(historyJob);
                return true;
            }

            helperSetNewJobWithHistoryData(historyJob);

            return true;
        }

        /// <summary>
        /// Copies the history job's location fields, truck, converter and WMS, each with its turn
        /// value.
        /// </summary>
        private void helperSetNewJobWithHistoryData(TruckJobData historyJob)
        {
            ((TruckJobData) newJob).TruckConverterLocation = historyJob.TruckConverterLocation;
            ((TruckJobData) newJob).TruckConverterLocationTurn = historyJob.TruckConverterLocationTurn;
            ((TruckJobData) newJob).TruckLocation = historyJob.TruckLocation;
            ((TruckJobData) newJob).TruckLocationTurn = historyJob.TruckLocationTurn;
            ((TruckJobData) newJob).WmsLocation = historyJob.WmsLocation;
            ((TruckJobData) newJob).WmsLocationTurn = historyJob.WmsLocationTurn;
        }

        /// <summary>
        /// Moves the history job's relocation target into the location fields of the new job.
        /// </summary>
        private void helperSetNewJobWithHistoryDataIfHistoryJobIsRelocation(TruckJobData historyJob)
        {
            ((TruckJobData) newJob).TruckConverterLocation = historyJob.TruckConverterRelocation;
            ((TruckJobData) newJob).TruckConverterLocationTurn = historyJob.TruckConverterRelocationTurn;
            ((TruckJobData) newJob).TruckLocation = historyJob.TruckRelocation;
            ((TruckJobData) newJob).TruckLocationTurn = historyJob.TruckRelocationTurn;
            ((TruckJobData) newJob).WmsLocation = historyJob.WmsRelocation;
            ((TruckJobData) newJob).WmsLocationTurn = historyJob.WmsRelocationTurn;
        }

        /// <summary>
        /// -1 marks the job as not yet sent. The relocation fields are emptied because a history
        /// job never relocates.
        /// </summary>
        private void helperInitNewTruckJob(int truckActionCode)
        {
            ((TruckJobData) newJob).SendDataToTruckMsgId = -1;
            ((TruckJobData) newJob).SkipAllFurtherTruckRepliesForThisJob = false;
            ((TruckJobData) newJob).TruckActionCode = truckActionCode;
            ((TruckJobData) newJob).TruckConverterRelocation = System.String.Empty;
            ((TruckJobData) newJob).TruckConverterRelocationTurn = System.String.Empty;
            ((TruckJobData) newJob).TruckRelocation = System.String.Empty;
            ((TruckJobData) newJob).TruckRelocationTurn = System.String.Empty;
            ((TruckJobData) newJob).WmsRelocation = System.String.Empty;
            ((TruckJobData) newJob).WmsRelocationTurn = System.String.Empty;
        }

        /// <summary>
        /// A stop-reply telegram sets the current job to ignore all further truck replies and then
        /// finishes. Without a running job it is only logged. Even an exception returns true, so
        /// parseJobData stops.
        /// </summary>
        private bool truckJobMatchStopReplyRegex()
        {
            try
            {
                if (((TruckJobData) newJob).WmsSubTruckAction.Equals(
                    GlobalContext.TruckActions.STOP_REPLY))
                {
                    if (ProcessData.Instance.CurrentJob != null)
                    {
                        ProcessData.Instance.CurrentJob.SkipAllFurtherTruckRepliesForThisJob = true;
                    } else
                    {
                        GlobalContext.Instance.submitLog("Received stop reply flag without running job. Ignore stop reply");
                    }
                    statemachine.trigger((int) SM_InputFromWms.EVENTS.evFinish);
                    return true;
                }
            }
            catch
            {
                GlobalContext.Instance.submitErrorLog("Unexpected error in  method truckJobMatchStopReplyRegex.");
                statemachine.trigger((int) SM_InputFromWms.EVENTS.evFinish);
                return true;
            }

            return false;
        }


        /// <summary>
        /// Sets the global noMoreActionAtAll flag and finishes. An exception also finishes and
        /// returns true.
        /// </summary>
        private bool truckJobMatchQuitWarehouseNavigation()
        {
            try
            {
                if (((TruckJobData)newJob).WmsSubTruckAction.Equals(
                    GlobalContext.TruckActions.QUIT_WAREHOUSE_NAVIGATION))
                {
                    GlobalContext.Instance.noMoreActionAtAll = true;
                    GlobalContext.Instance.submitLog("Warehouse navigation quitted. No more action.");
                    statemachine.trigger((int)SM_InputFromWms.EVENTS.evFinish);
                    return true;
                }
            }
            catch
            {
                GlobalContext.Instance.submitErrorLog("Unexpected error in  method truckJobMatchQuitWarehouseNavigation.");
                statemachine.trigger((int)SM_InputFromWms.EVENTS.evFinish);
                return true;
            }

            return false;
        }


        /// <summary>
        /// Reached only after an action regex matched. It fires when the matching entry's key is
        /// INITIAL_NO_TRUCK_ACTION, registers that job and reports an invalid action.
        /// </summary>
        private bool truckJobNothingMatched()
        {
            try
            {
                if (((TruckJobData) newJob).WmsSubTruckAction.Equals(GlobalContext.TruckActions.INITIAL_NO_TRUCK_ACTION))
                {
                    GlobalContext.Instance.submitDetailedLog("Resetting. Received nowhere matching action from WMS.");
                    //set truck job because truck will get an empty reply
                    addNewTruckJob2ProcessData();
                    //only jump to Action Parse Error, cause Subaction is critical
                    statemachine.trigger((int) SM_InputFromWms.EVENTS.evInvalidAction);
                    return true;
                }
            } catch
            {
                GlobalContext.Instance.submitErrorLog("Unexpected error in  method truckJobNothingMatched.");
                statemachine.trigger((int) SM_InputFromWms.EVENTS.evFinish);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tested only after no action regex matched. A match there ends the telegram quietly
        /// instead of as an invalid action.
        /// </summary>
        private bool truckJobActionMatchIgnoreRegex()
        {
            if ((GlobalContext.Instance.iniTruckActionIgnoreRegex != null) &&
                LIStaticHelpers.isRegExMatch(GlobalContext.Instance.iniTruckActionIgnoreRegex, actionToMatchAgainst))
            {
                GlobalContext.Instance.submitLog("WMS input matched at 'ignore' section");
                statemachine.trigger((int)SM_InputFromWms.EVENTS.evFinish);
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Walks truckActionsRegexes in the dictionary's enumeration order and stops at the first
        /// match. If two regexes fit, the order of the entries decides the action.
        /// </summary>
        private bool isActionCheckedAndSet()
        {
            var isActionCheckedAndSet = false;
            foreach (var entry in GlobalContext.Instance.truckActionsRegexes)
            {
                isActionCheckedAndSet = checkAndSetAction(entry.Value, entry.Key);
                if (isActionCheckedAndSet)
                    break;
            }
            return isActionCheckedAndSet;
        }

        /// <summary>
        /// AutoId, location and RS232 each test their optional regex against the action string. A
        /// null regex means that kind is switched off. On a match, newJob is replaced by the kind's
        /// own data type carrying the match groups and the raw input.
        /// </summary>
        private bool jobIsJustAutoIdTrigger()
        {
            if ((GlobalContext.Instance.iniTruckActionAutoIdTriggerRegex == null) ||
                !LIStaticHelpers.isRegExMatch(GlobalContext.Instance.iniTruckActionAutoIdTriggerRegex, actionToMatchAgainst))
            {
                return false;
            }

            jobKind = GlobalContext.JobKind.AUTO_ID;
            newJob = new AutoIdData
            {
                RegexGroupData = {GroupValues = matchResultGroupValues},
                WmsInput = wmsInput
            };

            statemachine.trigger((int)SM_InputFromWms.EVENTS.evSendToTruck);
            return true;
        }

        /// <summary>
        /// A match replaces newJob with a TruckPositionData. The location branch later depends on
        /// that type.
        /// </summary>
        private bool jobIsTruckLocationRequest()
        {
            if (GlobalContext.Instance.iniTruckActionTruckLocationMonitoringRegex == null)
            {
                return false;
            }

            if (!LIStaticHelpers.isRegExMatch(GlobalContext.Instance.iniTruckActionTruckLocationMonitoringRegex, actionToMatchAgainst))
            {
                return false;
            }

            jobKind = GlobalContext.JobKind.TRUCK_LOCATION_MONITORING;
            newJob = new TruckPositionData
            {
                RegexGroupData = {GroupValues = matchResultGroupValues},
                WmsInput = wmsInput
            };

            statemachine.trigger((int)SM_InputFromWms.EVENTS.evSendToTruck);
            return true;
        }

        /// <summary>
        /// Returns true once the RS232 regex matched, even when creating the job failed. In that
        /// case evWmsInvalidData is triggered instead of evSendToTruck, and preParseJobData stops
        /// either way.
        /// </summary>
        private bool jobIsRs232SendData()
        {
            if (GlobalContext.Instance.iniRs232SendTriggeringActionGroupRegex == null)
            {
                return false;
            }

            if (!LIStaticHelpers.isRegExMatch(GlobalContext.Instance.iniRs232SendTriggeringActionGroupRegex, actionToMatchAgainst))
            {
                return false;
            }

            jobKind = GlobalContext.JobKind.RS232_SEND;
            try
            {
                newJob = new Rs232JobData
                {
                    RegexGroupData = {GroupValues = matchResultGroupValues},
                    WmsInput = wmsInput
                };
                statemachine.trigger((int) SM_InputFromWms.EVENTS.evSendToTruck);
            }
            catch
            {
                GlobalContext.Instance.submitErrorLog("Unexpected error while creating rs232Job.");

                helperProcessSendErrorIfRegexDataInNotMatchFlag();

                statemachine.trigger((int)SM_InputFromWms.EVENTS.evWmsInvalidData);
            }

            return true;
        }

        /// <summary>
        /// Tells the invalid-data state, through isErrorForInvalidDataShown, whether to report a
        /// failed data-in match, as 1 or 0 from the configuration.
        /// </summary>
        private void helperProcessSendErrorIfRegexDataInNotMatchFlag()
        {
            Statemachine.internalVariables.isErrorForInvalidDataShown =
                GlobalContext.Instance.iniGeneralOptionalSendErrorIfRegexDataInNotMatch ? 1 : 0;
        }

        #endregion

        /// <summary>
        /// A null regex never matches. On a match it sets the sub-action and its numeric truck
        /// action code on the truck job.
        /// </summary>
        private bool checkAndSetAction(string iniTruckActionRegex, GlobalContext.TruckActions truckAction)
        {
            if (iniTruckActionRegex == null ||
                !LIStaticHelpers.isRegExMatch(iniTruckActionRegex, actionToMatchAgainst))
            {
                return false;
            }

            ((TruckJobData) newJob).WmsSubTruckAction = truckAction;
            ((TruckJobData) newJob).TruckActionCode = getTruckActionCode(truckAction);
            return true;
        }

        /// <summary>
        /// Maps each action to the code sent to the truck. Different actions can share a code:
        /// RELOCATION and RETRIEVAL both give 2. The history variants reuse the codes of their
        /// plain actions. Any action not listed gives 99.
        /// </summary>
        private int getTruckActionCode(GlobalContext.TruckActions truckAction)
        {
            switch (truckAction)
            {
                case GlobalContext.TruckActions.DELETE:
                    return -1;
                case GlobalContext.TruckActions.RETRIEVAL:
                    return 2;
                case GlobalContext.TruckActions.PUTAWAY:
                    return 1;
                case GlobalContext.TruckActions.PICKING:
                    return 3;
                case GlobalContext.TruckActions.RELOCATION:
                    return 2;
                case GlobalContext.TruckActions.RETRIEVAL_PUTAWAY_LOADSENSOR_DEPENDENT:
                    return 25;
                case GlobalContext.TruckActions.EMPTY_PAL_COLLECT:
                    return 20;
                case GlobalContext.TruckActions.GOTO_CABIN:
                    return 13;
                case GlobalContext.TruckActions.GOTO_FORKS:
                    return 12;
                case GlobalContext.TruckActions.UNGUIDED_RUN:
                    return 0;
                case GlobalContext.TruckActions.PUTAWAY_TO_LAST_RETRIEVAL_OR_PICKING_POS:
                    return 1;
                case GlobalContext.TruckActions.PICKING_AT_LAST_POSITION:
                    return 3;
                case GlobalContext.TruckActions.RETRIEVAL_AT_LAST_POSITION:
                    return 2;
                case GlobalContext.TruckActions.GOTO_LAST_CABIN:
                    return 13;
                case GlobalContext.TruckActions.GOTO_LAST_FORKS:
                    return 12;
                default:
                    return 99;
            }
        }

        /// <summary>
        /// First checks that the data-in regex matches at all. On no match the job keeps only the
        /// global group values and is still registered, so the truck gets a job, and
        /// evWmsInvalidData is triggered.
        /// </summary>
        private bool inputDataMatchAndSortInGroups()
        {
            if (!LIStaticHelpers.isRegExMatch(GlobalContext.Instance.iniGeneralRegexDataIn, wmsInput))
            {
                newJob.RegexGroupData.addNewJob(GlobalContext.Instance.matchResultGlobalGroupValues);
                addTruckJobAndFinishWithError();
                return false;
            }

            // Extracts the groups, naming "action" and "jobid" and the X and G group variables. A
            // null result is treated the same as a failed match.
            matchResultGroupValues = GlobalContext.Instance.matchAndSortInputInConsiderationOfGlobalGroupG(
                    GlobalContext.Instance.iniGeneralRegexDataIn, wmsInput,
                    new[] { "action" }, new[] { "jobid" },
                    new[] { GlobalContext.Instance.iniRegexGroupVarX, GlobalContext.Instance.iniRegexGroupVarG });

            
            if (matchResultGroupValues == null)
            {
                addTruckJobAndFinishWithError();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stores the message id returned by sendMessageToTruck on the parked position. It
        /// therefore needs parkingWaitingTruckPosition to be set first, as sendRequestTruckLocation
        /// does.
        /// </summary>
        private void sendTruckLocationRequestToTruck()
        {
            GlobalContext.Instance.parkingWaitingTruckPosition.SendDataToTruckMsgId =
                GlobalContext.Instance.sendMessageToTruck(ACTION_CODE_TRUCK_LOCATION_REQUEST, String.Empty,
                    String.Empty, NO_EMPTY_PAL_STACK_HEIGHT_OFFSET_CONSTANT, jobKind);
        }

        /// <summary>
        /// On failure actionToMatchAgainst keeps its earlier value, which is null for a fresh
        /// wrapper. An empty job is still registered before evInvalidAction is triggered.
        /// </summary>
        private void parseTruckAction()
        {
            try
            {
                actionToMatchAgainst =
                    LIStaticHelpers.replaceGroupNamesToDictionaryValues(GlobalContext.Instance.iniTruckActionWhatToMatchAgainst,
                        matchResultGroupValues, new[] {GlobalContext.Instance.iniRegexGroupVarX, GlobalContext.Instance.iniRegexGroupVarG});
            } catch
            {
                //always add no action job for truck, top prevent error output by the ready lifter
                addNewTruckJob2ProcessData();
                statemachine.trigger((int)SM_InputFromWms.EVENTS.evInvalidAction);
            }
        }

        /// <summary>
        /// Order matters: newTruckJobReceived runs before the current job is replaced, and
        /// updateHistoryVariables runs after it. Only valid while newJob is a TruckJobData. Any
        /// exception is logged and ends with evFinish.
        /// </summary>
        private void addNewTruckJob2ProcessData()
        {
            try
            {
                ProcessData.Instance.newTruckJobReceived();
                ProcessData.Instance.CurrentJob = (TruckJobData)newJob;
                ProcessData.Instance.updateHistoryVariables();
            } catch
            {
                GlobalContext.Instance.submitErrorLog("Unexpected error while trying to add jobdata.");
                statemachine.trigger((int) SM_InputFromWms.EVENTS.evFinish);
            }
        }

        /// <summary>
        /// Registers the job before setting the error flag and triggering evWmsInvalidData.
        /// </summary>
        private void addTruckJobAndFinishWithError()
        {
            addNewTruckJob2ProcessData();
            helperProcessSendErrorIfRegexDataInNotMatchFlag();
            statemachine.trigger((int) SM_InputFromWms.EVENTS.evWmsInvalidData);
        }

        #endregion

        #region Public functions
        /// <summary>
        /// This wrapper expects no pending replies of its own. Any message that arrives here is
        /// only logged as an error.
        /// </summary>
        public override void processPendingMessage(int id, LIMessage msg)
        {
            GlobalContext.Instance.submitErrorLog("Received an invalid id in processPendingMessage of InputFromWms");
        }
        #endregion
    }
}
