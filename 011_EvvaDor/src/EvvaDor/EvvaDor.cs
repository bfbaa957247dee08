using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Collections;

using LogistikInterface;
using LogistikInterface.Statemachines;
using LogistikInterface.IniFileHandling.Exceptions;
using LogistikInterface.ImportTables;

namespace EvvaDor
{
    /// <summary>
    /// This component acts as an interface for the LuS truck. 
    /// 
    /// hints:
    ///     Example for a more complex statemachine framework with more than one SM。
    ///     The MainSM handles the logical grasp which is indepent from spcific hardware implementations. (The same that would be used for an automated storage vehicle).
    /// 
    /// </summary>

    /// <summary>
    /// 
    /// This SM is the data owner. 
    /// 
    /// </summary>
    public class EvvaDor : LIComponentStatemachine
    {
        #region iniConsts
        // ini section and values for general efine which Settings should be load from the ini files
        private const string INI_GENERAL_SECTION = "General";
        private const string INI_GENERAL_TEST_MODUS = "IsTestModusTrueOrFalse";
        private const string INI_GENERAL_MSG_START_FLAG = "MessageStartFlag";
        private const string INI_GENERAL_RS232COMPONENT = "RS232Component";
        private const string INI_GENERAL_DONT_FORWARD_ZERO_MM = "DoNotForwardHeightPreselectionZeroMmToTruck";
        private const string INI_GENERAL_CHECKSUM = "ChecksumXorTrueOrNoneFalse";
        private const string INI_GENERAL_DISPLAY_TEXT_FORMAT = "DisplayTextFormatLNBG";
        private const string INI_GENERAL_ALLOW_TOO_LONG_DISPLAY_TEXT = "AllowTooLongDisplayTextAndCut";
        private const string INI_GENERAL_DISABLE_RERUN_CANCELED_JOB = "DisableRerunCanceledJob";
        private const string INI_GENERAL_POSITION_REQUEST_TIMEOUT = "PositionRequestTimeout";
        private const string INI_GENERAL_OPTIONAL_CHECK_NEWJOB_FOR_EQUALITY_WITH_LASTJOB = "OptionalCheckNewJobForEqualityWithLastJob";
        private const string INI_GENERAL_IGNORE_DISPLAYSTRING_IN_RERUNJOB_COMPARE = "IgnoreDisplayStringInRerunJobCompare";
        private const string INI_GENERAL_OPTIONAL_CONNECTION_TIMEOUT_IN_SEC = "OptionalConnectionTimeoutInSec";

        //statemachine
        private SM_Wrapper_Serial smwSerial;
        private SM_Wrapper_Main smwMain;
        // ini section and values for telegram setup
        private const string INI_TELEGRAMSETUP_SECTION = "TelegramSetup";
        private const string INI_TELEGRAMSETUP_DEST_DIGITS_ROW = "Destination_DigitsRow";
        private const string INI_TELEGRAMSETUP_DEST_DIGITS_PLACE = "Destination_DigitsPlace";
        private const string INI_TELEGRAMSETUP_DEST_DIGITS_HEIGHT = "Destination_DigitsHeight";
        private const string INI_TELEGRAMSETUP_DEST_USE_ZONE = "Destination_UseZone";
        private const string INI_TELEGRAMSETUP_TELEGRAM_POS = "Telegram_DigitsPosOffsetInMm";
        private const string INI_TELEGRAMSETUP_TELEGRAM_HEIGHT = "Telegram_DigitsHeightOffsetInMm";
        private const string INI_TELEGRAMSETUP_TELEGRAM_SHIFT = "Telegram_DigitsShiftOffsetInMm";
        private const string INI_TELEGRAMSETUP_TELEGRAM_DISPLAY_STRING = "Telegram_DigitsDisplayString";

        #endregion

        #region constants


        // message specific. this is used at communication between truck and lagerlogik
        private const int MESSAGE_SPEC_RS232_DATATYPE_STRING = 0;
        private const int MESSAGE_SPEC_RS232_DATATYPE_BYTEARRAY = 1;
        private const int MSG_SPEC_REQ_DELETE = -1; //empty pos
        private const int MSG_SPEC_REQ_FREEDRIVE = 0;
        private const int MSG_SPEC_REQ_PUTAWAY = 1;
        private const int MSG_SPEC_REQ_RETRIEVAL = 2;
        private const int MSG_SPEC_REQ_ORDERPICKING = 3;
        private const int MSG_SPEC_REQ_HP_WIDE_AISLE_PUTAWAY = 4;
        private const int MSG_SPEC_REQ_HP_WIDE_AISLE_RETRIEVAL = 5;
        private const int MSG_SPEC_REQ_HP_WIDE_AISLE_ORDERPICKING = 6;
        private const int MSG_SPEC_REQ_DRIVE_TO_POS_WITHOUT_PALLET_MOVING_WITH_FORKTURN = 11;
        private const int MSG_SPEC_REQ_DRIVE_TO_POS_WITHOUT_PALLET_MOVING_IGNORE_FORKTURN = 12;
        private const int MSG_SPEC_REQ_DRIVE_TO_ORDERPICKING_POS_WITHOUT_FURTHER_ACTION = 13;
        private const int MSG_SPEC_REQ_EMPTY_PALLET_STACKING = 20;
        private const int MSG_SPEC_REQ_RETRIEVAL_PUTAWAY_BY_LOADSENSOR = 25;
        private const int MSG_SPEC_REQ_PUTAWAY_RETRIEVAL_BY_LOADSENSOR = 26;
        private const int MSG_SPEC_REQ_SWIVEL_FORKS = 30;
        private const int MSG_SPEC_REQ_TRUCK_LOCATION = 40;


        private const int MSG_SPEC_REP_OK = 0;
        private const int MSG_SPEC_REP_ERROR = 98;
        private const int MSG_SPEC_REP_OTHER_ERROR = 99;

        #endregion

        #region vars
        //ini file handling
        private bool iniIsTestModus;
        private byte iniMessageStartFlag;
        private bool iniDoNotForwardZeroHeight;
        private bool iniUseChecksum;
        private string iniDisplayTextFormatLnbg;
        private string iniDisableRerunCanceledJob = "NEVER";
        private int iniPositionRequestTimeout = 3000;

        private bool iniOptionalCheckNewJobForEqualityWithLastJob = true; //default value enables Check for double request messages 
        private string iniRs232Component;
        private bool iniAllowTooLongDisplayTextAndCut;
        private bool iniIgnoreDisplayStringInRerunJobCompare;
        private int iniOptionalSendingTimeoutInMilliSec;
        private int iniDestinationDigitsRow;
        private int iniDestinationDigitsPos;
        private int iniDestinationDigitsHeight;
        private bool iniDestinationUseZone;
        private int iniTelegramDigitsPosOffset;
        private int iniTelegramDigitsHeightOffset;
        private int iniTelegramDigitsShiftOffset;
        private int iniTelegramDigitsDisplayString;

        // internal variables
        private int lastReceivedTruckAnswer = -1;
        private ArrayList msgRecipientList;
        private JobData currentJobData;
        private JobData manualRestartableJobData;
        private JobData waitToBecomeCurrentJobDataAfterAVB;
        private byte[] lastReceivedTruckAnswerData;

