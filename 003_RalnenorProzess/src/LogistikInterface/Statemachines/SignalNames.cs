/*
 * Every member here is a compile-time alias of an integer constant in StatemachineSignals, either
 * directly or through another alias. Several names for one value therefore compare equal at run
 * time, and changing one constant renumbers each name built on it. StatemachineSignals members go
 * in without a cast, which an enum initializer allows only for integral constants. Members taken
 * from another enum (SignalID, LIEventId, GenericSMEvents) need an (int) cast. Per-state enums
 * such as CONVERSION_MATCH_SIGNALS and the nested Events of the machine classes name the same
 * values twice.
 */
using LogistikInterface.Statemachines.Statemachines.GenericStatemachines;

// The names under which the generated state machines and their wrappers use the signals of
// StatemachineSignals (SM_TruckAnswerSingleAndMultiJobs.cs). Each machine and its wrapper name the
// same signal differently; a child's result reaches its parent under the parent's name, so both
// map to the same value (e.g. a finished reply is REPLY_SENT everywhere).
namespace LogistikInterface.Statemachines
{
	/// <summary>
	/// Same three values as SM_AutoIdReceived.Events; AUTOID_INVALID and E43_ErrorWhileParsingData
	/// are both QUIT.
	/// </summary>
	enum AUTOID_RECEIVED_SIGNALS
	{
		AUTOID_VALID = StatemachineSignals.DATA_PARSED_VALID,
		AUTOID_NOT_VALID = StatemachineSignals.DATA_PARSED_ERROR,
		AUTOID_INVALID = StatemachineSignals.QUIT
	}

	enum PROVIDE_PDA_INTERFACE_SIGNALS
	{
		/// <summary>
		/// REPLY_SENT is also E_REPLYDONE, LIEventId.connectionTimeout,
		/// SM_ReplyToWms.TRIGGER_completed and LIWmsTel.LIS_RRS_4_POS_RULES, so all of these are
		/// one event.
		/// </summary>
		REPLY_ACK = StatemachineSignals.REPLY_SENT
	}

	enum CONVERSION_PARENT_SIGNALS
	{
		/// <summary>
		/// The one value not taken from StatemachineSignals. It comes from the generic base
		/// machine's event enum, hence the cast, and it moves if that enum is renumbered.
		/// </summary>
		ERROR_OCCURS = (int)GenericSMBase.GenericSMEvents.ERROR
	}

	/// <summary>
	/// CONVERSION_INIT, CONVERSION_RELOCATION, CONVERSION_MATCH and CONVERSION_FINISHED split
	/// SM_Conversion.Events by state: each member equals one member there, e.g.
	/// SEND_JOB_TO_CONVERSION equals ConversionInitialized.
	/// </summary>
	enum CONVERSION_INIT_SIGNALS
	{
		SEND_JOB_TO_CONVERSION = StatemachineSignals.SEND_TO_CONVERTER
	}

	enum CONVERSION_RETRIEVE_RECEIVED_SIGNALS
	{
		NATO_OK_RECEIVED = StatemachineSignals.CONVERSION_SUCCESSFUL
	}

	/// <summary>
	/// Together with CONVERSION_RETRIEVE_RECEIVED_SIGNALS these match
	/// SM_ConversionWaitAndReceiveAnswer.Trigger: NATO_ERROR_RECEIVED is DontKnow
	/// (CONVERSION_FAILED) and SIGNAL_TIMEOUT is Timeout2.
	/// </summary>
	enum CONVERSION_RETRIEVE_TIMEOUT_SIGNALS
	{
		NATO_ERROR_RECEIVED = StatemachineSignals.CONVERSION_FAILED,
		SIGNAL_TIMEOUT = StatemachineSignals.CONVERSION_TIMEOUT
	}

	enum CONVERSION_RELOCATION_SIGNALS
	{
		JOB_IS_RELOCATED = StatemachineSignals.ALL_DATA_CONVERTED,
		CONTINUE_SIGNAL = StatemachineSignals.LOOP_RELOCATION
	}

	enum CONVERSION_MATCH_SIGNALS
	{
		MATCH_SUCCESS = StatemachineSignals.MATCH_SUCCESSFUL,
		MATCH_FAILED = StatemachineSignals.MATCH_FAILED
	}

	enum CONVERSION_FINISHED_SIGNALS
	{
		FINISH = StatemachineSignals.POST_PROCESSING_DONE
	}

