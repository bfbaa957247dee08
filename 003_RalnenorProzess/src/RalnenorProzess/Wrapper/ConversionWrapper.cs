/*
 * Converts a truck job's WMS locations into truck locations by driving a conversion submachine.
 * setJobData must supply the job first, and the init handler rejects a null job and remembers
 * which ProcessData job was current. Each pass sends a location and its turn location to the
 * converter, hands the returned serial id to a waiting wrapper, and writes the answer into the
 * converter fields. A RELOCATION job gets a second pass for its relocation fields. Optional
 * post-processing then checks the converted values against Y-group regexes and rebuilds truck
 * locations from templates. The job is finally returned by signal, either as a result or with an
 * error event.
 */
using System;
using System.Collections.Generic;

using LogistikInterface;
using LogistikInterface.Statemachines;
using LogistikInterface.Statemachines.Wrapper;
using LogistikInterface.Statemachines.Statemachines.GenericStatemachines;
using LogistikInterface.Statemachines.Statemachines.Submachines.Submachines_SM_TransportControl;
using LogistikInterface.Statemachines.Statemachines.Submachines.Submachines_SM_OrderControl;

namespace RalnenorProzess.Wrapper
{
    class ConversionWrapper : BasicStatemachineWrapper<SM_Conversion>
    {
        /// <summary>
        /// Selects the fields a pass uses: false for the main location pass and true for the
        /// relocation pass. Only Statemachine_loopForRelocation sets and clears it.
        /// </summary>
        private bool isLoopRelocation;
        /// <summary>
        /// The job being converted. It is set by setJobData and edited in place by the handlers
        /// before it is returned with SO20 or SO14.
        /// </summary>
        private TruckJobData truckJobData;
        /// <summary>
        /// ProcessData.CurrentJob as captured at init, used to detect that another job has become
        /// current while this conversion runs.
        /// </summary>
        private TruckJobData currentJobPlaceholder;

        private readonly ConversionWaitAndReceiveAnswerWrapper conversionWaitAndReceiveAnswerWrapper;
        private readonly ReplyToWmsWrapper sendRelpyYMatchFailedWrapper;