        private bool isDriverCanceled;
        private bool isCanceledJobDeleted;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="myName">The identifier for the interface in the central ini file.</param>
        public EvvaDor(String myName)
            : base(myName)
        {
            msgRecipientList = new ArrayList();
        }

        #region LogistikInterface Routines
        /// <summary>
        /// Called at runtime startup.
        /// Here all ini file functions should be executed and values members should be set.
        /// If this method returns with false the component will not be created and the user will be noticed.
        /// </summary>
        /// <returns>true if everything went well and all mandatory data could be loaded. False otherwise.</returns>
        public override bool processIniFileAndVerifyAllData()
        {
            try
            {
                int tmpInt = 0;

                //mandatory, first value.
                if (!LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_TEST_MODUS, "true", "false", ref this.iniIsTestModus)) { return false; }

                // The start flag must fit in one byte, 0 to 255, so Convert.ToByte cannot
                // overflow.
                if (!LIStaticHelpers.getSingleMandatoryIntFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_MSG_START_FLAG, 0, 255, ref tmpInt)) { return false; }
                this.iniMessageStartFlag = Convert.ToByte(tmpInt);

                if (!LIStaticHelpers.getSingleMandatoryBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_DONT_FORWARD_ZERO_MM, "true", "false", ref this.iniDoNotForwardZeroHeight)) { return false; }