	/// <summary>SM_ReplyToWms and SM_PickingAssistSend; EV_CONV_ANSWER_OK is the failed conversion.</summary>
	enum SignalID
	{
		EV_DO_CHECK_FOR_REPLY = StatemachineSignals.CHECK_REPLY_SECTION,
		EV_REPLY_TO_COOR_NEEDED = StatemachineSignals.NEW_SECTION_TO_PROCESS,
		EV_DO_NEXT_REPLY = StatemachineSignals.SEND,
		EV_READY_TO_COM = StatemachineSignals.DONE,
		EV_SUBMACHINE_FINISHED = StatemachineSignals.PICKING_ASSIST_STARTED,
		DO_MEMORIZE_POSITION = StatemachineSignals.JUST_SAVE_PICK_POS,
		DO_SEND_POSITION_TO_LPK = StatemachineSignals.USE_OPP_SIDE_WITH_LPK,
		DO_SAME_POSITION_PARK = StatemachineSignals.USE_SAME_POS,
		DO_OPPSIDE_EASY_PARK = StatemachineSignals.USE_OPP_SIDE_EASY,
		DO_OPPSIDE_EASY_AFTER_LPK = StatemachineSignals.OPP_SIDE_TRUE,
		/// <summary>
		/// DATA_SENT is START_TIMER and reaches SM_PickingAssistSend as ResetJob; the picking
		/// machine's triggers are these members cast to int.
		/// </summary>
		DATA_SENT = StatemachineSignals.START_TIMER,
		DO_MEMORIZE_POSITION_AFTER_LPK = StatemachineSignals.OPP_SIDE_FALSE,
		DATA_ANSWER_POSITION_TO_LPK = StatemachineSignals.CONVERSION_SUCCESSFUL,
		EV_CONV_ANSWER_OK = StatemachineSignals.CONVERSION_FAILED,
		EV_CONV_ANSWER_TIMEOUT = StatemachineSignals.CONVERSION_TIMEOUT
	}

	/// <summary>SM_InputFromWms (its literals: 17 QUIT, 27 CONVERSION_FAILED, 36 JOB_DATA_PARSED).</summary>
	static class InputFromWmsEvents
	{
		/// <summary>
		/// Plain int constants rather than an enum, so SM_InputFromWms.EVENTS can use them as
		/// initializers without casts. E_CONVERSIONDONE is CONVERSION_DONE, the value SM_Conversion
		/// sends up as SO20_TruckDataIntegrated.
		/// </summary>
		internal const int E_REPLYDONE = StatemachineSignals.REPLY_SENT;
		internal const int E_REPLY = StatemachineSignals.JOB_DATA_PRE_PARSED;
		internal const int E_ERRORINPUT = StatemachineSignals.ERROR_JOB_DATA_PARSED;
		internal const int HAS_INVALID_ACTION = StatemachineSignals.ERROR_JOB_DATA_PARSED_INVALID_ACTION;
		internal const int E_RS232DATASENT = StatemachineSignals.RS232_DATA_SENT;
		internal const int E_CONVERSIONDONE = StatemachineSignals.CONVERSION_DONE;
		internal const int E_CHECKREQUEST = StatemachineSignals.JOB_DATA_PARSED_SAME_JOB;
		internal const int HAS_INVALID_JOB = StatemachineSignals.ERROR_JOB_DATA_PARSED_GO_TO_LAST_POS_NOT_POSSIBLE;
		internal const int E_WAIT = StatemachineSignals.JOB_DATA_PRE_PARSED_WITH_WAITING_TIME;
	}

	/// <summary>SM_TruckAnswerReceived: connectionTimeout is the finished reply, isConnectionTimeout
	/// the end of SM_TruckAnswerSingleAndMultiJobs or of the repeat decision.</summary>
	enum LIEventId
	{
		connectionTimeout = StatemachineSignals.REPLY_SENT,
		internalError = StatemachineSignals.QUIT,
		readyForReading = StatemachineSignals.TRUCK_PARAMETER_CHECKED,
		restartedByDriver = StatemachineSignals.SEND_REPLY,
		deleteOldJobSuccess = StatemachineSignals.CHECK_OK,
		/// <summary>
		/// DONE is shared by this member, SignalID.EV_READY_TO_COM, SM_ReplyToWms.TRIGGER_done,
		/// SM_PickingAssistSend.PositionsSent and SM_TruckAnswerSingleAndMultiJobs NEXT and
		/// backParent.
		/// </summary>
		isConnectionTimeout = StatemachineSignals.DONE,
		setPickingAssist = StatemachineSignals.PICKING_ASSIST,
		repeatOrder = StatemachineSignals.REPEAT
	}