        /// <summary>
        /// No incoming message is passed to the base class, because the job arrives through
        /// setJobData.
        /// </summary>
        public ConversionWrapper(SM_Conversion statemachine, LIStateFramework stateFramework, TimerEventHandler timerEventHandler)
            : base(null, statemachine, stateFramework, timerEventHandler)
        {
            // Both submachine wrappers are registered with WrapperManager so that messages for
            // them reach them.
            this.sendRelpyYMatchFailedWrapper = new ReplyToWmsWrapper(this.Statemachine.GetSubmachine_State013SendReplyYMatchFailed(), this.stateFramework, this.timerEventHandler, false);
            this.stateFramework.WrapperManager.InitializeMessageDelegation(this.sendRelpyYMatchFailedWrapper);

            isLoopRelocation = false;
            truckJobData = null;

            this.conversionWaitAndReceiveAnswerWrapper = new ConversionWaitAndReceiveAnswerWrapper(this.Statemachine.GetSubmachine_State006WaitForConverterAnswer(), this.stateFramework, this.timerEventHandler, GlobalContext.JobKind.TRUCK_JOB, true);
            this.stateFramework.WrapperManager.InitializeMessageDelegation(this.conversionWaitAndReceiveAnswerWrapper);
            // This only writes a log entry; the global slot itself is assigned later, by
            // Statemachine_initWaitForConverterAnswerSm.
            if (GlobalContext.Instance.parkingConversionWaitAndReceiveAnswerWrapper_TruckJob != null)
                GlobalContext.Instance.submitDetailedLog("Overwrite saved conversionWaitAndReceiveAnswer_TruckJob statemachine.");
        }
        //override!
        protected override void initStatemachine()
        {
            //important for msg delegation from stateFramework
            this.IsSubmachine = true;
            this.Statemachine.sendToConverter += Statemachine_sendToConverter;
            this.Statemachine.initWaitForConverterAnswerSm += Statemachine_initWaitForConverterAnswerSm;
            this.Statemachine.resetParkingConversionWaitAndReceiveAnswerWrapper += Statemachine_resetParkingConversionWaitAndReceiveAnswerWrapper;
            this.Statemachine.updateJobDataWithConverterData += Statemachine_updateJobDataWithConverterData;
            this.Statemachine.loopForRelocation += Statemachine_loopForRelocation;
            this.Statemachine.matchRegexYGroups += Statemachine_matchRegexYGroups;
            this.Statemachine.postProcessingOfConverterAnswer += Statemachine_postProcessingOfConverterAnswer;
            this.Statemachine.sendTruckDataBack += Statemachine_sendTruckDataBack;
            this.Statemachine.initConversion += Statemachine_initConversion;
            this.Statemachine.sendErrorEventBack += Statemachine_sendErrorEventBack;
            this.Statemachine.setEventYMatchFailed += Statemachine_setEventYMatchFailed;

            base.initStatemachine();
        }
        /// <summary>
        /// Store jobData temporaliy for use of conversion statemachine.
        /// </summary>
        /// <param name="jobData"></param>
        internal void setJobData(TruckJobData jobData)
        {
            // Only the reference is stored, so edits made by this wrapper show in the caller's
            // object.
            this.truckJobData = jobData;
        }
        private void Statemachine_setEventYMatchFailed(LIBaseStatemachine sender, object param)
        {
            setEvent(GlobalContext.Events.WMS_DATA_Y_MATCH_FAILED);
        }
        private void Statemachine_initConversion(LIBaseStatemachine sender, Object param)
        {
            // Without job data there is nothing to convert, so the generic ERROR event is
            // triggered.
            if (truckJobData == null)
            {
                statemachine.trigger((int)GenericSMBase.GenericSMEvents.ERROR);
                return;
            }
            currentJobPlaceholder = ProcessData.Instance.CurrentJob;
            statemachine.trigger((int)SM_Conversion.Events.ConversionInitialized);
        }
        private void Statemachine_sendTruckDataBack(LIBaseStatemachine sender, Object param)
        {
            // Returns the edited job as the payload of SO20; the error path sends the same object
            // with SO14.
            statemachine.triggerSignal((int)SM_Conversion.SignalsOut.SO20_TruckDataIntegrated, truckJobData, false);
        }
        private void Statemachine_sendErrorEventBack(LIBaseStatemachine sender, Object param)
        {
            statemachine.triggerSignal((int)SM_Conversion.SignalsOut.SO14_TruckConverterErrorEvent, truckJobData, false);
        }
        private void Statemachine_postProcessingOfConverterAnswer(LIBaseStatemachine sender, object param)
        {
            // With post-processing disabled, the converted values are left as they are.
            if (!GlobalContext.Instance.isPostProcessingUsed)
            {
                statemachine.trigger((int)SM_Conversion.Events.PostConverterOff);
                return;
            }
            // Each template is applied only when it is configured; an empty setting leaves both
            // the converter field and the truck field unchanged. Templates can only draw on groups
            // already present in RegexGroupData.GroupValues, such as the Y groups merged in by
            // matchRegexYGroups.
            if (!GlobalContext.Instance.iniPostProcessingStorageLocationSendToTruck.Equals(String.Empty))
            {
                truckJobData.TruckConverterLocation = getTruckLocationFromGroupValues(GlobalContext.Instance.iniPostProcessingStorageLocationSendToTruck);
                // The resolved value is written to the converter field and copied to the field
                // that is sent to the truck.
                truckJobData.TruckLocation = truckJobData.TruckConverterLocation;
            }
            if (!GlobalContext.Instance.iniPostProcessingStorageLocationSendToTruckTurn.Equals(String.Empty))
            {
                truckJobData.TruckConverterLocationTurn = getTruckLocationFromGroupValues(GlobalContext.Instance.iniPostProcessingStorageLocationSendToTruckTurn);
                truckJobData.TruckLocationTurn = truckJobData.TruckConverterLocationTurn;
            }
            if (!GlobalContext.Instance.iniPostProcessingStorageLocationRelocationSendToTruck.Equals(String.Empty))
            {
                truckJobData.TruckConverterRelocation = getTruckLocationFromGroupValues(GlobalContext.Instance.iniPostProcessingStorageLocationRelocationSendToTruck);
                truckJobData.TruckRelocation = truckJobData.TruckConverterRelocation;
            }
            if (!GlobalContext.Instance.iniPostProcessingStorageLocationRelocationSendToTruckTurn.Equals(String.Empty))
            {
                truckJobData.TruckConverterRelocationTurn = getTruckLocationFromGroupValues(GlobalContext.Instance.iniPostProcessingStorageLocationRelocationSendToTruckTurn);
                truckJobData.TruckRelocationTurn = truckJobData.TruckConverterRelocationTurn;
            }
            // Both paths end with PostConverterOff.
            statemachine.trigger((int)SM_Conversion.Events.PostConverterOff);
        }

