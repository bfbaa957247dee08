/*
 * Walks a submachine through the configured reply sections one index at a time. For each section
 * it decides whether to reply, and if so sends an OSD display message, an auto-id trigger command
 * or a WMS-style reply. The wrapper binds its handlers to the statemachine's action events. Each
 * handler reads the section at internalVariables.secCounter from
 * GlobalContext.Instance.iniReplySection and answers with a trigger. The doSendReply flag is
 * shared between handlers: resetDoSendReply sets it to true, and every check ANDs into it, so a
 * check can only clear it. The job data and reply event that the handlers read come from
 * setJobData.
 */
using System;
using LogistikInterface;
using LogistikInterface.Statemachines;
using LogistikInterface.Statemachines.Wrapper;

namespace RalnenorProzess.Wrapper
{
    /// <summary>
    /// Submachine wrapper whose handlers all index the global reply section list with the
    /// statemachine's secCounter, so that counter must stay within the list whenever a section is
    /// read.
    /// </summary>
    class ReplyToWmsWrapper : BasicStatemachineWrapper<SM_ReplyToWms>
    {
        /// <summary>
        /// Start index for secCounter; also the fallback when no sections exist while skipping.
        /// </summary>
        private const int DEFAULT_SEC_COUNTER = 0;
        /// <summary>
        /// Value written into the duration slot of the stored permanent OSD data when that OSD is
        /// re-sent to remove it.
        /// </summary>
        private const int DURATION_DELETE_ALL_MESSAGES = 0;
        /// <summary>
        /// Index of the duration slot inside the OSD parameter array.
        /// </summary>
        private const int OSD_PARAMETER_DURATION = 2;

        /// <summary>
        /// Per-section verdict; set to true by resetDoSendReply, narrowed by the check handlers,
        /// read by sendReplyOrOsd.
        /// </summary>
        private bool doSendReply = false;

        /// <summary>
        /// Supplies the regex group values used for group checks and text substitution; set through
        /// setJobData.
        /// </summary>
        private JobDataInterface jobData;
        private GlobalContext.Events eventForReply;
        /// <summary>
        /// When true, sections flagged optionalRepeatProcessingReply are matched against the repeat
        /// event, and checkLaterReply drops every unflagged section.
        /// </summary>
        private readonly bool doRepeatReplyIfFlagIsSet;

        public ReplyToWmsWrapper(SM_ReplyToWms statemachine,
                                    LIStateFramework stateFramework,
                                    TimerEventHandler timerEventHandler,
                                    bool doRepeatReplyIfFlagIsSet)
            : base(null, statemachine, stateFramework, timerEventHandler)
        {
            this.doRepeatReplyIfFlagIsSet = doRepeatReplyIfFlagIsSet;
        }

        /// <summary>
        /// Marks the wrapper as a submachine and hooks each action handler before the base
        /// initialisation runs.
        /// </summary>
        protected override void initStatemachine()
        {
            this.IsSubmachine = true;
            Statemachine.initializeReplyParameter += new ActionEventHandler(Statemachine_initializeReplyParameter);
            Statemachine.getNextSectionToProcess += new ActionEventHandler(Statemachine_getNextSectionToProcess);
            Statemachine.resetDoSendReply += new ActionEventHandler(Statemachine_resetDoSendReply);
            Statemachine.compareTruckEvent += new ActionEventHandler(Statemachine_compareTruckEvent);
            Statemachine.checkLaterReply += new ActionEventHandler(Statemachine_checkLaterReply);
            Statemachine.checkGroupValues += new ActionEventHandler(Statemachine_checkGroupValues);
            Statemachine.sendReplyOrOsd += new ActionEventHandler(Statemachine_sendReplyOrOsd);
            Statemachine.replyDone += new ActionEventHandler(Statemachine_replyDone);

            base.initStatemachine();
        }
        #region action implementations
        /// <summary>
        /// Final action: logs and fires completed so control returns to the parent job machine.
        /// </summary>
        private void Statemachine_replyDone(LIBaseStatemachine sender, Object param)
        {
            GlobalContext.Instance.submitDetailedLog("All reply sections processed, back to job.");
            statemachine.trigger(SM_ReplyToWms.TRIGGER_completed);
        }

