/*
 * Takes job telegrams from several inputs: serial data, external-link raw data, WMS status
 * notifications and wmsSendReply requests. processIniFileAndVerifyAllData reads and checks the
 * component's ini file and writes every setting into the shared GlobalContext singleton. It also
 * builds one combined iniReplySection list in a fixed order: auto-ID trigger entries, WMS reply
 * entries, individual OSD entries, generated standard and permanent OSD entries, then an optional
 * RS-232 OSD entry. getAssertionList reads that same state to declare the services this component
 * calls, so it depends on the ini pass having run first.
 * processSingleMessageExceptStatemachineHandling routes each message by command name, kind and
 * version: inputs become wrapper state machines registered with stateFramework.WrapperManager, and
 * replies are matched by message id to the current job, a parked position request or a parked
 * conversion wrapper.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ComponentFrame;
using RalnenorProzess.Wrapper;

namespace RalnenorProzess {
    /// <summary>
    /// A LogistikInterface state-machine component: the base class calls the overrides below for
    /// configuration, service discovery, message routing and cleanup, while the job work itself
    /// runs in wrapper state machines created here and handed to stateFramework.WrapperManager.
    /// Nearly all state lives in the GlobalContext and ProcessData singletons rather than in this
    /// class; its only instance field is the table of open color requests keyed by request message
    /// id.
    /// </summary>
    public class RalnenorProzess : LogistikInterface.LIComponentStatemachine {

        #region [CONSTANTS]
        /* (start) constants for ini file */
        private const string INI_GENERAL_SECTION = "General";
        /// <summary>
        /// The key names below are looked up in the component's own ini file, under the section
        /// constant that heads each group. Values read with them go straight into GlobalContext
        /// fields, so every other class sees the same configuration once
        /// processIniFileAndVerifyAllData has returned true.
        /// </summary>
        private const string INI_GENERAL_TEST_MODUS = "IsTestModusTrueOrFalse";
        /// <summary>
        /// Waiting time in milliseconds, read in the range 0 to Int32.MaxValue; the field is set to
        /// 0 just before this optional read, so 0 is its starting value.
        /// </summary>
        private const string INI_GENERAL_OPTIONAL_WAITING_TIME = "OptionalWaitingTimeInMsToHandleVariousTelegramsAtTheSameTime";
        private const string INI_GENERAL_USE_TRUCK = "SendToTruck";
        /// <summary>
        /// SendToTruck is preset to true. The resulting flag is passed as the mandatory argument of
        /// the TruckComponentName read and also decides whether getAssertionList asserts
        /// sendCommandToLSTruck at all.
        /// </summary>
        private const bool INI_GENERAL_USE_TRUCK_DEFAULT = true;
        private const string INI_GENERAL_USE_MSGBOX = "SendToMessageBox";
        /// <summary>
        /// SendToMessageBox is preset to false. On its own it creates no OSD reply entries; it only
        /// widens the condition under which the OsdStandardSection texts are read.
        /// </summary>
        private const bool INI_GENERAL_USE_MSGBOX_DEFAULT = false;
        private const string INI_GENERAL_USE_OSD = "SendToOnScreenDisplay";
        /// <summary>
        /// SendToOnScreenDisplay is preset to false. It gates both the individual OsdSection_n
        /// entries and the generation of standard OSD entries. Together with the permanent flag it
        /// also adds the osdDisplayMsg assertion for OsdComponentName.
        /// </summary>
        private const bool INI_GENERAL_USE_OSD_DEFAULT = false;
        private const string INI_GENERAL_USE_PERMANENT_OSD = "SendToPermanentOsdTruckStatusDisplay";
        /// <summary>
        /// When the permanent flag is true, the OsdTruckStatusView texts are read and turned into
        /// permanent reply entries keyed to truck status events.
        /// </summary>
        private const bool INI_GENERAL_USE_PERMANENT_OSD_DEFAULT = false;
        /// <summary>
        /// OsdComponentName is read as optional, yet every generated OSD entry (standard,
        /// permanent, turn-forks and RS-232) uses it as recipient, so those features expect it to
        /// be filled.
        /// </summary>
        private const string INI_GENERAL_OSD_COMPONENT_NAME = "OsdComponentName";
        /// <summary>
        /// An empty ConversionComponentName switches post-processing off without the
        /// PostProcessingOfStorageLocation section being read at all.
        /// </summary>
        private const string INI_GENERAL_CONVERSION_COMPONENT_NAME = "ConversionComponentName";
        private const string INI_GENERAL_TRUCK_COMPONENT_NAME = "TruckComponentName";
        /// <summary>
        /// Optional second truck component for position requests. It is asserted with
        /// sendCommandToLSTruck 1.1 only when sending to the truck is enabled and the name is
        /// non-empty.
        /// </summary>
        private const string INI_GENERAL_OPTIONAL_TRUCK_COMPONENT_NAME_FOR_POS_REQ = "OptionalTruckComponentNameForPosReq";
        /// <summary>
        /// Both optional regexes of this kind are normalized after reading: an empty string becomes
        /// null, so later code only has to test for null.
        /// </summary>
        private const string INI_GENERAL_OPTIONAL_PRE_CHECKED_REGEX_IGNORE = "OptionalPreCheckedRegexIgnoreDataIn";
        private const string INI_GENERAL_OPTIONAL_SEND_ERROR_IF_REGEX_DATA_NOT_MATCH = "OptionalSendErrorIfRegexDataInNotMatch";
        /// <summary>
        /// The send-error flag is preset to true before its optional read.
        /// </summary>
        private const bool INI_GENERAL_OPTIONAL_SEND_ERROR_IF_REGEX_DATA_NO_MATCH_DEFAULT = true;
        /// <summary>
        /// RegexDataIn is mandatory: a missing or rejected rule makes the whole ini pass return
        /// false.
        /// </summary>
        private const string INI_GENERAL_REGEX_DATA_IN = "RegexDataIn";
        private const string INI_GENERAL_MAX_INDEX_OF_X_REGEX_GROUPS = "MaximumIndexOfXRegexGroups";
        private const string INI_GENERAL_MAX_INDEX_OF_G_REGEX_GROUPS = "MaximumIndexOfGRegexGroups";
        /// <summary>
        /// 0 is the preset maximum group index for the x, g and a group families. The value read
        /// becomes both maxValue and the no-match stop count of the matching group descriptor,
        /// whose minValue is 1.
        /// </summary>
        private const int INI_GENERAL_MAX_INDEX_DEFAULT = 0;
        private const string INI_GENERAL_OPTIONAL_REGEX_NO_TRANSMISSION_TO_TRUCK = "OptionalRegexNoTransmissionToTruck";
        /// <summary>
        /// StorageLocation must be a non-empty string. The turn and relocation variants are
        /// optional, trimmed, and empty when absent.
        /// </summary>
        private const string INI_GENERAL_STORAGE_LOCATION = "StorageLocation";
        private const string INI_GENERAL_STORAGE_LOCATION_TURN = "StorageLocationTurn";
        private const string INI_GENERAL_STORAGE_LOCATION_RELOCATION_TO = "StorageLocationRelocationTo";
        private const string INI_GENERAL_STORAGE_LOCATION_RELOCATION_TO_TURN = "StorageLocationRelocationToTurn";

        /// <summary>
        /// This section is read only when a conversion component is configured. Each of the four
        /// post-conversion regexes pairs with the StorageLocation...SendToTruck key of the same
        /// variant: plain, turn, relocation, or relocation turn.
        /// </summary>
        private const string INI_POST_PROCESSING_SECTION = "PostProcessingOfStorageLocation";
        private const string INI_POST_PROCESSING_REGEX_DATA_IN = "PostConversionRegexDataIn";
        private const string INI_POST_PROCESSING_REGEX_DATA_IN_TURN = "PostConversionRegexDataInTurn";
        private const string INI_POST_PROCESSING_REGEX_DATA_IN_RELOCATION = "PostConversionRegexDataInRelocation";
        private const string INI_POST_PROCESSING_REGEX_DATA_IN_RELOCATION_TURN = "PostConversionRegexDataInRelocationTurn";
        /// <summary>
        /// Maximum index of the y groups. It must be above 0 whenever at least one post-conversion
        /// regex stays in use.
        /// </summary>
        private const string INI_POST_PROCESSING_MAX_INDEX_OF_Y_REGEX_GROUPS = "MaximumIndexOfYRegexGroups";
        private const string INI_POST_PROCESSING_STORAGE_LOCATION_SEND_TO_TRUCK = "StorageLocationSendToTruck";
        private const string INI_POST_PROCESSING_STORAGE_LOCATION_SEND_TO_TRUCK_TURN = "StorageLocationSendToTruckTurn";
        private const string INI_POST_PROCESSING_STORAGE_LOCATION_RELOCATION_SEND_TO_TRUCK = "StorageLocationRelocationSendToTruck";
        private const string INI_POST_PROCESSING_STORAGE_LOCATION_RELOCATION_SEND_TO_TRUCK_TURN = "StorageLocationRelocationSendToTruckTurn";

        /// <summary>
        /// Both equality sections use identical key names and differ only by section. One set of
        /// three flags decides when a job counts as equal for skipping; the other decides when it
        /// counts as equal for repeating reply sections.
        /// </summary>
        private const string INI_EQUALITY_FOR_SKIP_SECTION = "EqualityOfCurrentAndLastJob_ForSkip";
        private const string INI_EQUALITY_FOR_SKIP_JOB_ID_EQUALS = "CurrentJobIdEqualsLastJobId";
        private const string INI_EQUALITY_FOR_SKIP_STORAGE_LOC_EQUALS = "CurrentStorageLocEqualsLastStorageLoc";
        private const string INI_EQUALITY_FOR_SKIP_ACTION_EQUALS = "CurrentActionEqualsLastAction";
        private const string INI_EQUALITY_FOR_REPEAT_REPLY_SECTION = "EqualityOfCurrentAndLastJob_ForRepeatProcessingReplySections";
        private const string INI_EQUALITY_FOR_REPEAT_REPLY_JOB_ID_EQUALS = "CurrentJobIdEqualsLastJobId";
        private const string INI_EQUALITY_FOR_REPEAT_REPLY_STORAGE_LOC_EQUALS = "CurrentStorageLocEqualsLastStorageLoc";
        private const string INI_EQUALITY_FOR_REPEAT_REPLY_ACTION_EQUALS = "CurrentActionEqualsLastAction";
        /// <summary>
        /// All six equality flags are preset to false before their optional reads.
        /// </summary>
        private const bool INI_EQUALITY_DEFAULT = false;

        private const string INI_SKIP_JOB_SECTION = "SkipJob";
        /// <summary>
        /// Skipping equal jobs needs at least one of the three skip-equality flags to be true;
        /// otherwise the ini pass fails with ErrorSkipJob.
        /// </summary>
        private const string INI_SKIP_JOB_IF_EQUAL = "SkipJobIfCurrentAndLastJobAreEqual";
        private const bool INI_SKIP_JOB_DEFAULT = false;

        private const string INI_EMPTY_PAL_STACKING_SECTION = "EmptyPalStackingHeightOffset";
        private const string INI_EMPTY_PAL_STACKING_DEFAULT_HEIGHT_OFFSET = "DefaultEmptyPalStackingHeightOffsetInMm";
        /// <summary>
        /// -1 marks the default stacking height offset as disabled. The optional read passes 0 as
        /// lower bound, so -1 is expected to come only from this preset.
        /// </summary>
        private const int INI_EMPTY_PAL_STACKING_DEFAULT_HEIGHT_OFFSET_DISABLED = -1;
        private const string INI_EMPTY_PAL_STACKING_NUMBER_OF_DYNAMIC_OFFSET_CHANGERS = "NumberOfDynamicOffsetChangers";
        /// <summary>
        /// 0 dynamic offset changers means none are read. Any positive count requires a default
        /// offset other than -1, which is checked with ErrorEmptyPalStacking.
        /// </summary>
        private const int INI_EMPTY_PAL_STACKING_DYNAMIC_OFFSET_CHANGERS_DISABLED = 0;
        /// <summary>
        /// Changer sections are numbered from 1. With NumberOfDynamicOffsetChangers=2 the sections
        /// EmptyPalStacking_DynamicOffsetChanger_1 and EmptyPalStacking_DynamicOffsetChanger_2 are
        /// read.
        /// </summary>
        private const string INI_EMPTY_PAL_STACKING_DYNAMIC_OFFSET_CHANGER_SECTION_PREFIX = "EmptyPalStacking_DynamicOffsetChanger_";
        private const string INI_EMPTY_PAL_STACKING_DYNAMIC_OFFSET_CHANGER_PALLET_TYPE_MATCH_AGAINST = "PalletTypeMatchAgainst";
        private const string INI_EMPTY_PAL_STACKING_DYNAMIC_OFFSET_CHANGER_PALLET_TYPE_REGEX = "PalletTypeRegex";
        /// <summary>
        /// The add-or-sub offset is read with the full Int32 range, so negative values are
        /// accepted.
        /// </summary>
        private const string INI_EMPTY_PAL_STACKING_DYNAMIC_OFFSET_CHANGER_ADD_OR_SUB_OFFSET = "AddOrSubEmptyPalStackingHeightOffsetInMm";

        private const string INI_TRUCK_ACTIONS_SECTION = "TruckActions";
        private const string INI_TRUCK_ACTIONS_WHAT_TO_MATCH_AGAINST = "WhatToMatchAgainst";
        /// <summary>
        /// WhatToMatchAgainst falls back to the literal &lt;action&gt; when empty or absent. Any
        /// other value forbids the five last-position truck actions, and with OSD standard output
        /// it also forbids non-empty standard texts.
        /// </summary>
        private const string INI_TRUCK_ACTIONS_WHAT_TO_MATCH_AGAINST_DEFAULT = "<action>";
        /// <summary>
        /// Every action regex is optional. After the read, an empty value or the text not_defined
        /// is turned into null by helperIniCheckTruckActionNullValue.
        /// </summary>
        private const string INI_TRUCK_ACTIONS_RETRIEVAL = "RetrievalRegex";
        private const string INI_TRUCK_ACTIONS_PUTAWAY = "PutAwayRegex";
        private const string INI_TRUCK_ACTIONS_LOAD_SENSOR_DEPENDENT = "RetrievalOrPutAwayLoadSensorDependentRegex";
        private const string INI_TRUCK_ACTIONS_ORDER_PICKING = "OrderPickingRegex";
        private const string INI_TRUCK_ACTIONS_RELOCATION = "RelocationRegex";
        private const string INI_TRUCK_ACTIONS_DELETE = "DeleteRegex";
        private const string INI_TRUCK_ACTIONS_STOP_REPLY = "StopReplyRegex";
        private const string INI_TRUCK_ACTIONS_EMPTY_PAL_COLLECT = "EmptyPalCollectRegex";
        private const string INI_TRUCK_ACTIONS_GO_TO_POS_WITH_CABIN = "GoToPositionWithCabinRegex";
        private const string INI_TRUCK_ACTIONS_GO_TO_POS_WITH_FORKS = "GoToPositionWithForksRegex";
        private const string INI_TRUCK_ACTIONS_ONE_UNGIUDED_RUN = "OneUnguidedRunRegex";
        private const string INI_TRUCK_ACTIONS_PUTAWAY_TO_LAST_PICKING_OR_RETRIEVAL = "PutawayToLastPickingOrRetrievalRegex";
        private const string INI_TRUCK_ACTIONS_PICKING_AT_LAST_POS = "PickingAtLastPositionRegex";
        private const string INI_TRUCK_ACTIONS_RETRIEVAL_AT_LAST_POS = "RetrievalAtLastPositionRegex";
        private const string INI_TRUCK_ACTIONS_GO_TO_LAST_POS_WITH_CABIN = "GoToLastPositionWithCabinRegex";
        private const string INI_TRUCK_ACTIONS_GO_TO_LAST_POS_WITH_FORKS = "GoToLastPositionWithForksRegex";
        private const string INI_TRUCK_ACTIONS_QUIT_WAREHOUSE_NAVIGATION = "QuitWarehouseNavigationRegex";
        /// <summary>
        /// When the truck location regex ends up non-null, the GetTruckLocation section becomes
        /// required.
        /// </summary>
        private const string INI_TRUCK_ACTIONS_TRUCK_LOCATION_MONITORING = "GetTruckLocationRegex";
        private const string INI_TRUCK_ACTIONS_AUTO_ID_TRIGGER = "AutoIdTriggerRegex";
        /// <summary>
        /// The ignore regex is read and normalized like the other action regexes.
        /// </summary>
        private const string INI_TRUCK_ACTIONS_IGNORE_REGEX = "IgnoreRegex";

        private const string INI_TRUCK_LOCATION_MONITORING_SECTION = "GetTruckLocation";
        /// <summary>
        /// ConvertReceivedLocInput is a mandatory boolean once location monitoring is configured;
        /// TruckLocConversionComponentName is read only when that boolean is true.
        /// </summary>
        private const string INI_TRUCK_LOCATION_MONITORING_CONVERT_INPUT = "ConvertReceivedLocInput";
        private const string INI_TRUCK_LOCATION_MONITORING_COMPONENT_NAME = "TruckLocConversionComponentName";

        private const string INI_PICKING_ASSIST_SECTION = "PickingAssist";
        private const string INI_PICKING_ASSIST_SAME_POS = "UseSamePositionPickingAssistant";
        /// <summary>
        /// Both picking assistants are off unless switched on, each preset to false before its
        /// optional read.
        /// </summary>
        private const bool INI_PICKING_ASSIST_SAME_POS_DEFAULT = false;
        private const string INI_PICKING_ASSIST_OPPOSITE_SIDE = "UseOppositeSidePickingAssistant";
        private const bool INI_PICKING_ASSIST_OPPOSITE_SIDE_DEFAULT = false;
        /// <summary>
        /// OppositeSideMode is parsed case-insensitively into
        /// GlobalContext.PickingAssistOppositeSideMode. The mode TRUCK_AND_LOGIC additionally
        /// requires OppositeSideLocCheckComponent.
        /// </summary>
        private const string INI_PICKING_ASSIST_OPPOSITE_SIDE_MODE = "OppositeSideMode";
        private const string INI_PICKING_ASSIST_OPPOSITE_SIDE_LOC_CHECK_COMPONENT = "OppositeSideLocCheckComponent";

        private const string INI_RS232_SEND_SECTION = "Rs232Send";
        /// <summary>
        /// An empty Rs232SendComponentName disables the Rs232Send section; its other keys are read
        /// only when the name is set.
        /// </summary>
        private const string INI_RS232_SEND_COMPONENT_NAME = "Rs232SendComponentName";
        private const string INI_RS232_SEND_TRIGGERING_ACTION_GROUP_REGEX = "Rs232SendTriggeringActionGroupRegex";
        private const string INI_RS232_SEND_CONTENT = "Rs232SendContent";
        private const string INI_RS232_SEND_OSD_TEXT_TO_SHOW = "Rs232SendOsdTextToShow";
        private const string INI_RS232_SEND_REPLACE_CONTROL_CHARACTER = "ReplaceControlCharacterOnPos1InWholeDataWithAsciiNum";
        /// <summary>
        /// The replace-control-character value is read in the range -1 to 255, with -1 as preset.
        /// </summary>
        private const int INI_RS232_SEND_REPLACE_CONTROL_CHAR_DEFAULT = -1;

        private const string INI_AUTO_ID_DATA_RECEIVED_SECTION = "AutoIdDataReceived";
        private const string INI_AUTO_ID_TRIGGER_SECTION = "AutoIdTrigger";
        /// <summary>
        /// RegexAutoIdDataIn and MaximumIndexOfARegexGroups live in the AutoIdDataReceived section
        /// and feed the a group descriptor.
        /// </summary>
        private const string INI_AUTO_ID_REGEX_AUTO_ID_DATA_IN = "RegexAutoIdDataIn";
        private const string INI_AUTO_ID_MAX_INDEX_OF_A_REGEX_GROUPS = "MaximumIndexOfARegexGroups";
        private const string INI_AUTO_ID_NUMBER_OF_AUTO_ID_TRIGGER_SECTIONS = "NumberOfAutoIdTriggerSections";
        /// <summary>
        /// NumberOfAutoIdTriggerSections is preset to 0, which means no trigger sections are read
        /// and no auto-ID entries are created.
        /// </summary>
        private const int INI_AUTO_ID_NUMBER_OF_AUTO_ID_TRIGGER_SECTIONS_DEFAULT = 0;
        /// <summary>
        /// Trigger sections are numbered from 1, for example AutoIdTriggerSection_1. Their group
        /// checks are numbered the same way, giving keys like GroupCheck_1_GroupName and
        /// GroupCheck_1_GroupValueRegexToMatch.
        /// </summary>
        private const string INI_AUTO_ID_TRIGGER_SECTION_PREFIX = "AutoIdTriggerSection_";
        private const string INI_AUTO_ID_EVENT_THAT_TRIGGERS = "EventThatTriggers";
        private const string INI_AUTO_ID_NUMBER_OF_GROUP_CHECKS = "NumberOfGroupChecks";
        private const string INI_AUTO_ID_GROUP_CHECK_PREFIX = "GroupCheck_";
        private const string INI_AUTO_ID_GROUP_CHECK_NAME_SUFFIX = "_GroupName";
        private const string INI_AUTO_ID_GROUP_CHECK_VALUE_TO_MATCH_SUFFIX = "_GroupValueRegexToMatch";
        private const string INI_AUTO_ID_GROUP_CHECK_NEGATE_REGEX_SUFFIX = "_NegateRegex";
        /// <summary>
        /// Auto-ID trigger entries always get these two presets, because their ini sections are not
        /// read for repeat or delay keys.
        /// </summary>
        private const bool INI_AUTO_ID_OPTIONAL_REPEAT_REPLY_SAME_JOB_DEFAULT = false;
        private const int INI_AUTO_ID_OPTIONAL_DELAY_OF_RELPY_IN_MS_DEFAULT = 0;
        private const string INI_AUTO_ID_RECIPIENT_COMPONENT = "AutoIdRecipientComponentName";
        /// <summary>
        /// Device and command names are free strings, trimmed, and empty when absent.
        /// </summary>
        private const string INI_AUTO_ID_DEVICE_NAME = "DeviceName";
        private const string INI_AUTO_ID_COMMAND_NAME = "CommandName";

        private const string INI_CE_COUNTER_SECTION = "CeCounter";
        /// <summary>
        /// CE counting is active exactly when CeCounterComponentName is non-empty.
        /// </summary>
        private const string INI_CE_COUNTER_COMPONENT_NAME = "CeCounterComponentName";
        /// <summary>
        /// CeCounterActiveActionRegexToMatch starts as .* before its optional read, so a missing
        /// key leaves it matching everything.
        /// </summary>
        private const string INI_CE_COUNTER_ACTIVE_ACTION_REGEX = "CeCounterActiveActionRegexToMatch";

        private const string INI_TRUCK_ANSWER_SECTION = "TruckAnswer";
        /// <summary>
        /// NumberOfRepeating... is preset to 0. The waiting-time key becomes required only when
        /// that count is above 0; otherwise the waiting time is forced to 0.
        /// </summary>
        private const string INI_TRUCK_ANSWER_NUMBER_OF_REPEATING_ORDER = "NumberOfRepeatingOrderIfTruckAnswersWithInvalidTelegram";
        private const string INI_TRUCK_ANSWER_WAITING_TIME_IN_MS = "WaitingTimeBeforeSendingTheOrderAgainInMs";

        private const string INI_JH_WMS_SPECIFIC_SECTION = "JH_WMS_Specific";
        /// <summary>
        /// When this name is set, the named component is asked for a color text for each entry of
        /// colorsToRequest once the component receives the running command.
        /// </summary>
        private const string INI_JH_WMS_SPECIFIC_REQUEST_COLOR_REPLY_COMPONENT = "RequestColorReplyGroupsFromWmsComponentName";

        private const string INI_REPLIES_SECTION = "Replies";
        /// <summary>
        /// SkipRepliesForDriverRestartedJob is preset to false before its optional read.
        /// </summary>
        private const string INI_REPLIES_SKIP_REPLIES_FOR_DRIVER_RESTARTED_JOB = "SkipRepliesForDriverRestartedJob";
        private const bool INI_REPLIES_SKIP_REPLIES_FOR_DRIVER_RESTARTED_JOB_DEFAULT = false;
        /// <summary>
        /// A list of GlobalContext.Events names separated by comma or semicolon. For example,
        /// TRUCK_DONE;TRUCK_TIMEOUT gives two entries.
        /// </summary>
        private const string INI_REPLIES_OPTIONAL_USED_EVENTS_FOR_REPEAT_REPLY = "Optional_UsedEventsForRepeatReplyAfterReceivedSameJobAsLast";
        /// <summary>
        /// NumberOfReplySections is mandatory, even when its value is 0.
        /// </summary>
        private const string INI_REPLIES_NUMBER_OF_REPLY = "NumberOfReplySections";
        /// <summary>
        /// Reply sections are numbered from 1 (ReplySection_1, ...), whatever the number of auto-ID
        /// trigger entries that precede them in the combined list.
        /// </summary>
        private const string INI_REPLY_SECTION_PREFIX = "ReplySection_";
        private const string INI_REPLY_EVENT_THAT_TRIGGERS = "EventThatTriggers";
        private const string INI_REPLY_NUMBER_OF_GROUP_CHECKS = "NumberOfGroupChecks";
        private const string INI_REPLY_GROUP_CHECK_PREFIX = "GroupCheck_";
        private const string INI_REPLY_GROUP_CHECK_NAME_SUFFIX = "_GroupName";
        private const string INI_REPLY_GROUP_CHECK_VALUE_TO_MATCH_SUFFIX = "_GroupValueRegexToMatch";
        private const string INI_REPLY_GROUP_CHECK_NEGATE_REGEX_SUFFIX = "_NegateRegex";
        /// <summary>
        /// Per-section repeat flag. If any WMS reply section sets it, at least one of the
        /// repeat-reply equality flags must be true.
        /// </summary>
        private const string INI_REPLY_OPTIONAL_REPEAT_REPLY_SAME_JOB = "Optional_RepeatProcessingOfThisReplySection_AfterReceivedSameJobAsLast";
        /// <summary>
        /// Delay per reply section in milliseconds, read in the range 0 to Int32.MaxValue and
        /// preset to 0.
        /// </summary>
        private const string INI_REPLY_OPTIONAL_DELAY_OF_REPLY_IN_MS = "OptionalDelayOfReplyInMS";
        private const bool INI_REPLY_OPTIONAL_REPEAT_REPLY_SAME_JOB_DEFAULT = false;
        private const int INI_REPLY_OPTIONAL_DELAY_OF_REPLY_IN_MS_DEFAULT = 0;
        private const string INI_REPLY_OPTIONAL_IS_UTC_TIME = "OptionalIsUtcTime";
        /// <summary>
        /// OptionalIsUtcTime is read only for WMS reply sections and is preset to false.
        /// </summary>
        private const bool INI_REPLY_OPTIONAL_IS_UTC_TIME_DEFAULT = false;
        private const string INI_REPLY_RECIPIENT_COMPONENT = "ReplyRecipientComponentName";
        /// <summary>
        /// A non-empty individual addressee makes getAssertionList request wmsSendReply version 1.1
        /// instead of 1.0 from that recipient.
        /// </summary>
        private const string INI_REPLY_OPTIONAL_INDIVIDUAL_ADDRESSEE = "Optional_IndividualAddressee";
        private const string INI_REPLY_TEXT_TO_SEND = "ReplyTextToSend";

        private const string INI_OSD_SECTION = "Osd";
        /// <summary>
        /// Seconds per OSD item. Entries store their duration in milliseconds, so 5 seconds becomes
        /// 5000.
        /// </summary>
        private const string INI_OSD_SHOW_EACH_ITEM_FOR_SECONDS = "ShowEachItemForSeconds";
        private const string INI_OSD_USE_STANDARD = "UseOsdStandardSection";
        /// <summary>
        /// The OSD standard section is used unless it is explicitly switched off.
        /// </summary>
        private const bool INI_OSD_USE_OSD_STANDARD_DEFAULT = true;
        /// <summary>
        /// The count of individual OSD sections is mandatory, but those sections are only read when
        /// SendToOnScreenDisplay is true.
        /// </summary>
        private const string INI_OSD_NUMBER_OF_INDIVIDUAL_OSD_SECTIONS = "NumberOfIndividualOsdSections";
        private const string INI_OSD_SECTION_PREFIX = "OsdSection_";
        private const string INI_OSD_EVENT_THAT_TRIGGERS = "EventThatTriggers";
        private const string INI_OSD_NUMBER_OF_GROUP_CHECKS = "NumberOfGroupChecks";
        private const string INI_OSD_GROUP_CHECK_PREFIX = "GroupCheck_";
        private const string INI_OSD_GROUP_CHECK_NAME_SUFFIX = "_GroupName";
        private const string INI_OSD_GROUP_CHECK_VALUE_TO_MATCH_SUFFIX = "_GroupValueRegexToMatch";
        private const string INI_OSD_GROUP_CHECK_NEGATE_REGEX_SUFFIX = "_NegateRegex";
        private const bool INI_OSD_OPTIONAL_REPEAT_REPLY_SAME_JOB_DEFAULT = false;
        private const int INI_OSD_OPTIONAL_DELAY_OF_REPLY_IN_MS_DEFAULT = 0;
        private const string INI_OSD_RECIPIENT_COMPONENT = "OsdRecipientComponentName";
        private const string INI_OSD_TEXT_TO_SEND = "OsdTextToSend";

        /// <summary>
        /// Standard OSD texts: each non-empty text yields one generated OSD entry, and an empty
        /// text yields none.
        /// </summary>
        private const string INI_OSD_STANDARD_SECTION = "OsdStandardSection";
        private const string INI_OSD_STANDARD_SHOW_MAIN_JOB_PARSE_ERROR = "OsdShowMainJobParseError";
        /// <summary>
        /// Main-job parse errors are shown by default, while truck reply message errors are hidden
        /// by default.
        /// </summary>
        private const bool INI_OSD_STANDARD_SHOW_MAIN_JOB_PARSE_ERROR_DEFAULT = true;
        private const string INI_OSD_STANDARD_SHOW_TRUCK_REPLY_MESSAGE_ERRORS = "OsdShowTruckReplyMessageErrors";
        private const bool INI_OSD_STANDARD_SHOW_TRUCK_REPLY_MESSAGE_ERRORS_DEFAULT = false;
        private const string INI_OSD_STANDARD_TEXT_RETRIEVAL = "OsdTextOnNew_Retrieval";
        private const string INI_OSD_STANDARD_TEXT_PUTAWAY = "OsdTextOnNew_PutAway";
        private const string INI_OSD_STANDARD_TEXT_LOAD_SENSOR_DEPENDENT = "OsdTextOnNew_RetrievalOrPutAwayLoadSensorDependent";
        private const string INI_OSD_STANDARD_TEXT_RELOCATION = "OsdTextOnNew_Relocation";
        private const string INI_OSD_STANDARD_TEXT_ORDER_PICKING = "OsdTextOnNew_OrderPicking";
        private const string INI_OSD_STANDARD_TEXT_GO_TO_POS_WITH_CABIN = "OsdTextOnNew_GoToPositionWithCabin";
        private const string INI_OSD_STANDARD_TEXT_GO_TO_POS_WITH_FORKS = "OsdTextOnNew_GoToPositionWithForks";
        private const string INI_OSD_STANDARD_TEXT_ONE_UNGUIDED_RUN = "OsdTextOnNew_OneUnguidedRun";
        private const string INI_OSD_STANDARD_TEXT_DELETE = "OsdTextOnNew_Delete";
        private const string INI_OSD_STANDARD_TEXT_EMPTY_PAL_COLLECT = "OsdTextOnNew_EmptyPalCollect";
        private const string INI_OSD_STANDARD_TEXT_STOP_REPLY = "OsdTextOnNew_StopReply";
        private const string INI_OSD_STANDARD_TEXT_QUIT_WAREHOUSE_NAVIGATION = "OsdTextOnNew_QuitWarehouseNavigation";
        private const string INI_OSD_STANDARD_TEXT_PUTAWAY_TO_LAST_PICKING_OR_RETRIEVAL = "OsdTextOnNew_PutawayToLastPickingOrRetrieval";
        private const string INI_OSD_STANDARD_TEXT_PICKING_AT_LAST_POSITION = "OsdTextOnNew_PickingAtLastPosition";
        private const string INI_OSD_STANDARD_TEXT_RETRIEVAL_AT_LAST_POSITION = "OsdTextOnNew_RetrievalAtLastPosition";
        private const string INI_OSD_STANDARD_TEXT_GO_TO_LAST_POS_WITH_CABIN = "OsdTextOnNew_GoToLastPositionWithCabin";
        private const string INI_OSD_STANDARD_TEXT_GO_TO_LAST_POS_WITH_FORKS = "OsdTextOnNew_GoToLastPositionWithForks";
        private const string INI_OSD_STANDARD_TEXT_PUTAWAY_NOT_POSSIBLE_YET = "OsdTextOnNew_PutAwayNotPossibleYet";
        private const string INI_OSD_STANDARD_TEXT_RETRIEVAL_NOT_POSSIBLE_YET = "OsdTextOnNew_RetrievalNotPossibleYet";
        private const string INI_OSD_STANDARD_TEXT_JOB_ACCEPTED_BUT_REQUIRED_TURN = "OsdTextOnNew_JobAcceptedButRequiredTurn";
        private const string INI_OSD_STANDARD_TEXT_TRUCK_REQUIRED_TURN_FORKS = "OsdTextOnNew_TruckRequireTurnForks";
        private const string INI_OSD_STANDARD_TEXT_PICKING_ASSIST_OTHER_SIDE = "OsdTextOnNew_PickingAssistOtherSide";
        private const string INI_OSD_STANDARD_TEXT_PICKING_ASSIST_SAME_POS = "OsdTextOnNew_PickingAssistSamePosition";
        private const string INI_OSD_STANDARD_TEXT_INVALID_WMS_DATA = "OsdTextOnNew_InvalidWmsData";
        private const string INI_OSD_STANDARD_TEXT_CONVERSION_FAILED = "OsdTextOnNew_ConversionFailed";
        private const string INI_OSD_STANDARD_TEXT_Y_MATCH_FAILED = "OsdTextOnNew_YMatchFailed";
        private const string INI_OSD_STANDARD_TEXT_INVALID_ACTION = "OsdTextOnNew_NoMatchForInvalidAction";
        private const string INI_OSD_STANDARD_TEXT_INVALID_EMPTY_PAL_COLLECT_HEIGHT_OFFSET = "OsdTextOnNew_InvalidEmptyPalCollectHeightOffset";
        private const string INI_OSD_STANDARD_TEXT_GO_TO_LAST_POS_NOT_POSSIBLE = "OsdTextOnNew_GoToLastPosNotPossible";

        /// <summary>
        /// Texts for the permanent truck status display, one per truck status event. Empty texts
        /// are skipped when the entries are built.
        /// </summary>
        private const string INI_OSD_TRUCK_STATUS_VIEW_SECTION = "OsdTruckStatusView";
        private const string INI_OSD_TRUCK_STATUS_VIEW_NEW_JOB = "NewJob";
        private const string INI_OSD_TRUCK_STATUS_VIEW_NEW_JOB_ACCEPTED = "NewJobAccepted";
        private const string INI_OSD_TRUCK_STATUS_VIEW_NEW_JOB_ACCEPTED_TURN_REQUIRED = "NewJobAcceptedTurnRequired";
        private const string INI_OSD_TRUCK_STATUS_VIEW_POS_REACHED = "PositionReached";
        private const string INI_OSD_TRUCK_STATUS_VIEW_TURN_POS_REACHED = "TurnPositionReached";
        private const string INI_OSD_TRUCK_STATUS_VIEW_ORDER_DONE = "OrderDone";
        private const string INI_OSD_TRUCK_STATUS_VIEW_TURN_DONE = "TurnDone";
        private const string INI_OSD_TRUCK_STATUS_VIEW_AFTER_TURN_ORIGINAL_JOB_ACCEPTED = "AfterTurnOriginalJobAccepted";
        private const string INI_OSD_TRUCK_STATUS_VIEW_CANCELLED_BY_DRIVER = "CancelledByDriver";
        private const string INI_OSD_TRUCK_STATUS_VIEW_RESTARTED_BY_DRIVER = "RestartedByDriver";
        private const string INI_OSD_TRUCK_STATUS_VIEW_GLOBAL_TIMEOUT = "GlobalTimeout";
        private const string INI_OSD_TRUCK_STATUS_VIEW_GENERAL_ERROR = "GeneralError";
        private const string INI_OSD_TRUCK_STATUS_VIEW_UNEXPECTED_STATE = "TruckInUnexpectedState";
        private const string INI_OSD_TRUCK_STATUS_VIEW_CONNECTION_TIMEOUT = "ConnectionTimeout";
        private const string INI_OSD_TRUCK_STATUS_VIEW_WRONG_TELEGRAM = "WrongTelegram";
        private const string INI_OSD_TRUCK_STATUS_VIEW_PUTAWAY_NOT_POSSIBLE = "PutAwayNotPossible_NoPalletOnForks";
        private const string INI_OSD_TRUCK_STATUS_VIEW_RETRIEVAL_NOT_POSSIBLE = "RetrievalNotPossible_OtherPalletOnForks";

        /// <summary>
        /// A configured action regex equal to this text counts as not configured.
        /// </summary>
        private const string NOT_DEFINED = "not_defined";

        /* (end) constants for ini file */

        /* (start) constants for rs232send */
        private const int RS_232_SEND_CTRL_CHAR_MIN = -1;
        /// <summary>
        /// Upper bound of the replace-control-character value. With the lower bound -1 (also the
        /// preset) it admits the byte values 0 to 255 plus -1.
        /// </summary>
        private const int RS_232_SEND_CTRL_CHAR_MAX = 255;
        /* (end) constants for rs232send */

        /* (start) constants for message and content handling */
        //reply-codes for Rs232Send
        private const int RS_232_REPLY_OK = 0;
        /// <summary>
        /// Status codes of rs232Send replies. processRs232SendReply writes a detailed log line for
        /// RS_232_REPLY_OK and an error log line for each other code.
        /// </summary>
        private const int RS_232_REPLY_INVALID_REQUEST_MSG = 1;
        private const int RS_232_REPLY_PORT_NOT_OPEN = 2;
        private const int RS_232_REPLY_OTHER_ERROR = 3;
        //reply-codes for Sick Auto-Id
        private const int SICK_COMMAND_OK = 0;
        /// <summary>
        /// Status codes of sickSendCommand replies. OK and OTHER_ERROR are also the status values
        /// this component sends back in its own wmsSendReply replies.
        /// </summary>
        private const int SICK_COMMAND_TIMEOUT = 1;
        private const int SICK_COMMAND_UNKNOWN_DEVICE_NAME = 2;
        private const int SICK_COMMAND_UNKNOWN_COMMAND = 3;
        private const int SICK_COMMAND_OTHER_ERROR = 99;        // 99 is also as other error

        //truck information codes
        private const int INFO_CODE_IN_EXPECTED_ACTION = 1;
        /// <summary>
        /// A matching truck information message with INFO_CODE_POSITION goes to the location
        /// wrapper. Any other matching code goes to the truck answer wrapper, except
        /// INFO_CODE_IN_EXPECTED_ACTION for ACTION_GET_POSITION, which is ignored.
        /// </summary>
        private const int INFO_CODE_POSITION = 80;
        private const int ACTION_GET_POSITION = 40;

        // used constants msg-handling
        private const int INIT_MSG_ID_NOT_VALID = -1;

        //which data type does the message type have?
        private const int RS232_DATA_RECEIVED_AS_STRING = 0;
        /// <summary>
        /// Selector found in element 0 of an rs232DataReceived payload; it says whether element 1
        /// holds a string or a byte array.
        /// </summary>
        private const int RS232_DATA_RECEIVED_AS_BYTE_ARRAY = 1;
        /* (end) constants for message and content handling */

        //general
        private const string REGEX_EVERYTHING = ".*";

        //OSD-Prozess
        private const int OSD_STYLE_GROUP_DEFAULT = 0;
        /// <summary>
        /// OSD style groups: error-type events get OSD_STYLE_GROUP_ERROR and everything else the
        /// default. Permanent truck-status entries pass the literal 2 instead.
        /// </summary>
        private const int OSD_STYLE_GROUP_ERROR = 1;
        #endregion [CONSTANTS]

        #region [VARIABLES]
        // other variables
        private readonly Hashtable openColorRequests = new Hashtable();
        #endregion [VARIABLES]

        #region [CONSTRUCTOR]
        /// <summary>
        /// Seeds the shared value table of GlobalContext with named control characters and empty
        /// date and time keys, then resets the last-order timestamp and records the internal name.
        /// Because GlobalContext is a process-wide singleton, these entries are visible to every
        /// class that reads the table.
        /// </summary>
        public RalnenorProzess(string myName) : base(myName) {
            //prepare global context
            GlobalContext.Instance.globalGroupValuesAndConstantsAndColors.Add("CR", Convert.ToChar(13).ToString());
            // CR, LF, CRLF, SPACE and TAB map these names to the characters 13, 10, 13 followed by
            // 10, space and 9 in the shared table.
            GlobalContext.Instance.globalGroupValuesAndConstantsAndColors.Add("LF", Convert.ToChar(10).ToString());
            GlobalContext.Instance.globalGroupValuesAndConstantsAndColors.Add("CRLF", Convert.ToChar(13).ToString() + Convert.ToChar(10).ToString());
            GlobalContext.Instance.globalGroupValuesAndConstantsAndColors.Add("SPACE", " ");
            GlobalContext.Instance.globalGroupValuesAndConstantsAndColors.Add("TAB", Convert.ToChar(9).ToString());
            // The date and time keys are registered with empty strings; this constructor only
            // creates the keys and does not set their values.
            GlobalContext.Instance.globalGroupValuesAndConstantsAndColors.Add("yyyy", "");
            GlobalContext.Instance.globalGroupValuesAndConstantsAndColors.Add("mm", "");
            GlobalContext.Instance.globalGroupValuesAndConstantsAndColors.Add("dd", "");
            GlobalContext.Instance.globalGroupValuesAndConstantsAndColors.Add("HH", "");
            GlobalContext.Instance.globalGroupValuesAndConstantsAndColors.Add("MM", "");
            GlobalContext.Instance.globalGroupValuesAndConstantsAndColors.Add("SS", "");
            GlobalContext.Instance.globalGroupValuesAndConstantsAndColors.Add("MMM", "");
            GlobalContext.Instance.globalGroupValuesAndConstantsAndColors.Add("D", "");
            GlobalContext.Instance.globalGroupValuesAndConstantsAndColors.Add("unixTimestamp", "");
            // The last-order timestamp starts at 0 for a freshly constructed component.
            GlobalContext.Instance.timestampOfLastOrder = 0;
            // Stores the internal component name in GlobalContext so code outside this class can
            // use it.
            GlobalContext.Instance.internalName = getInternalName();
        }
        #endregion [CONSTRUCTOR]

        #region [HELPER: INI-FILE]
        /// <summary>
        /// Reads every configuration value into GlobalContext and checks the rules between them.
        /// For most optional values the field gets its preset first and the helper then overwrites
        /// it by ref. Each helper returns false after showing its own message box, and the first
        /// false ends the whole pass with false. Rules that span several keys are checked right
        /// after those keys and report through a translated message keyed like ErrorSkipJob, with
        /// %1 replaced by the internal name. The order of the blocks matters, because the
        /// reply-section blocks append to one shared list.
        /// </summary>
        public override bool processIniFileAndVerifyAllData() {
            try {
                /* (start) check ini file for mandatory and optional sections and values */
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_TEST_MODUS, ref GlobalContext.Instance.iniGeneralIsTestModus)) return false;
                // The field is reset before each optional read, so a repeated call does not keep a
                // value from an earlier configuration.
                GlobalContext.Instance.iniGeneralOptionalWaitingTimeInMsToHandleVariousTelegramsAtTheSameTime = 0;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_OPTIONAL_WAITING_TIME, 0, Int32.MaxValue, ref GlobalContext.Instance.iniGeneralOptionalWaitingTimeInMsToHandleVariousTelegramsAtTheSameTime)) return false;
                GlobalContext.Instance.iniGeneralSendToTruck = INI_GENERAL_USE_TRUCK_DEFAULT;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_USE_TRUCK, ref GlobalContext.Instance.iniGeneralSendToTruck)) return false;
                GlobalContext.Instance.iniGeneralSendToMessageBox = INI_GENERAL_USE_MSGBOX_DEFAULT;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_USE_MSGBOX, ref GlobalContext.Instance.iniGeneralSendToMessageBox)) return false;
                GlobalContext.Instance.iniGeneralSendToOnScreenDisplay = INI_GENERAL_USE_OSD_DEFAULT;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_USE_OSD, ref GlobalContext.Instance.iniGeneralSendToOnScreenDisplay)) return false;
                GlobalContext.Instance.iniGeneralSendToPermanentOsdTruckStatusDisplay = INI_GENERAL_USE_PERMANENT_OSD_DEFAULT;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_USE_PERMANENT_OSD, ref GlobalContext.Instance.iniGeneralSendToPermanentOsdTruckStatusDisplay)) return false;
                GlobalContext.Instance.iniGeneralOsdComponentName = string.Empty;
                if (!LogistikInterface.LIStaticHelpers.getComponentNameFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_OSD_COMPONENT_NAME, false, false, ref GlobalContext.Instance.iniGeneralOsdComponentName)) return false;
                GlobalContext.Instance.iniGeneralConversionComponentName = string.Empty;
                if (!LogistikInterface.LIStaticHelpers.getComponentNameFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_CONVERSION_COMPONENT_NAME, false, false, ref GlobalContext.Instance.iniGeneralConversionComponentName)) return false;
                GlobalContext.Instance.iniGeneralTruckComponentName = string.Empty;
                // The truck component name is mandatory only when sending to the truck is enabled,
                // because SendToTruck is passed as the mandatory argument.
                if (!LogistikInterface.LIStaticHelpers.getComponentNameFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_TRUCK_COMPONENT_NAME, GlobalContext.Instance.iniGeneralSendToTruck, false, ref GlobalContext.Instance.iniGeneralTruckComponentName)) return false;
                GlobalContext.Instance.iniGeneralOptionalTruckComponentNameForPosReq = string.Empty;
                // This read uses an overload with one boolean fewer than the neighbouring
                // component-name reads.
                if (!LogistikInterface.LIStaticHelpers.getComponentNameFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_OPTIONAL_TRUCK_COMPONENT_NAME_FOR_POS_REQ, false, ref GlobalContext.Instance.iniGeneralOptionalTruckComponentNameForPosReq)) return false;
                GlobalContext.Instance.iniGeneralOptionalPreCheckedRegexIgnoreDataIn = null;
                if (!LogistikInterface.LIStaticHelpers.getRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_OPTIONAL_PRE_CHECKED_REGEX_IGNORE, false, true, false, ref GlobalContext.Instance.iniGeneralOptionalPreCheckedRegexIgnoreDataIn)) return false;
                // An empty ignore rule becomes null, so later code treats "no rule" and "empty
                // rule" alike.
                if (GlobalContext.Instance.iniGeneralOptionalPreCheckedRegexIgnoreDataIn != null && GlobalContext.Instance.iniGeneralOptionalPreCheckedRegexIgnoreDataIn.Equals(string.Empty)) GlobalContext.Instance.iniGeneralOptionalPreCheckedRegexIgnoreDataIn = null;
                GlobalContext.Instance.iniGeneralOptionalSendErrorIfRegexDataInNotMatch = INI_GENERAL_OPTIONAL_SEND_ERROR_IF_REGEX_DATA_NO_MATCH_DEFAULT;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_OPTIONAL_SEND_ERROR_IF_REGEX_DATA_NOT_MATCH, ref GlobalContext.Instance.iniGeneralOptionalSendErrorIfRegexDataInNotMatch)) return false;
                // No preset is assigned here, because a failed mandatory read aborts the pass
                // anyway.
                if (!LogistikInterface.LIStaticHelpers.getMandatoryRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_REGEX_DATA_IN, false, true, ref GlobalContext.Instance.iniGeneralRegexDataIn)) return false;
                GlobalContext.Instance.iniGeneralMaximumIndexOfXRegexGroups = INI_GENERAL_MAX_INDEX_DEFAULT;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_MAX_INDEX_OF_X_REGEX_GROUPS, 0, Int32.MaxValue, ref GlobalContext.Instance.iniGeneralMaximumIndexOfXRegexGroups)) return false;
                GlobalContext.Instance.iniGeneralMaximumIndexOfGRegexGroups = INI_GENERAL_MAX_INDEX_DEFAULT;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_MAX_INDEX_OF_G_REGEX_GROUPS, 0, Int32.MaxValue, ref GlobalContext.Instance.iniGeneralMaximumIndexOfGRegexGroups)) return false;
                GlobalContext.Instance.iniGeneralOptionalRegexNoTransmissionToTruck = null;
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_OPTIONAL_REGEX_NO_TRANSMISSION_TO_TRUCK, false, true, ref GlobalContext.Instance.iniGeneralOptionalRegexNoTransmissionToTruck)) return false;
                if (GlobalContext.Instance.iniGeneralOptionalRegexNoTransmissionToTruck != null && GlobalContext.Instance.iniGeneralOptionalRegexNoTransmissionToTruck.Equals(string.Empty)) GlobalContext.Instance.iniGeneralOptionalRegexNoTransmissionToTruck = null;
                // The storage location must be non-empty. The three variants below are read
                // directly and trimmed, so a missing key leaves an empty string rather than an
                // error.
                if (!LogistikInterface.LIStaticHelpers.getNonEmptyStringFromIniAndShowMessageBoxes(getInternalName(), INI_GENERAL_SECTION, INI_GENERAL_STORAGE_LOCATION, true, ref GlobalContext.Instance.iniGeneralStorageLocation)) return false;
                GlobalContext.Instance.iniGeneralStorageLocationTurn = string.Empty;
                GlobalContext.Instance.iniGeneralStorageLocationTurn = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_GENERAL_SECTION, INI_GENERAL_STORAGE_LOCATION_TURN, string.Empty).Trim();
                GlobalContext.Instance.iniGeneralStorageLocationRelocationTo = string.Empty;
                GlobalContext.Instance.iniGeneralStorageLocationRelocationTo = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_GENERAL_SECTION, INI_GENERAL_STORAGE_LOCATION_RELOCATION_TO, string.Empty).Trim();
                GlobalContext.Instance.iniGeneralStorageLocationRelocationToTurn = string.Empty;
                GlobalContext.Instance.iniGeneralStorageLocationRelocationToTurn = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_GENERAL_SECTION, INI_GENERAL_STORAGE_LOCATION_RELOCATION_TO_TURN, string.Empty).Trim();
                // Configures the x group descriptor from the maximum index just read. For example,
                // MaximumIndexOfXRegexGroups=5 gives minValue 1, maxValue 5, prefix x and a stop
                // count of 5.
                GlobalContext.Instance.iniRegexGroupVarX.minValue = 1;
                GlobalContext.Instance.iniRegexGroupVarX.maxValue = GlobalContext.Instance.iniGeneralMaximumIndexOfXRegexGroups;
                GlobalContext.Instance.iniRegexGroupVarX.prefix_text = "x";
                GlobalContext.Instance.iniRegexGroupVarX.stopCheckingAfterThisAmountOfNoMatches = GlobalContext.Instance.iniGeneralMaximumIndexOfXRegexGroups;
                GlobalContext.Instance.iniRegexGroupVarG.minValue = 1;
                // The g descriptor mirrors the x descriptor with its own maximum and the prefix g.
                GlobalContext.Instance.iniRegexGroupVarG.maxValue = GlobalContext.Instance.iniGeneralMaximumIndexOfGRegexGroups;
                GlobalContext.Instance.iniRegexGroupVarG.prefix_text = "g";
                GlobalContext.Instance.iniRegexGroupVarG.stopCheckingAfterThisAmountOfNoMatches = GlobalContext.Instance.iniGeneralMaximumIndexOfGRegexGroups;

                // All post-processing fields are cleared before the branch, so the disabled path
                // leaves them null or empty rather than stale.
                GlobalContext.Instance.iniPostProcessingPostConversionRegexDataIn = null;
                GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInTurn = null;
                GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInRelocation = null;
                GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInRelocationTurn = null;
                GlobalContext.Instance.iniPostProcessingMaximumIndexOfYRegexGroups = 0;
                GlobalContext.Instance.iniPostProcessingStorageLocationSendToTruck = string.Empty;
                GlobalContext.Instance.iniPostProcessingStorageLocationSendToTruckTurn = string.Empty;
                GlobalContext.Instance.iniPostProcessingStorageLocationRelocationSendToTruck = string.Empty;
                GlobalContext.Instance.iniPostProcessingStorageLocationRelocationSendToTruckTurn = string.Empty;
                // With no conversion component there is nothing to post-process, and the section
                // is not read at all.
                if (GlobalContext.Instance.iniGeneralConversionComponentName != null && GlobalContext.Instance.iniGeneralConversionComponentName.Equals(string.Empty)) {
                    GlobalContext.Instance.isPostProcessingUsed = false;
                } else {
                    // The four post-conversion regexes are optional; each may come back null,
                    // empty or set.
                    if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_POST_PROCESSING_SECTION, INI_POST_PROCESSING_REGEX_DATA_IN, false, true, ref GlobalContext.Instance.iniPostProcessingPostConversionRegexDataIn)) return false;
                    if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_POST_PROCESSING_SECTION, INI_POST_PROCESSING_REGEX_DATA_IN_TURN, false, true, ref GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInTurn)) return false;
                    if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_POST_PROCESSING_SECTION, INI_POST_PROCESSING_REGEX_DATA_IN_RELOCATION, false, true, ref GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInRelocation)) return false;
                    if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_POST_PROCESSING_SECTION, INI_POST_PROCESSING_REGEX_DATA_IN_RELOCATION_TURN, false, true, ref GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInRelocationTurn)) return false;
                    // If none of the four was found, post-processing is off and the Y maximum and
                    // SendToTruck strings keep their cleared values.
                    if (GlobalContext.Instance.iniPostProcessingPostConversionRegexDataIn == null && GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInRelocation == null && GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInTurn == null && GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInRelocationTurn == null) {
                        GlobalContext.Instance.isPostProcessingUsed = false;
                    } else {
                        // Past this point at least one regex was returned, possibly empty, so the
                        // Y maximum and the four SendToTruck strings are read.
                        if (!LogistikInterface.LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_POST_PROCESSING_SECTION, INI_POST_PROCESSING_MAX_INDEX_OF_Y_REGEX_GROUPS, 0, Int32.MaxValue, ref GlobalContext.Instance.iniPostProcessingMaximumIndexOfYRegexGroups)) return false;
                        GlobalContext.Instance.iniPostProcessingStorageLocationSendToTruck = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_POST_PROCESSING_SECTION, INI_POST_PROCESSING_STORAGE_LOCATION_SEND_TO_TRUCK, string.Empty).Trim();
                        GlobalContext.Instance.iniPostProcessingStorageLocationSendToTruckTurn = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_POST_PROCESSING_SECTION, INI_POST_PROCESSING_STORAGE_LOCATION_SEND_TO_TRUCK_TURN, string.Empty).Trim();
                        GlobalContext.Instance.iniPostProcessingStorageLocationRelocationSendToTruck = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_POST_PROCESSING_SECTION, INI_POST_PROCESSING_STORAGE_LOCATION_RELOCATION_SEND_TO_TRUCK, string.Empty).Trim();
                        GlobalContext.Instance.iniPostProcessingStorageLocationRelocationSendToTruckTurn = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_POST_PROCESSING_SECTION, INI_POST_PROCESSING_STORAGE_LOCATION_RELOCATION_SEND_TO_TRUCK_TURN, string.Empty).Trim();

                        // Empty regexes are turned into null here, so the pairing rule and the
                        // final all-null test below see only null or a real rule.
                        if (GlobalContext.Instance.iniPostProcessingPostConversionRegexDataIn != null && GlobalContext.Instance.iniPostProcessingPostConversionRegexDataIn.Equals(string.Empty)) {
                            GlobalContext.Instance.iniPostProcessingPostConversionRegexDataIn = null;
                        }
                        if (GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInTurn != null && GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInTurn.Equals(string.Empty)) {
                            GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInTurn = null;
                        }
                        if (GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInRelocation != null && GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInRelocation.Equals(string.Empty)) {
                            GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInRelocation = null;
                        }
                        if (GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInRelocationTurn != null && GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInRelocationTurn.Equals(string.Empty)) {
                            GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInRelocationTurn = null;
                        }

                        // Every regex still in use needs its own non-empty SendToTruck string. For
                        // example, a set PostConversionRegexDataInTurn with an empty
                        // StorageLocationSendToTruckTurn fails with ErrorPostProcessing.
                        if (((GlobalContext.Instance.iniPostProcessingPostConversionRegexDataIn != null && GlobalContext.Instance.iniPostProcessingStorageLocationSendToTruck.Equals(string.Empty)) ||
                             (GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInTurn != null && GlobalContext.Instance.iniPostProcessingStorageLocationSendToTruckTurn.Equals(string.Empty)) ||
                             (GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInRelocation != null && GlobalContext.Instance.iniPostProcessingStorageLocationRelocationSendToTruck.Equals(string.Empty)) ||
                             (GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInRelocationTurn != null && GlobalContext.Instance.iniPostProcessingStorageLocationRelocationSendToTruckTurn.Equals(string.Empty)))) {
                            LogistikInterface.LIStaticHelpers.showPlainMsgBox(LogistikInterface.LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorPostProcessing").Replace("%1", getInternalName()));
                            return false;
                        }
                        // After normalization all four can be null, when every returned rule was
                        // empty; post-processing is then off after all.
                        if (GlobalContext.Instance.iniPostProcessingPostConversionRegexDataIn == null && GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInTurn == null && GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInRelocation == null && GlobalContext.Instance.iniPostProcessingPostConversionRegexDataInRelocationTurn == null) {
                            GlobalContext.Instance.isPostProcessingUsed = false;
                        } else {
                            // A post-processing regex in use with a Y maximum of 0 fails with
                            // ErrorPostProcessingMaxIndex.
                            if (GlobalContext.Instance.iniPostProcessingMaximumIndexOfYRegexGroups == 0) {
                                LogistikInterface.LIStaticHelpers.showPlainMsgBox(LogistikInterface.LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorPostProcessingMaxIndex").Replace("%1", getInternalName()));
                                return false;
                            }
                            // Post-processing counts as used only when at least one regex survived
                            // normalization and the Y maximum is above 0.
                            GlobalContext.Instance.isPostProcessingUsed = true;
                        }
                    }
                }
                // The y descriptor is set on every path; when post-processing is off its maximum
                // and stop count are 0.
                GlobalContext.Instance.iniRegexGroupVarY.minValue = 1;
                GlobalContext.Instance.iniRegexGroupVarY.maxValue = GlobalContext.Instance.iniPostProcessingMaximumIndexOfYRegexGroups;
                GlobalContext.Instance.iniRegexGroupVarY.prefix_text = "y";
                GlobalContext.Instance.iniRegexGroupVarY.stopCheckingAfterThisAmountOfNoMatches = GlobalContext.Instance.iniPostProcessingMaximumIndexOfYRegexGroups;

                // The skip-equality and repeat-reply-equality flags are read from two different
                // sections with the same three key names.
                GlobalContext.Instance.iniEqualitySkipCurrentJobIdEqualsLastJobId = INI_EQUALITY_DEFAULT;
                GlobalContext.Instance.iniEqualitySkipCurrentStorageLocEqualsLastStorageLoc = INI_EQUALITY_DEFAULT;
                GlobalContext.Instance.iniEqualitySkipCurrentActionEqualsLastAction = INI_EQUALITY_DEFAULT;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_EQUALITY_FOR_SKIP_SECTION, INI_EQUALITY_FOR_SKIP_JOB_ID_EQUALS, ref GlobalContext.Instance.iniEqualitySkipCurrentJobIdEqualsLastJobId)) return false;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_EQUALITY_FOR_SKIP_SECTION, INI_EQUALITY_FOR_SKIP_STORAGE_LOC_EQUALS, ref GlobalContext.Instance.iniEqualitySkipCurrentStorageLocEqualsLastStorageLoc)) return false;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_EQUALITY_FOR_SKIP_SECTION, INI_EQUALITY_FOR_SKIP_ACTION_EQUALS, ref GlobalContext.Instance.iniEqualitySkipCurrentActionEqualsLastAction)) return false;
                GlobalContext.Instance.iniEqualityReplyCurrentJobIdEqualsLastJobId = INI_EQUALITY_DEFAULT;
                GlobalContext.Instance.iniEqualityReplyCurrentStorageLocEqualsLastStorageLoc = INI_EQUALITY_DEFAULT;
                GlobalContext.Instance.iniEqualityReplyCurrentActionEqualsLastAction = INI_EQUALITY_DEFAULT;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_EQUALITY_FOR_REPEAT_REPLY_SECTION, INI_EQUALITY_FOR_REPEAT_REPLY_JOB_ID_EQUALS, ref GlobalContext.Instance.iniEqualityReplyCurrentJobIdEqualsLastJobId)) return false;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_EQUALITY_FOR_REPEAT_REPLY_SECTION, INI_EQUALITY_FOR_REPEAT_REPLY_STORAGE_LOC_EQUALS, ref GlobalContext.Instance.iniEqualityReplyCurrentStorageLocEqualsLastStorageLoc)) return false;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_EQUALITY_FOR_REPEAT_REPLY_SECTION, INI_EQUALITY_FOR_REPEAT_REPLY_ACTION_EQUALS, ref GlobalContext.Instance.iniEqualityReplyCurrentActionEqualsLastAction)) return false;

                GlobalContext.Instance.iniSkipJobIfCurrentAndLastJobAreEqual = INI_SKIP_JOB_DEFAULT;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_SKIP_JOB_SECTION,
                    INI_SKIP_JOB_IF_EQUAL, ref GlobalContext.Instance.iniSkipJobIfCurrentAndLastJobAreEqual)) return false;
                // Skipping equal jobs is pointless without a criterion, so SkipJob=true with all
                // three skip-equality flags false ends the pass with ErrorSkipJob.
                if (GlobalContext.Instance.iniSkipJobIfCurrentAndLastJobAreEqual && !GlobalContext.Instance.iniEqualitySkipCurrentActionEqualsLastAction
                    && !GlobalContext.Instance.iniEqualitySkipCurrentJobIdEqualsLastJobId && !GlobalContext.Instance.iniEqualitySkipCurrentStorageLocEqualsLastStorageLoc) {
                    LogistikInterface.LIStaticHelpers.showPlainMsgBox(LogistikInterface.LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorSkipJob").Replace("%1", getInternalName()));
                    return false;
                }

                // The default offset starts at -1 (disabled), and the changer count starts at 0.
                GlobalContext.Instance.iniEmptyPalDefaultEmptyPalStackingHeightOffsetInMm = INI_EMPTY_PAL_STACKING_DEFAULT_HEIGHT_OFFSET_DISABLED;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_EMPTY_PAL_STACKING_SECTION, INI_EMPTY_PAL_STACKING_DEFAULT_HEIGHT_OFFSET, 0, Int32.MaxValue, ref GlobalContext.Instance.iniEmptyPalDefaultEmptyPalStackingHeightOffsetInMm)) return false;
                GlobalContext.Instance.iniEmptyPalNumberOfDynamicOffsetChangers = INI_EMPTY_PAL_STACKING_DYNAMIC_OFFSET_CHANGERS_DISABLED;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_EMPTY_PAL_STACKING_SECTION, INI_EMPTY_PAL_STACKING_NUMBER_OF_DYNAMIC_OFFSET_CHANGERS, 0, Int32.MaxValue, ref GlobalContext.Instance.iniEmptyPalNumberOfDynamicOffsetChangers)) return false;
                // Dynamic changers adjust the default offset, so a positive changer count while
                // the default is still -1 fails with ErrorEmptyPalStacking.
                if (GlobalContext.Instance.iniEmptyPalDefaultEmptyPalStackingHeightOffsetInMm == INI_EMPTY_PAL_STACKING_DEFAULT_HEIGHT_OFFSET_DISABLED && GlobalContext.Instance.iniEmptyPalNumberOfDynamicOffsetChangers > 0) {
                    LogistikInterface.LIStaticHelpers.showPlainMsgBox(LogistikInterface.LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorEmptyPalStacking").Replace("%1", getInternalName()));
                    return false;
                }
                if (GlobalContext.Instance.iniEmptyPalNumberOfDynamicOffsetChangers == INI_EMPTY_PAL_STACKING_DYNAMIC_OFFSET_CHANGERS_DISABLED) {
                    // Zero changers leaves the changer array null rather than empty.
                    GlobalContext.Instance.iniEmptyPalDynamicOffsetChanger = null;
                } else {
                    // The array holds exactly NumberOfDynamicOffsetChangers entries, indexed from
                    // 0, while the section names count from 1.
                    GlobalContext.Instance.iniEmptyPalDynamicOffsetChanger = new GlobalContext.EmptyPalDynamicOffsetChangerData[GlobalContext.Instance.iniEmptyPalNumberOfDynamicOffsetChangers];
                    for (int i = 0; i < GlobalContext.Instance.iniEmptyPalNumberOfDynamicOffsetChangers; i++) {
                        // All three changer keys follow the abort-on-failure pattern. For i=0 they
                        // come from the section EmptyPalStacking_DynamicOffsetChanger_1.
                        if (!LogistikInterface.LIStaticHelpers.getStringFromIniAndShowMessageBoxes(getInternalName(), INI_EMPTY_PAL_STACKING_DYNAMIC_OFFSET_CHANGER_SECTION_PREFIX + Convert.ToString(i + 1),
                            INI_EMPTY_PAL_STACKING_DYNAMIC_OFFSET_CHANGER_PALLET_TYPE_MATCH_AGAINST, true, ref GlobalContext.Instance.iniEmptyPalDynamicOffsetChanger[i].palletTypeMatch)) return false;
                        if (!LogistikInterface.LIStaticHelpers.getMandatoryRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_EMPTY_PAL_STACKING_DYNAMIC_OFFSET_CHANGER_SECTION_PREFIX + Convert.ToString(i + 1),
                            INI_EMPTY_PAL_STACKING_DYNAMIC_OFFSET_CHANGER_PALLET_TYPE_REGEX, false, ref GlobalContext.Instance.iniEmptyPalDynamicOffsetChanger[i].palletTypeRegex)) return false;
                        // The offset may be any Int32, including negative values.
                        if (!LogistikInterface.LIStaticHelpers.getSingleMandatoryIntFromIniAndShowMessageBoxes(getInternalName(), INI_EMPTY_PAL_STACKING_DYNAMIC_OFFSET_CHANGER_SECTION_PREFIX + Convert.ToString(i + 1),
                            INI_EMPTY_PAL_STACKING_DYNAMIC_OFFSET_CHANGER_ADD_OR_SUB_OFFSET, Int32.MinValue, Int32.MaxValue, ref GlobalContext.Instance.iniEmptyPalDynamicOffsetChanger[i].addOrSubOffset)) return false;
                    }
                }

                // The match target is read raw and trimmed; an empty result falls back to
                // <action>.
                string value = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_WHAT_TO_MATCH_AGAINST, string.Empty).Trim();
                GlobalContext.Instance.iniTruckActionWhatToMatchAgainst = (value.Equals(string.Empty)) ? INI_TRUCK_ACTIONS_WHAT_TO_MATCH_AGAINST_DEFAULT : value;
                // Every truck action regex is cleared first, so any action missing from the ini
                // stays null.
                GlobalContext.Instance.iniTruckActionRetrievalRegex = null;
                GlobalContext.Instance.iniTruckActionPutAwayRegex = null;
                GlobalContext.Instance.iniTruckActionRetrievalOrPutAwayLoadSensorDependentRegex = null;
                GlobalContext.Instance.iniTruckActionOrderPickingRegex = null;
                GlobalContext.Instance.iniTruckActionRelocationRegex = null;
                GlobalContext.Instance.iniTruckActionDeleteRegex = null;
                GlobalContext.Instance.iniTruckActionStopReplyRegex = null;
                GlobalContext.Instance.iniTruckActionEmptyPalCollectRegex = null;
                GlobalContext.Instance.iniTruckActionGoToPositionWithCabinRegex = null;
                GlobalContext.Instance.iniTruckActionGoToPositionWithForksRegex = null;
                GlobalContext.Instance.iniTruckActionPutawayToLastPickingOrRetrievalRegex = null;
                GlobalContext.Instance.iniTruckActionPickingAtLastPositionRegex = null;
                GlobalContext.Instance.iniTruckActionRetrievalAtLastPositionRegex = null;
                GlobalContext.Instance.iniTruckActionGoToLastPositionWithCabinRegex = null;
                GlobalContext.Instance.iniTruckActionGoToLastPositionWithForksRegex = null;
                GlobalContext.Instance.iniTruckActionQuitWarehouseNavigationRegex = null;
                GlobalContext.Instance.iniTruckActionTruckLocationMonitoringRegex = null;
                GlobalContext.Instance.iniTruckActionAutoIdTriggerRegex = null;
                GlobalContext.Instance.iniTruckActionIgnoreRegex = null;

                // Each action follows the same two steps: an optional read, then
                // helperIniCheckTruckActionNullValue, which maps an empty value or not_defined to
                // null.
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_RETRIEVAL, false, true, ref GlobalContext.Instance.iniTruckActionRetrievalRegex)) return false;
                GlobalContext.Instance.iniTruckActionRetrievalRegex = helperIniCheckTruckActionNullValue(GlobalContext.Instance.iniTruckActionRetrievalRegex);
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_PUTAWAY, false, true, ref GlobalContext.Instance.iniTruckActionPutAwayRegex)) return false;
                GlobalContext.Instance.iniTruckActionPutAwayRegex = helperIniCheckTruckActionNullValue(GlobalContext.Instance.iniTruckActionPutAwayRegex);
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_LOAD_SENSOR_DEPENDENT, false, true, ref GlobalContext.Instance.iniTruckActionRetrievalOrPutAwayLoadSensorDependentRegex)) return false;
                GlobalContext.Instance.iniTruckActionRetrievalOrPutAwayLoadSensorDependentRegex = helperIniCheckTruckActionNullValue(GlobalContext.Instance.iniTruckActionRetrievalOrPutAwayLoadSensorDependentRegex);
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_ORDER_PICKING, false, true, ref GlobalContext.Instance.iniTruckActionOrderPickingRegex)) return false;
                GlobalContext.Instance.iniTruckActionOrderPickingRegex = helperIniCheckTruckActionNullValue(GlobalContext.Instance.iniTruckActionOrderPickingRegex);
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_RELOCATION, false, true, ref GlobalContext.Instance.iniTruckActionRelocationRegex)) return false;
                GlobalContext.Instance.iniTruckActionRelocationRegex = helperIniCheckTruckActionNullValue(GlobalContext.Instance.iniTruckActionRelocationRegex);
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_DELETE, false, true, ref GlobalContext.Instance.iniTruckActionDeleteRegex)) return false;
                GlobalContext.Instance.iniTruckActionDeleteRegex = helperIniCheckTruckActionNullValue(GlobalContext.Instance.iniTruckActionDeleteRegex);
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_STOP_REPLY, false, true, ref GlobalContext.Instance.iniTruckActionStopReplyRegex)) return false;
                GlobalContext.Instance.iniTruckActionStopReplyRegex = helperIniCheckTruckActionNullValue(GlobalContext.Instance.iniTruckActionStopReplyRegex);
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_EMPTY_PAL_COLLECT, false, true, ref GlobalContext.Instance.iniTruckActionEmptyPalCollectRegex)) return false;
                GlobalContext.Instance.iniTruckActionEmptyPalCollectRegex = helperIniCheckTruckActionNullValue(GlobalContext.Instance.iniTruckActionEmptyPalCollectRegex);
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_GO_TO_POS_WITH_CABIN, false, true, ref GlobalContext.Instance.iniTruckActionGoToPositionWithCabinRegex)) return false;
                GlobalContext.Instance.iniTruckActionGoToPositionWithCabinRegex = helperIniCheckTruckActionNullValue(GlobalContext.Instance.iniTruckActionGoToPositionWithCabinRegex);
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_GO_TO_POS_WITH_FORKS, false, true, ref GlobalContext.Instance.iniTruckActionGoToPositionWithForksRegex)) return false;
                GlobalContext.Instance.iniTruckActionGoToPositionWithForksRegex = helperIniCheckTruckActionNullValue(GlobalContext.Instance.iniTruckActionGoToPositionWithForksRegex);
                // The one-unguided-run field is not cleared in the block above; it is set only by
                // this read and the normalization that follows.
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_ONE_UNGIUDED_RUN, false, true, ref GlobalContext.Instance.iniTruckActionOneUnguidedRunRegex)) return false;
                GlobalContext.Instance.iniTruckActionOneUnguidedRunRegex = helperIniCheckTruckActionNullValue(GlobalContext.Instance.iniTruckActionOneUnguidedRunRegex);
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_PUTAWAY_TO_LAST_PICKING_OR_RETRIEVAL, false, true, ref GlobalContext.Instance.iniTruckActionPutawayToLastPickingOrRetrievalRegex)) return false;
                GlobalContext.Instance.iniTruckActionPutawayToLastPickingOrRetrievalRegex = helperIniCheckTruckActionNullValue(GlobalContext.Instance.iniTruckActionPutawayToLastPickingOrRetrievalRegex);
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_PICKING_AT_LAST_POS, false, true, ref GlobalContext.Instance.iniTruckActionPickingAtLastPositionRegex)) return false;
                GlobalContext.Instance.iniTruckActionPickingAtLastPositionRegex = helperIniCheckTruckActionNullValue(GlobalContext.Instance.iniTruckActionPickingAtLastPositionRegex);
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_RETRIEVAL_AT_LAST_POS, false, true, ref GlobalContext.Instance.iniTruckActionRetrievalAtLastPositionRegex)) return false;
                GlobalContext.Instance.iniTruckActionRetrievalAtLastPositionRegex = helperIniCheckTruckActionNullValue(GlobalContext.Instance.iniTruckActionRetrievalAtLastPositionRegex);
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_GO_TO_LAST_POS_WITH_CABIN, false, true, ref GlobalContext.Instance.iniTruckActionGoToLastPositionWithCabinRegex)) return false;
                GlobalContext.Instance.iniTruckActionGoToLastPositionWithCabinRegex = helperIniCheckTruckActionNullValue(GlobalContext.Instance.iniTruckActionGoToLastPositionWithCabinRegex);
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_GO_TO_LAST_POS_WITH_FORKS, false, true, ref GlobalContext.Instance.iniTruckActionGoToLastPositionWithForksRegex)) return false;
                GlobalContext.Instance.iniTruckActionGoToLastPositionWithForksRegex = helperIniCheckTruckActionNullValue(GlobalContext.Instance.iniTruckActionGoToLastPositionWithForksRegex);
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_QUIT_WAREHOUSE_NAVIGATION, false, true, ref GlobalContext.Instance.iniTruckActionQuitWarehouseNavigationRegex)) return false;
                GlobalContext.Instance.iniTruckActionQuitWarehouseNavigationRegex = helperIniCheckTruckActionNullValue(GlobalContext.Instance.iniTruckActionQuitWarehouseNavigationRegex);
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_TRUCK_LOCATION_MONITORING, false, true, ref GlobalContext.Instance.iniTruckActionTruckLocationMonitoringRegex)) return false;
                GlobalContext.Instance.iniTruckActionTruckLocationMonitoringRegex = helperIniCheckTruckActionNullValue(GlobalContext.Instance.iniTruckActionTruckLocationMonitoringRegex);
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_AUTO_ID_TRIGGER, false, true, ref GlobalContext.Instance.iniTruckActionAutoIdTriggerRegex)) return false;
                GlobalContext.Instance.iniTruckActionAutoIdTriggerRegex = helperIniCheckTruckActionNullValue(GlobalContext.Instance.iniTruckActionAutoIdTriggerRegex);
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ACTIONS_SECTION, INI_TRUCK_ACTIONS_IGNORE_REGEX, false, true, ref GlobalContext.Instance.iniTruckActionIgnoreRegex)) return false;
                GlobalContext.Instance.iniTruckActionIgnoreRegex = helperIniCheckTruckActionNullValue(GlobalContext.Instance.iniTruckActionIgnoreRegex);

                // A custom WhatToMatchAgainst disables the five history-based actions, and the
                // first of them still configured fails with ErrorHistoryFunctionalities.
                if (!(GlobalContext.Instance.iniTruckActionWhatToMatchAgainst.Equals(INI_TRUCK_ACTIONS_WHAT_TO_MATCH_AGAINST_DEFAULT))) {
                    if (helperIniIsTruckActionNotNull(GlobalContext.Instance.iniTruckActionPutawayToLastPickingOrRetrievalRegex)) {
                        LogistikInterface.LIStaticHelpers.showPlainMsgBox(LogistikInterface.LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorHistoryFunctionalities").Replace("%1", getInternalName()));
                        return false;
                    }
                    if (helperIniIsTruckActionNotNull(GlobalContext.Instance.iniTruckActionPickingAtLastPositionRegex)) {
                        LogistikInterface.LIStaticHelpers.showPlainMsgBox(LogistikInterface.LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorHistoryFunctionalities").Replace("%1", getInternalName()));
                        return false;
                    }
                    if (helperIniIsTruckActionNotNull(GlobalContext.Instance.iniTruckActionRetrievalAtLastPositionRegex)) {
                        LogistikInterface.LIStaticHelpers.showPlainMsgBox(LogistikInterface.LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorHistoryFunctionalities").Replace("%1", getInternalName()));
                        return false;
                    }
                    if (helperIniIsTruckActionNotNull(GlobalContext.Instance.iniTruckActionGoToLastPositionWithCabinRegex)) {
                        LogistikInterface.LIStaticHelpers.showPlainMsgBox(LogistikInterface.LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorHistoryFunctionalities").Replace("%1", getInternalName()));
                        return false;
                    }
                    if (helperIniIsTruckActionNotNull(GlobalContext.Instance.iniTruckActionGoToLastPositionWithForksRegex)) {
                        LogistikInterface.LIStaticHelpers.showPlainMsgBox(LogistikInterface.LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorHistoryFunctionalities").Replace("%1", getInternalName()));
                        return false;
                    }
                }

                // Location monitoring settings are read only when GetTruckLocationRegex survived
                // normalization.
                if (GlobalContext.Instance.iniTruckActionTruckLocationMonitoringRegex != null) {
                    if (!LogistikInterface.LIStaticHelpers.getSingleMandatoryBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_LOCATION_MONITORING_SECTION, INI_TRUCK_LOCATION_MONITORING_CONVERT_INPUT,
                        ref GlobalContext.Instance.iniTruckLocationMonitoringConvertReceivedLocInput)) return false;
                    GlobalContext.Instance.iniTruckLocationMonitoringComponentName = string.Empty;
                    // The && short-circuits: the component-name read runs only when conversion of
                    // the received location is wanted. It then passes that same flag, which is
                    // true at this point, as the argument SendToTruck fills for the truck
                    // component name.
                    if (GlobalContext.Instance.iniTruckLocationMonitoringConvertReceivedLocInput && !LogistikInterface.LIStaticHelpers.getComponentNameFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_LOCATION_MONITORING_SECTION, INI_TRUCK_LOCATION_MONITORING_COMPONENT_NAME, GlobalContext.Instance.iniTruckLocationMonitoringConvertReceivedLocInput, false, ref GlobalContext.Instance.iniTruckLocationMonitoringComponentName)) return false;
                } else {
                    // Without monitoring, the conversion component name is empty, so
                    // getAssertionList adds nothing for it.
                    GlobalContext.Instance.iniTruckLocationMonitoringComponentName = string.Empty;
                }

                GlobalContext.Instance.iniPickingAssistUseSamePositionPickingAssistant = INI_PICKING_ASSIST_SAME_POS_DEFAULT;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_PICKING_ASSIST_SECTION, INI_PICKING_ASSIST_SAME_POS, ref GlobalContext.Instance.iniPickingAssistUseSamePositionPickingAssistant)) return false;
                GlobalContext.Instance.iniPickingAssistUseOppositeSidePickingAssistant = INI_PICKING_ASSIST_OPPOSITE_SIDE_DEFAULT;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_PICKING_ASSIST_SECTION, INI_PICKING_ASSIST_OPPOSITE_SIDE, ref GlobalContext.Instance.iniPickingAssistUseOppositeSidePickingAssistant)) return false;
                // The mode and location-check component are read only for the opposite-side
                // assistant; the same-position assistant has no further keys.
                if (GlobalContext.Instance.iniPickingAssistUseOppositeSidePickingAssistant) {
                    value = string.Empty;
                    if (!LogistikInterface.LIStaticHelpers.getStringFromIniAndShowMessageBoxes(getInternalName(), INI_PICKING_ASSIST_SECTION, INI_PICKING_ASSIST_OPPOSITE_SIDE_MODE, true, ref value)) return false;
                    try {
                        // Enum.Parse with ignoreCase true also accepts an enum member's numeric
                        // value as text; any text it rejects ends the pass with
                        // ErrorPickingAssist.
                        GlobalContext.Instance.iniPickingAssistOppositeSideMode = (GlobalContext.PickingAssistOppositeSideMode)Enum.Parse(typeof(GlobalContext.PickingAssistOppositeSideMode), value, true);
                    } catch {
                        LogistikInterface.LIStaticHelpers.showPlainMsgBox(LogistikInterface.LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorPickingAssist").Replace("%1", getInternalName()));
                        return false;
                    }
                    // Only the TRUCK_AND_LOGIC mode requires a location-check component; the other
                    // modes clear it.
                    if (GlobalContext.Instance.iniPickingAssistOppositeSideMode.Equals(GlobalContext.PickingAssistOppositeSideMode.TRUCK_AND_LOGIC)) {
                        if (!LogistikInterface.LIStaticHelpers.getComponentNameFromIniAndShowMessageBoxes(getInternalName(), INI_PICKING_ASSIST_SECTION, INI_PICKING_ASSIST_OPPOSITE_SIDE_LOC_CHECK_COMPONENT, true, false, ref GlobalContext.Instance.iniPickingAssistOppositeSideLocCheckComponent)) return false;
                    } else {
                        GlobalContext.Instance.iniPickingAssistOppositeSideLocCheckComponent = string.Empty;
                    }
                } else {
                    // With the assistant off, the mode is reset to NOT_SET and the component name
                    // to empty.
                    GlobalContext.Instance.iniPickingAssistOppositeSideMode = GlobalContext.PickingAssistOppositeSideMode.NOT_SET;
                    GlobalContext.Instance.iniPickingAssistOppositeSideLocCheckComponent = string.Empty;
                }

                // Auto-ID trigger sections are read first because they must occupy the front of
                // iniReplySection. This block also nulls or recreates the list, so it must run
                // before the WMS reply, OSD and generated entries are appended.
                GlobalContext.Instance.iniAutoIdNumberOfAutoIdTriggerSections = INI_AUTO_ID_NUMBER_OF_AUTO_ID_TRIGGER_SECTIONS_DEFAULT;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_AUTO_ID_TRIGGER_SECTION, INI_AUTO_ID_NUMBER_OF_AUTO_ID_TRIGGER_SECTIONS, 0, Int32.MaxValue, ref GlobalContext.Instance.iniAutoIdNumberOfAutoIdTriggerSections)) return false;
                if (GlobalContext.Instance.iniAutoIdNumberOfAutoIdTriggerSections == 0) {
                    // With no trigger sections the list is left null; the later blocks create it
                    // on demand when they add the first entry.
                    GlobalContext.Instance.iniReplySection = null;
                } else {
                    // A new list is created here, so the auto-ID entries are always the first ones
                    // in it.
                    GlobalContext.Instance.iniReplySection = new List<GlobalContext.ReplySectionData>();
                    for (int i = 0; i < GlobalContext.Instance.iniAutoIdNumberOfAutoIdTriggerSections; i++) {
                        GlobalContext.Instance.iniReplySection.Add(new GlobalContext.ReplySectionData());
                        // Entries are objects added before their fields are filled, so index i
                        // refers to the entry just added.
                        GlobalContext.Instance.iniReplySection[i].replyKind = GlobalContext.ReplyKind.AUTO_ID_TRIGGER;
                        GlobalContext.Instance.iniReplySection[i].isPermanentTruckStatusOsd = false;
                        value = string.Empty;
                        if (!LogistikInterface.LIStaticHelpers.getStringFromIniAndShowMessageBoxes(getInternalName(), INI_AUTO_ID_TRIGGER_SECTION_PREFIX + Convert.ToString(i + 1), INI_AUTO_ID_EVENT_THAT_TRIGGERS, true, ref value)) return false;
                        try {
                            // The event name is parsed case-insensitively into
                            // GlobalContext.Events; an unknown name fails with ErrorIniFatal
                            // naming the section and key.
                            GlobalContext.Instance.iniReplySection[i].eventThatTriggers = (GlobalContext.Events)Enum.Parse(typeof(GlobalContext.Events), value, true);
                        } catch (Exception) {
                            LogistikInterface.LIStaticHelpers.showPlainMsgBox(LogistikInterface.LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorIniFatal").Replace("%1", getInternalName()).Replace("%2", INI_AUTO_ID_TRIGGER_SECTION_PREFIX + Convert.ToString(i + 1)).Replace("%3", INI_AUTO_ID_EVENT_THAT_TRIGGERS));
                            return false;
                        }
                        // NumberOfGroupChecks is mandatory, and 0 leaves groupChecks null.
                        if (!LogistikInterface.LIStaticHelpers.getSingleMandatoryIntFromIniAndShowMessageBoxes(getInternalName(), INI_AUTO_ID_TRIGGER_SECTION_PREFIX + Convert.ToString(i + 1), INI_AUTO_ID_NUMBER_OF_GROUP_CHECKS, 0, Int32.MaxValue, ref GlobalContext.Instance.iniReplySection[i].numberOfGroupChecks)) return false;
                        if (GlobalContext.Instance.iniReplySection[i].numberOfGroupChecks == 0) {
                            GlobalContext.Instance.iniReplySection[i].groupChecks = null;
                        } else {
                            GlobalContext.Instance.iniReplySection[i].groupChecks = new GlobalContext.ReplyGroupCheck[GlobalContext.Instance.iniReplySection[i].numberOfGroupChecks];
                            for (int j = 0; j < GlobalContext.Instance.iniReplySection[i].numberOfGroupChecks; j++) {
                                // Each group check needs a non-empty group name and a mandatory
                                // regex, and may set _NegateRegex, which is preset to false. For
                                // j=0 the keys are GroupCheck_1_GroupName,
                                // GroupCheck_1_GroupValueRegexToMatch and
                                // GroupCheck_1_NegateRegex.
                                if (!LogistikInterface.LIStaticHelpers.getNonEmptyStringFromIniAndShowMessageBoxes(getInternalName(), INI_AUTO_ID_TRIGGER_SECTION_PREFIX + Convert.ToString(i + 1), INI_AUTO_ID_GROUP_CHECK_PREFIX + Convert.ToString(j + 1) + INI_AUTO_ID_GROUP_CHECK_NAME_SUFFIX, true, ref GlobalContext.Instance.iniReplySection[i].groupChecks[j].name)) return false;
                                if (!LogistikInterface.LIStaticHelpers.getMandatoryRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_AUTO_ID_TRIGGER_SECTION_PREFIX + Convert.ToString(i + 1), INI_AUTO_ID_GROUP_CHECK_PREFIX + Convert.ToString(j + 1) + INI_AUTO_ID_GROUP_CHECK_VALUE_TO_MATCH_SUFFIX, false, ref GlobalContext.Instance.iniReplySection[i].groupChecks[j].regexRuleToMatchAgainst)) return false;
                                GlobalContext.Instance.iniReplySection[i].groupChecks[j].negateRegex = false;
                                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_AUTO_ID_TRIGGER_SECTION_PREFIX + Convert.ToString(i + 1), INI_AUTO_ID_GROUP_CHECK_PREFIX + Convert.ToString(j + 1) + INI_AUTO_ID_GROUP_CHECK_NEGATE_REGEX_SUFFIX, ref GlobalContext.Instance.iniReplySection[i].groupChecks[j].negateRegex)) return false;
                            }
                        }
                        // Auto-ID entries never repeat and never delay, because these presets are
                        // not followed by any ini read.
                        GlobalContext.Instance.iniReplySection[i].optionalRepeatProcessingReply = INI_AUTO_ID_OPTIONAL_REPEAT_REPLY_SAME_JOB_DEFAULT;
                        GlobalContext.Instance.iniReplySection[i].optionalDelayOfReplyInMS = INI_AUTO_ID_OPTIONAL_DELAY_OF_RELPY_IN_MS_DEFAULT;
                        GlobalContext.Instance.iniReplySection[i].replyRecipientComponentName = string.Empty;
                        // Each trigger section needs a recipient component, which getAssertionList
                        // later asserts for sickSendCommand.
                        if (!LogistikInterface.LIStaticHelpers.getComponentNameFromIniAndShowMessageBoxes(getInternalName(), INI_AUTO_ID_TRIGGER_SECTION_PREFIX + Convert.ToString(i + 1), INI_AUTO_ID_RECIPIENT_COMPONENT, true, false, ref GlobalContext.Instance.iniReplySection[i].replyRecipientComponentName)) return false;
                        GlobalContext.Instance.iniReplySection[i].autoIdTrigger.deviceName = string.Empty;
                        // Device and command names are read raw and trimmed; a missing key gives
                        // an empty string.
                        GlobalContext.Instance.iniReplySection[i].autoIdTrigger.deviceName = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_AUTO_ID_TRIGGER_SECTION_PREFIX + Convert.ToString(i + 1), INI_AUTO_ID_DEVICE_NAME, string.Empty).Trim();
                        GlobalContext.Instance.iniReplySection[i].autoIdTrigger.commandName = string.Empty;
                        GlobalContext.Instance.iniReplySection[i].autoIdTrigger.commandName = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_AUTO_ID_TRIGGER_SECTION_PREFIX + Convert.ToString(i + 1), INI_AUTO_ID_COMMAND_NAME, string.Empty).Trim();
                    }
                }

                // The auto-ID input regex is optional and starts as null.
                GlobalContext.Instance.iniAutoIdRegexAutoIdDataIn = null;
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_AUTO_ID_DATA_RECEIVED_SECTION, INI_AUTO_ID_REGEX_AUTO_ID_DATA_IN, false, true, ref GlobalContext.Instance.iniAutoIdRegexAutoIdDataIn)) return false;
                GlobalContext.Instance.iniAutoIdMaximumIndexOfARegexGroups = INI_GENERAL_MAX_INDEX_DEFAULT;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_AUTO_ID_DATA_RECEIVED_SECTION, INI_AUTO_ID_MAX_INDEX_OF_A_REGEX_GROUPS, 0, Int32.MaxValue, ref GlobalContext.Instance.iniAutoIdMaximumIndexOfARegexGroups)) return false;
                // The a descriptor is built like the x and g descriptors, with its own maximum and
                // the prefix a.
                GlobalContext.Instance.iniRegexGroupVarA.minValue = 1;
                GlobalContext.Instance.iniRegexGroupVarA.maxValue = GlobalContext.Instance.iniAutoIdMaximumIndexOfARegexGroups;
                GlobalContext.Instance.iniRegexGroupVarA.prefix_text = "a";
                GlobalContext.Instance.iniRegexGroupVarA.stopCheckingAfterThisAmountOfNoMatches = GlobalContext.Instance.iniAutoIdMaximumIndexOfARegexGroups;

                // The CE counter component is optional, and its empty default means no counter.
                GlobalContext.Instance.iniCeCounterComponentName = string.Empty;
                if (!LogistikInterface.LIStaticHelpers.getComponentNameFromIniAndShowMessageBoxes(getInternalName(), INI_CE_COUNTER_SECTION, INI_CE_COUNTER_COMPONENT_NAME, false, false, ref GlobalContext.Instance.iniCeCounterComponentName)) return false;
                GlobalContext.Instance.iniCeCounterActiveActionRegexToMatch = REGEX_EVERYTHING;
                // This regex read uses an overload without the trailing boolean that the other
                // optional regex reads pass.
                if (!LogistikInterface.LIStaticHelpers.getOptionalRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_CE_COUNTER_SECTION, INI_CE_COUNTER_ACTIVE_ACTION_REGEX, false, ref GlobalContext.Instance.iniCeCounterActiveActionRegexToMatch)) return false;
                // CE counting is switched on exactly when a non-empty component name was found.
                if (GlobalContext.Instance.iniCeCounterComponentName == null || GlobalContext.Instance.iniCeCounterComponentName.Equals(string.Empty)) {
                    GlobalContext.Instance.ceCounterActive = false;
                } else {
                    GlobalContext.Instance.ceCounterActive = true;
                }

                GlobalContext.Instance.iniTruckAnswerNumberOfRepeatingOrderIfTruckAnswersWithInvalidTelegram = 0;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ANSWER_SECTION, INI_TRUCK_ANSWER_NUMBER_OF_REPEATING_ORDER, 0, Int32.MaxValue, ref GlobalContext.Instance.iniTruckAnswerNumberOfRepeatingOrderIfTruckAnswersWithInvalidTelegram)) return false;
                // No repeats means no waiting time; a positive repeat count makes the waiting time
                // mandatory.
                if (GlobalContext.Instance.iniTruckAnswerNumberOfRepeatingOrderIfTruckAnswersWithInvalidTelegram <= 0) {
                    GlobalContext.Instance.iniTruckAnswerWaitingTimeBeforeSendingTheOrderAgainInMs = 0;
                } else {
                    if (!LogistikInterface.LIStaticHelpers.getSingleMandatoryIntFromIniAndShowMessageBoxes(getInternalName(), INI_TRUCK_ANSWER_SECTION, INI_TRUCK_ANSWER_WAITING_TIME_IN_MS, 0, Int32.MaxValue, ref GlobalContext.Instance.iniTruckAnswerWaitingTimeBeforeSendingTheOrderAgainInMs)) return false;
                }

                // The color-request component is optional; an empty name means initColorTable only
                // creates empty color entries and sends no requests.
                GlobalContext.Instance.iniJhWmsSpecificRequestColorReplyGroupsFromWmsComponentName = string.Empty;
                if (!LogistikInterface.LIStaticHelpers.getComponentNameFromIniAndShowMessageBoxes(getInternalName(), INI_JH_WMS_SPECIFIC_SECTION, INI_JH_WMS_SPECIFIC_REQUEST_COLOR_REPLY_COMPONENT, false, false, ref GlobalContext.Instance.iniJhWmsSpecificRequestColorReplyGroupsFromWmsComponentName)) return false;

                GlobalContext.Instance.iniRepliesSkipRepliesForDriverRestartedJob = INI_REPLIES_SKIP_REPLIES_FOR_DRIVER_RESTARTED_JOB_DEFAULT;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_REPLIES_SECTION, INI_REPLIES_SKIP_REPLIES_FOR_DRIVER_RESTARTED_JOB,
                    ref GlobalContext.Instance.iniRepliesSkipRepliesForDriverRestartedJob)) return false;

                // The repeat-reply event list is optional, and the target list is always
                // recreated, so it is empty rather than null when nothing is configured.
                value = string.Empty;
                if (!LogistikInterface.LIStaticHelpers.getStringFromIniAndShowMessageBoxes(getInternalName(), INI_REPLIES_SECTION, INI_REPLIES_OPTIONAL_USED_EVENTS_FOR_REPEAT_REPLY, false, ref value)) return false;
                GlobalContext.Instance.iniRepliesOptional_UsedEventsForRepeatReplyAfterReceivedSameJobAsLast = new List<GlobalContext.Events>();
                if (value != null && !value.Equals(string.Empty)) {
                    // Splitting on both separators means "TRUCK_DONE, TRUCK_TIMEOUT" and
                    // "TRUCK_DONE;TRUCK_TIMEOUT" give the same two items after Trim. A trailing
                    // separator leaves an empty item, which Enum.Parse rejects.
                    string[] arrKindS = value.Split(',', ';');
                    for (int i = 0; i < arrKindS.Length; i++) {
                        try {
                            GlobalContext.Instance.iniRepliesOptional_UsedEventsForRepeatReplyAfterReceivedSameJobAsLast.Add((GlobalContext.Events)Enum.Parse(typeof(GlobalContext.Events), arrKindS[i].Trim(), true));
                        } catch {
                            // An unknown event name in the list ends the pass with ErrorIniFatal.
                            LogistikInterface.LIStaticHelpers.showPlainMsgBox(LogistikInterface.LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorIniFatal").Replace("%1", getInternalName()).Replace("%2", INI_REPLY_SECTION_PREFIX + Convert.ToString(i + 1)).Replace("%3", INI_REPLIES_OPTIONAL_USED_EVENTS_FOR_REPEAT_REPLY));
                            return false;
                        }
                    }
                }

                // The WMS reply count is mandatory and may be 0.
                if (!LogistikInterface.LIStaticHelpers.getSingleMandatoryIntFromIniAndShowMessageBoxes(getInternalName(), INI_REPLIES_SECTION, INI_REPLIES_NUMBER_OF_REPLY, 0, Int32.MaxValue, ref GlobalContext.Instance.iniRepliesNumberOfReplySections)) return false;

                // WMS reply entries are appended after the auto-ID entries, so section
                // ReplySection_(i+1) lives at index i + insertOffset. For example, with 2 trigger
                // sections and 3 reply sections the replies land at indices 2, 3 and 4.
                int insertOffset = 0;
                if (GlobalContext.Instance.iniReplySection != null) insertOffset = GlobalContext.Instance.iniReplySection.Count;

                // Tracks whether any WMS reply section asks to be repeated, so the equality rule
                // can be checked once after the loop.
                bool anyReallyRepeatingReplySection = false;
                if (GlobalContext.Instance.iniRepliesNumberOfReplySections != 0) {
                    // The list may still be null if there were no auto-ID sections.
                    if (GlobalContext.Instance.iniReplySection == null) GlobalContext.Instance.iniReplySection = new List<GlobalContext.ReplySectionData>();
                    for (int i = 0; i < GlobalContext.Instance.iniRepliesNumberOfReplySections; i++) {
                        GlobalContext.Instance.iniReplySection.Add(new GlobalContext.ReplySectionData());
                        GlobalContext.Instance.iniReplySection[i + insertOffset].replyKind = GlobalContext.ReplyKind.WMS_REPLY;
                        GlobalContext.Instance.iniReplySection[i + insertOffset].isPermanentTruckStatusOsd = false;
                        value = string.Empty;
                        // The event name is parsed case-insensitively; an unknown name fails with
                        // ErrorIniFatal naming the ReplySection_n section.
                        if (!LogistikInterface.LIStaticHelpers.getStringFromIniAndShowMessageBoxes(getInternalName(), INI_REPLY_SECTION_PREFIX + Convert.ToString(i + 1), INI_REPLY_EVENT_THAT_TRIGGERS, true, ref value)) return false;
                        try {
                            GlobalContext.Instance.iniReplySection[i + insertOffset].eventThatTriggers = (GlobalContext.Events)Enum.Parse(typeof(GlobalContext.Events), value, true);
                        } catch (Exception) {
                            LogistikInterface.LIStaticHelpers.showPlainMsgBox(LogistikInterface.LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorIniFatal").Replace("%1", getInternalName()).Replace("%2", INI_REPLY_SECTION_PREFIX + Convert.ToString(i + 1)).Replace("%3", INI_REPLY_EVENT_THAT_TRIGGERS));
                            return false;
                        }
                        // Group checks are read exactly as for auto-ID sections, with 0 leaving
                        // groupChecks null.
                        if (!LogistikInterface.LIStaticHelpers.getSingleMandatoryIntFromIniAndShowMessageBoxes(getInternalName(), INI_REPLY_SECTION_PREFIX + Convert.ToString(i + 1), INI_REPLY_NUMBER_OF_GROUP_CHECKS, 0, Int32.MaxValue, ref GlobalContext.Instance.iniReplySection[i + insertOffset].numberOfGroupChecks)) return false;
                        if (GlobalContext.Instance.iniReplySection[i + insertOffset].numberOfGroupChecks == 0) {
                            GlobalContext.Instance.iniReplySection[i + insertOffset].groupChecks = null;
                        } else {
                            GlobalContext.Instance.iniReplySection[i + insertOffset].groupChecks = new GlobalContext.ReplyGroupCheck[GlobalContext.Instance.iniReplySection[i + insertOffset].numberOfGroupChecks];
                            for (int j = 0; j < GlobalContext.Instance.iniReplySection[i + insertOffset].numberOfGroupChecks; j++) {
                                if (!LogistikInterface.LIStaticHelpers.getNonEmptyStringFromIniAndShowMessageBoxes(getInternalName(), INI_REPLY_SECTION_PREFIX + Convert.ToString(i + 1), INI_REPLY_GROUP_CHECK_PREFIX + Convert.ToString(j + 1) + INI_REPLY_GROUP_CHECK_NAME_SUFFIX, true, ref GlobalContext.Instance.iniReplySection[i + insertOffset].groupChecks[j].name)) return false;
                                if (!LogistikInterface.LIStaticHelpers.getMandatoryRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_REPLY_SECTION_PREFIX + Convert.ToString(i + 1), INI_REPLY_GROUP_CHECK_PREFIX + Convert.ToString(j + 1) + INI_REPLY_GROUP_CHECK_VALUE_TO_MATCH_SUFFIX, false, ref GlobalContext.Instance.iniReplySection[i + insertOffset].groupChecks[j].regexRuleToMatchAgainst)) return false;
                                GlobalContext.Instance.iniReplySection[i + insertOffset].groupChecks[j].negateRegex = false;
                                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_REPLY_SECTION_PREFIX + Convert.ToString(i + 1), INI_REPLY_GROUP_CHECK_PREFIX + Convert.ToString(j + 1) + INI_REPLY_GROUP_CHECK_NEGATE_REGEX_SUFFIX, ref GlobalContext.Instance.iniReplySection[i + insertOffset].groupChecks[j].negateRegex)) return false;
                            }
                        }
                        // Unlike auto-ID sections, WMS reply sections read repeat, delay and UTC
                        // settings from the ini, each after its preset.
                        GlobalContext.Instance.iniReplySection[i + insertOffset].optionalRepeatProcessingReply = INI_REPLY_OPTIONAL_REPEAT_REPLY_SAME_JOB_DEFAULT;
                        if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_REPLY_SECTION_PREFIX + Convert.ToString(i + 1), INI_REPLY_OPTIONAL_REPEAT_REPLY_SAME_JOB, ref GlobalContext.Instance.iniReplySection[i + insertOffset].optionalRepeatProcessingReply)) return false;
                        GlobalContext.Instance.iniReplySection[i + insertOffset].optionalDelayOfReplyInMS = INI_REPLY_OPTIONAL_DELAY_OF_REPLY_IN_MS_DEFAULT;
                        if (!LogistikInterface.LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_REPLY_SECTION_PREFIX + Convert.ToString(i + 1), INI_REPLY_OPTIONAL_DELAY_OF_REPLY_IN_MS, 0, Int32.MaxValue, ref GlobalContext.Instance.iniReplySection[i + insertOffset].optionalDelayOfReplyInMS)) return false;
                        GlobalContext.Instance.iniReplySection[i + insertOffset].optionalIsUtcTime = INI_REPLY_OPTIONAL_IS_UTC_TIME_DEFAULT;
                        if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_REPLY_SECTION_PREFIX + Convert.ToString(i + 1), INI_REPLY_OPTIONAL_IS_UTC_TIME, ref GlobalContext.Instance.iniReplySection[i + insertOffset].optionalIsUtcTime)) return false;
                        // Once any section has repeat set, the flag stays true for the rest of the
                        // loop.
                        anyReallyRepeatingReplySection = anyReallyRepeatingReplySection || GlobalContext.Instance.iniReplySection[i + insertOffset].optionalRepeatProcessingReply;
                        GlobalContext.Instance.iniReplySection[i + insertOffset].replyRecipientComponentName = string.Empty;
                        // Each WMS reply section needs a recipient component.
                        if (!LogistikInterface.LIStaticHelpers.getComponentNameFromIniAndShowMessageBoxes(getInternalName(), INI_REPLY_SECTION_PREFIX + Convert.ToString(i + 1), INI_REPLY_RECIPIENT_COMPONENT, true, false, ref GlobalContext.Instance.iniReplySection[i + insertOffset].replyRecipientComponentName)) return false;
                        GlobalContext.Instance.iniReplySection[i + insertOffset].optionalIndividualAddressee = string.Empty;
                        // The addressee and reply text are read raw and trimmed; missing keys give
                        // empty strings.
                        GlobalContext.Instance.iniReplySection[i + insertOffset].optionalIndividualAddressee = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_REPLY_SECTION_PREFIX + Convert.ToString(i + 1), INI_REPLY_OPTIONAL_INDIVIDUAL_ADDRESSEE, string.Empty).Trim();
                        GlobalContext.Instance.iniReplySection[i + insertOffset].replyTextToSend = string.Empty;
                        GlobalContext.Instance.iniReplySection[i + insertOffset].replyTextToSend = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_REPLY_SECTION_PREFIX + Convert.ToString(i + 1), INI_REPLY_TEXT_TO_SEND, string.Empty).Trim();
                    }
                }
                // Repeating reply sections need at least one repeat-reply equality flag to decide
                // when a job equals the last one; without one the pass fails with
                // ErrorRepeatProcessingReplySection.
                if (anyReallyRepeatingReplySection && !GlobalContext.Instance.iniEqualityReplyCurrentActionEqualsLastAction && !GlobalContext.Instance.iniEqualityReplyCurrentJobIdEqualsLastJobId && !GlobalContext.Instance.iniEqualityReplyCurrentStorageLocEqualsLastStorageLoc) {
                    LogistikInterface.LIStaticHelpers.showPlainMsgBox(LogistikInterface.LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorRepeatProcessingReplySection").Replace("%1", getInternalName()));
                    return false;
                }

                // The seconds-per-item value is preset to 0 before its optional read.
                GlobalContext.Instance.iniOsdShowEachItemForSeconds = 0;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_OSD_SECTION, INI_OSD_SHOW_EACH_ITEM_FOR_SECONDS, 0, Int32.MaxValue, ref GlobalContext.Instance.iniOsdShowEachItemForSeconds)) return false;

                GlobalContext.Instance.iniOsdUseOsdStandardSection = INI_OSD_USE_OSD_STANDARD_DEFAULT;
                if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_OSD_SECTION, INI_OSD_USE_STANDARD, ref GlobalContext.Instance.iniOsdUseOsdStandardSection)) return false;

                // The individual OSD count is mandatory even when OSD output is off; the sections
                // themselves are skipped in that case.
                if (!LogistikInterface.LIStaticHelpers.getSingleMandatoryIntFromIniAndShowMessageBoxes(getInternalName(), INI_OSD_SECTION, INI_OSD_NUMBER_OF_INDIVIDUAL_OSD_SECTIONS, 0, Int32.MaxValue, ref GlobalContext.Instance.iniOsdNumberOfIndividualOsdSections)) return false;

                // The offset is recomputed after the WMS reply sections. With 2 auto-ID entries
                // and 3 reply entries, OsdSection_1 lands at index 5.
                insertOffset = 0;
                if (GlobalContext.Instance.iniReplySection != null) insertOffset = GlobalContext.Instance.iniReplySection.Count;

                // Individual OSD sections become entries only when SendToOnScreenDisplay is true.
                if (GlobalContext.Instance.iniGeneralSendToOnScreenDisplay) {
                    if (GlobalContext.Instance.iniOsdNumberOfIndividualOsdSections != 0) {
                        if (GlobalContext.Instance.iniReplySection == null) GlobalContext.Instance.iniReplySection = new List<GlobalContext.ReplySectionData>();
                        for (int i = 0; i < GlobalContext.Instance.iniOsdNumberOfIndividualOsdSections; i++) {
                            GlobalContext.Instance.iniReplySection.Add(new GlobalContext.ReplySectionData());
                            // Individual OSD sections are marked as OSD replies and never as
                            // permanent truck-status entries.
                            GlobalContext.Instance.iniReplySection[i + insertOffset].replyKind = GlobalContext.ReplyKind.OSD;
                            GlobalContext.Instance.iniReplySection[i + insertOffset].isPermanentTruckStatusOsd = false;
                            value = string.Empty;
                            if (!LogistikInterface.LIStaticHelpers.getStringFromIniAndShowMessageBoxes(getInternalName(), INI_OSD_SECTION_PREFIX + Convert.ToString(i + 1), INI_OSD_EVENT_THAT_TRIGGERS, true, ref value)) return false;
                            try {
                                // The event name is parsed case-insensitively; an unknown name
                                // fails with ErrorIniFatal naming the OsdSection_n section.
                                GlobalContext.Instance.iniReplySection[i + insertOffset].eventThatTriggers = (GlobalContext.Events)Enum.Parse(typeof(GlobalContext.Events), value, true);
                            } catch (Exception) {
                                LogistikInterface.LIStaticHelpers.showPlainMsgBox(LogistikInterface.LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorIniFatal").Replace("%1", getInternalName()).Replace("%2", INI_OSD_SECTION_PREFIX + Convert.ToString(i + 1)).Replace("%3", INI_OSD_EVENT_THAT_TRIGGERS));
                                return false;
                            }
                            // The style is derived from the triggering event, so error events show
                            // with the error style, and the duration converts seconds to
                            // milliseconds: 5 seconds gives 5000.
                            GlobalContext.Instance.iniReplySection[i + insertOffset].style = addStyleToOsdReplySection(GlobalContext.Instance.iniReplySection[i + insertOffset].eventThatTriggers);
                            GlobalContext.Instance.iniReplySection[i + insertOffset].duration = GlobalContext.Instance.iniOsdShowEachItemForSeconds * 1000;
                            // Group checks for OSD sections follow the same rules as for reply
                            // sections.
                            if (!LogistikInterface.LIStaticHelpers.getSingleMandatoryIntFromIniAndShowMessageBoxes(getInternalName(), INI_OSD_SECTION_PREFIX + Convert.ToString(i + 1), INI_OSD_NUMBER_OF_GROUP_CHECKS, 0, Int32.MaxValue, ref GlobalContext.Instance.iniReplySection[i + insertOffset].numberOfGroupChecks)) return false;
                            if (GlobalContext.Instance.iniReplySection[i + insertOffset].numberOfGroupChecks == 0) {
                                GlobalContext.Instance.iniReplySection[i + insertOffset].groupChecks = null;
                            } else {
                                GlobalContext.Instance.iniReplySection[i + insertOffset].groupChecks = new GlobalContext.ReplyGroupCheck[GlobalContext.Instance.iniReplySection[i + insertOffset].numberOfGroupChecks];
                                for (int j = 0; j < GlobalContext.Instance.iniReplySection[i + insertOffset].numberOfGroupChecks; j++) {
                                    if (!LogistikInterface.LIStaticHelpers.getNonEmptyStringFromIniAndShowMessageBoxes(getInternalName(), INI_OSD_SECTION_PREFIX + Convert.ToString(i + 1), INI_OSD_GROUP_CHECK_PREFIX + Convert.ToString(j + 1) + INI_OSD_GROUP_CHECK_NAME_SUFFIX, true, ref GlobalContext.Instance.iniReplySection[i + insertOffset].groupChecks[j].name)) return false;
                                    if (!LogistikInterface.LIStaticHelpers.getMandatoryRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_OSD_SECTION_PREFIX + Convert.ToString(i + 1), INI_OSD_GROUP_CHECK_PREFIX + Convert.ToString(j + 1) + INI_OSD_GROUP_CHECK_VALUE_TO_MATCH_SUFFIX, false, ref GlobalContext.Instance.iniReplySection[i + insertOffset].groupChecks[j].regexRuleToMatchAgainst)) return false;
                                    GlobalContext.Instance.iniReplySection[i + insertOffset].groupChecks[j].negateRegex = false;
                                    if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_OSD_SECTION_PREFIX + Convert.ToString(i + 1), INI_OSD_GROUP_CHECK_PREFIX + Convert.ToString(j + 1) + INI_OSD_GROUP_CHECK_NEGATE_REGEX_SUFFIX, ref GlobalContext.Instance.iniReplySection[i + insertOffset].groupChecks[j].negateRegex)) return false;
                                }
                            }
                            // OSD sections get fixed presets and no ini reads for repeat or delay.
                            GlobalContext.Instance.iniReplySection[i + insertOffset].optionalRepeatProcessingReply = INI_OSD_OPTIONAL_REPEAT_REPLY_SAME_JOB_DEFAULT;
                            GlobalContext.Instance.iniReplySection[i + insertOffset].optionalDelayOfReplyInMS = INI_OSD_OPTIONAL_DELAY_OF_REPLY_IN_MS_DEFAULT;
                            GlobalContext.Instance.iniReplySection[i + insertOffset].replyRecipientComponentName = string.Empty;
                            // Each OSD section needs a recipient component; its addressee is
                            // always empty and its text is read raw and trimmed.
                            if (!LogistikInterface.LIStaticHelpers.getComponentNameFromIniAndShowMessageBoxes(getInternalName(), INI_OSD_SECTION_PREFIX + Convert.ToString(i + 1), INI_OSD_RECIPIENT_COMPONENT, true, false, ref GlobalContext.Instance.iniReplySection[i + insertOffset].replyRecipientComponentName)) return false;
                            GlobalContext.Instance.iniReplySection[i + insertOffset].optionalIndividualAddressee = string.Empty;
                            GlobalContext.Instance.iniReplySection[i + insertOffset].replyTextToSend = string.Empty;
                            GlobalContext.Instance.iniReplySection[i + insertOffset].replyTextToSend = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_SECTION_PREFIX + Convert.ToString(i + 1), INI_OSD_TEXT_TO_SEND, string.Empty).Trim();
                        }
                    }
                }

                // The standard texts are read when either OSD output or message boxes are on, but
                // entries are generated from them only when OSD output is on.
                if (GlobalContext.Instance.iniGeneralSendToOnScreenDisplay || GlobalContext.Instance.iniGeneralSendToMessageBox) {
                    if (GlobalContext.Instance.iniOsdUseOsdStandardSection) {
                        // The two standard-error flags are read with their presets: parse errors
                        // shown, truck reply errors hidden.
                        GlobalContext.Instance.iniOsdShowMainJobParseError = INI_OSD_STANDARD_SHOW_MAIN_JOB_PARSE_ERROR_DEFAULT;
                        if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_SHOW_MAIN_JOB_PARSE_ERROR, ref GlobalContext.Instance.iniOsdShowMainJobParseError)) return false;
                        GlobalContext.Instance.iniOsdShowTruckReplyMessageErrors = INI_OSD_STANDARD_SHOW_TRUCK_REPLY_MESSAGE_ERRORS_DEFAULT;
                        if (!LogistikInterface.LIStaticHelpers.getSingleOptionalBooleanFromIniAndShowMessageBoxes(getInternalName(), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_SHOW_TRUCK_REPLY_MESSAGE_ERRORS, ref GlobalContext.Instance.iniOsdShowTruckReplyMessageErrors)) return false;
                        // Standard texts are read without Trim, unlike most other texts here; a
                        // missing key gives an empty string.
                        GlobalContext.Instance.iniOsdTextOnNew_Retrieval = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_RETRIEVAL, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_PutAway = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_PUTAWAY, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_RetrievalOrPutAwayLoadSensorDependent = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_LOAD_SENSOR_DEPENDENT, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_Relocation = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_RELOCATION, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_OrderPicking = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_ORDER_PICKING, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_GoToPositionWithCabin = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_GO_TO_POS_WITH_CABIN, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_GoToPositionWithForks = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_GO_TO_POS_WITH_FORKS, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_OneUnguidedRun = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_ONE_UNGUIDED_RUN, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_Delete = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_DELETE, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_EmptyPalCollect = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_EMPTY_PAL_COLLECT, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_StopReply = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_STOP_REPLY, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_QuitWarehouseNavigation = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_QUIT_WAREHOUSE_NAVIGATION, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_PutawayToLastPickingOrRetrieval = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_PUTAWAY_TO_LAST_PICKING_OR_RETRIEVAL, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_PickingAtLastPosition = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_PICKING_AT_LAST_POSITION, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_RetrievalAtLastPosition = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_RETRIEVAL_AT_LAST_POSITION, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_GoToLastPositionWithCabin = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_GO_TO_LAST_POS_WITH_CABIN, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_GoToLastPositionWithForks = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_GO_TO_LAST_POS_WITH_FORKS, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_PutAwayNotPossibleYet = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_PUTAWAY_NOT_POSSIBLE_YET, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_RetrievalNotPossibleYet = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_RETRIEVAL_NOT_POSSIBLE_YET, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_JobAcceptedButRequiredTurn = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_JOB_ACCEPTED_BUT_REQUIRED_TURN, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_TruckRequireTurnForks = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_TRUCK_REQUIRED_TURN_FORKS, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_PickingAssistOtherSide = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_PICKING_ASSIST_OTHER_SIDE, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_PickingAssistSamePosition = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_PICKING_ASSIST_SAME_POS, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_InvalidWmsData = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_INVALID_WMS_DATA, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_ConversionFailed = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_CONVERSION_FAILED, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_YMatchFailed = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_Y_MATCH_FAILED, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_InvalidAction = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_INVALID_ACTION, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_InvalidEmptyPalCollectHeightOffset = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_INVALID_EMPTY_PAL_COLLECT_HEIGHT_OFFSET, string.Empty);
                        GlobalContext.Instance.iniOsdTextOnNew_GoToLastPosNotPossible = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_STANDARD_SECTION, INI_OSD_STANDARD_TEXT_GO_TO_LAST_POS_NOT_POSSIBLE, string.Empty);

                        // The outer condition already requires the standard section, so this test
                        // adds only the OSD-output requirement.
                        if (GlobalContext.Instance.iniGeneralSendToOnScreenDisplay && GlobalContext.Instance.iniOsdUseOsdStandardSection) {
                            // Standard entries are generated with a group check named action
                            // against the truck action regexes. With a custom WhatToMatchAgainst,
                            // any non-empty standard text fails with ErrorOsdStandardSection; the
                            // error texts count only when truck reply errors are shown.
                            if (!(GlobalContext.Instance.iniTruckActionWhatToMatchAgainst.Equals(INI_TRUCK_ACTIONS_WHAT_TO_MATCH_AGAINST_DEFAULT))) {
                                if (!GlobalContext.Instance.iniOsdTextOnNew_Retrieval.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_PutAway.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_RetrievalOrPutAwayLoadSensorDependent.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_Relocation.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_OrderPicking.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_GoToPositionWithCabin.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_GoToPositionWithForks.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_OneUnguidedRun.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_Delete.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_EmptyPalCollect.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_StopReply.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_QuitWarehouseNavigation.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_PutawayToLastPickingOrRetrieval.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_PickingAtLastPosition.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_RetrievalAtLastPosition.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_GoToLastPositionWithCabin.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_GoToLastPositionWithForks.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_PutAwayNotPossibleYet.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_RetrievalNotPossibleYet.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_JobAcceptedButRequiredTurn.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_TruckRequireTurnForks.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_PickingAssistOtherSide.Equals(string.Empty)
                                    || !GlobalContext.Instance.iniOsdTextOnNew_PickingAssistSamePosition.Equals(string.Empty)
                                    || (GlobalContext.Instance.iniOsdShowTruckReplyMessageErrors &&
                                           (!GlobalContext.Instance.iniOsdTextOnNew_InvalidAction.Equals(string.Empty)
                                        || !GlobalContext.Instance.iniOsdTextOnNew_ConversionFailed.Equals(string.Empty)
                                        || !GlobalContext.Instance.iniOsdTextOnNew_YMatchFailed.Equals(string.Empty)
                                        || !GlobalContext.Instance.iniOsdTextOnNew_InvalidAction.Equals(string.Empty)
                                        || !GlobalContext.Instance.iniOsdTextOnNew_InvalidEmptyPalCollectHeightOffset.Equals(string.Empty)
                                        || !GlobalContext.Instance.iniOsdTextOnNew_GoToLastPosNotPossible.Equals(string.Empty)))) {
                                    LogistikInterface.LIStaticHelpers.showPlainMsgBox(LogistikInterface.LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorOsdStandardSection").Replace("%1", getInternalName()));
                                    return false;
                                }
                            }
                            //now add osd-standard strings to replySections
                            addOsdStandardSectionToReplySection();
                        }
                    }
                }

                // The permanent status texts are read and turned into entries only when the
                // permanent display is enabled.
                if (GlobalContext.Instance.iniGeneralSendToPermanentOsdTruckStatusDisplay) {
                    // Each status text is read raw; an empty one produces no entry in
                    // addOsdPermanentSectionToReplySection.
                    GlobalContext.Instance.iniOsdTruckStatusViewNewJob = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_TRUCK_STATUS_VIEW_SECTION, INI_OSD_TRUCK_STATUS_VIEW_NEW_JOB, string.Empty);
                    GlobalContext.Instance.iniOsdTruckStatusViewNewJobAccepted = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_TRUCK_STATUS_VIEW_SECTION, INI_OSD_TRUCK_STATUS_VIEW_NEW_JOB_ACCEPTED, string.Empty);
                    GlobalContext.Instance.iniOsdTruckStatusViewNewJobAcceptedTurnRequired = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_TRUCK_STATUS_VIEW_SECTION, INI_OSD_TRUCK_STATUS_VIEW_NEW_JOB_ACCEPTED_TURN_REQUIRED, string.Empty);
                    GlobalContext.Instance.iniOsdTruckStatusViewPositionReached = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_TRUCK_STATUS_VIEW_SECTION, INI_OSD_TRUCK_STATUS_VIEW_POS_REACHED, string.Empty);
                    GlobalContext.Instance.iniOsdTruckStatusViewTurnPositionReached = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_TRUCK_STATUS_VIEW_SECTION, INI_OSD_TRUCK_STATUS_VIEW_TURN_POS_REACHED, string.Empty);
                    GlobalContext.Instance.iniOsdTruckStatusViewOrderDone = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_TRUCK_STATUS_VIEW_SECTION, INI_OSD_TRUCK_STATUS_VIEW_ORDER_DONE, string.Empty);
                    GlobalContext.Instance.iniOsdTruckStatusViewTurnDone = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_TRUCK_STATUS_VIEW_SECTION, INI_OSD_TRUCK_STATUS_VIEW_TURN_DONE, string.Empty);
                    GlobalContext.Instance.iniOsdTruckStatusViewAfterTurnOriginalJobAccepted = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_TRUCK_STATUS_VIEW_SECTION, INI_OSD_TRUCK_STATUS_VIEW_AFTER_TURN_ORIGINAL_JOB_ACCEPTED, string.Empty);
                    GlobalContext.Instance.iniOsdTruckStatusViewCancelledByDriver = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_TRUCK_STATUS_VIEW_SECTION, INI_OSD_TRUCK_STATUS_VIEW_CANCELLED_BY_DRIVER, string.Empty);
                    GlobalContext.Instance.iniOsdTruckStatusViewRestartedByDriver = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_TRUCK_STATUS_VIEW_SECTION, INI_OSD_TRUCK_STATUS_VIEW_RESTARTED_BY_DRIVER, string.Empty);
                    GlobalContext.Instance.iniOsdTruckStatusViewGlobalTimeout = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_TRUCK_STATUS_VIEW_SECTION, INI_OSD_TRUCK_STATUS_VIEW_GLOBAL_TIMEOUT, string.Empty);
                    GlobalContext.Instance.iniOsdTruckStatusViewGeneralError = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_TRUCK_STATUS_VIEW_SECTION, INI_OSD_TRUCK_STATUS_VIEW_GENERAL_ERROR, string.Empty);
                    GlobalContext.Instance.iniOsdTruckStatusViewUnexpectedState = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_TRUCK_STATUS_VIEW_SECTION, INI_OSD_TRUCK_STATUS_VIEW_UNEXPECTED_STATE, string.Empty);
                    GlobalContext.Instance.iniOsdTruckStatusViewConnectionTimeout = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_TRUCK_STATUS_VIEW_SECTION, INI_OSD_TRUCK_STATUS_VIEW_CONNECTION_TIMEOUT, string.Empty);
                    GlobalContext.Instance.iniOsdTruckStatusViewWrongTelegram = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_TRUCK_STATUS_VIEW_SECTION, INI_OSD_TRUCK_STATUS_VIEW_WRONG_TELEGRAM, string.Empty);
                    GlobalContext.Instance.iniOsdTruckStatusViewPutAwayNotPossible_NoPalletOnForks = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_TRUCK_STATUS_VIEW_SECTION, INI_OSD_TRUCK_STATUS_VIEW_PUTAWAY_NOT_POSSIBLE, string.Empty);
                    GlobalContext.Instance.iniOsdTruckStatusViewRetrievalNotPossible_OtherPalletOnForks = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_OSD_TRUCK_STATUS_VIEW_SECTION, INI_OSD_TRUCK_STATUS_VIEW_RETRIEVAL_NOT_POSSIBLE, string.Empty);
                    //now add osd-standard strings to replySections
                    addOsdPermanentSectionToReplySection();
                }

                // An empty RS-232 component name skips the whole RS-232 block.
                GlobalContext.Instance.iniRs232SendComponentName = string.Empty;
                if (!LogistikInterface.LIStaticHelpers.getComponentNameFromIniAndShowMessageBoxes(getInternalName(), INI_RS232_SEND_SECTION, INI_RS232_SEND_COMPONENT_NAME, false, false, ref GlobalContext.Instance.iniRs232SendComponentName)) return false;
                // When the RS-232 component is set, its triggering regex becomes mandatory, and
                // its content is read raw and trimmed.
                if (!GlobalContext.Instance.iniRs232SendComponentName.Equals(string.Empty)) {
                    GlobalContext.Instance.iniRs232SendTriggeringActionGroupRegex = null;
                    if (!LogistikInterface.LIStaticHelpers.getMandatoryRegExRuleFromIniAndShowMessageBoxes(getInternalName(), INI_RS232_SEND_SECTION, INI_RS232_SEND_TRIGGERING_ACTION_GROUP_REGEX, false, false, ref GlobalContext.Instance.iniRs232SendTriggeringActionGroupRegex)) return false;
                    GlobalContext.Instance.iniRs232SendContent = string.Empty;
                    GlobalContext.Instance.iniRs232SendContent = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_RS232_SEND_SECTION, INI_RS232_SEND_CONTENT, string.Empty).Trim();
                    // The OSD text is not trimmed. A non-empty text adds one more OSD entry,
                    // appended after all entries built so far.
                    GlobalContext.Instance.iniRs232SendOsdTextToShow = LogistikInterface.LIStaticHelpers.getIniStringItem(LogistikInterface.LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName()), INI_RS232_SEND_SECTION, INI_RS232_SEND_OSD_TEXT_TO_SHOW, string.Empty);
                    if (!GlobalContext.Instance.iniRs232SendOsdTextToShow.Equals(string.Empty)) {
                        if (GlobalContext.Instance.iniReplySection == null) GlobalContext.Instance.iniReplySection = new List<GlobalContext.ReplySectionData>();
                        // insertAtPos is the count before Add, so it is the index the new entry
                        // receives; with 7 entries already present it becomes 7.
                        int insertAtPos = GlobalContext.Instance.iniReplySection.Count;
                        GlobalContext.Instance.iniReplySection.Add(new GlobalContext.ReplySectionData());
                        // This entry fires on RS232_SEND, has no group checks, goes to
                        // OsdComponentName, and uses the default style and the standard item
                        // duration.
                        GlobalContext.Instance.iniReplySection[insertAtPos].eventThatTriggers = GlobalContext.Events.RS232_SEND;
                        GlobalContext.Instance.iniReplySection[insertAtPos].numberOfGroupChecks = 0;
                        GlobalContext.Instance.iniReplySection[insertAtPos].groupChecks = null;
                        GlobalContext.Instance.iniReplySection[insertAtPos].optionalRepeatProcessingReply = false;
                        GlobalContext.Instance.iniReplySection[insertAtPos].optionalDelayOfReplyInMS = 0;
                        GlobalContext.Instance.iniReplySection[insertAtPos].replyKind = GlobalContext.ReplyKind.OSD;
                        GlobalContext.Instance.iniReplySection[insertAtPos].replyRecipientComponentName = GlobalContext.Instance.iniGeneralOsdComponentName;
                        GlobalContext.Instance.iniReplySection[insertAtPos].optionalIndividualAddressee = string.Empty;
                        GlobalContext.Instance.iniReplySection[insertAtPos].replyTextToSend = GlobalContext.Instance.iniRs232SendOsdTextToShow;
                        GlobalContext.Instance.iniReplySection[insertAtPos].isPermanentTruckStatusOsd = false;
                        GlobalContext.Instance.iniReplySection[insertAtPos].duration = GlobalContext.Instance.iniOsdShowEachItemForSeconds * 1000;
                        GlobalContext.Instance.iniReplySection[insertAtPos].style = OSD_STYLE_GROUP_DEFAULT;
                    }
                    GlobalContext.Instance.iniRs232SendReplaceControlCharacterOnPos1InWholeDataWithAsciiNum = INI_RS232_SEND_REPLACE_CONTROL_CHAR_DEFAULT;
                    // The replace-control-character value is preset to -1 and read in the range -1
                    // to 255.
                    if (!LogistikInterface.LIStaticHelpers.getSingleOptionalIntFromIniAndShowMessageBoxes(getInternalName(), INI_RS232_SEND_SECTION, INI_RS232_SEND_REPLACE_CONTROL_CHARACTER, INI_RS232_SEND_REPLACE_CONTROL_CHAR_DEFAULT, RS_232_SEND_CTRL_CHAR_MAX, ref GlobalContext.Instance.iniRs232SendReplaceControlCharacterOnPos1InWholeDataWithAsciiNum)) return false;

                }
                /* (end) check ini file for mandatory and optional sections and values */
                return true;
            } catch (Exception e) {
                // Any unexpected exception during the pass, such as a failed cast, ends here. It
                // is reported with ErrorIniFatal, %2 being filled with the exception text, and the
                // pass returns false.
                LogistikInterface.LIStaticHelpers.showPlainMsgBox(LogistikInterface.LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "ErrorIniFatal").Replace("%1", getInternalName()).Replace("%2", e.ToString()), LogistikInterface.LIStaticHelpers.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
        }
        #endregion [HELPER: INI-FILE]

        #region [ABSTRACT BASE: IMPLEMENTED]
        #region [HELPER: MSG-SERVICE API]
        /// <summary>
        /// Declares the two request commands this component offers to others, both at version 1.0.
        /// </summary>
        public override LogistikInterface.LIMessageCommand[] getRequestMessageCommandsServiced() {
            return new LogistikInterface.LIMessageCommand[] {
                new LogistikInterface.LIMessageCommand("performStorageLocationTransformation", new LogistikInterface.LIMessageCommandVersion(1, 0)),
                new LogistikInterface.LIMessageCommand("wmsSendReply", new LogistikInterface.LIMessageCommandVersion(1, 0)) // req for send to wms via wms-prozess
            };
        }

        /// <summary>
        /// Builds the list of services this component calls, as pairs of component name and command
        /// version, in a fixed order: truck, conversion, location conversion, color request, reply
        /// sections, CE counter, RS-232, OSD. An exception shows a message box and returns whatever
        /// was collected before it.
        /// </summary>
        public override LogistikInterface.IxreTecerviceAssertion[] getAssertionList() {
            List<string> differentComponents = new List<string>();
            List<LogistikInterface.IxreTecerviceAssertion> sortedAssertionList = new List<LogistikInterface.IxreTecerviceAssertion>();
            try {
                if (GlobalContext.Instance.iniGeneralSendToTruck) {
                    // The truck components are asserted for sendCommandToLSTruck 1.1 only when
                    // sending to the truck is enabled.
                    sortedAssertionList.Add(new LogistikInterface.IxreTecerviceAssertion(GlobalContext.Instance.iniGeneralTruckComponentName, new LogistikInterface.LIMessageCommand("sendCommandToLSTruck", new LogistikInterface.LIMessageCommandVersion(1, 1))));
                    if (!GlobalContext.Instance.iniGeneralOptionalTruckComponentNameForPosReq.Equals(string.Empty)) {
                        sortedAssertionList.Add(new LogistikInterface.IxreTecerviceAssertion(GlobalContext.Instance.iniGeneralOptionalTruckComponentNameForPosReq, new LogistikInterface.LIMessageCommand("sendCommandToLSTruck", new LogistikInterface.LIMessageCommandVersion(1, 1))));
                    }
                }
                if (!(GlobalContext.Instance.iniGeneralConversionComponentName.Equals(string.Empty)) && GlobalContext.Instance.iniGeneralConversionComponentName != null) {
                    sortedAssertionList.Add(new LogistikInterface.IxreTecerviceAssertion(GlobalContext.Instance.iniGeneralConversionComponentName, new LogistikInterface.LIMessageCommand("performStorageLocationTransformation", new LogistikInterface.LIMessageCommandVersion(1, 0))));
                }
                // Location conversion uses the same transformation command as the main conversion
                // component.
                if (!(GlobalContext.Instance.iniTruckLocationMonitoringComponentName.Equals(string.Empty)) && GlobalContext.Instance.iniTruckLocationMonitoringComponentName != null) {
                    sortedAssertionList.Add(new LogistikInterface.IxreTecerviceAssertion(GlobalContext.Instance.iniTruckLocationMonitoringComponentName, new LogistikInterface.LIMessageCommand("performStorageLocationTransformation", new LogistikInterface.LIMessageCommandVersion(1, 0))));
                }
                // The color-request component is asserted for wmsGetColorCodeKbwText 1.0.
                if (!(GlobalContext.Instance.iniJhWmsSpecificRequestColorReplyGroupsFromWmsComponentName.Equals(string.Empty)) && GlobalContext.Instance.iniJhWmsSpecificRequestColorReplyGroupsFromWmsComponentName != null) {
                    sortedAssertionList.Add(new LogistikInterface.IxreTecerviceAssertion(GlobalContext.Instance.iniJhWmsSpecificRequestColorReplyGroupsFromWmsComponentName, new LogistikInterface.LIMessageCommand("wmsGetColorCodeKbwText", new LogistikInterface.LIMessageCommandVersion(1, 0))));
                }
                // Only the auto-ID trigger entries and the WMS reply entries at the front of the
                // combined list are visited here. differentComponents keeps a recipient from being
                // asserted twice, but only for WMS replies, because only that branch records the name.
                for (int i = 0; i < GlobalContext.Instance.iniAutoIdNumberOfAutoIdTriggerSections + GlobalContext.Instance.iniRepliesNumberOfReplySections; i++) {
                    // Indexing assumes iniReplySection begins with the auto-ID entries followed by
                    // the WMS reply entries. When both counts are 0 the loop does not run, so a
                    // null list is never touched. Entries with an empty recipient name are
                    // skipped.
                    if (!(GlobalContext.Instance.iniReplySection[i].replyRecipientComponentName.Equals(string.Empty))
                         && !(differentComponents.Contains(GlobalContext.Instance.iniReplySection[i].replyRecipientComponentName))) {
                        if (GlobalContext.Instance.iniReplySection[i].replyKind.Equals(GlobalContext.ReplyKind.WMS_REPLY)) {
                            // A WMS reply addressed to this component itself is not asserted,
                            // since this component serves wmsSendReply.
                            if (!GlobalContext.Instance.iniReplySection[i].replyRecipientComponentName.Equals(getComponentName())) {
                                // The version depends on the first reply section seen for a
                                // recipient: 1.0 without an individual addressee, 1.1 with one.
                                if (GlobalContext.Instance.iniReplySection[i].optionalIndividualAddressee.Equals(string.Empty)) {
                                    sortedAssertionList.Add(new LogistikInterface.IxreTecerviceAssertion(GlobalContext.Instance.iniReplySection[i].replyRecipientComponentName, new LogistikInterface.LIMessageCommand("wmsSendReply", new LogistikInterface.LIMessageCommandVersion(1, 0))));
                                } else {
                                    sortedAssertionList.Add(new LogistikInterface.IxreTecerviceAssertion(GlobalContext.Instance.iniReplySection[i].replyRecipientComponentName, new LogistikInterface.LIMessageCommand("wmsSendReply", new LogistikInterface.LIMessageCommandVersion(1, 1))));
                                }
                                differentComponents.Add(GlobalContext.Instance.iniReplySection[i].replyRecipientComponentName);
                            }
                        } else if (GlobalContext.Instance.iniReplySection[i].replyKind.Equals(GlobalContext.ReplyKind.AUTO_ID_TRIGGER)) {
                            // Auto-ID trigger recipients are asserted for sickSendCommand 1.0.
                            sortedAssertionList.Add(new LogistikInterface.IxreTecerviceAssertion(GlobalContext.Instance.iniReplySection[i].replyRecipientComponentName, new LogistikInterface.LIMessageCommand("sickSendCommand", new LogistikInterface.LIMessageCommandVersion(1, 0))));
                        } else if (GlobalContext.Instance.iniReplySection[i].replyKind.Equals(GlobalContext.ReplyKind.OSD)) {
                            sortedAssertionList.Add(new LogistikInterface.IxreTecerviceAssertion(GlobalContext.Instance.iniReplySection[i].replyRecipientComponentName, new LogistikInterface.LIMessageCommand("osdDisplayMsg", new LogistikInterface.LIMessageCommandVersion(1, 0))));
                        } else {
                            GlobalContext.Instance.submitErrorLog("Unknown replyKind. Error in getAssertionList().");
                        }
                    }
                }
                // The CE counter component is asserted for ceCounterUpdate 1.0 when configured.
                if (!(GlobalContext.Instance.iniCeCounterComponentName.Equals(string.Empty))) {
                    sortedAssertionList.Add(new LogistikInterface.IxreTecerviceAssertion(GlobalContext.Instance.iniCeCounterComponentName, new LogistikInterface.LIMessageCommand("ceCounterUpdate", new LogistikInterface.LIMessageCommandVersion(1, 0))));
                }
                // The RS-232 component is asserted for rs232Send 1.0 when configured.
                if (!GlobalContext.Instance.iniRs232SendComponentName.Equals(string.Empty) && GlobalContext.Instance.iniRs232SendComponentName != null) {
                    sortedAssertionList.Add(new LogistikInterface.IxreTecerviceAssertion(GlobalContext.Instance.iniRs232SendComponentName, new LogistikInterface.LIMessageCommand("rs232Send", new LogistikInterface.LIMessageCommandVersion(1, 0))));
                }
                //FOR DIRECT SENDING AS ALTERNATIVE TO SENDING OSD MSGS INSIDE THIS COMPONENT
                if (GlobalContext.Instance.iniGeneralSendToOnScreenDisplay || GlobalContext.Instance.iniGeneralSendToPermanentOsdTruckStatusDisplay) {
                    // The shared OSD component is asserted once whenever either OSD output path is
                    // enabled.
                    sortedAssertionList.Add(new LogistikInterface.IxreTecerviceAssertion(GlobalContext.Instance.iniGeneralOsdComponentName, new LogistikInterface.LIMessageCommand("osdDisplayMsg", new LogistikInterface.LIMessageCommandVersion(1, 0))));
                }
            } catch (Exception e) {
                LogistikInterface.LIStaticHelpers.showPlainMsgBox("Unexpected error in RalnenorProzess: " + e.Message);
            }
            // With nothing collected, a fresh empty array is returned; otherwise the list is
            // copied in insertion order.
            if (sortedAssertionList.Count == 0) return new LogistikInterface.IxreTecerviceAssertion[] {};
            return sortedAssertionList.ToArray();
        }
        #endregion [HELPER: MSG-SERVICE API]

        #region [HELPER: COMPONENT API]
        /// <summary>
        /// The component name is the executing assembly's simple name. It is also compared with
        /// reply recipients in getAssertionList and used to build the translation resource path.
        /// </summary>
        public override string getComponentName() {
            return Assembly.GetExecutingAssembly().GetName().Name;
        }

        public override string getComponentVersion() {
            // Only the product major and minor parts are reported; for example, product version
            // 3.7 gives "3.7".
            FileVersionInfo myFileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            return string.Format("{0}.{1}", myFileVersion.ProductMajorPart, myFileVersion.ProductMinorPart);
        }

        public override string getTranslationListResourceLocation() {
            // The translation list is an embedded resource named after the assembly: the assembly
            // name followed by .Resources.Translations.csv.
            return getComponentName() + ".Resources.Translations.csv";
        }
        #endregion [HELPER: COMPONENT API]

        #region [HELPER: CLEANUP]
        /// <summary>
        /// Disposes all wrapper state machines first, then stops the state machines, then ends the
        /// simulation debug session.
        /// </summary>
        protected override void performCleanupBeforeExit() {
            stateFramework.WrapperManager.RemoveAndDisposeAllStatemachines();
            stateFramework.stopStatemachines();
            LogistikInterface.Statemachines.Simulation.endDebug();
        }
        #endregion [HELPER: CLEANUP]

        #region [HELPER: LANGUAGE]
        /// <summary>
        /// No on-screen texts of this component depend on the chosen language.
        /// </summary>
        public override void setComponentTextsToLanguageTexts() {
            /* nothing to do */
        }
        #endregion [HELPER:LANGUAGE]

        #region [HELPER: MSG-PROCESSING]
        /// <summary>
        /// Routes one incoming message. The running command is handled first, whatever its kind.
        /// Every reply is then offered to WrapperManager; only replies no pending wrapper claims
        /// reach the command-specific branches. Each branch checks command name, kind and version
        /// together, and the first match wins. Unmatched requests are logged, while unmatched
        /// replies and information messages are dropped silently.
        /// </summary>
        public override void processSingleMessageExceptStatemachineHandling(LogistikInterface.LIMessage msg) {
            // set message-type switch to true
            bool isRequest = msg.kind == LogistikInterface.LIMessageKind.REQUEST;
            bool isReply = msg.kind == LogistikInterface.LIMessageKind.REPLY;
            bool isInformation = msg.kind == LogistikInterface.LIMessageKind.INFORMATION;
            // Only versions 1.0 and 1.1 are distinguished; any other version matches no branch
            // below.
            bool cmdVersion10 = msg.command.commandVersion.mainVersion == 1 && msg.command.commandVersion.subVersion == 0;
            bool cmdVersion11 = msg.command.commandVersion.mainVersion == 1 && msg.command.commandVersion.subVersion == 1;

            if (msg.command.commandName.Equals("running")) {
                /* (start) component is starting - init or other setup work to do? */
                initColorTable();
                // Color requests go out and the truck action regexes are prepared only once the
                // component is running, after the ini pass. Clearing noMoreActionAtAll allows
                // inputs to be processed.
                GlobalContext.Instance.fillTruckActionsRegexes();
                GlobalContext.Instance.noMoreActionAtAll = false;
                /* (end) component is starting - init or other setup work to do? */
                return;
            } else if (isReply && stateFramework.WrapperManager.ProcessPendingMessageReply(msg)) {
                // A reply claimed by a pending wrapper ends here.
                return;
            } else if (msg.command.commandName.Equals("performStorageLocationTransformation") & isReply & cmdVersion10) {
                // A conversion reply is handed to whichever parked conversion wrapper waits for
                // its message id.
                processPerformStorageLocationTransformation(msg);
                return;
            } else if (msg.command.commandName.Equals("wmsGetColorCodeKbwText") & isReply & cmdVersion10) {
                processWmsGetColorCodeKbwText(msg);
                return;
            } else if (msg.command.commandName.Equals("externalLinkRawDataReceived") & isInformation & cmdVersion10) {
                processExternalLinkRawDataReceived(msg);
                return;
            } else if (msg.command.commandName.Equals("rs232DataReceived") & isInformation & cmdVersion10) {
                processRs232DataReceived(msg);
                return;
            } else if (msg.command.commandName.Equals("rs232Send") & isReply & cmdVersion10) {
                processRs232SendReply(msg);
                return;
            } else if (msg.command.commandName.Equals("currentWmsStatusNotification") & isInformation & cmdVersion10) {
                processCurrentWmsStatusNotification(msg);
                return;
            } else if (msg.command.commandName.Equals("wmsSendReply") & isRequest & cmdVersion10) {
                processWmsSendReplyInput(msg);
                return;
            } else if (msg.command.commandName.Equals("sendCommandToLSTruck") & isReply & cmdVersion11) {
                // sendCommandToLSTruck arrives as version 1.1 in two kinds: the reply acknowledges
                // the send, while information messages carry the truck's progress and position.
                processSendCommandToLsTruckReply(msg);
                return;
            } else if (msg.command.commandName.Equals("sendCommandToLSTruck") & isInformation & cmdVersion11) {
                processSendCommandToLsTruckInformation(msg);
                return;
            } else if (msg.command.commandName.Equals("sickSendCommand") & isReply & cmdVersion10) {
                processSickSendCommandReply(msg);
                return;
            } else if (msg.command.commandName.Equals("sickDataReceived") & isInformation & cmdVersion10) {
                processSickDataReceivedInformation(msg);
                return;
            } else if (isRequest) {
                // Only requests are logged when unmatched, since a requester would otherwise get
                // no trace of why it received no reply.
                GlobalContext.Instance.submitLog("Recieved unhandled request-message: " + msg.command.commandName);
            }
        }

        #region [HELPER: HANDLE PROCESSING]
        #region [HELPER: HANDLE RECEIVE FROM RS-232-PROZESS]
        /// <summary>
        /// Decodes an rs232DataReceived payload, an object array whose element 0 selects the type
        /// of element 1, and passes the text on as job content. A byte array is decoded as ASCII,
        /// so bytes above 127 become '?'. A wrong cast or short array ends in the general error
        /// log.
        /// </summary>
        private void processRs232DataReceived(LogistikInterface.LIMessage msg) {
            if (GlobalContext.Instance.noMoreActionAtAll) {
                GlobalContext.Instance.submitErrorLog("Component has received a quit command and is not taking any more action.");
                return;
            }
            try {
                switch ((int)(((object[])msg.data)[0])) {
                    case RS232_DATA_RECEIVED_AS_STRING:
                        processReceivedContent(msg, (string)((object[])msg.data)[1]);
                        break;
                    case RS232_DATA_RECEIVED_AS_BYTE_ARRAY:
                        processReceivedContent(msg, System.Text.Encoding.ASCII.GetString((byte[])((object[])msg.data)[1]));
                        break;
                    default:
                        GlobalContext.Instance.submitErrorLog("Error in rs232DataReceived message: Unknown message data.");
                        break;
                }
            } catch {
                // The catch covers malformed payloads such as a non-array data object or a
                // selector that is not an int.
                GlobalContext.Instance.submitErrorLog("General error in processing rs232DataReceived message.");
            }
            return;
        }
        #endregion [HELPER: HANDLE RECEIVE FROM RS-232-PROZESS]

        #region [HELPER: HANDLE RECEIVE VIA STATEMACHINE COMMAND]
        /// <summary>
        /// External-link input carries the content as a string in element 1 of the data array;
        /// element 0 is not read here.
        /// </summary>
        private void processExternalLinkRawDataReceived(LogistikInterface.LIMessage msg) {
            if (GlobalContext.Instance.noMoreActionAtAll) {
                GlobalContext.Instance.submitErrorLog("Component has received a quit command and is not taking any more action.");
                return;
            }
            try {
                processReceivedContent(msg, (string)((object[])msg.data)[1]);
            } catch (Exception e) {
                GlobalContext.Instance.submitErrorLog("General error in processing processExternalLinkRawDataReceived message: " + e.Message);
            }
            return;
        }
        #endregion [HELPER: HANDLE RECEIVE VIA STATEMACHINE COMMAND]

        #region [HELPER: HANDLE RECEIVE CURRENT WMS STATUS NOTIFICATION COMMAND]
        /// <summary>
        /// A WMS status notification carries a string array in element 1, and only its first string
        /// is processed.
        /// </summary>
        private void processCurrentWmsStatusNotification(LogistikInterface.LIMessage msg) {
            if (GlobalContext.Instance.noMoreActionAtAll) {
                GlobalContext.Instance.submitErrorLog("Component has received a quit command and is not taking any more action.");
                return;
            }
            try {
                processReceivedContent(msg, ((string[])(((object[])msg.data)[1]))[0]);
            } catch {
                GlobalContext.Instance.submitErrorLog("General error in processing currentWmsStatusNotification message.");
            }
            return;
        }
        #endregion [HELPER: HANDLE RECEIVE CURRENT WMS STATUS NOTIFICATION COMMAND]

        #region [HELPER: HANDLE WMS-SEND-REPLY INPUT]
        /// <summary>
        /// Processes the request text and always answers the sender with the same command and
        /// version. Status OK means only that a wrapper was created for the content, because the
        /// job itself runs later in that wrapper. After a quit, or on any exception, the answer is
        /// OTHER_ERROR.
        /// </summary>
        private void processWmsSendReplyInput(LogistikInterface.LIMessage msg) {
            if (GlobalContext.Instance.noMoreActionAtAll) {
                GlobalContext.Instance.submitErrorLog("Component has received a quit command and is not taking any more action.");
                GlobalContext.Instance.sendLiMsg(msg.sender, msg.command.commandName, msg.command.commandVersion, LogistikInterface.LIMessageKind.REPLY, SICK_COMMAND_OTHER_ERROR);
                return;
            }
            try {
                processReceivedContent(msg, msg.data.ToString());
                GlobalContext.Instance.sendLiMsg(msg.sender, msg.command.commandName, msg.command.commandVersion, LogistikInterface.LIMessageKind.REPLY, SICK_COMMAND_OK);
            } catch {
                GlobalContext.Instance.submitErrorLog("General error in processing wmsSendReply message.");
                GlobalContext.Instance.sendLiMsg(msg.sender, msg.command.commandName, msg.command.commandVersion, LogistikInterface.LIMessageKind.REPLY, SICK_COMMAND_OTHER_ERROR);
            }
            return;
        }
        #endregion [HELPER: HANDLE WMS-SEND-REPLY INPUT]

        #region [HELPER: HANDLE PERFORM_STORAGE_LOCATION_CTRANSFORMATION REPLY]
        /// <summary>
        /// A conversion reply belongs to one of three parked wrappers: truck job, position or
        /// picking assist. They are tested in that order, and the first one waiting for this
        /// message id receives it. A reply none of them waits for is only logged.
        /// </summary>
        private void processPerformStorageLocationTransformation(LogistikInterface.LIMessage msg) {
            if (GlobalContext.Instance.parkingConversionWaitAndReceiveAnswerWrapper_TruckJob != null
                && GlobalContext.Instance.parkingConversionWaitAndReceiveAnswerWrapper_TruckJob.isWaitingMsgIdEquals(msg.msgId)) {
                GlobalContext.Instance.parkingConversionWaitAndReceiveAnswerWrapper_TruckJob.triggerConverterAnswered(msg);
            } else if (GlobalContext.Instance.parkingConversionWaitAndReceiveAnswerWrapper_Position != null
                && GlobalContext.Instance.parkingConversionWaitAndReceiveAnswerWrapper_Position.isWaitingMsgIdEquals(msg.msgId)) {
                GlobalContext.Instance.parkingConversionWaitAndReceiveAnswerWrapper_Position.triggerConverterAnswered(msg);
            } else if (GlobalContext.Instance.parkingConversionWaitAndReceiveAnswerWrapper_PickingAssist != null
                && GlobalContext.Instance.parkingConversionWaitAndReceiveAnswerWrapper_PickingAssist.isWaitingMsgIdEquals(msg.msgId)) {
                GlobalContext.Instance.parkingConversionWaitAndReceiveAnswerWrapper_PickingAssist.triggerConverterAnswered(msg);
            } else {
                GlobalContext.Instance.submitErrorLog("Received reply performStorageLocationTransformation, but no statemachine is waiting for this reply.");
            }
            return;
        }
        #endregion [HELPER: HANDLE PERFORM_STORAGE_LOCATION_CTRANSFORMATION REPLY]

        #region [HELPER: HANDLE WMO_GET_COLOR_CODE_KBW_TEXT_REPLY]
        /// <summary>
        /// Handles a color reply. First, the parked clearing message for the turn-forks OSD is
        /// resubmitted, if one was built, and this happens before the reply is checked against
        /// openColorRequests. Then the color text is stored under the requested color name.
        /// </summary>
        private void processWmsGetColorCodeKbwText(LogistikInterface.LIMessage msg) {
            if (GlobalContext.Instance.parkingLiMsgToRemovePermanantTurnForksOsd != null) {
                LogistikInterface.LIMainFrame.runningMain.submitMessage(GlobalContext.Instance.parkingLiMsgToRemovePermanantTurnForksOsd);
                // don't set GlobalContext.Instance.parkingLiMsgToRemovePermanantTurnForksOsd = null; so we could run "clear" later again if needed.
            }
            /* also store the requested color information here */
            try {
                // openColorRequests maps the request message id to the color name; a reply with an
                // id not found there is only logged.
                if (!openColorRequests.Contains(msg.msgId)) {
                    GlobalContext.Instance.submitLog("Reply to unknown message");
                    return;
                }
                string receivedColorText = (string)msg.data;
                string requestedColor = (string)openColorRequests[msg.msgId];
                // An empty color text is logged as unknown but still stored.
                if (receivedColorText.Equals(string.Empty)) {
                    GlobalContext.Instance.submitErrorLog(string.Format("The color name {0} is not known by the component.", requestedColor));
                    /* the processing will probably fail later, no need to add a msg here */
                }
                // The received text replaces the empty placeholder that initColorTable created,
                // and the request is then forgotten, so a second reply with the same id counts as
                // unknown.
                GlobalContext.Instance.globalGroupValuesAndConstantsAndColors[requestedColor] = receivedColorText;
                openColorRequests.Remove(msg.msgId);
            } catch (Exception e) {
                GlobalContext.Instance.submitErrorLog("Error processing wmsGetColorCodeKbwText reply - " + e.Message);
            }
        }
        #endregion [HELPER: HANDLE WMO_GET_COLOR_CODE_KBW_TEXT_REPLY]

        #region [HELPER: HANDLE RS232SEND RESULTS]
        /// <summary>
        /// Logs the status code of an rs232Send reply; the payload must be an int, or the catch
        /// logs an unexpected error.
        /// </summary>
        private void processRs232SendReply(LogistikInterface.LIMessage msg) {
            try {
                int status = (int)msg.data;
                switch (status) {
                    case RS_232_REPLY_OK:
                        GlobalContext.Instance.submitDetailedLog("Received reply with status 0.");
                        break;
                    case RS_232_REPLY_INVALID_REQUEST_MSG:
                        GlobalContext.Instance.submitErrorLog("Received reply with status 1. Invalid request message.");
                        break;
                    case RS_232_REPLY_PORT_NOT_OPEN:
                        GlobalContext.Instance.submitErrorLog("Received reply with status 2. Port not open.");
                        break;
                    case RS_232_REPLY_OTHER_ERROR:
                        GlobalContext.Instance.submitErrorLog("Received reply with status 99. Error occured.");
                        break;
                    default:
                        GlobalContext.Instance.submitErrorLog("Received reply with unknown status " + status.ToString());
                        break;
                }
            } catch (Exception) {
                GlobalContext.Instance.submitErrorLog("rs232Send reply causes unexpected error.");
            }
        }
        #endregion [HELPER: HANDLE RS232SEND RESULTS]

        #region [HELPER: HANDLE SICK RECEIVED INFORMATION]
        /// <summary>
        /// Each auto-ID data message gets its own AutoIdReceivedWrapper, which is registered and
        /// initialized immediately. Errors while creating it are only logged.
        /// </summary>
        private void processSickDataReceivedInformation(LogistikInterface.LIMessage msg) {
            try {
                AutoIdReceivedWrapper wrapper = new AutoIdReceivedWrapper(msg, stateFramework, base.statemachine_TimerEvent);
                stateFramework.WrapperManager.AddStatemachineAndInitialize(wrapper);
            } catch (Exception e) {
                GlobalContext.Instance.submitErrorLog("sickDataReceived information causes unexpected error: " + e.Message);
            }
        }
        #endregion [HELPER: HANDLE SICK RECEIVED INFORMATION]

        #region [HELPER: HANDLE SICK SEND COMMAND REPLY]
        /// <summary>
        /// Logs the status code of an auto-ID command reply. There is no retry here, and an unknown
        /// code is logged with its value.
        /// </summary>
        private void processSickSendCommandReply(LogistikInterface.LIMessage msg) {
            try {
                int reply = (int)msg.data;
                switch (reply) {
                    case SICK_COMMAND_OK:
                        GlobalContext.Instance.submitDetailedLog("sickSendCommand reply - OK");
                        break;
                    case SICK_COMMAND_TIMEOUT:
                        GlobalContext.Instance.submitErrorLog("sickSendCommand reply - TIMEOUT");
                        break;
                    case SICK_COMMAND_UNKNOWN_DEVICE_NAME:
                        GlobalContext.Instance.submitErrorLog("sickSendCommand reply - UNKNOWN DEVICE NAME");
                        break;
                    case SICK_COMMAND_UNKNOWN_COMMAND:
                        GlobalContext.Instance.submitErrorLog("sickSendCommand reply - UNKNOWN COMMAND");
                        break;
                    case SICK_COMMAND_OTHER_ERROR:
                        GlobalContext.Instance.submitErrorLog("sickSendCommand reply - OTHER ERROR");
                        break;
                    default:
                        GlobalContext.Instance.submitErrorLog("sickSendCommand reply - UNKNOWN STATUS " + reply.ToString());
                        break;
                }
            } catch {
                GlobalContext.Instance.submitErrorLog("sickSendCommand reply causes unexpeced error.");
            }
        }
        #endregion [HELPER: HANDLE SICK SEND COMMAND REPLY]
        #endregion [HELPER: HANDLE PROCESSING]

        #region [HELPERS: INPUT PROCESSING GENERAL]
        /// <summary>
        /// Every accepted content creates a fresh InputFromWmsWrapper that receives the source
        /// message and the content, and registers it with WrapperManager. It repeats the quit
        /// check, logging the content that is dropped.
        /// </summary>
        private void processReceivedContent(LogistikInterface.LIMessage msg, string content) {
            if (GlobalContext.Instance.noMoreActionAtAll) {
                GlobalContext.Instance.submitErrorLog("Operation was quitted already, skipping processing received WMS content: " + content);
                return;
            }
            GlobalContext.Instance.submitDetailedLog("Process WMS content: " + content);
            InputFromWmsWrapper wrapper = new InputFromWmsWrapper(msg, stateFramework, base.statemachine_TimerEvent, content);
            stateFramework.WrapperManager.AddStatemachineAndInitialize(wrapper);
        }
        #endregion [HELPERS: INPUT PROCESSING GENERAL]

        #region [HELPERS: OUPUT PROCESSING GENERAL]
        /// <summary>
        /// Checks a truck acknowledgement against the current job and the parked position request
        /// by message id. Nothing is advanced here: a mismatch is logged per pending request, and a
        /// positive error code is logged. Zero and negative codes pass without any action.
        /// </summary>
        private void processSendCommandToLsTruckReply(LogistikInterface.LIMessage msg) {
            try {
                TruckPositionData actualPosData = GlobalContext.Instance.parkingWaitingTruckPosition;
                if (ProcessData.Instance.CurrentJob == null && actualPosData == null) {
                    GlobalContext.Instance.submitErrorLog("Received truck reply with bad msg-id " + msg.msgId.ToString() + ". No reply expected.");
                    return;
                }
                // The current job and the position request each hold the id of their own send, so
                // one acknowledgement can match either of them.
                bool matchRequestTruckOrder = ProcessData.Instance.CurrentJob != null && msg.msgId == ProcessData.Instance.CurrentJob.SendDataToTruckMsgId;
                bool matchRequestTruckPos = actualPosData != null && msg.msgId == actualPosData.SendDataToTruckMsgId;
                if (!matchRequestTruckOrder && !matchRequestTruckPos) {
                    if (ProcessData.Instance.CurrentJob != null) {
                        string tempID = ProcessData.Instance.CurrentJob.SendDataToTruckMsgId.ToString(CultureInfo.InvariantCulture);
                        GlobalContext.Instance.submitErrorLog("Received sendCommandToLSTruck reply with bad msg-id " + msg.msgId.ToString() + " where expected requestMsgId for truck order was " + tempID + " or bad action. Ignoring reply.");
                    }
                    if (actualPosData != null) {
                        string tempID = actualPosData.SendDataToTruckMsgId.ToString(CultureInfo.InvariantCulture);
                        GlobalContext.Instance.submitErrorLog("Received sendCommandToLSTruck reply with bad msg-id " + msg.msgId.ToString() + " where expected requestMsgId for truck location was " + tempID + " or bad action. Ignoring reply.");
                    }
                    return;
                }
                // msg.data must be an int; any other type throws into the catch, which also
                // reports to the OSD.
                int errorCode = (int)msg.data;
                if (errorCode > 0) {
                    GlobalContext.Instance.submitErrorLog("Received sendCommandToLSTruck reply with error value " + msg.data.ToString() + ". Ignoring reply.");
                }
            } catch {
                GlobalContext.Instance.submitErrorLog("Error parsing the data in processSendCommandToLSTruckReply");
                GlobalContext.Instance.sendErrorToOsd(LogistikInterface.LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "OsdErrorTruckRoutine").Replace("%1", "processSendCommandToLSTruckReply"));
                return;
            }
        }

        /// <summary>
        /// Handles truck information, whose data array holds the info code at index 0, the action
        /// code at index 3, the receiver at 4 and the request id at 5. Messages for other receivers
        /// are dropped silently. Matching ones become a location wrapper or an answer wrapper.
        /// </summary>
        private void processSendCommandToLsTruckInformation(LogistikInterface.LIMessage msg) {
            try {
                object[] data = (object[])msg.data;
                int infoCode = (int)data[0];
                int actionCode = (int)data[3];
                string receiver = (string)data[4];
                int msgId = (int)data[5];
                // The truck broadcasts its information, so anything addressed to another component
                // name is ignored without logging.
                if (!receiver.Equals(getInternalName())) {
                    return;
                }
                TruckPositionData actualPosData = GlobalContext.Instance.parkingWaitingTruckPosition;
                TruckJobData actualOrderData = ProcessData.Instance.CurrentJob;
                bool matchRequestTruckOrder = (actualOrderData != null) && (msgId == actualOrderData.SendDataToTruckMsgId);
                bool matchRequestTruckPos = (actualPosData != null) && (msgId == actualPosData.SendDataToTruckMsgId);
                // An unmatched id is logged at normal level rather than as an error, because
                // broadcasts make mismatches frequent.
                if (!matchRequestTruckOrder && !matchRequestTruckPos) {
                    /* truck sends asynchronous data to all components, so we will receive not_matching id's very often */
                    int logId = INIT_MSG_ID_NOT_VALID;
                    // For the log line, the expected id is the position request's id only when the
                    // info code is a position; otherwise it is the current job's id, or -1 if
                    // there is no job.
                    if (actualPosData != null && infoCode == INFO_CODE_POSITION) { logId = actualPosData.SendDataToTruckMsgId; }
                    else if (actualOrderData != null) { logId = actualOrderData.SendDataToTruckMsgId; }
                    GlobalContext.Instance.submitLog("Received sendCommandToLSTruck info with not matching msg-id " + msgId.ToString() + " where expected requestMsgId was " + logId.ToString() + ". Ignoring this reply.");
                    return;
                }
                // "In expected action" information for a position request carries no position, so
                // it is skipped.
                if (infoCode == INFO_CODE_IN_EXPECTED_ACTION && actionCode == ACTION_GET_POSITION) {
                    GlobalContext.Instance.submitDetailedLog("Ignore informationCode " + infoCode.ToString() + " for position request.");
                    return;
                }
                // Position information goes to a location wrapper together with the parked
                // position request; any other code goes to an answer wrapper together with the
                // current job.
                if (infoCode == INFO_CODE_POSITION) {
                    TruckLocationReceivedWrapper wrapper = new TruckLocationReceivedWrapper(msg, stateFramework, base.statemachine_TimerEvent, actualPosData);
                    stateFramework.WrapperManager.AddStatemachineAndInitialize(wrapper);
                } else {
                    TruckAnswerReceivedWrapper wrapper = new TruckAnswerReceivedWrapper(msg, stateFramework, base.statemachine_TimerEvent, actualOrderData);
                    stateFramework.WrapperManager.AddStatemachineAndInitialize(wrapper);
                }
            } catch {
                GlobalContext.Instance.submitErrorLog("Error parsing the data in processSendCommandToLSTruckInformation");
                GlobalContext.Instance.sendErrorToOsd(LogistikInterface.LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "OsdErrorTruckRoutine").Replace("%1", "processSendCommandToLSTruckInformation"));
                return;
            }
        }
        #endregion [HELPERS: OUPUT PROCESSING GENERAL]

        #region [HELPERS: JH-WMS SPECIFIC]
        /// <summary>
        /// For each color in colorsToRequest, creates an empty entry in the shared value table and,
        /// when a color-request component is configured, sends one request and remembers its
        /// message id. processWmsGetColorCodeKbwText later fills the entry from the reply.
        /// </summary>
        private void initColorTable() {
            foreach (string color in GlobalContext.Instance.colorsToRequest) {
                GlobalContext.Instance.globalGroupValuesAndConstantsAndColors.Add(color, string.Empty);
                if (!GlobalContext.Instance.iniJhWmsSpecificRequestColorReplyGroupsFromWmsComponentName.Equals(string.Empty)) {
                    int msgId = GlobalContext.Instance.sendLiMsg(GlobalContext.Instance.iniJhWmsSpecificRequestColorReplyGroupsFromWmsComponentName, "wmsGetColorCodeKbwText", new LogistikInterface.LIMessageCommandVersion(1, 0), LogistikInterface.LIMessageKind.REQUEST, color);
                    openColorRequests.Add(msgId, color);
                }
            }
        }
        #endregion [HELPERS: JH-WMS SPECIFIC]
        #endregion [ABSTRACT BASE: IMPLEMENTED]

        #region [ABSTRACT BASE: NOT IMPLEMENTED]
        /* nothing to do */
        public override void initStatemachines() {
            /* nothing to do */
        }
        #endregion [ABSTRACT BASE: NOT IMPLEMENTED]

        #region [HELPERS: INI TRUCKACTIONS]
        /// <summary>
        /// Maps an empty string or not_defined to null and returns any other value, including null,
        /// unchanged. For example, "" gives null, while "^RET$" is kept.
        /// </summary>
        private string helperIniCheckTruckActionNullValue(string regexToCheck) {
            if (regexToCheck != null) {
                if (regexToCheck.Equals(string.Empty) || regexToCheck.Equals(NOT_DEFINED)) {
                    regexToCheck = null;
                }
            }
            return regexToCheck;
        }

        /// <summary>
        /// True only for a string that is not null, not empty and not not_defined, i.e. an action
        /// the normalization step would keep.
        /// </summary>
        private bool helperIniIsTruckActionNotNull(string regexToCheck) {
            return !(regexToCheck == null || regexToCheck.Equals(string.Empty) || regexToCheck.Equals(NOT_DEFINED));
        }
        #endregion [HELPERS: INI TRUCKACTIONS]

        #region [HELPERS: INI OSD]
        /// <summary>
        /// Builds the permanent truck-status entries. The optional NewJob entry lasts 1000 ms with
        /// style 2 and is not marked permanent. Each other status text becomes an entry with
        /// duration Int32.MaxValue, style 2 and the permanent flag, triggered by its truck event.
        /// Every entry matches any action.
        /// </summary>
        private void addOsdPermanentSectionToReplySection() {
            if (!GlobalContext.Instance.iniGeneralSendToPermanentOsdTruckStatusDisplay) return;
            //ADD NEW-JOB ISPHOLDING EVENT
            if (!GlobalContext.Instance.iniOsdTruckStatusViewNewJob.Equals(string.Empty)) {
                helperAddOsdEntryToReplySection(GlobalContext.Events.TRUCK_NEW_JOB, 1000, 2, REGEX_EVERYTHING, GlobalContext.Instance.iniGeneralOsdComponentName, GlobalContext.Instance.iniOsdTruckStatusViewNewJob, false);
            }
            //ADD PERMANENT OSD TEXT TO OUTPUT SECTION
            helperAddOsdPermanentSectionToReplySection(GlobalContext.Events.TRUCK_STARTED, GlobalContext.Instance.iniOsdTruckStatusViewNewJobAccepted);
            helperAddOsdPermanentSectionToReplySection(GlobalContext.Events.TRUCK_TURN_HANDLING_STARTED, GlobalContext.Instance.iniOsdTruckStatusViewNewJobAcceptedTurnRequired);
            helperAddOsdPermanentSectionToReplySection(GlobalContext.Events.TRUCK_AT_DESTINATION, GlobalContext.Instance.iniOsdTruckStatusViewPositionReached);
            helperAddOsdPermanentSectionToReplySection(GlobalContext.Events.TRUCK_AT_TURN_DESTINATION, GlobalContext.Instance.iniOsdTruckStatusViewTurnPositionReached);
            helperAddOsdPermanentSectionToReplySection(GlobalContext.Events.TRUCK_DONE, GlobalContext.Instance.iniOsdTruckStatusViewOrderDone);
            helperAddOsdPermanentSectionToReplySection(GlobalContext.Events.TRUCK_TURN_DONE, GlobalContext.Instance.iniOsdTruckStatusViewTurnDone);
            helperAddOsdPermanentSectionToReplySection(GlobalContext.Events.TRUCK_AFTER_TURN_ORIGINAL_JOB_STARTED, GlobalContext.Instance.iniOsdTruckStatusViewAfterTurnOriginalJobAccepted);
            helperAddOsdPermanentSectionToReplySection(GlobalContext.Events.TRUCK_DRIVER_CANCEL, GlobalContext.Instance.iniOsdTruckStatusViewCancelledByDriver);
            helperAddOsdPermanentSectionToReplySection(GlobalContext.Events.TRUCK_DRIVER_CANCELLED_JOB_RESTARTED, GlobalContext.Instance.iniOsdTruckStatusViewRestartedByDriver);
            helperAddOsdPermanentSectionToReplySection(GlobalContext.Events.TRUCK_TIMEOUT, GlobalContext.Instance.iniOsdTruckStatusViewGlobalTimeout);
            helperAddOsdPermanentSectionToReplySection(GlobalContext.Events.TRUCK_GENERAL_ERROR, GlobalContext.Instance.iniOsdTruckStatusViewGeneralError);
            helperAddOsdPermanentSectionToReplySection(GlobalContext.Events.TRUCK_CONNECTION_TIMEOUT, GlobalContext.Instance.iniOsdTruckStatusViewConnectionTimeout);
            helperAddOsdPermanentSectionToReplySection(GlobalContext.Events.TRUCK_IN_UNEXPECTED_STATE, GlobalContext.Instance.iniOsdTruckStatusViewUnexpectedState);
            helperAddOsdPermanentSectionToReplySection(GlobalContext.Events.TRUCK_NOT_ACCEPTED_BY_TRUCK, GlobalContext.Instance.iniOsdTruckStatusViewWrongTelegram);
            helperAddOsdPermanentSectionToReplySection(GlobalContext.Events.TRUCK_PUT_AWAY_NOT_POSSIBLE, GlobalContext.Instance.iniOsdTruckStatusViewPutAwayNotPossible_NoPalletOnForks);
            helperAddOsdPermanentSectionToReplySection(GlobalContext.Events.TRUCK_RETRIEVAL_NOT_POSSIBLE, GlobalContext.Instance.iniOsdTruckStatusViewRetrievalNotPossible_OtherPalletOnForks);
        }

        /// <summary>
        /// Appends the standard OSD entries in a fixed order: action-specific texts, not-possible
        /// errors, turn handling, picking assist, then WMS error events. Action texts are keyed to
        /// WMS_BEFORE_SEND_TO_TRUCK and check the action group against that action's regex, except
        /// StopReply, which fires on WMS_VALID_DATA_RECEIVED.
        /// </summary>
        private void addOsdStandardSectionToReplySection() {
            if (!GlobalContext.Instance.iniOsdUseOsdStandardSection) return;

            //ADD _ISPROCESSING EVENTS
            helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events.WMS_BEFORE_SEND_TO_TRUCK, GlobalContext.Instance.iniOsdTextOnNew_Retrieval, GlobalContext.Instance.iniTruckActionRetrievalRegex);
            helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events.WMS_BEFORE_SEND_TO_TRUCK, GlobalContext.Instance.iniOsdTextOnNew_PutAway, GlobalContext.Instance.iniTruckActionPutAwayRegex);
            helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events.WMS_BEFORE_SEND_TO_TRUCK, GlobalContext.Instance.iniOsdTextOnNew_RetrievalOrPutAwayLoadSensorDependent, GlobalContext.Instance.iniTruckActionRetrievalOrPutAwayLoadSensorDependentRegex);
            helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events.WMS_BEFORE_SEND_TO_TRUCK, GlobalContext.Instance.iniOsdTextOnNew_Relocation, GlobalContext.Instance.iniTruckActionRelocationRegex);
            helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events.WMS_BEFORE_SEND_TO_TRUCK, GlobalContext.Instance.iniOsdTextOnNew_OrderPicking, GlobalContext.Instance.iniTruckActionOrderPickingRegex);
            helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events.WMS_BEFORE_SEND_TO_TRUCK, GlobalContext.Instance.iniOsdTextOnNew_GoToPositionWithCabin, GlobalContext.Instance.iniTruckActionGoToPositionWithCabinRegex);
            helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events.WMS_BEFORE_SEND_TO_TRUCK, GlobalContext.Instance.iniOsdTextOnNew_GoToPositionWithForks, GlobalContext.Instance.iniTruckActionGoToPositionWithForksRegex);
            helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events.WMS_BEFORE_SEND_TO_TRUCK, GlobalContext.Instance.iniOsdTextOnNew_OneUnguidedRun, GlobalContext.Instance.iniTruckActionOneUnguidedRunRegex);
            helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events.WMS_BEFORE_SEND_TO_TRUCK, GlobalContext.Instance.iniOsdTextOnNew_Delete, GlobalContext.Instance.iniTruckActionDeleteRegex);
            helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events.WMS_BEFORE_SEND_TO_TRUCK, GlobalContext.Instance.iniOsdTextOnNew_EmptyPalCollect, GlobalContext.Instance.iniTruckActionEmptyPalCollectRegex);
            helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events.WMS_VALID_DATA_RECEIVED, GlobalContext.Instance.iniOsdTextOnNew_StopReply, GlobalContext.Instance.iniTruckActionStopReplyRegex);
            helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events.WMS_BEFORE_SEND_TO_TRUCK, GlobalContext.Instance.iniOsdTextOnNew_QuitWarehouseNavigation, GlobalContext.Instance.iniTruckActionQuitWarehouseNavigationRegex);
            helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events.WMS_BEFORE_SEND_TO_TRUCK, GlobalContext.Instance.iniOsdTextOnNew_PutawayToLastPickingOrRetrieval, GlobalContext.Instance.iniTruckActionPutawayToLastPickingOrRetrievalRegex);
            helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events.WMS_BEFORE_SEND_TO_TRUCK, GlobalContext.Instance.iniOsdTextOnNew_PickingAtLastPosition, GlobalContext.Instance.iniTruckActionPickingAtLastPositionRegex);
            helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events.WMS_BEFORE_SEND_TO_TRUCK, GlobalContext.Instance.iniOsdTextOnNew_RetrievalAtLastPosition, GlobalContext.Instance.iniTruckActionRetrievalAtLastPositionRegex);
            helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events.WMS_BEFORE_SEND_TO_TRUCK, GlobalContext.Instance.iniOsdTextOnNew_GoToLastPositionWithCabin, GlobalContext.Instance.iniTruckActionGoToLastPositionWithCabinRegex);
            helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events.WMS_BEFORE_SEND_TO_TRUCK, GlobalContext.Instance.iniOsdTextOnNew_GoToLastPositionWithForks, GlobalContext.Instance.iniTruckActionGoToLastPositionWithForksRegex);

            //ADD ERROR-EVENTS NOT_POSSIBLE_YET
            helperAddOsdStandardSectionErrorToReplySection(GlobalContext.Events.TRUCK_PUT_AWAY_NOT_POSSIBLE, GlobalContext.Instance.iniOsdTextOnNew_PutAwayNotPossibleYet, REGEX_EVERYTHING);
            helperAddOsdStandardSectionErrorToReplySection(GlobalContext.Events.TRUCK_RETRIEVAL_NOT_POSSIBLE, GlobalContext.Instance.iniOsdTextOnNew_RetrievalNotPossibleYet, REGEX_EVERYTHING);

            //ADD TRUCK_TURN_HANDLING_STARTED EVENT
            helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events.TRUCK_TURN_HANDLING_STARTED, GlobalContext.Instance.iniOsdTextOnNew_JobAcceptedButRequiredTurn, REGEX_EVERYTHING);
            // Adds the turn-forks entry and prepares the message that later clears it.
            helperAddOsdStandardSectionDefaultPermanentForTurnForks();

            //ADD PICKING ASSIST EVENTS
            helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events.WMS_PICKING_ASSIST_OTHER_SIDE, GlobalContext.Instance.iniOsdTextOnNew_PickingAssistOtherSide, GlobalContext.Instance.iniTruckActionOrderPickingRegex);
            helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events.WMS_PICKING_ASSIST_SAME_POSITION, GlobalContext.Instance.iniOsdTextOnNew_PickingAssistSamePosition, GlobalContext.Instance.iniTruckActionOrderPickingRegex);

            //ADD ERROR-EVENTS
            helperAddOsdStandardSectionErrorToReplySection(GlobalContext.Events.WMS_INVALID_DATA, GlobalContext.Instance.iniOsdTextOnNew_InvalidWmsData, REGEX_EVERYTHING);
            helperAddOsdStandardSectionErrorToReplySection(GlobalContext.Events.WMS_DATA_CONVERSION_FAILED, GlobalContext.Instance.iniOsdTextOnNew_ConversionFailed, REGEX_EVERYTHING);
            helperAddOsdStandardSectionErrorToReplySection(GlobalContext.Events.WMS_DATA_Y_MATCH_FAILED, GlobalContext.Instance.iniOsdTextOnNew_YMatchFailed, REGEX_EVERYTHING);
            helperAddOsdStandardSectionErrorToReplySection(GlobalContext.Events.WMS_INVALID_ACTION, GlobalContext.Instance.iniOsdTextOnNew_InvalidAction, REGEX_EVERYTHING);
            helperAddOsdStandardSectionErrorToReplySection(GlobalContext.Events.WMS_INVALID_EMPTY_PAL_COLLECT_HEIGHT_OFFSET, GlobalContext.Instance.iniOsdTextOnNew_InvalidEmptyPalCollectHeightOffset, REGEX_EVERYTHING);
            helperAddOsdStandardSectionErrorToReplySection(GlobalContext.Events.WMS_INVALID_JOB_GOTO_POS_NOT_POSSIBLE, GlobalContext.Instance.iniOsdTextOnNew_GoToLastPosNotPossible, REGEX_EVERYTHING);
        }

        /// <summary>
        /// For a non-empty turn-forks text, adds an entry lasting Int32.MaxValue ms that fires on
        /// TRUCK_AT_TURN_DESTINATION. It also builds an osdDisplayMsg information message with
        /// duration 0 and the same text, and parks it in GlobalContext so it can be submitted later
        /// to clear the display.
        /// </summary>
        private void helperAddOsdStandardSectionDefaultPermanentForTurnForks() {
            string text = GlobalContext.Instance.iniOsdTextOnNew_TruckRequireTurnForks;
            if (text == null) return;
            if (text.Equals(string.Empty)) return;
            helperAddOsdEntryToReplySection(GlobalContext.Events.TRUCK_AT_TURN_DESTINATION, Int32.MaxValue, OSD_STYLE_GROUP_DEFAULT, REGEX_EVERYTHING, GlobalContext.Instance.iniGeneralOsdComponentName, text, false);
            // build li-msg here for clearing purpose later!
            object[] contentToDisplay = GlobalContext.Instance.getOsdData(0, OSD_STYLE_GROUP_DEFAULT, text);
            GlobalContext.Instance.parkingLiMsgToRemovePermanantTurnForksOsd = new LogistikInterface.LIMessage(getInternalName(), new string[] { GlobalContext.Instance.iniGeneralOsdComponentName }, "osdDisplayMsg", new LogistikInterface.LIMessageCommandVersion(1, 0), LogistikInterface.LIMessageKind.INFORMATION, contentToDisplay);
        }

        /// <summary>
        /// Adds a default-style entry lasting the configured seconds times 1000, but only for a
        /// non-empty text.
        /// </summary>
        private void helperAddOsdStandardSectionDefaultToReplySection(GlobalContext.Events eventThatTriggers, string osdText, string groupCheckRegex) {
            if (!osdText.Equals(string.Empty)) {
                helperAddOsdEntryToReplySection(eventThatTriggers, GlobalContext.Instance.iniOsdShowEachItemForSeconds * 1000, OSD_STYLE_GROUP_DEFAULT, groupCheckRegex, GlobalContext.Instance.iniGeneralOsdComponentName, osdText, false);
            }
        }

        /// <summary>
        /// Same as the default helper, but with the error style.
        /// </summary>
        private void helperAddOsdStandardSectionErrorToReplySection(GlobalContext.Events eventThatTriggers, string osdText, string groupCheckRegex) {
            if (!osdText.Equals(string.Empty)) {
                helperAddOsdEntryToReplySection(eventThatTriggers, GlobalContext.Instance.iniOsdShowEachItemForSeconds * 1000, OSD_STYLE_GROUP_ERROR, groupCheckRegex, GlobalContext.Instance.iniGeneralOsdComponentName, osdText, false);
            }
        }

        /// <summary>
        /// Adds a permanent truck-status entry for a non-empty text, with duration Int32.MaxValue
        /// and style 2, matching any action.
        /// </summary>
        private void helperAddOsdPermanentSectionToReplySection(GlobalContext.Events eventThatTriggers, string osdText) {
            if (!osdText.Equals(string.Empty)) {
                helperAddOsdEntryToReplySection(eventThatTriggers, Int32.MaxValue, 2, REGEX_EVERYTHING, GlobalContext.Instance.iniGeneralOsdComponentName, osdText, true);
            }
        }

        /// <summary>
        /// Builds one OSD reply entry with a single non-negated group check on the group named
        /// action. It never repeats and never delays, and it has no individual addressee. The entry
        /// is appended at the end of iniReplySection, and the list is created if this is the first
        /// entry.
        /// </summary>
        private void helperAddOsdEntryToReplySection(GlobalContext.Events eventThatTriggers, int duration, int style, string groupCheckRegex, string componentName, string content, bool isPermanentTruckStatusOsd) {
            GlobalContext.ReplySectionData osdDefaultEntry = new GlobalContext.ReplySectionData();
            osdDefaultEntry.duration = duration;
            osdDefaultEntry.eventThatTriggers = eventThatTriggers;
            osdDefaultEntry.numberOfGroupChecks = 1;
            osdDefaultEntry.groupChecks = new GlobalContext.ReplyGroupCheck[1];
            osdDefaultEntry.groupChecks[0].name = "action";
            osdDefaultEntry.groupChecks[0].regexRuleToMatchAgainst = groupCheckRegex;
            osdDefaultEntry.groupChecks[0].negateRegex = false;
            osdDefaultEntry.optionalRepeatProcessingReply = false;
            osdDefaultEntry.optionalDelayOfReplyInMS = 0;
            osdDefaultEntry.replyKind = GlobalContext.ReplyKind.OSD;
            osdDefaultEntry.isPermanentTruckStatusOsd = isPermanentTruckStatusOsd;
            osdDefaultEntry.replyRecipientComponentName = componentName;
            osdDefaultEntry.optionalIndividualAddressee = string.Empty;
            osdDefaultEntry.replyTextToSend = content;
            osdDefaultEntry.style = style;
            if (GlobalContext.Instance.iniReplySection == null) GlobalContext.Instance.iniReplySection = new List<GlobalContext.ReplySectionData>();
            GlobalContext.Instance.iniReplySection.Add(osdDefaultEntry);
        }

        /// <summary>
        /// Chooses the OSD style for an individual OSD section: the listed WMS, truck and auto-ID
        /// failure events get the error style, and every other event gets the default style.
        /// </summary>
        private int addStyleToOsdReplySection(GlobalContext.Events eventThatTriggers) {
            switch (eventThatTriggers) {
                case GlobalContext.Events.WMS_INVALID_DATA:
                case GlobalContext.Events.WMS_INVALID_JOB_GOTO_POS_NOT_POSSIBLE:
                case GlobalContext.Events.WMS_DATA_CONVERSION_FAILED:
                case GlobalContext.Events.WMS_DATA_Y_MATCH_FAILED:
                case GlobalContext.Events.WMS_INVALID_EMPTY_PAL_COLLECT_HEIGHT_OFFSET:
                case GlobalContext.Events.WMS_INVALID_ACTION:
                case GlobalContext.Events.WMS_DATA_CONVERSION_TAKES_TOO_LONG:
                case GlobalContext.Events.WMS_DATA_CONVERSION_TIMEOUT:
                case GlobalContext.Events.TRUCK_NOT_ACCEPTED_BY_TRUCK:
                case GlobalContext.Events.TRUCK_RETRIEVAL_NOT_POSSIBLE:
                case GlobalContext.Events.TRUCK_PUT_AWAY_NOT_POSSIBLE:
                case GlobalContext.Events.TRUCK_TIMEOUT:
                case GlobalContext.Events.TRUCK_GENERAL_ERROR:
                case GlobalContext.Events.TRUCK_INDUCTIVE_GUIDE_LOST:
                case GlobalContext.Events.TRUCK_EMERGENCY_STOP:
                case GlobalContext.Events.TRUCK_IN_UNEXPECTED_STATE:
                case GlobalContext.Events.TRUCK_CONNECTION_TIMEOUT:
                case GlobalContext.Events.AUTO_ID_DATA_NOT_VALID: {
                    return OSD_STYLE_GROUP_ERROR;
                }
            };
            return OSD_STYLE_GROUP_DEFAULT;
        }

        #endregion [HELPERS: INI OSD]
        #endregion [HELPER: MSG-PROCESSING]
    }
}