        private void Statemachine_matchRegexYGroups(LIBaseStatemachine sender, object param)
        {
            // With post-processing disabled, every check is skipped and the result counts as
            // matched.
            if (!GlobalContext.Instance.isPostProcessingUsed)
            {
                statemachine.trigger((int)SM_Conversion.Events.YGroupsMatched);
                return;
            }

            bool match = true;
            // Null or empty converted values pass, and a matching value adds its Y groups to the
            // job.
            match = helperMatchYGroups(truckJobData.TruckConverterLocation, GlobalContext.Instance.iniPostProcessingPostConversionRegexDataIn);
            if (!match)
            {
                // On failure, the pattern built by helperFillPostConGroup captures the whole
                // unmatched value under the name postConErrIn, so the value can be referenced by
                // that name.
                truckJobData.RegexGroupData.GroupValues = LIStaticHelpers.mergeDictionaries<string, string>(helperFillPostConGroup(truckJobData.TruckConverterLocation, "postConErrIn"), truckJobData.RegexGroupData.GroupValues);
            }
            // Because of &&, the later checks are skipped once one check has failed. Each
            // following !match block still runs, though, and stores its own value under its own
            // group name.
            match = match && helperMatchYGroups(truckJobData.TruckConverterLocationTurn, GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInTurn);
            if (!match)
            {
                truckJobData.RegexGroupData.GroupValues = LIStaticHelpers.mergeDictionaries<string, string>(helperFillPostConGroup(truckJobData.TruckConverterLocationTurn, "postConErrInTurn"), truckJobData.RegexGroupData.GroupValues);
            }
            // The relocation values are checked only for RELOCATION jobs, the same jobs that get
            // the second converter pass.
            if (truckJobData.WmsSubTruckAction.Equals(GlobalContext.TruckActions.RELOCATION))
            {
                match = match && helperMatchYGroups(truckJobData.TruckConverterRelocation, GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInRelocation);
                if (!match)
                {
                    truckJobData.RegexGroupData.GroupValues = LIStaticHelpers.mergeDictionaries<string, string>(helperFillPostConGroup(truckJobData.TruckConverterRelocation, "postConErrInReloc"), truckJobData.RegexGroupData.GroupValues);
                }
                match = match && helperMatchYGroups(truckJobData.TruckConverterRelocationTurn, GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInRelocationTurn);
                if (!match)
                {
                    truckJobData.RegexGroupData.GroupValues = LIStaticHelpers.mergeDictionaries<string, string>(helperFillPostConGroup(truckJobData.TruckConverterRelocationTurn, "postConErrInRelocTurn"), truckJobData.RegexGroupData.GroupValues);
                }
            }
            // prefill not existed groups with empty 
            Dictionary<String, String> nonExitsGroups = new Dictionary<string, string>(GlobalContext.Instance.iniRegexGroupVarY.maxValue);
            // Adds each Y group from 1 to maxValue with an empty value; for example, maxValue 3
            // gives prefix_text followed by "1", "2" and "3". The existing values are passed as
            // the first dictionary to the merge.
            for (int i = 1; i <= GlobalContext.Instance.iniRegexGroupVarY.maxValue; i++)
            {
                nonExitsGroups.Add(GlobalContext.Instance.iniRegexGroupVarY.prefix_text + i.ToString(), string.Empty);

            }
            truckJobData.RegexGroupData.GroupValues = LIStaticHelpers.mergeDictionaries<string, string>(truckJobData.RegexGroupData.GroupValues, nonExitsGroups);

            // Only the combined match decides the event; the prefilled groups are added in either
            // case.
            statemachine.trigger(match ? (int)SM_Conversion.Events.YGroupsMatched : (int)SM_Conversion.Events.YGroupsMatchFailed);
        }