                if (!LIStaticHelpers.getComponentNameFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_RS232COMPONENT, true, ref this.iniRs232Component)) { return false; }

                if (!LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_CHECKSUM, "true", "false", ref this.iniUseChecksum)) { return false; }

                if (!LIStaticHelpers.getNonEmptyStringFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_DISPLAY_TEXT_FORMAT, true, ref this.iniDisplayTextFormatLnbg)) { return false; }
                
                // Reset to false before the optional read. If the key is missing the read may
                // leave the value unchanged, which would otherwise keep an earlier load.
                iniAllowTooLongDisplayTextAndCut = false;
                if (!LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_ALLOW_TOO_LONG_DISPLAY_TEXT, "true", "false", ref this.iniAllowTooLongDisplayTextAndCut)) { return false; }

                //sets the behaviour if a job is rerun that has been canceled before
                //"ALLWAYS" = Every job that is canceled, is allways deleted and not allowed to rerun. Ignored iniIgnoreDisplayStringInRerunJobCompare.
                //"ATDELETE" = A job  has not to be deleted but it is only allowed to rerun when the visible action (or [slave pos]+visible action of the job is deleted. Ignored iniIgnoreDisplayStringInRerunJobCompare.
                //"NEVER" = A job has not be be deleted and it is allways allowed to rerun it. Setting the destination/height/shift... manually will not work. Setting the destination in a format like 'NEW 3 DIE' or 'HOLD 3 DIE' is necessary. The keywords are defined in  XmlDataFetcher.FORCE_NEW etc. 
                if (!LIStaticHelpers.getStringFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_DISABLE_RERUN_CANCELED_JOB, false, ref this.iniDisableRerunCanceledJob)) { return false; } 
                
                if (!LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_POSITION_REQUEST_TIMEOUT, ref this.iniPositionRequestTimeout)) { return false; } 

                if (!LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_OPTIONAL_CHECK_NEWJOB_FOR_EQUALITY_WITH_LASTJOB, "true", "false", ref this.iniOptionalCheckNewJobForEqualityWithLastJob)) { return false; }
                if (!LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_IGNORE_DISPLAYSTRING_IN_RERUNJOB_COMPARE, "true", "false", ref this.iniIgnoreDisplayStringInRerunJobCompare)) { return false; }

                int iniOptionalSendingTimeoutInSec = 0;
                // The configured value is in seconds, capped at int.MaxValue / 1000 so the
                // millisecond value cannot overflow. Zero or -1 gives 0 ms; for example 5 gives
                // 5000 ms.
                if (!LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_OPTIONAL_CONNECTION_TIMEOUT_IN_SEC, -1, int.MaxValue / 1000, ref iniOptionalSendingTimeoutInSec)) { return false; }
                if (iniOptionalSendingTimeoutInSec > 0)
                {
                    this.iniOptionalSendingTimeoutInMilliSec = iniOptionalSendingTimeoutInSec * 1000;
                }
                else
                {
                    this.iniOptionalSendingTimeoutInMilliSec = 0;
                }


                //load telegram setup
                if (!LIStaticHelpers.getSingleMandatoryIntFromIniAndShowMessageBoxes(getInternalName(), INI_TELEGRAMSETUP_SECTION, INI_TELEGRAMSETUP_DEST_DIGITS_ROW, 1, 3, ref iniDestinationDigitsRow)) { return false; }
                if (!LIStaticHelpers.getSingleMandatoryIntFromIniAndShowMessageBoxes(getInternalName(), INI_TELEGRAMSETUP_SECTION, INI_TELEGRAMSETUP_DEST_DIGITS_PLACE, 1, 3, ref iniDestinationDigitsPos)) { return false; }
                if (!LIStaticHelpers.getSingleMandatoryIntFromIniAndShowMessageBoxes(getInternalName(), INI_TELEGRAMSETUP_SECTION, INI_TELEGRAMSETUP_DEST_DIGITS_HEIGHT, 1, 3, ref iniDestinationDigitsHeight)) { return false; }
                if (!LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_TELEGRAMSETUP_SECTION, INI_TELEGRAMSETUP_TELEGRAM_POS, 0, 7, ref iniTelegramDigitsPosOffset)) { return false; }
                if (!LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_TELEGRAMSETUP_SECTION, INI_TELEGRAMSETUP_TELEGRAM_HEIGHT, 0, 6, ref iniTelegramDigitsHeightOffset)) { return false; }
                if (!LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_TELEGRAMSETUP_SECTION, INI_TELEGRAMSETUP_TELEGRAM_SHIFT, 0, 5, ref iniTelegramDigitsShiftOffset)) { return false; }
                // The display string width is capped at 20, the value of
                // MSG_SPEC_REQ_EMPTY_PALLET_STACKING.
                if (!LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_TELEGRAMSETUP_SECTION, INI_TELEGRAMSETUP_TELEGRAM_DISPLAY_STRING, 0, MSG_SPEC_REQ_EMPTY_PALLET_STACKING, ref iniTelegramDigitsDisplayString)) { return false; }

                // An offset width of exactly 1 is refused, while 0 disables the field. A width of
                // 1 presumably leaves no room for the value after its sign, but that is set by
                // JobData.composeOffset.
                if (iniTelegramDigitsPosOffset == 1 || iniTelegramDigitsHeightOffset == 1 || iniTelegramDigitsShiftOffset == 1)
                {
                    LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorIniOffsetEqualsOne").Replace("%1", getInternalName()), LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return false;
                }

                if (!LIStaticHelpers.getSingleMandatoryBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_TELEGRAMSETUP_SECTION, INI_TELEGRAMSETUP_DEST_USE_ZONE, "true", "false", ref iniDestinationUseZone)) { return false; }


                return true;
            }
            catch (Exception e)
            {
                LIStaticHelpers.showPlainMsgBox(LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorIniFatal").Replace("%1", getInternalName()).Replace("%2", e.ToString()), LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// Called whenever a request from runtime core should be executed by the Interface.
        /// Function will parse the message and starts the right private routines.
        /// </summary>
        /// <param name="msg">The LogistikInterfaceMessage holding a valid request to be handled by the interface.</param>
        public override void processSingleMessageExceptStatemachineHandling(LIMessage msg)
        {
            bool isRequest = msg.kind == LIMessageKind.Request;
            bool isReply = msg.kind == LIMessageKind.Reply;
            bool isInfo = msg.kind == LIMessageKind.Information;

            bool valVer_1_0 = (msg.command.commandVersion.mainVersion == 1) && (msg.command.commandVersion.subVersion == 0);
            bool valVer_1_1 = (msg.command.commandVersion.mainVersion == 1) && (msg.command.commandVersion.subVersion == 1);

            if (msg.command.commandName.Equals("running"))
            {
                // do nothing handeled at general part
            }
            /// send a navigation display icon
            else if (msg.command.commandName.Equals("navigationDisplayIcon") && isInfo && valVer_1_1)
            {
                processNavigationDisplayIcon(msg);
            }
            /// Request from the serial sm to send something to the rs232 interface. 
            else if (msg.command.commandName.Equals("rs232Send") && isReply && valVer_1_0)
            {
                try
                {
                    this.smwSerial.processRS232SendReply((int)(msg.data), msg.msgId);
                }
                catch
                {
                    submitErrorLog("Error at decomposing the LI message data: " + msg);
                }
            }
            /// Information from the rs232 interface that the serial has received something. 
            else if (msg.command.commandName.Equals("rs232DataReceived") && isInfo && valVer_1_0)
            {
                try
                {
                    // msg.data is expected as object[] { dataMode, payload }. Mode 0 carries a
                    // string that is converted to ASCII bytes; mode 1 carries raw bytes. Any other
                    // mode is logged as a malformed message.
                    int dataMode = (int)((object[])(msg.data))[0];
                    byte[] receivedData;

                    if (dataMode == MESSAGE_SPEC_RS232_DATATYPE_STRING)
                    {
                        receivedData = System.Text.Encoding.ASCII.GetBytes((string)((object[])(msg.data))[1]);
                    }
                    else if (dataMode == MESSAGE_SPEC_RS232_DATATYPE_BYTEARRAY)
                    {
                        receivedData = (byte[])((object[])(msg.data))[1];
                    }
                    else
                    {
                        throw new Exception("Unknown data type");
                    }
                    this.smwSerial.processReceivedSerialInput(receivedData);
                }
                catch (Exception e)
                {
                    submitErrorLog("Error while parsing the received truck message. Seemes to be malformed. " + e.Message);
                }
            }
            /// Request from the devices that uses the LogiNavi. Start the manulal or an automatic move, depending on the passed request 
            else if (msg.command.commandName.Equals("sendCommandToLSTruck") && isRequest && (valVer_1_0 || valVer_1_1))
            {
                /// Remember the sender for all information lottery for the main interface
                if (!msgRecipientList.Contains(msg.sender))
                {
                    msgRecipientList.Add(msg.sender);
                }

                try
                {
                    JobData newJob = new JobData(msg);
                    bool isNewJobToTrigger = false;

                    #region "handle AVB mechanism for double request messages in short time interval"
                    //if there is nothing currently accepted we have to trigger the sm at all and go to wait step for 3 times of performance cycle time to see if there is a parallel job (for AVB reasons)
                    if (currentJobData == null && waitToBecomeCurrentJobDataAfterAVB == null)
                    {
                        waitToBecomeCurrentJobDataAfterAVB = newJob;
                        isNewJobToTrigger = true;
                    }
                    //if there is an equal job currently accepted, we do not have to do anything at all. after setting the submitter correctly, thats it.
                    else if (currentJobData != null && currentJobData.Equals(newJob) && iniOptionalCheckNewJobForEqualityWithLastJob)
                    {
                        currentJobData.currentActiveJobSubmitterComponentName = newJob.currentActiveJobSubmitterComponentName;
                        currentJobData.currentActiveJobSubmitterRequestMsgId = newJob.currentActiveJobSubmitterRequestMsgId;
                        isNewJobToTrigger = false;
                        waitToBecomeCurrentJobDataAfterAVB = null;

                        // For the order picking actions 3 to 6, a repeated request while the
                        // truck's last answer was 51 fires signal 55 to the main state machine.
                        if   (currentJobData.action >= MSG_SPEC_REQ_ORDERPICKING
                           && currentJobData.action <= MSG_SPEC_REQ_HP_WIDE_AISLE_ORDERPICKING
                           && this.smwSerial.lastReceivedTruckAnswer == 51 /*Force Reply Load Sensor On*/)
                        {
                            // Signal 55 is fired when the order picking job is repeated while the
                            // load sensor is forced on.
                            this.smwMain.triggerSMBySignal(55);
                        }                        
                    }
                    // if a job is accepted but slightly different to the new one does, the try wait to become current job and give this job a chance to be accepted
                    else
                    {
                        waitToBecomeCurrentJobDataAfterAVB = newJob;
                        isNewJobToTrigger = true;
                    }
                    #endregion

                    #region "some internal control steps for the IxreTec to keep some order inside the static framework" 
                    // take the jobdata and set it at the right position in date manager
                    // acknowledge the LI message
                    sendReplyToMessage(msg, MSG_SPEC_REP_OK);

                    // forecast a job is now ready to run
                    if (waitToBecomeCurrentJobDataAfterAVB != null)
                    {
                        LIMainFrame.runningMain.submitMessage(composeInformationMessageFromJobData(1, waitToBecomeCurrentJobDataAfterAVB));
                    }
                    else if (currentJobData != null)
                    {
                        LIMainFrame.runningMain.submitMessage(composeInformationMessageFromJobData(1, currentJobData));
                    }

                    // trigger the statemachine and let it decide what to do further. 
                    if (isNewJobToTrigger)
                    {
                        this.smwMain.triggerSMBySignal(23);
                    }
                    #endregion
                }
                catch
                {
                    sendReplyToMessage(msg, MSG_SPEC_REP_ERROR);
                }
            }
            else if (isRequest)
            {
                submitErrorLog("Received not handled request message: " + msg.command.commandName);
            }
        }

        /// <summary>
        /// Stops the lower level statemachines to prevent from using unmanaged threads. 
        /// </summary>
        protected override void performCleanupBeforeExit()
        {
            //stop threads
            this.stateFramework.stopStatemachines();

            //shut down the statemachines debug window
            Simulation.endDebug();
        }




        /// <summary>
        /// 
        /// </summary>
        /// <returns>the message types supported by this component</returns>
        public override LIMessageCommand[] getRequestMessageCommandsServiced()
        {
            return new LIMessageCommand[]{new LIMessageCommand("sendCommandToLSTruck", new LIMessageCommandVersion(1,1))}; 
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns>the message types asserted and required by this component</returns>
        public override IxreTecerviceAssertion[] getAssertionList()
        {
            return new IxreTecerviceAssertion[]{new IxreTecerviceAssertion(this.iniRs232Component, new LIMessageCommand("rs232Send", new LIMessageCommandVersion(1,0)))}; 
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns>component version string</returns>
        public override string getComponentName()
        {
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
        }

        /// <summary>
        /// Returns the current version of the component
        /// </summary>
        /// <returns>the components version</returns>
        public override string getComponentVersion()
        {
            System.Diagnostics.FileVersionInfo myFileVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            return String.Format("{0}.{1}", myFileVersion.ProductMajorPart, myFileVersion.ProductMinorPart);
        }

        /// <summary>
        /// Overwrite and return the path to a valid translation file for the component.
        /// </summary>
        /// <returns>the path of the translations file</returns>
        public override string getTranslationListResourceLocation()
        {
            return getComponentName() + ".Resources.Translations.csv";
        }

        #endregion


        /// <summary>
        /// Called only if an information message was sneaked from the runtime core. 
        /// Do not trigger any sm with event names. Use messages and trigger the statemachine inside the message processing. 
        /// This procedure is used to help the grasp of task.
        /// In this case we just have to handle the object about go or no go and the desired destination. The complex logic behind these bare information are irrelevant for this interface.
        /// Therefore these informations are passed event lotery but grasped at the main statemachine.
        ///
        /// I know, there are three routines now that deal with receiving a send async information. But only this one transforms the data finally at a more handy format.  
        /// Sadly, I couldn't solve this shorter.
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="data"></param>
        public void triggerMainSmOnReceivedTruckInformation(int cmd,byte[] data)
        {
            // The last answer is stored before the null check, so detailedLogTruckErrorCases sees
            // it even when no signal is fired.
            this.lastReceivedTruckAnswer = cmd;
            this.lastReceivedTruckAnswerData = data;

            int sig = -1;
            #region "depending on command tigger sm"
            //mapping case numbers
            if (data != null)
            {

                // Each mapped case sets sig and jumps to the aggregation case, which fires it.
                // Codes 36, 38, 39 and 98 reached directly leave sig at -1, so they are only
                // recorded as the last answer and fire no signal.
                switch (cmd)
                {
                    //direct show conversion
                    case 20: sig = 37; goto case 36; //empty pos. staple
                    case 21: sig = 35; goto case 36; //wrong id
                    case 28: sig = 28; goto case 36; //position has inductive guide
                    case 41: sig = 43; goto case 36; //truck in selfstate error
                    case 43: sig = 60; goto case 36; //induction
                    case 44: sig = 61; goto case 36; //disable induct
                    case 45: sig = 62; goto case 36; //estop disable induct
                    case 46: sig = 63; goto case 36; //emergency stop
                    case 48: sig = 78; goto case 36; //boot
                    case 51: sig = 33; goto case 36; //force load sensor on

                    //aggregate
                    case 36: //time exceeded
                    case 38: //offset not negotiateable
                    case 39: //offset not applicable (fit telegram correctness)
                    case 98: //error parsing telegram
                        {
                            if (sig != -1) //if a signal was found trigger the statemachine
                            {
                                smwMain.triggerSMBySignal(sig);
                            }
                        }
                        break;

                    default: submitErrorLog("No information signal could be mapped to incoming cmd=" + cmd); break;
                }
            }
            else
            {
                submitErrorLog("Can not trigger the statemachine because no information code was passed.");
            }
            #endregion
        }

        /// <summary>
        /// Called only if an information message was sneaked from the runtime core. Do not trigger any sm with event names. Use messages and trigger the statemachine inside the message processing. 
        /// 
        /// This procedure is used to help the grasp of task.
        /// In this case we just have to handle the object about go or no go and the desired destination. The complex logic behind these bare information are irrelevant for this interface.
        /// Therefore these informations are passed event lotery but grasped at the main statemachine.
        /// 
        /// I know, there are three routines now that deal with receiving a send async information. But only this one transforms the data finally at a more handy format.  
        /// Sadly, I couldn't solve this shorter.
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="data"></param>
        public void triggerMainSmOnReceivedTruckReply(int cmd,byte[] data)
        {
            this.lastReceivedTruckAnswer = cmd;
            this.lastReceivedTruckAnswerData = data;

            int sig = -1;
            #region "depending on command tigger sm"
            //mapping case numbers
            if (data != null)
            {

                // Same pattern as for information codes: mapped replies set sig and jump to case
                // 48. Codes 48, 52, 57 and 99 arriving directly fire nothing.
                switch (cmd)
                {
                    case 20: sig = 32; goto case 48; //long tel. empty pos gained
                    case 22: sig = 64; goto case 48; //Reply Sensorial Deep Storage CONFIRM
                    case 23: sig = 65; goto case 48; //Reply Sensorial Deep Storage CANCEL
                    case 24: sig = 66; goto case 48; //Set Deep Storage Move Mode
                    case 25: sig = 67; goto case 48; //Put Under Mast Off
                    case 26: sig = 68; goto case 48; //Put Under Mast On
                    case 27: sig = 69; goto case 48; //Set Deep Storage Close to Point
                    case 29: sig = 36; goto case 48; //Truck Is In Manual Mode
                    case 30: sig = 38; goto case 48; //Truck Is Automatically Driving
                    case 31: sig = 70; goto case 48; //Truck Is Waiting For Transponder Scanning
                    case 32: sig = 29; goto case 48; //Move In Deep Storage
                    // The reply code is forwarded as signal number 26, the value of this request
                    // constant, and not as a request action.
                    case 33: sig = MSG_SPEC_REQ_PUTAWAY_RETRIEVAL_BY_LOADSENSOR; goto case 48; //  Like case 20 <--> Load Sensor Not Enabled   
                    case 34: sig = 27; goto case 48; //  Without Arm Load Sensor Checking Desired Job Finished       
                    case 35: sig = 71; goto case 48; //  Load Sensor CONFIRM
                    case 36: sig = 76; goto case 48; //  Set Batterie State Charging Enabled
                    case 37: sig = 51; goto case 48; //  Move With Arm Enabled
                    case 40: sig = 42; goto case 48; //  Set Fork Swivel Enabled
                    case 42: sig = MSG_SPEC_REQ_SWIVEL_FORKS; goto case 48; // Fork Swivel Disabled
                    case 47: sig = 79; goto case 48; //  Motor Not Charging
                    case 49: sig = 52; goto case 48; //  Move With Arm Disabled
                    case 50: sig = 47; goto case 48; //  Move to Position Successfully Completed
                    case 53: sig = 72; goto case 48; //  Sensorial Deep Storage CANCEL (From To Saft)
                    case 54: sig = 73; goto case 48; //  Lift to Full Height Performed
                    case 55: sig = 74; goto case 48; //  Move With Arm Ready With Confirm (Try Again)
                    case 56: sig = 75; goto case 48; //  Order Cancel

                    // need to parse
                    case 59:
                        {
                            //for job delete sometimes no postion of turn exists => reset job
                            if (!this.currentJobData.destinationForTurn.Equals(string.Empty))
                            {
                                sig = 34; goto case 48;
                            }
                            else
                            {
                                submitDetailedLog("Resend the current Order, no Turn position defined or truning should be done manually");
                                sig = 58; goto case 48;
                            }
                        }

                    // The truck location is stored on the current job before signal 57 fires, so
                    // the main state machine sees the updated position.
                    case 60: sig = 57; setCurrentLocationAtCurrentJob(data); goto case 48;// here, are we able to service the request. we are at the correct spot 

                        #region aggregation list
                    case 48: //tktic BOOT 
                    case 52: //Manual Driving Unable (Inductive Guide Failure, Switch Of, Stepped On...) 
                    case 57://TRUCK LOCATION
                    case 99:
                        {
                            if (sig != -1) //if a signal was found trigger the statemachine
                            {
                                smwMain.triggerSMBySignal(sig);
                            }
                        }
                        break;
                        #endregion

                    default: submitErrorLog("No reply signal could be mapped to incoming cmd=" + cmd); break;
                }
            }
            else
            {
                submitErrorLog("Can not trigger the statemachine because no reply code was passed.");
            }
            #endregion
        }

        /// <summary>
        /// Called only if an the serialSM timeouts. Do not trigger any sm with event names. Use messages and trigger the statemachine inside the message processing. 
        /// 
        /// </summary>
        private void triggerMainSmOnSendingTimeout()
        {
            this.smwMain.triggerSMBySignal(59);
        }

        #region SM "Main" Routines
        /// <summary>
        /// Short telegram. e.g. request tacticAppState
        /// </summary>
        /// <param name="cmd"></param>
        private void passShortTelegrammToSerialSM(int cmd)
        {
            smwSerial.rs232_StartSendingShortCommandToTruck(cmd);
        }

        /// <summary>
        /// Long telegram from current jobdata. e.g. send move telegram to truck
        /// </summary>
        /// <param name="cmd">The command code to use while creating the full telegram</param>
        /// <param name="useDestination"></param>
        /// <param name="useDestinationForTurn"></param>
        private void passCurrentJobDataAsLongTelegrammToSerialSM(int cmd, bool useDestination, bool useDestinationForTurn, bool addEmptyPalStackingHeightOffset)
        {
            // A telegram is only sent when exactly one of useDestination and useDestinationForTurn
            // is set. Both set is logged; neither set leaves destData null.
            bool errorOccured = false;
            bool wrongMethodInvocated = false;

            byte[] destData = null;
            byte[] telegram;

            if (currentJobData == null)
            {
                submitErrorLog("passCurrentJobDataAsLongTelegrammToSerialSM was called with no job currently active");
                return;
            }

            try
            {
                if (useDestination & useDestinationForTurn)
                {
                    wrongMethodInvocated = true;
                }
                else if (useDestination)
                {
                    destData = currentJobData.getDestinationData(iniDestinationDigitsRow, iniDestinationDigitsPos, iniDestinationDigitsHeight, iniDestinationUseZone, iniTelegramDigitsDisplayString, iniTelegramDigitsPosOffset, iniTelegramDigitsHeightOffset, iniTelegramDigitsShiftOffset, addEmptyPalStackingHeightOffset, iniAllowTooLongDisplayTextAndCut);
                }
                else if (useDestinationForTurn)
                {
                    destData = currentJobData.getDestinationForTurnData(iniDestinationDigitsRow, iniDestinationDigitsPos, iniDestinationDigitsHeight, iniDestinationUseZone, iniTelegramDigitsDisplayString, iniTelegramDigitsPosOffset, iniTelegramDigitsHeightOffset, iniTelegramDigitsShiftOffset, iniAllowTooLongDisplayTextAndCut);
                }
            }
            catch (WrongTelegramParametrationException e)
            {
                this.submitErrorLog("WrongTelegramParametrationException: " + e.Message);
                errorOccured = true;
            }
            catch (WrongDataFormatException e)
            {
                this.submitErrorLog("WrongDataFormatException: " + e.Message);
                errorOccured = true;
            }
            catch (WrongOffsetValueException e)
            {
                this.submitErrorLog("WrongOffsetValueException: " + e.Message);
                errorOccured = true;
            }
            catch (Exception ex)
            {
                this.submitErrorLog("Unknown exception is caught: "+ex.Message);
                errorOccured = true;
            }

            if (errorOccured)
            {
                // Signal 20 is used only to drive the main state machine into its error state; its
                // value as a request code plays no part here.
                smwMain.triggerSMBySignal(MSG_SPEC_REQ_EMPTY_PALLET_STACKING); //any command that leads to selfstate main error
            }
            else
            {
                if (wrongMethodInvocated)
                {
                    submitErrorLog("Can not decide to use destination or destination for turn. Please do correct setting of the function call flag. ");
                }
                else 
                {
                    #region "do not forward zero height if desired"

                    // For command 37 the total correction height is the job's stacking offset plus
                    // the height in the destination string. With offset 0 and no height part the
                    // total is 0, and the telegram is dropped when the ini option asks for it.
                    // That leaves the main state machine waiting for a reply that never comes.
                    if (cmd == 37)
                    {
                        StringParser.DestinationParts dest = StringParser.getAllPartsOfDestinationFromString(this.currentJobData.destination);
                        int correctionHeight = this.currentJobData.emptyPalStackingHeightOffset;

                        if (!dest.correctionHeight.Equals(String.Empty))
                        {
                            correctionHeight += Convert.ToInt32(dest.correctionHeight);
                        }

                        if (iniDoNotForwardZeroHeight && correctionHeight == 0)
                        {
                            submitDetailedLog("Skipped the telegram because: doNotForwardZeroHeight is set and the telegram has a zero correction height offset.");
                            return;
                        }
                    }
                    #endregion

                    // Telegram layout: one command byte followed by the destination data. The
                    // serial state machine adds framing such as the start flag and checksum.
                    telegram = new byte[destData.Length + 1];
                    telegram[0] = Convert.ToByte(cmd);
                    destData.CopyTo(telegram, 1);
      
                    smwSerial.rs232_StartSendingLongCommandToTruck(telegram);
                }
            }

        }

        /// <summary>
        /// Called when a successful end has been performed. 
        /// or when a new jobdata has been submitted
        /// <br />WARNING: only for session private use do not fetch <i>waitToBecomeCurrentJobDataAfterAVB</i> from LI components.
        /// </summary>
        private void smwMain_StartWaitToBecomeCurrentJob()
        {
            // Without a parked job the current job is cleared and signal 20 sends the main state
            // machine to its error state.
            if (waitToBecomeCurrentJobDataAfterAVB == null)
            {
                currentJobData = null;

                smwMain.triggerSMBySignal(MSG_SPEC_REQ_EMPTY_PALLET_STACKING);
            }
            else
            {
                this.currentJobData = waitToBecomeCurrentJobDataAfterAVB;
                this.waitToBecomeCurrentJobDataAfterAVB = null;

                //start job
                //trigger relevant signal
                switch (this.currentJobData.action)
                {
                    case MSG_SPEC_REQ_DELETE:
                        {
                            // A delete that follows a driver cancel (information 102) marks the
                            // canceled job as deleted. ATDELETE relies on this to refuse a rerun.
                            if (this.isDriverCanceled) { this.isCanceledJobDeleted = true; } //this JSP interpreter is broken. this is a workaround to pass a variable across states the simulation can not understand
                            smwMain.triggerSMBySignal(46);
                            // The delete is reported with information 70 before the job is
                            // dropped; afterwards sendLIInfoMessageWithCurrentJobData has no job
                            // to report.
                            sendLIInfoMessageWithCurrentJobData(70);
                            this.currentJobData = null;
                        }break;
                    case MSG_SPEC_REQ_FREEDRIVE: isCanceledJobDeleted = false; smwMain.triggerSMBySignal(41); break;
                    case MSG_SPEC_REQ_PUTAWAY: isCanceledJobDeleted = false; smwMain.triggerSMBySignal(39); break;
                    case MSG_SPEC_REQ_RETRIEVAL: isCanceledJobDeleted = false; smwMain.triggerSMBySignal(22); break;
                    case MSG_SPEC_REQ_ORDERPICKING: isCanceledJobDeleted = false; smwMain.triggerSMBySignal(40); break;

                    case MSG_SPEC_REQ_HP_WIDE_AISLE_PUTAWAY:
                    case MSG_SPEC_REQ_HP_WIDE_AISLE_RETRIEVAL:
                    case MSG_SPEC_REQ_HP_WIDE_AISLE_ORDERPICKING:
                        {
                            isCanceledJobDeleted = false; smwMain.triggerSMBySignal(48);
                        }break;

                    case MSG_SPEC_REQ_DRIVE_TO_POS_WITHOUT_PALLET_MOVING_IGNORE_FORKTURN: isCanceledJobDeleted = false; smwMain.triggerSMBySignal(45); break;
                    case MSG_SPEC_REQ_DRIVE_TO_ORDERPICKING_POS_WITHOUT_FURTHER_ACTION: isCanceledJobDeleted = false; smwMain.triggerSMBySignal(53); break;
                    case MSG_SPEC_REQ_EMPTY_PALLET_STACKING: isCanceledJobDeleted = false; smwMain.triggerSMBySignal(44); break;
                    case MSG_SPEC_REQ_RETRIEVAL_PUTAWAY_BY_LOADSENSOR: isCanceledJobDeleted = false; smwMain.triggerSMBySignal(49); break;
                    // Swivel forks fires no signal, so the main state machine stays where it is.
                    case MSG_SPEC_REQ_SWIVEL_FORKS: isCanceledJobDeleted = false; break;
                    case MSG_SPEC_REQ_TRUCK_LOCATION: isCanceledJobDeleted = false; smwMain.triggerSMBySignal(56); break;
                    default:
                        {
                            isCanceledJobDeleted = false;
                            this.submitErrorLog("Received action code: " + this.currentJobData.action + " that can not be handled.");
                            //currently treat as MSG_SPEC_REQ_DELETE
                            smwMain.triggerSMBySignal(46);
                        } break;
                }

                // The driver cancel flag lives only until the next job is promoted, so only the
                // job right after a cancel can set isCanceledJobDeleted.
                isDriverCanceled = false;
            }

        }


        /// <summary>
        /// Creates the final LI string from the JobData and gives it to the LI internals... 
        /// Handles the information codes that indicates a failed Truck for internal log
        /// </summary>
        /// <param name="code"></param>
        private void sendLIInfoMessageWithCurrentJobData(int informationCode)
        {
            // Without a current job no information is sent, and a code 102 is not remembered.
            if (currentJobData == null)
            {
                return;
            }

            // Information code 102 means the driver canceled. It is remembered for the next delete
            // job; see smwMain_StartWaitToBecomeCurrentJob.
            if  (informationCode == 102)
            {
                this.isDriverCanceled = true;
            }

            detailedLogTruckErrorCases();
            LIMainFrame.runningMain.submitMessage(composeInformationMessageFromJobData(informationCode, currentJobData));
        }


        /// <summary>
        /// temporary current position messages get translated and added to the current job. 
        /// Used to determine if the truck has already arrived at the current position. 
        /// </summary>
        /// <param name="data"></param>
        private void setCurrentLocationAtCurrentJob(byte[] data)
        {
            // A location reply can arrive with no job running; an empty JobData then only carries
            // the position.
            if (currentJobData == null)
            {
                currentJobData = new JobData();
            }

            try
            {
                currentJobData.setCurrentTruckLocation(
                    data,
                    iniDestinationDigitsRow,
                    iniDestinationDigitsPos,
                    iniDestinationDigitsHeight,
                    iniDestinationUseZone,
                    iniTelegramDigitsDisplayString,
                    iniTelegramDigitsPosOffset,
                    iniTelegramDigitsHeightOffset,
                    iniTelegramDigitsShiftOffset);
            }
            catch
            {
                // Signal 20 again stands for "go to main error" when the location bytes cannot be
                // parsed.
                smwMain.triggerSMBySignal(EvvaDor.MSG_SPEC_REQ_EMPTY_PALLET_STACKING); //any tactic to force main error
            }
        }

        /// <summary>
        /// Allways called when a particular job is allowed to be canceled. Interrupts the communication and sets the job data to null. 
        /// </summary>
        private void sendAbortToSerialSM()
        {
            this.smwSerial.rs232_AbortSendingCommand();
            // The aborted job is kept so rerunCanceledJobDataAndSendLIInfoOnSuccess can restore it
            // if the truck reports the same destination again.
            this.manualRestartableJobData = this.currentJobData;
            //setup job => clear duplicate job data after sending of a clear/delete job
            this.currentJobData = null; 
        }

        /// <summary>
        /// Called when the current job is canceled but the truck claims to be able to restart it. 
        /// Has to check if the current destination is the same then the count one. If not, the job has to be submitted as new job
        /// </summary>
        private void rerunCanceledJobDataAndSendLIInfoOnSuccess(int infoNumber)
        {
            // Without a job saved by sendAbortToSerialSM there is nothing to rerun, and the stored
            // answer is left untouched.
            if (this.manualRestartableJobData == null) return;

            // Only a reply whose first byte is 50 and that carries at least one byte after it is
            // compared. The first byte is stripped so the rest lines up with the destination data,
            // which has no command byte.
            if (lastReceivedTruckAnswerData != null && lastReceivedTruckAnswerData.Length > 1 && lastReceivedTruckAnswerData[0] == 50)
            {
                byte[] ansTMPData = new byte[lastReceivedTruckAnswerData.Length - 1];
                System.Array.Copy(lastReceivedTruckAnswerData, 1, ansTMPData, 0, ansTMPData.Length);

                // The destination data is built without the empty pallet stacking height offset
                // (false). This keeps it comparable with what the truck reports for a plain
                // destination.
                byte[] currentJobTelegram = this.manualRestartableJobData.getDestinationData(iniDestinationDigitsRow,
                                                                                      iniDestinationDigitsPos,
                                                                                      iniDestinationDigitsHeight,
                                                                                      iniDestinationUseZone,
                                                                                      iniTelegramDigitsDisplayString,
                                                                                      iniTelegramDigitsPosOffset,
                                                                                      iniTelegramDigitsHeightOffset,
                                                                                      iniTelegramDigitsShiftOffset,
                                                                                      false,
                                                                                      iniAllowTooLongDisplayTextAndCut);

                // "ALLWAYS" and "ATDELETE" are matched by exact, case-sensitive string comparison.
                // Any other value, including "NEVER", falls through to the telegram comparison.
                if (iniDisableRerunCanceledJob.Equals("ALLWAYS") || (iniDisableRerunCanceledJob.Equals("ATDELETE") && isCanceledJobDeleted))
                {
                    this.smwMain.triggerSMBySignal(24); //reset job, no matter if the is meets the canceled one
                    this.isCanceledJobDeleted = false;
                }
                else if (ArrayEquals(currentJobTelegram, ansTMPData))
                {
                    // The restart is only accepted when the truck reports the same destination
                    // bytes as the canceled job. The job then becomes current again and the
                    // restartable copy is dropped, so it cannot be rerun twice.
                    this.smwMain.IsSameJobAsLast = 1;
                    this.currentJobData = this.manualRestartableJobData;
                    this.manualRestartableJobData = null;
                    sendLIInfoMessageWithCurrentJobData(infoNumber);
                }
            }
            // The stored answer is always cleared, even when nothing matched. A later call then
            // cannot act on a stale reply.
            lastReceivedTruckAnswerData = null;
        }

        private void smwMain_ResetCurrentJobData()
        {
             currentJobData = null;
        }
        #endregion 

        #region LogHandling
        /// <summary>
        /// Performs basic LIMessage bundling to simplify the sending of info messages, in our case for parameter 'containing information what to do"
        /// </summary>
        /// <param name="code"> the information code</param>
        /// <param name="dataSet">the data set</param>
        /// <returns></returns>
        private LIMessage composeInformationMessageFromJobData(int code, JobData dataSet)
        {
            // A null job gives a null message, which the callers pass on to submitMessage.
            if (dataSet == null) { return null; }

            LIMessage msgToSend = new LIMessage();
            try
            {
                msgToSend.sender = this.getInternalName();
                msgToSend.kind = (LIMessageKind.Information);
                // The recipients are a snapshot of every requester seen so far.
                msgToSend.recipients = msgRecipientList.ToArray(typeof(string)) as string[];
                msgToSend.command = new LIMessageCommand("sendCommandToLSTruck", new LIMessageCommandVersion(1, 1));
                msgToSend.data = dataSet.toSendCommandToLsTruckLIInformationMessageObjectArray(code);
            }
            catch
            {
                this.submitErrorLog("Can not cast the recipiant list into a String array");
                return null;
            }

            return msgToSend;
        }


        private void detailedLogTruckErrorCases()
        {
            if (!LIMainFrame.runningMain.isDetailedLoggingActive()) { return; }
            //else...

            string errCode = "Last received truck reply/info: "; 

            // -1 means no truck answer has been received yet, and nothing is logged.
            if (this.lastReceivedTruckAnswer != -1)
            {
                switch (this.lastReceivedTruckAnswer)
                {
                    //Err
                    case 22: errCode = "Wrong telegramm."; break;
                    case 23: errCode = "Wrong checksum."; break;
                    case 24: errCode = "Wrong row."; break;
                    case 25: errCode = "Wrong position number."; break;
                    case 26: errCode = "Wrong compartment number."; break;
                    case 27: errCode = "Wrong zone."; break;
                    case 31: errCode = "Wrong truck command."; break;//Truck is in Auto or Manual Mode -> no deletion possible
                    case 35: errCode = "Truck ID does'nt match."; break;
                    case 36: errCode = "Time exeede."; break;
                    case 37: errCode = "Existing job in truck."; break;
                    case 43: errCode = "Truck in error."; break;
                    case 44: errCode = "Inductive guide disabled by driver."; break;
                    case 45: errCode = "Inductive guide in an emergency stop disabled."; break;
                    case 46: errCode = "Driver hit emergency stop."; break;
                    //Err Driving Offset
                    case 53: errCode = "Error in drive offset."; break;
                    //Err Lifting Offset
                    case 54: errCode = "Error in lift offset."; break;
                    //Err Shifting Offset
                    case 55: errCode = "Error in shift offset."; break;
                    //Err Telegram Values
                    case 56: errCode = "Error in display string."; break;

                    //known replies/infos without a specific text
                    case 20:
                    case 21:
                    case 28:
                    case 29:
                    case 30:
                    case 32:
                    case 33:
                    case 34:
                    case 38:
                    case 39:
                    case 40:
                    case 41:
                    case 42:
                    case 47:
                    case 48:
                    case 49:
                    case 50:
                    case 51:
                    case 52:
                    case 57:
                    case 59:
                    case 60:
                    case 98:
                    case 99: break;

                    default: errCode = "We received a truck reply/info that should be logged but it isn't."; break;
                }

                submitDetailedLog(errCode + " " + this.lastReceivedTruckAnswer);
            }
        }

        /// <summary>
        /// Called as a response on an LI Message containing display icon information requests.
        /// The information is preprocessed here and forwarded to serial_sm 
        /// </summary>
        /// <param name="msg"></param>
        private void processNavigationDisplayIcon(LIMessage msg)
        {
            try
            {
                #region "check if setup has enough digits to the row to forward any information to the truck"
                // The row field carries the object's row in the truck display telegram, so it
                // needs at least two digits here.
                if (iniDestinationDigitsRow < 2)
                {
                    submitErrorLog("There has to be set a minimum of 2 digits as row for using display icons.");
                    return;
                }
                #endregion
                object[] arr = (object[])msg.data;

                string currentObjectType = (string)arr[0];
                string currentObjectInfo = (string)arr[1];
                int currentObjectLocationRow = (int)arr[2];
                double brakeWayPathDistance = (double)arr[3];
                bool brakeWayPathDistanceWasHighRes = (bool)arr[4];

                string brakeWayPathDistanceText;
                // Equals is used because NaN == NaN is false. A NaN distance is shown as "-",
                // otherwise as metres with 2 or 0 decimals, e.g. 3.456 in high resolution gives
                // "3.46 m".
                if (!brakeWayPathDistance.Equals(double.NaN))
                {
                    brakeWayPathDistanceText = brakeWayPathDistance.ToString("F" + (brakeWayPathDistanceWasHighRes ? "2" : "0")) + " m";
                }
                else
                {
                    brakeWayPathDistanceText = "-";
                }

                string displayText = iniDisplayTextFormatLnbg.Replace("%1", currentObjectType).Replace("%2", currentObjectInfo).Replace("%3", brakeWayPathDistanceText);

                // no row no telegram
                if (currentObjectLocationRow == 0)
                {
                    return;
                }

                // create the telegram
                string telegram = currentObjectLocationRow.ToString().PadLeft(iniDestinationDigitsRow, '0');
                telegram = telegram + new string('0', iniDestinationDigitsPos);
                telegram = telegram + new string('0', iniDestinationDigitsHeight);
                telegram = telegram + ((iniDestinationUseZone) ? "0" : String.Empty);

                // The display text is cut to the configured width even when too long texts are not
                // allowed for jobs, then padded left with spaces. A width of 0 drops the text
                // entirely.
                telegram = telegram + ((displayText.Length > iniTelegramDigitsDisplayString) ? displayText.Substring(0, iniTelegramDigitsDisplayString) : displayText).PadLeft(iniTelegramDigitsDisplayString, ' ');

                // Offset fields are only present when their width is non-zero, and they are always
                // sent with value 0.
                telegram = telegram + ((iniTelegramDigitsPosOffset > 0) ? JobData.composeOffset(0, iniTelegramDigitsPosOffset) : String.Empty);
                telegram = telegram + ((iniTelegramDigitsHeightOffset > 0) ? JobData.composeOffset(0, iniTelegramDigitsHeightOffset) : String.Empty);
                telegram = telegram + ((iniTelegramDigitsShiftOffset > 0) ? JobData.composeOffset(0, iniTelegramDigitsShiftOffset) : String.Empty);

                // append the cmd
                byte[] byteTelegram = new byte[1+telegram.Length];
                // Command byte 40 is put in front of the telegram.
                byteTelegram[0] = (EvvaDor.MSG_SPEC_REQ_TRUCK_LOCATION);
                System.Text.Encoding.ASCII.GetBytes(telegram, 0, telegram.Length, byteTelegram, 1);

                // send the telegram
               this.smwSerial.rs232_StartSendingNavigationDisplayIcon(byteTelegram);
            }
            catch 
            {
                submitErrorLog("Error while parsing the display icon telegram.");
            }

        }
        #endregion

        #region statemachines
        /// <summary>
        /// Called on component start to do any initializiations for submachines needed. 
        /// Called after "processIniFileAndVerifyAllData"
        /// Sets submachine handlers for sub statemachine signals if needed.
        /// </summary>
        public override void initStatemachines()
        {
            #region serialstatemachine
            // The serial state machine must be wired before the main one; the main handlers pass
            // commands to smwSerial.
            smwSerial = new SM_Wrapper_Serial(this.iniOptionalSendingTimeoutInMilliSec, stateFramework, new TimerEventHandler(base.statemachine_TimerEvent));
            smwSerial.InternalName = base.getInternalName();
            smwSerial.iniMessageStartFlag = this.iniMessageStartFlag;
            smwSerial.iniRs232Component = this.iniRs232Component;
            smwSerial.iniUseChecksum = this.iniUseChecksum;
            smwSerial.ReceivedTruckInformation += new SM_Wrapper_Serial.ReceivedTruckInformationEvent(triggerMainSmOnReceivedTruckInformation);
            smwSerial.ReceivedTruckReply += new SM_Wrapper_Serial.ReceivedTruckReplyEvent(triggerMainSmOnReceivedTruckReply);
            smwSerial.SendingTimeout += new SM_Wrapper_Serial.SendingTimeoutEvent(triggerMainSmOnSendingTimeout); ;
            #endregion

            #region mainstatemachine
            this.smwMain = new SM_Wrapper_Main(stateFramework, new TimerEventHandler(base.statemachine_TimerEvent));
            smwMain.LogDetailed += new SM_Wrapper_Main.LogDetailedEvent(submitDetailedLog);
            smwMain.InternalName = base.getInternalName();
            
            //start sm events for AbstractDatamanagerConrolMethods
           
            //The same diagramm also extends "TransmitToLSTruckViaSerial" SM.
            //transmitting
            smwMain.SendShortTruckCommand += new SM_Wrapper_Main.SendShortTruckCommandEvent(passShortTelegrammToSerialSM);
            smwMain.SendLongTruckCommand += new SM_Wrapper_Main.SendLongTruckCommandEvent(passCurrentJobDataAsLongTelegrammToSerialSM);
            smwMain.StartWaitToBecomeCurrentJob += new SM_Wrapper_Main.StartWaitToBecomeCurrentJobEvent(smwMain_StartWaitToBecomeCurrentJob);
            //data transmission back
            smwMain.SendLIInfoMessageWithCurrentJobData += new SM_Wrapper_Main.SendLIInfoMessageWithCurrentJobDataEvent(sendLIInfoMessageWithCurrentJobData);
            smwMain.SendAbortToSerialSM += new SM_Wrapper_Main.SendAbortToSerialSMEvent(sendAbortToSerialSM);
            smwMain.RerunCanceledJobDataAndSendLIInfoOnSuccess += new SM_Wrapper_Main.RerunCanceledJobDataAndSendLIInfoOnSuccessEvent(rerunCanceledJobDataAndSendLIInfoOnSuccess);
            smwMain.ResetCurrentJobData += new SM_Wrapper_Main.ResetCurrentJobDataEvent(smwMain_ResetCurrentJobData);
            #endregion


            //startup statemachines
            this.stateFramework.startStatemachines();
            // after the start: entering State206General sets the defaults
            smwMain.setPositionRequestTimeout(this.iniPositionRequestTimeout);
        }
        #endregion

        #region LogFunctions
        /// <summary>
        /// Log information directed to the LSE_Truck Component only.
        /// </summary>
        /// <param name="data">the data to log</param>
        private void submitLog(object data)
        {
            LIMainFrame.runningMain.submitMessage(new LIMessage(base.getInternalName(), new string[] {}, new LIMessageCommand("log", new LIMessageCommandVersion(1,0)), LIMessageKind.Information, data));
        }

        /// <summary>
        /// Log only if detailed logging was enabled.
        /// </summary>
        /// <param name="data">the data to log</param>
        private void submitDetailedLog(object data)
        {
            if (!LIMainFrame.runningMain.isDetailedLoggingActive())
            {
                return;
            }
            LIMainFrame.runningMain.submitMessage(new LIMessage(base.getInternalName(), new string[]{}, new LIMessageCommand("log_detailed", new LIMessageCommandVersion(1,0)), LIMessageKind.Information, data));
        }
        /// <summary>
        /// Log an error directed to the LSE_Truck Component only.
        /// </summary>
        /// <param name="data">the data to log</param>
        private void submitErrorLog(object data)
        {
            LIMainFrame.runningMain.submitMessage(new LIMessage(base.getInternalName(), new string[] {}, new LIMessageCommand("log_error", new LIMessageCommandVersion(1,0)), LIMessageKind.Information, data));
        }
        #endregion

        #region LiHelper
        
        /// <summary>
        /// Reusable as long as defined as local function in this component
        /// </summary>
        /// <param name="msg">LIMessage to be replied to</param>
        /// <param name="data">LIMessage</param>
        private void sendReplyToMessage(LIMessage msg, object data)
        {
            // The incoming message object is reused: it is turned into a reply to its own sender
            // in place.
            msg.recipients = new string[] { msg.sender };
            msg.sender = this.getInternalName();
            msg.kind = LIMessageKind.Reply;
            msg.data = data;

            LIMainFrame.runningMain.submitMessage(msg);
        }

        public bool ArrayEquals(byte[] a, byte[] b)
        {
            if (a == null || b == null) { return false; }

            // The same reference counts as equal before lengths are read. Either argument being
            // null always counts as unequal, even when both are null.
            if (a == b) { return true; }
            
            if (a.Length != b.Length) { return false; }

            // The display string starts right after the row, place, height and optional zone
            // digits of the destination data. With 2 row, 2 place, 1 height digits and a zone this
            // gives index 6, and the end index is that start plus the display length.
            int startIndexDisplayString = this.iniDestinationDigitsRow +
                                          this.iniDestinationDigitsPos +
                                          this.iniDestinationDigitsHeight +
                                          ((this.iniDestinationUseZone) ? 1 : 0);
            int endIndexDisplayString = startIndexDisplayString + this.iniTelegramDigitsDisplayString;

            for (int index = 0; index < a.Length; index++)
            {
                //compare displayed string as ignored?
                if ((!this.iniIgnoreDisplayStringInRerunJobCompare) || (index < startIndexDisplayString) || (index > endIndexDisplayString))
                {
                    //should be determined
                    if (!a[index].Equals(b[index]))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion
    }
}