	/// <summary>SM_TruckLocationReceived, triggered by its wrapper.</summary>
	enum StateMachineInputs
	{
		sendCommandToLS_Quit = StatemachineSignals.QUIT,
		checkResult_Yes = StatemachineSignals.CONVERT,
		checkResult_No = StatemachineSignals.NO_CONVERSION
	}

	partial class SM_AutoIdReceived
	{
		public enum Events
		{
			E40_AutoIdDataValid = StatemachineSignals.DATA_PARSED_VALID,
			E42_AutoIdDataNotValid = StatemachineSignals.DATA_PARSED_ERROR,
			E43_ErrorWhileParsingData = StatemachineSignals.QUIT
		}
	}

	partial class SM_Conversion
	{
		public enum Events
		{
			ConversionInitialized = StatemachineSignals.SEND_TO_CONVERTER,
			LoopForRelocationDone = StatemachineSignals.ALL_DATA_CONVERTED,
			LoopForRelocation = StatemachineSignals.LOOP_RELOCATION,
			YGroupsMatched = StatemachineSignals.MATCH_SUCCESSFUL,
			YGroupsMatchFailed = StatemachineSignals.MATCH_FAILED,
			PostConverterOff = StatemachineSignals.POST_PROCESSING_DONE
		}

		/// <summary>To the parent: SM_InputFromWms E_CONVERSIONDONE / 27, SM_SendTruckJob LIWmsTel.</summary>
		public enum SignalsOut
		{
			SO20_TruckDataIntegrated = StatemachineSignals.CONVERSION_DONE,
			SO14_TruckConverterErrorEvent = StatemachineSignals.CONVERSION_FAILED
		}
	}

	partial class SM_ConversionWaitAndReceiveAnswer
	{
		public enum Trigger
		{
			/// <summary>
			/// ConverterAnswered (CONVERTER_ANSWERED) has no alias among the per-state enums above;
			/// the other three match the CONVERSION_RETRIEVE enums.
			/// </summary>
			ConverterAnswered = StatemachineSignals.CONVERTER_ANSWERED,
			ConversionSucceded = StatemachineSignals.CONVERSION_SUCCESSFUL,
			DontKnow = StatemachineSignals.CONVERSION_FAILED,
			Timeout2 = StatemachineSignals.CONVERSION_TIMEOUT
		}

		public enum Signal
		{
			/// <summary>
			/// Equal to Trigger.ConversionSucceded and to NATO_OK_RECEIVED.
			/// </summary>
			ConversionWaitAndReceiveAnswerSucceeded = StatemachineSignals.CONVERSION_SUCCESSFUL
		}
	}

	partial class SM_InputFromWms
	{
		public enum EVENTS
		{
			evFinish = StatemachineSignals.QUIT,
			evConversionFailed = StatemachineSignals.CONVERSION_FAILED,
			/// <summary>
			/// Most members go through InputFromWmsEvents; evFinish, evConversionFailed and
			/// evSendToTruck read StatemachineSignals directly.
			/// </summary>
			evWhereToStory = InputFromWmsEvents.E_REPLY,
			evWmsInvalidData = InputFromWmsEvents.E_ERRORINPUT,
			evInvalidAction = InputFromWmsEvents.HAS_INVALID_ACTION,
			evFinisheRs232Send = InputFromWmsEvents.E_RS232DATASENT,
			evFinished = InputFromWmsEvents.E_CHECKREQUEST,
			evWmsInvalidJob = InputFromWmsEvents.HAS_INVALID_JOB,
			evSendToTruck = StatemachineSignals.JOB_DATA_PARSED,
			evWaitForNextTelegramPossibility = InputFromWmsEvents.E_WAIT
		}
	}

	partial class SM_PickingAssistSend
	{
		public enum Trigger
		{
			/// <summary>
			/// Two steps: each trigger is a SignalID member, which is itself a StatemachineSignals
			/// value, e.g. NoMemory → DO_MEMORIZE_POSITION → JUST_SAVE_PICK_POS.
			/// </summary>
			NoMemory = (int)SignalID.DO_MEMORIZE_POSITION,
			OppSideWithLogic = (int)SignalID.DO_SEND_POSITION_TO_LPK,
			SamePosition = (int)SignalID.DO_SAME_POSITION_PARK,
			OppSideOnlyTruck = (int)SignalID.DO_OPPSIDE_EASY_PARK,
			ReceivedOppSideWithLpk = (int)SignalID.DO_OPPSIDE_EASY_AFTER_LPK,
			ResetJob = (int)SignalID.DATA_SENT,
			ReceivedNotOppSideWithLpk = (int)SignalID.DO_MEMORIZE_POSITION_AFTER_LPK,
			PositionsSent = (int)SignalID.EV_READY_TO_COM
		}
	}