        private void Statemachine_loopForRelocation(LIBaseStatemachine sender, object param)
        {
            //Check conversion owner
            if (!currentJobPlaceholder.Equals(ProcessData.Instance.CurrentJob))
            {
                // Reached when ProcessData.CurrentJob is no longer the job captured in
                // Statemachine_initConversion, for example after newTruckJobReceived has started a
                // new job.
                statemachine.trigger((int)GenericSMBase.GenericSMEvents.ERROR);
                return;
            }

            // Works as a two-step toggle. A job that is not RELOCATION gets LoopForRelocationDone
            // at once. A RELOCATION job first gets LoopForRelocation with the flag set, so the
            // next send and answer use the relocation fields; on the following call the flag is
            // cleared and LoopForRelocationDone is triggered.
            if (isLoopRelocation)
            {
                isLoopRelocation = false;
                statemachine.trigger((int)SM_Conversion.Events.LoopForRelocationDone);
                return;
            }
            else if (truckJobData.WmsSubTruckAction.Equals(GlobalContext.TruckActions.RELOCATION))
            {
                isLoopRelocation = true;
                statemachine.trigger((int)SM_Conversion.Events.LoopForRelocation);
                return;
            }
            statemachine.trigger((int)SM_Conversion.Events.LoopForRelocationDone);
        }
        private void Statemachine_updateJobDataWithConverterData(LIBaseStatemachine sender, Object param)
        {
            //Set truck data
            try
            {
                // The converter answer must be an object array holding the action code, location,
                // turn location and stacking offset, in that order.
                object[] param_arr = (object[])param;
                int truckWmsAction = (int)param_arr[0];
                string convertedLocation = (string)param_arr[1];
                string convertedLocationTurn = (string)param_arr[2];
                int trayStackingOffset = (int)param_arr[3];
                // All casts run before the first assignment, so a malformed answer leaves the
                // action code and offset unchanged.
                truckJobData.TruckActionCode = truckWmsAction;
                truckJobData.EmptyPalStackingHeightOffset = trayStackingOffset;
                
                // The flag set by Statemachine_loopForRelocation decides which pair of fields this
                // answer fills.
                if (isLoopRelocation)
                {
                    truckJobData.TruckConverterRelocation = convertedLocation;
                    truckJobData.TruckConverterRelocationTurn = convertedLocationTurn;
                }
                else
                {
                    truckJobData.TruckConverterLocation = convertedLocation;
                    truckJobData.TruckConverterLocationTurn = convertedLocationTurn;
                }

            }
            catch
            {
                // Only the pair for the current pass is cleared, and helperMatchYGroups later
                // treats those empty values as matched.
                GlobalContext.Instance.submitErrorLog("Unexpected error in converter answer. Data couldn't be parsed.");
                if (isLoopRelocation)
                {
                    truckJobData.TruckConverterRelocation = String.Empty;
                    truckJobData.TruckConverterRelocationTurn = String.Empty;
                }
                else
                {
                    truckJobData.TruckConverterLocation = String.Empty;
                    truckJobData.TruckConverterLocationTurn = String.Empty;
                }
            }
        }

        private void Statemachine_resetParkingConversionWaitAndReceiveAnswerWrapper(LIBaseStatemachine sender, Object param)
        {
            // Clears the global slot that Statemachine_initWaitForConverterAnswerSm filled.
            GlobalContext.Instance.parkingConversionWaitAndReceiveAnswerWrapper_TruckJob = null;
        }

        private void Statemachine_initWaitForConverterAnswerSm(LIBaseStatemachine sender, Object param)
        {
            // Publishes this job's waiting wrapper in GlobalContext. A later ConversionWrapper
            // constructor logs if this slot is still filled.
            GlobalContext.Instance.parkingConversionWaitAndReceiveAnswerWrapper_TruckJob = this.conversionWaitAndReceiveAnswerWrapper;

        }