        /// <summary>
        /// Dispatches on the current section's replyKind: OSD and AUTO_ID_TRIGGER have their own
        /// paths, and every other kind goes through the WMS reply path.
        /// </summary>
        private void Statemachine_sendReplyOrOsd(LIBaseStatemachine sender, Object param)
        {
            if (this.doSendReply)
            { //Send to WMS, a client or wincapp OSD display
                if (GlobalContext.Instance.iniReplySection != null)
                {
                    if (GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].replyKind.Equals(GlobalContext.ReplyKind.OSD))
                    { //Show reply text on an OSD
                        ReplyIsOsd();
                    }
                    else if (GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].replyKind.Equals(GlobalContext.ReplyKind.AUTO_ID_TRIGGER))
                    { //Send up the auto id trigger command to start auto id reading
                        ReplyIsAutoId();
                    }
                    else
                    { //Send to some other client (different from WMS) via wmsSendReply interface
                        ReplyIsWmsReply();
                    }
                }
                
            }
            // Fires no whether or not anything was sent, and also when the section list is null.
            Statemachine.trigger(SM_ReplyToWms.TRIGGER_no);
        }

        /// <summary>
        /// Every group check must pass for the reply to stay enabled. Example: check A's regex
        /// matches with negateRegex false, giving true; check B matches with negateRegex true,
        /// giving false; doSendReply becomes true AND true AND false = false. A section with zero
        /// group checks leaves the flag unchanged.
        /// </summary>
        private void Statemachine_checkGroupValues(LIBaseStatemachine sender, Object param)
        {
            if (GlobalContext.Instance.iniReplySection != null)
            {
                for (int cnt = 0; cnt < GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].numberOfGroupChecks; cnt++)
                {
                    try
                    {
                        var regexToMach = GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].groupChecks[cnt].regexRuleToMatchAgainst;
                        // Looks up the named group's value in the job's regex data; a null jobData
                        // or a missing entry that throws lands in the catch below.
                        var value = this.jobData.RegexGroupData.getElement(GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].groupChecks[cnt].name);
                        bool result = LIStaticHelpers.isRegExMatch(regexToMach, value);
                        if (GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].groupChecks[cnt].negateRegex)
                        {
                            result = !result;
                        }
                        this.doSendReply &= result;
                    }
                    catch
                    { //No exception may occur, simply resume with other replies
                        // Any exception during a check disables this section's reply instead of
                        // aborting the loop.
                        this.doSendReply = false;
                    }
                }
            }
            else
            {
                this.doSendReply = false;
            }

            // The delay is copied for every section, including ones that will not be sent.
            if (GlobalContext.Instance.iniReplySection != null)
            {
                Statemachine.internalVariables.delayOfReply = GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].optionalDelayOfReplyInMS;
            }
            else
            {
                GlobalContext.Instance.submitErrorLog("Error in Reply to WMS: iniReplySection is null.");
            }

            Statemachine.trigger(doSendReply ? SM_ReplyToWms.TRIGGER_yes : SM_ReplyToWms.TRIGGER_no);
        }

        /// <summary>
        /// Keeps the reply only if the section's trigger event equals the event being replied to.
        /// </summary>
        private void Statemachine_compareTruckEvent(LIBaseStatemachine sender, Object param)
        {
            if (GlobalContext.Instance.iniReplySection != null)
            {
                // In repeat mode a section flagged optionalRepeatProcessingReply is compared with
                // ProcessData.Instance.RepeatReplyEvent; otherwise it is compared with the event
                // passed to setJobData.
                GlobalContext.Events eventForReplyMatcher = doRepeatReplyIfFlagIsSet && GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].optionalRepeatProcessingReply ? ProcessData.Instance.RepeatReplyEvent : eventForReply;
                doSendReply = doSendReply && GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].eventThatTriggers.Equals(eventForReplyMatcher);
            }
            else
            {
                doSendReply = false;
            }

            Statemachine.trigger(!doSendReply ? SM_ReplyToWms.TRIGGER_no : SM_ReplyToWms.TRIGGER_yes);
        }

        /// <summary>
        /// Outside repeat mode the flag passes through unchanged; in repeat mode only sections
        /// flagged for repeat processing stay enabled.
        /// </summary>
        private void Statemachine_checkLaterReply(LIBaseStatemachine sender, Object param)
        {
            if (GlobalContext.Instance.iniReplySection != null)
            {
                if (doRepeatReplyIfFlagIsSet)
                {
                    doSendReply = doSendReply && GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].optionalRepeatProcessingReply;
                }
            }
            else
            {
                doSendReply = false;
            }

            Statemachine.trigger(!doSendReply ? SM_ReplyToWms.TRIGGER_no : SM_ReplyToWms.TRIGGER_yes);
        }

        /// <summary>
        /// Re-enables the reply for the next section; no trigger is fired here.
        /// </summary>
        private void Statemachine_resetDoSendReply(LIBaseStatemachine sender, Object param)
        {
            this.doSendReply = true;
        }

        /// <summary>
        /// Ends the loop once secCounter reaches the section count. Example: with 3 sections and
        /// secCounter 3 it fires done, and with secCounter 2 it fires notYet. A null list ends at
        /// once.
        /// </summary>
        private void Statemachine_getNextSectionToProcess(LIBaseStatemachine sender, Object param)
        {
            if (GlobalContext.Instance.iniReplySection != null)
            {
                Statemachine.trigger(Statemachine.internalVariables.secCounter >= GlobalContext.Instance.iniReplySection.Count ? SM_ReplyToWms.TRIGGER_done : SM_ReplyToWms.TRIGGER_notYet);
            }
            else
            {
                Statemachine.trigger(SM_ReplyToWms.TRIGGER_done);
            }
        }

        /// <summary>
        /// Starts each run at section 0 unless the job is a truck job flagged to skip all further
        /// truck replies.
        /// </summary>
        private void Statemachine_initializeReplyParameter(LIBaseStatemachine sender, Object param)
        {
            Statemachine.internalVariables.secCounter = DEFAULT_SEC_COUNTER;

            // Exact type comparison, so only instances of TruckJobData itself qualify, not
            // subclasses.
            if (this.jobData != null && jobData.GetType() == typeof(TruckJobData))
            {
                try
                {
                    bool doSkip = ((TruckJobData)this.jobData).SkipAllFurtherTruckRepliesForThisJob;
                    if (doSkip)
                    {
                        // Jumping secCounter to the section count makes the next
                        // getNextSectionToProcess fire done, so no section is processed.
                        Statemachine.internalVariables.secCounter = GlobalContext.Instance.iniReplySection == null ? DEFAULT_SEC_COUNTER : GlobalContext.Instance.iniReplySection.Count;
                        GlobalContext.Instance.submitDetailedLog("Skip all further truck replies for this job.");
                    }
                }
                catch
                {
                    GlobalContext.Instance.submitErrorLog("Unexpected error in statemachine ReplyToWms - parse truckJobData.");
                }
            }
        }
        #endregion

        /// <summary>
        /// Stores the job and event that the next run of the submachine will evaluate and reply to.
        /// </summary>
        public void setJobData(JobDataInterface job, GlobalContext.Events replyEvent)
        {
            this.jobData = job;
            this.eventForReply = replyEvent;
        }

        #region private methods

        /// <summary>
        /// Only for a permanent truck-status OSD with duration Int32.MaxValue. The previously
        /// stored permanent OSD data is re-sent with its duration slot overwritten to request
        /// deletion, and then the new data replaces it.
        /// </summary>
        private void checkPermanentOsdSettings(Object[] osdData, String commandName, LIMessageCommandVersion commandVersion, LIMessageKind msgKind)
        {
            if (GlobalContext.Instance.iniReplySection == null)
                return;

            if (GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].isPermanentTruckStatusOsd && GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].duration == Int32.MaxValue)
            {
                if (GlobalContext.Instance.parkingOsdPermanentData != null)
                {
                    try
                    {
                        // Changes the stored array in place before sending it.
                        GlobalContext.Instance.parkingOsdPermanentData[OSD_PARAMETER_DURATION] = DURATION_DELETE_ALL_MESSAGES;
                        GlobalContext.Instance.sendLiMsg(GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].replyRecipientComponentName,
                             commandName, commandVersion, msgKind, GlobalContext.Instance.parkingOsdPermanentData);
                    }
                    catch
                    {
                        GlobalContext.Instance.submitErrorLog("Error while deleting permanent osd.");
                    }
                }

                // The new data is stored even when deleting the old OSD failed.
                GlobalContext.Instance.parkingOsdPermanentData = osdData;
            }
        }

        /// <summary>
        /// Returns a seven-slot array of nulls when no sections exist or building fails; otherwise
        /// the array comes from getOsdData for the section's style, duration and substituted text.
        /// </summary>
        private Object[] getDataForOsdDisplayMsg()
        {
            Object[] osdParameter = new Object[7];
            if (GlobalContext.Instance.iniReplySection == null)
            {
                return osdParameter;
            }
            try
            {
                //the text can be configured in IniSettings
                String replyText = GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].replyTextToSend;
                // Placeholders are resolved from the global values merged with the job's regex
                // group values, plus the four multi-value group sets.
                var regexGroupStringDictionary = LIStaticHelpers.mergeDictionaries(GlobalContext.Instance.globalGroupValuesAndConstantsAndColors, this.jobData.RegexGroupData.GroupValues );
                var regexGroupMultipleValues = new LIStaticHelpers.RegexGroupMultipleValue[] { GlobalContext.Instance.iniRegexGroupVarA, GlobalContext.Instance.iniRegexGroupVarG,
                                                                 GlobalContext.Instance.iniRegexGroupVarX, GlobalContext.Instance.iniRegexGroupVarY };
                osdParameter = GlobalContext.Instance.getOsdData(GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].style,
                                                               GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].duration, 
                                                               LIStaticHelpers.replaceGroupNamesToDictionaryValues(replyText,regexGroupStringDictionary ,regexGroupMultipleValues) );
            }
            catch
            {
                GlobalContext.Instance.submitErrorLog("Unexpected error while setting data for osdDisplayMsg.");
            }
            return osdParameter;
        }

        /// <summary>
        /// Two slots, device name then command name; both stay null when no sections exist or
        /// reading them throws.
        /// </summary>
        private Object[] getDataForSickSendCommand()
        {
            Object[] sickParameter = new Object[2];
            if (GlobalContext.Instance.iniReplySection == null)
            { 
                return sickParameter; 
            }
            try
            {
                sickParameter[0] = GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].autoIdTrigger.deviceName;
                sickParameter[1] = GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].autoIdTrigger.commandName;
            }
            catch
            {
                GlobalContext.Instance.submitErrorLog("Unexpected error while setting data for sickSendCommand.");
            }
            return sickParameter;
        }

        /// <summary>
        /// Builds the reply text after refreshing date and time placeholders in the shared global
        /// dictionary. Those entries remain there after the call. Any failure yields an empty
        /// string.
        /// </summary>
        private string getDataForWmsSendReply()
        {
            if (GlobalContext.Instance.iniReplySection == null)
            { 
                return string.Empty; 
            }
            try
            {
                var now = DateTime.Now;
                // Only the placeholder fields follow optionalIsUtcTime; the unix timestamp below
                // always uses UTC.
                if (GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].optionalIsUtcTime)
                {
                    now = now.ToUniversalTime();
                }
                // Each field is zero-padded to two digits. Example: 09:05:07 gives HH "09", MM
                // "05", SS "07".
                GlobalContext.Instance.globalGroupValuesAndConstantsAndColors["yyyy"] = now.Date.Year.ToString();
                var month = now.Date.Month.ToString();
                if (month.Length == 1) { month = "0" + month; }
                GlobalContext.Instance.globalGroupValuesAndConstantsAndColors["mm"] = month;
                var day = now.Date.Day.ToString();
                if (day.Length == 1) { day = "0" + day; }
                GlobalContext.Instance.globalGroupValuesAndConstantsAndColors["dd"] = day;
                var hour = now.TimeOfDay.Hours.ToString();
                if (hour.Length == 1) { hour = "0" + hour; }
                GlobalContext.Instance.globalGroupValuesAndConstantsAndColors["HH"] = hour;
                var min = now.TimeOfDay.Minutes.ToString();
                if (min.Length == 1) { min = "0" + min; }
                GlobalContext.Instance.globalGroupValuesAndConstantsAndColors["MM"] = min;
                var sec = now.TimeOfDay.Seconds.ToString();
                if (sec.Length == 1) { sec = "0" + sec; }
                GlobalContext.Instance.globalGroupValuesAndConstantsAndColors["SS"] = sec;
                var ms = now.TimeOfDay.Milliseconds.ToString();
                if (ms.Length > 3) { ms = ms.Substring(0, 3); }  //Should never be longer than 3 digits. Just to avoid errors.
                // Milliseconds range from 0 to 999, so they are padded to three digits: 7 becomes
                // "007" and 42 becomes "042".
                if (ms.Length == 2) { ms = "0" + ms; }
                if (ms.Length == 1) { ms = "00" + ms; }
                if (ms.Length == 0) { ms = "000"; }
                GlobalContext.Instance.globalGroupValuesAndConstantsAndColors["MMM"] = ms;
                // Day of week as the DayOfWeek enum number, where Sunday is 0.
                GlobalContext.Instance.globalGroupValuesAndConstantsAndColors["D"] = ((int)now.DayOfWeek).ToString();
                // Whole seconds since 1970-01-01, truncated to int.
                int unixTimestamp = (int)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1))).TotalSeconds;
                GlobalContext.Instance.globalGroupValuesAndConstantsAndColors["unixTimestamp"] = unixTimestamp.ToString();
                return LIStaticHelpers.replaceGroupNamesToDictionaryValues(GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].replyTextToSend, 
                                                                            LIStaticHelpers.mergeDictionaries(GlobalContext.Instance.globalGroupValuesAndConstantsAndColors, this.jobData.RegexGroupData.GroupValues),
                                                                            new LIStaticHelpers.RegexGroupMultipleValue[] { GlobalContext.Instance.iniRegexGroupVarA, GlobalContext.Instance.iniRegexGroupVarG,
                                                                             GlobalContext.Instance.iniRegexGroupVarX, GlobalContext.Instance.iniRegexGroupVarY });
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Resolves the optional addressee using only the job's group values, without the global
        /// dictionary, and returns an empty string when no sections exist or resolution fails.
        /// </summary>
        private string getIndividualAddresseeForWmsSendReply()
        {
            if (GlobalContext.Instance.iniReplySection == null)
            { 
                return string.Empty; 
            }
            try
            {
                return LIStaticHelpers.replaceGroupNamesToDictionaryValues(GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].optionalIndividualAddressee,
                    this.jobData.RegexGroupData.GroupValues,
                                                                    new LIStaticHelpers.RegexGroupMultipleValue[] { GlobalContext.Instance.iniRegexGroupVarA, GlobalContext.Instance.iniRegexGroupVarG,
                                                                 GlobalContext.Instance.iniRegexGroupVarX, GlobalContext.Instance.iniRegexGroupVarY });
            }
            catch
            {
                // wenn ungueltig - dann einfach weiter; lieber sinnlos ausbooten
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns false only when the reply event is one of the six data or parse error events and
        /// the main-job parse error OSD setting is off; every other event returns true.
        /// </summary>
        private Boolean isOsdShownEvenWithParseError()
        {
            if (
                this.eventForReply.Equals(GlobalContext.Events.WMS_INVALID_DATA) ||
                this.eventForReply.Equals(GlobalContext.Events.WMS_DATA_CONVERSION_FAILED) ||
                this.eventForReply.Equals(GlobalContext.Events.WMS_DATA_Y_MATCH_FAILED) ||
                this.eventForReply.Equals(GlobalContext.Events.WMS_INVALID_ACTION) ||
                //This error only occurs in the driverWindow. Make sure it is OSD-shown when requested
                this.eventForReply.Equals(GlobalContext.Events.WMS_INVALID_EMPTY_PAL_COLLECT_HEIGHT_OFFSET) ||
                //This error only occurs in the driverWindow. Make sure it is OSD-shown when requested
                this.eventForReply.Equals(GlobalContext.Events.WMS_INVALID_JOB_GOTO_POS_NOT_POSSIBLE)
                )
            {
                if (!GlobalContext.Instance.iniOsdShowMainJobParseError)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Show reply in OSD
        /// </summary>
        private void ReplyIsOsd()
        {
            // The same command version is used both for deleting the old permanent OSD and for
            // showing the new one.
            LIMessageCommandVersion osdCommandVersion = new LIMessageCommandVersion(1, 0);
            // Suppressed error replies return before any OSD data is built or any permanent data
            // is touched.
            if (!isOsdShownEvenWithParseError())
            {
                return;
            }
            Object[] osdData = getDataForOsdDisplayMsg();
            // Clears and replaces the permanent OSD before the new message goes out.
            checkPermanentOsdSettings(osdData, "osdDisplayMsg", osdCommandVersion, LIMessageKind.COMPONENT);
            sendReplyMessage("osdDisplayMsg",
                            osdCommandVersion, LIMessageKind.COMPONENT, osdData);
        }

        /// <summary>
        /// initiate an SickDataTrackingInterface.sendCommand(param.Add(deviceName).Add(commandName))
        /// </summary>
        private void ReplyIsAutoId()
        {
            // Sends the section's device and command names to the section's recipient.
            sendReplyMessage("sickSendCommand",
                            new LIMessageCommandVersion(1, 0),
                            LIMessageKind.NONE, getDataForSickSendCommand());
        }

        /// <summary>
        /// Send the could-not-associate message up to the WMS, or one of its kind
        /// </summary>
        private void ReplyIsWmsReply()
        {
            // Runs only from sendReplyOrOsd after the null check, so the section list is present
            // here.
            if (GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].replyRecipientComponentName.Equals(GlobalContext.Instance.getComponentName()))
            { //we need to simulate a new LIMsg in order to reparse Y-match strings and in order to call the new wms send reply function.
                // Wraps the reply text with a SIMULATION origin as if it were incoming raw data.
                sendReplyMessage("externalLinkRawDataReceived", new LIMessageCommandVersion(1, 0),
                    LIMessageKind.COMPONENT, new Object[] { (int)GlobalContext.MessageOrigin.SIMULATION, this.getDataForWmsSendReply() });
            }
            else
            {
                // No addressee selects version 1.0 with the text alone; an addressee selects
                // version 1.1 with the array [addressee, text].
                var ad = this.getIndividualAddresseeForWmsSendReply();
                if (ad.Equals(string.Empty))
                {
                    sendReplyMessage("wmsSendReply",
                                    new LIMessageCommandVersion(1, 0),
                                    LIMessageKind.NONE, getDataForWmsSendReply());
                }
                else
                {
                    sendReplyMessage("wmsSendReply",
                                    new LIMessageCommandVersion(1, 1),
                                    LIMessageKind.NONE, new Object[] { ad, this.getDataForWmsSendReply() });
                }
            }
        }

        /// <summary>
        /// The recipient always comes from the current section, so this requires a non-null list
        /// and a valid secCounter.
        /// </summary>
        private void sendReplyMessage(String commandName, LIMessageCommandVersion commandVersion, LIMessageKind msgKind, Object data)
        {
            GlobalContext.Instance.sendLiMsg(GlobalContext.Instance.iniReplySection[Statemachine.internalVariables.secCounter].replyRecipientComponentName, commandName, commandVersion, msgKind, data);
        }

        #endregion

        #region overrides
        /// <summary>
        /// This wrapper expects no pending messages, so any id is logged as an error and otherwise
        /// ignored.
        /// </summary>
        public override void processPendingMessage(int id, LIMessage msg)
        {
            GlobalContext.Instance.submitErrorLog("Received an invalid id in processPendingMessage of ReplyToWms");
        }

        #endregion

    }


}