	partial class SM_ReplyToWms
	{
		/// <summary>
		/// Constants instead of an enum. The four SignalID-based ones need the cast, e.g.
		/// TRIGGER_yes → EV_DO_CHECK_FOR_REPLY → CHECK_REPLY_SECTION.
		/// </summary>
		public const int TRIGGER_yes = (int)SignalID.EV_DO_CHECK_FOR_REPLY;
		public const int TRIGGER_no = (int)SignalID.EV_DO_NEXT_REPLY;
		public const int TRIGGER_notYet = (int)SignalID.EV_REPLY_TO_COOR_NEEDED;
		public const int TRIGGER_done = (int)SignalID.EV_READY_TO_COM;
		public const int TRIGGER_completed = StatemachineSignals.REPLY_SENT;
	}

	partial class SM_SendTruckJob
	{
		/// <summary>time_dependency and error_detected end the job (LIWmsTel.LIS_REQ_START).</summary>
		public static class TRIGGERS
		{
			/// <summary>
			/// time_dependency and error_detected hold the same value, so a receiver sees them as
			/// one event.
			/// </summary>
			public const int time_dependency = StatemachineSignals.QUIT;
			public const int error_detected = StatemachineSignals.QUIT;
			public const int use = StatemachineSignals.SEND_REPLY;
			public const int return_from_method = StatemachineSignals.TRUCK_JOB_PREPARED;
		}
	}

	partial class SM_TruckAnswerReceived
	{
		public enum Event
		{
			/// <summary>
			/// Each event goes through LIEventId, e.g. NO_REPEAT → isConnectionTimeout → DONE, so
			/// renumbering LIEventId changes these too.
			/// </summary>
			QUIT = (int)LIEventId.internalError,
			PROCESSDATA = (int)LIEventId.readyForReading,
			PICKINGASSIST_REACTED = (int)LIEventId.restartedByDriver,
			TRUCKANSWERRECEIVED = (int)LIEventId.deleteOldJobSuccess,
			NO_REPEAT = (int)LIEventId.isConnectionTimeout,
			TRUCKPICKINGASSIST = (int)LIEventId.setPickingAssist,
			REPEAT_ORDER = (int)LIEventId.repeatOrder
		}
	}

	partial class SM_TruckAnswerSingleAndMultiJobs
	{
		public enum Event
		{
			SINGLE_JOB = StatemachineSignals.SET_VAR_DONE,
			INVALID = StatemachineSignals.QUIT,
			NEXT = StatemachineSignals.DONE,
			SECOND_JOB_PART_SENT = StatemachineSignals.SECOND_JOB_SENT
		}

		/// <summary>To SM_TruckAnswerReceived (LIEventId.isConnectionTimeout).</summary>
		public enum Signal
		{
			/// <summary>
			/// Cast from isConnectionTimeout, so by value this child signal is the parent's
			/// NO_REPEAT event.
			/// </summary>
			backParent = (int)LIEventId.isConnectionTimeout
		}
	}
}

namespace Common.LIProcessFrame.Statemachines
{
	/// <summary>SM_SendTruckJob: 15 reply sent, 17 end, 27 conversion failed, 33 conversion done.</summary>
	static class LIWmsTel
	{
		/// <summary>
		/// Fully qualified because this class sits in another namespace with no using for
		/// LogistikInterface.Statemachines.
		/// </summary>
		internal const int LIS_RRS_4_POS_RULES = LogistikInterface.Statemachines.StatemachineSignals.REPLY_SENT;
		internal const int LIS_REQ_START = LogistikInterface.Statemachines.StatemachineSignals.QUIT;
		internal const int LIS_EVENT_WMS_END = LogistikInterface.Statemachines.StatemachineSignals.CONVERSION_FAILED;
		internal const int LIS_TRUCK_EMPTY_PAL_COLLECT_HEIGHT_OFFSET_INVALID = LogistikInterface.Statemachines.StatemachineSignals.CONVERSION_DONE;
	}
}