        private void Statemachine_sendToConverter(LIBaseStatemachine sender, Object param)
        {
            int lpk_msg_SerialID;
            // On the relocation pass, the action code and offset that are sent are the ones stored
            // from the first converter answer.
            if (isLoopRelocation)
            {
                lpk_msg_SerialID = GlobalContext.Instance.sendMessageToLpk(truckJobData.TruckActionCode,
                    truckJobData.WmsRelocation, truckJobData.WmsRelocationTurn, truckJobData.EmptyPalStackingHeightOffset,
                    GlobalContext.Instance.iniGeneralConversionComponentName);
            }
            else
            {
                lpk_msg_SerialID = GlobalContext.Instance.sendMessageToLpk(truckJobData.TruckActionCode,
                    truckJobData.WmsLocation, truckJobData.WmsLocationTurn, truckJobData.EmptyPalStackingHeightOffset,
                    GlobalContext.Instance.iniGeneralConversionComponentName);
            }

            // The serial id returned by sendMessageToLpk lets the waiting wrapper pick out the
            // answer to this request.
            conversionWaitAndReceiveAnswerWrapper.setMessageIdOfConversionToWaitFor(lpk_msg_SerialID);

        }
        private bool helperMatchYGroups(string truckConverterLocation, string postConversionRegex)
        {
            // With nothing to check, the result counts as matched.
            if (truckConverterLocation == null || truckConverterLocation.Equals(String.Empty))
                return true;
            if (LIStaticHelpers.isRegExMatch(postConversionRegex, truckConverterLocation))
            {
                try
                {
                    // No group is required or optional by name; only the multi-value Y group is
                    // collected.
                    Dictionary<String, String> matchedAndSortedGroups = LIStaticHelpers.matchRegexRuleAndSortGroupValuesToDictionary(
                        postConversionRegex, truckConverterLocation, new string[0], new string[0],
                        new LIStaticHelpers.RegexGroupMultipleValue[] { GlobalContext.Instance.iniRegexGroupVarY });

                    //Add new data
                    truckJobData.RegexGroupData.GroupValues = LIStaticHelpers.mergeDictionaries(matchedAndSortedGroups, truckJobData.RegexGroupData.GroupValues);
                }
                catch
                {
                    // A match error and a non-matching value both return false, and both are
                    // logged.
                    GlobalContext.Instance.submitErrorLog("Match of Y groups not possible.");
                    return false;
                }
            }
            else
            {
                GlobalContext.Instance.submitErrorLog("Match of Y groups failed. PostProcessingOfStorageLocation regex doesn't fit to converted data.");
                return false;
            }
            return true;
        }
        public Dictionary<String, String> helperFillPostConGroup(String inputData, String postConGroup)
        {
            // For example, postConGroup "postConErrIn" gives ^(?'postConErrIn'.*)$, which matches
            // any value without line breaks and captures all of it under that name, passed as a
            // required group.
            string groupTemplate = "^(?'" + postConGroup + "'.*)$";
            return GlobalContext.Instance.matchAndSortInputInConsiderationOfGlobalGroupG(groupTemplate, inputData, new string[] { postConGroup } /*non-optional*/, new string[] { } /*optional*/,
                                                  new LIStaticHelpers.RegexGroupMultipleValue[] { });
        }
        private string getTruckLocationFromGroupValues(string iniPostProcessingStorageLoc)
        {
            // The template is resolved against the job's current group values.
            return LIStaticHelpers.replaceGroupNamesToDictionaryValues(iniPostProcessingStorageLoc, truckJobData.RegexGroupData.GroupValues);
        }

        private void setEvent(GlobalContext.Events event2Set)
        {
            // Recorded under TRUCK_JOB, so TruckJobEvent takes this event, and RepeatReplyEvent
            // does too if the event is configured for it.
            ProcessData.Instance.setEvents(event2Set, GlobalContext.JobKind.TRUCK_JOB);

            // The reply is given ProcessData.CurrentJob, not truckJobData.
            sendRelpyYMatchFailedWrapper.setJobData(ProcessData.Instance.CurrentJob, event2Set);
        }
        public override void processPendingMessage(int id, LIMessage msg)
        {
            // Any pending message is only logged.
            GlobalContext.Instance.submitErrorLog("Received an invalid id in processPendingMessage of Conversion");
        }
    }
}
