using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;

using LogistikInterface;
using RalnenorProzess.Wrapper;

namespace RalnenorProzess
{
	/// <summary>
	/// Globaler Kontext des LKP
	/// </summary>
	public sealed class GlobalContext
	{
		/// <summary>
		/// Einzige Instanz des globalen Kontexts
		/// </summary>
		public static readonly GlobalContext Instance = new GlobalContext( );

		#region Globale Konstanten -----

		/// <summary>
		/// In milliseconds, as a minimum time.
		/// </summary>
		internal const int PICKING_ASSIST_TIMER_EXPIRED = 2000;//min Zeit bis der Kommissionierassistent wirkt

		internal const String REGEX_PREFIX_X = "x";
		internal const String REGEX_PREFIX_Y = "y";
		internal const String REGEX_PREFIX_A = "a";
		internal const String REGEX_PREFIX_G = "g";
		internal const String REGEX_PREFIX_ACTION = "action";
		internal const String REGEX_PREFIX_JOBID = "jobid";

		internal const String REGEX_POST_CON_ERR_IN = "postConErrIn";
		internal const String REGEX_POST_CON_ERR_IN_TURN = "postConErrInTurn";
		internal const String REGEX_POST_CON_ERR_IN_RELOC = "postConErrInReloc";
		internal const String REGEX_POST_CON_ERR_IN_RELOC_TURN = "postConErrInRelocTurn";

		public enum RegexPrefix
		{
			ACTION, JOBID, X, Y, G, A,
			POST_CON_ERR_IN, POST_CON_ERR_IN_TURN, POST_CON_ERR_IN_RELOC, POST_CON_ERR_IN_RELOC_TURN
		}

		// Konstanten für  die Konfiguration der IniRegexGroupVar mit fester Anzahl Wiederholungen

		internal const String GROUP_CONST_SPACE = "SPACE";
		internal const String GROUP_CONST_CR = "CR";
		internal const String GROUP_CONST_LF = "LF";
		internal const String GROUP_CONST_CRLF = "CRLF";
		internal const String GROUP_CONST_TAB = "TAB";
		private const String GROUP_CONST_COLOR_RESET = "reset";
		private const String GROUP_CONST_COLOR_GREEN = "green";
		private const String GROUP_CONST_COLOR_RED = "red";
		private const String GROUP_CONST_COLOR_BLUE = "blue";
		private const String GROUP_CONST_COLOR_YELLOW = "yellow";
		/// <summary>
		/// The colour names requested by this component, in this order: reset, green, red, blue,
		/// yellow.
		/// </summary>
		internal readonly String[] colorsToRequest = new String[] { GROUP_CONST_COLOR_RESET, GROUP_CONST_COLOR_GREEN, GROUP_CONST_COLOR_RED, GROUP_CONST_COLOR_BLUE, GROUP_CONST_COLOR_YELLOW };
		internal const String GROUP_CONST_DATE_yyyy = "yyyy";
		internal const String GROUP_CONST_DATE_mm = "mm";
		internal const String GROUP_CONST_DATE_dd = "dd";
		internal const String GROUP_CONST_TIME_HH = "HH";
		internal const String GROUP_CONST_TIME_MM = "MM";
		internal const String GROUP_CONST_TIME_SS = "SS";
		internal const String GROUP_CONST_TIME_MMM = "MMM";
		internal const String GROUP_CONST_DATE_D = "D";
		internal const String GROUP_CONST_DATE_unixTimestamp = "unixTimestamp";

		/// <summary>
		/// Returned by sendMessageToTruck when the send failed.
		/// </summary>
		internal const int DEFAULT_MSG_ID_NOT_VALID = -1;
		internal const int DEFAULT_NO_EMPTY_PAL_STACK_HEIGHT = -1;

		internal const int EASY_CODE_VARIABLE_FALSE = 0;
		internal const int EASY_CODE_VARIABLE_TRUE = 1;

		/// <summary>
		/// Example: an ini value of 5 seconds becomes 5 * 1000 = 5000 ms.
		/// </summary>
		internal const int SEC_TO_MILLISEC_FACTOR = 1000; // ini fuert Sekunden wird mit diesem Factor in Millisekunden umgewandelt für arbeit im System

		#region OSD-Default-Vars
		private const String OSD_DISPLAY_TYPE = "text";
		private const int OSD_PRIORITY = 0;//0 lowest -> last message show
		private const bool OSD_DELAYED_ALLOWED = false;
		private const bool OSD_DUPLICATE_ALLOWED = false;
		private const bool OSD_EXCLUSIVE = false;
		#endregion
		internal const int OSD_STYLE_DEFAULT = 0;
		internal const int OSD_STYLE_ERROR = 1;
		internal const int OSD_STYLE_PERMANENT_TRUCK_STATUS = 2;
		#region Message-Spezifikationen
		internal const int MSG_SPEC_TRUCK_ACTION_DELETE = -1;
		internal const int MSG_SPEC_TRUCK_ACTION_FREEDRIVE = 0;
		internal const int MSG_SPEC_TRUCK_ACTION_PUTAWAY = 1; // treat always with Empty Pal
		internal const int MSG_SPEC_TRUCK_ACTION_RETRIEVAL = 2; // treat always with Empty Pal
		internal const int MSG_SPEC_TRUCK_ACTION_PICKING = 3; 
		internal const int MSG_SPEC_TRUCK_ACTION_HP_PUTAWAY = 4; // treat always with Empty Pal
		internal const int MSG_SPEC_TRUCK_ACTION_HP_RETRIEVAL = 5; // treat always with Empty Pal
		internal const int MSG_SPEC_TRUCK_ACTION_HP_PICKING = 6;
		internal const int MSG_SPEC_TRUCK_ACTION_GT_PUTAWAY = 11; 
		private const int MSG_SPEC_TRUCK_ACTION_GT_RETRIEVAL = 12; 
		internal const int MSG_SPEC_TRUCK_ACTION_GT_PICKING = 13;
		/// <summary>
		/// Has the same value, 12, as MSG_SPEC_TRUCK_ACTION_GT_RETRIEVAL, so the two codes cannot
		/// be told apart on reception.
		/// </summary>
		internal const int MSG_SPEC_TRUCK_ACTION_GOTO_FORKS_DEFINITION = 12;
		internal const int MSG_SPEC_TRUCK_ACTION_COLLECT_EMPTY_PALLET = 20;
		internal const int MSG_SPEC_TRUCK_ACTION_RETRIEVALPUTAWAYLOADSENSORDEPENDENT = 25;
		internal const int MSG_SPEC_TRUCK_ACTION_NOT_DEFINED = 99;
		#endregion

		#region WMS-Status-Spezifikationen
		/// <summary>
		/// WMS status codes that are sent or compared as raw integers; their values are part of the
		/// protocol and must not be renumbered.
		/// </summary>
		internal const int TRUCK_DONE = 70;
		internal const int TRUCK_AT_DESTINATION = 40;
		internal const int TRUCK_STARTED = 30;
		internal const int TRUCK_AT_TURN_DESTINATION = 32;
		internal const int TRUCK_TURN_HANDLING_STARTED = 31;

		internal const int TRUCK_NOT_ACCEPTED_BY_TRUCK = 101;
		internal const int TRUCK_GENERAL_ERROR = 255;
		internal const int TRUCK_IN_UNEXPECTED_STATE = 254;
		internal const int TRUCK_CONNECTION_TIMEOUT = 253;
		internal const int TRUCK_TIMEOUT = 106;
		internal const int TRUCK_EMERGENCY_STOP = 105;
		internal const int TRUCK_INDUCTIVE_GUIDE_LOST = 104;
		internal const int TRUCK_RETRIEVAL_NOT_POSSIBLE = 60;
		internal const int TRUCK_PUT_AWAY_NOT_POSSIBLE = 50;

		internal const int TRUCK_AFTER_TURN_ORIGINAL_JOB_STARTED = 34;
		internal const int TRUCK_TURN_DONE = 33;

		// Fahrer greift aktiv ein
		internal const int TRUCK_NEW_JOB = 1; // Fahrer hat einen neuen Job
		internal const int TRUCK_DELETE_OLD_JOB_SUCCESS = 20; // Löschung des realen aktuellen Jobs war erfolgreich
		internal const int TRUCK_DRIVER_CANCELLED_JOB_RESTARTED = 103;
		internal const int TRUCK_DRIVER_CANCEL = 102;

		/// <summary>
		/// Has the same value, 40, as TRUCK_AT_DESTINATION; which one applies depends on the
		/// context it is evaluated in.
		/// </summary>
		internal const int ACTION_CODE_TRUCK_LOCATION_REQUEST = 40;
		internal const int TRUCK_LOCATION_REQUEST_ANSWER = 80;
		#endregion
		#endregion


		#region Globale und genutzte Variablen im LKP -----

		internal String internalName;
		internal ConversionWaitAndReceiveAnswerWrapper parkingConversionWaitAndReceiveAnswerWrapper_TruckJob;
		internal ConversionWaitAndReceiveAnswerWrapper parkingConversionWaitAndReceiveAnswerWrapper_Position;
		
		internal ConversionWaitAndReceiveAnswerWrapper parkingConversionWaitAndReceiveAnswerWrapper_PickingAssist;
		internal TruckPositionData parkingWaitingTruckPosition;
		internal LIMessage parkingLiMsgToRemovePermanantTurnForksOsd;
		internal Object[] parkingOsdPermanentData;

		
		/// <summary>
		/// zuletzt erhaltene vorbereitete Aktion wird hier gehalten 
		/// </summary>
		internal int currentAction;
		/// <summary>
		/// zuletzt erhaltener Höhenoffset für das Leergutpalstapeln wird hier gehalten 
		/// </summary>
		internal Int32 currentEmptyPalStackingHeightOffset;
		/// <summary>
		/// für Retrieval und Putaway; speichert bei Picking Assist Same Position welche Art Pick gemacht wurde für OSD Ausgabe
		/// </summary>
		internal String pickingRemember;
		/// <summary>
		/// für Kommissionierassistent; Die Position kann auch identisch der vorherigen sein
		/// </summary>
		internal Boolean pickingAssistSamePos;
		/// <summary>
		/// für Kommissionierassistent; Die nächste Seite wurde detektiert und die Strecke kann verkürzt werden
		/// </summary>
		internal Boolean pickingAssistOppositeSide;
		/// <summary>
		/// für Kommissionierassistent; hier steht der Timestamp des letzten vom Kommissionierer erhaltenen Pick
		/// </summary>
		internal long pickingAssistTimestamp;
		/// <summary>
		/// Counter der Wiederholungen, falls der Truck mit Fehlcode 101 antwortet
		/// </summary>
		internal int counterOfOrderRepeatingIfTruckAnswersWith101;

		/// <summary>
		/// Einmalige Chance beim Start um nachträglich Wegpunkte definiert zu bekommen
		/// </summary>
		internal Boolean noMoreActionAtAll;
		internal Dictionary<TruckActions, string> truckActionsRegexes;
		/// <summary>
		/// für Kommissionierassistenten speichert den letzten Kommissionierjob
		/// </summary>
		internal long timestampOfLastOrder;


		#region Initialisierte Konfigurationsdaten -----
		// Diese Dateien sind beim Programmstart bereits final aus der ini geladen und werden nur gelesen. 

		// Ini [General]
		/// <summary>
		/// Gesetzt, wenn die Ausführung im Testmodus mit folgenden Seiteneffekten stattfinden soll:
		///  - FTS-Auswertung wird nicht als Ausführungsgrund genutzt
		///  - Quittungen kommen an das FTS zurück
		///  - es werden noch keine Jobs an das FTS gesendet
		/// </summary>
		internal Boolean iniGeneralIsTestModus;
		/// <summary>
		/// Mindestwartezeit, um mehrere in schneller Folge eintreffende Telegramme zusammenzuführen
		/// Default: 5 
		/// </summary>
		internal int iniGeneralOptionalWaitingTimeInMsToHandleVariousTelegramsAtTheSameTime;
		/// <summary>
		/// Gesetzt, wenn an die Konversionsanweisung an den Jobhandler FTS gesendet werden soll
		/// </summary>
		internal Boolean iniGeneralSendToTruck;
		internal Boolean iniGeneralSendToMessageBox;
		internal Boolean iniGeneralSendToOnScreenDisplay;
		internal Boolean iniGeneralSendToPermanentOsdTruckStatusDisplay;
		/// <summary>
		/// Beinhaltet den Namen der Komponente, zur Versendung von Nachrichten an die Bildschirmanzeige
		/// </summary>
		internal String iniGeneralOsdComponentName;
		internal String iniGeneralConversionComponentName;
		internal String iniGeneralTruckComponentName;
		internal String iniGeneralOptionalTruckComponentNameForPosReq;
		/// <summary>
		/// Regex, der definiert, welche Eingabedaten sicher nicht gematcht werden können und nicht zur Fehlerausgabe führen sollen.
		/// </summary>
		internal String iniGeneralOptionalPreCheckedRegexIgnoreDataIn;
		/// <summary>
		/// Definiert, ob eine Fehlermeldung an Quelle ausgegeben werden soll, falls die Eingabedaten nicht dem gewünschten Regex entsprechen
		/// </summary>
		internal Boolean iniGeneralOptionalSendErrorIfRegexDataInNotMatch;
		/// <summary>
		/// Regex, der auf das Telegramm angewendet wird, um die für den Lagerauftrag nötigen Daten zu extrahieren
		/// </summary>
		internal String iniGeneralRegexDataIn;
		/// <summary>
		/// Festgelegte nummerische Obergrenze für Positionsdaten
		/// </summary>
		internal int iniGeneralMaximumIndexOfXRegexGroups;
		/// <summary>
		/// Festgelegte nummerische Obergrenze für Globale Daten
		/// </summary>
		internal int iniGeneralMaximumIndexOfGRegexGroups;
		/// <summary>
		/// Regex, der definiert, welche Telegramme keine Konversion benötigen und direkt zur Weitergabe an das FTS gebracht werden sollen
		/// </summary>
		internal String iniGeneralOptionalRegexNoTransmissionToTruck;
		/// <summary>
		/// Zielplatz im Storage für die Truck Operation vom Grundsatz. Triggert die Konversion.
		/// </summary>
		internal String iniGeneralStorageLocation;
		internal String iniGeneralStorageLocationTurn;
		internal String iniGeneralStorageLocationRelocationTo;
		internal String iniGeneralStorageLocationRelocationToTurn;
		/// <summary>
		/// Variabler Bezeichner der Regex-Gruppe mit X-Datum
		/// </summary>
		internal LIStaticHelpers.RegexGroupMultipleValue iniRegexGroupVarX;
		/// <summary>
		/// Variabler Bezeichner der Regex-Gruppe mit G-Datum
		/// </summary>
		internal LIStaticHelpers.RegexGroupMultipleValue iniRegexGroupVarG;
		/// <summary>
		/// Variabler Bezeichner der Regex-Gruppe mit Y-Datum
		/// </summary>
		internal LIStaticHelpers.RegexGroupMultipleValue iniRegexGroupVarY;
		/// <summary>
		/// Variabler Bezeichner der Regex-Gruppe mit A-Datum
		/// </summary>
		internal LIStaticHelpers.RegexGroupMultipleValue iniRegexGroupVarA;

		// Ini [PostProcessingCheck]
		/// <summary>
		/// Prüfen nach der Konversion? An / Aus
		/// </summary>
		internal Boolean isPostProcessingUsed;
		/// <summary>
		/// Prüfung der Konversion nach neuem Regex nachdem im General konvertiert wurde und der Platz ins FTS gesendet wird
		/// </summary>
		internal String iniPostProcessingPostConversionRegexDataIn;
		internal String iniPostProcessingPostConversionRegexDataInTurn;
		internal String iniPostProcessingPostConversionRegexDataInRelocation;
		internal String iniPostProcessingPostConversionRegexDataInRelocationTurn;
		internal int iniPostProcessingMaximumIndexOfYRegexGroups;
		internal String iniPostProcessingStorageLocationSendToTruck;
		internal String iniPostProcessingStorageLocationSendToTruckTurn;
		internal String iniPostProcessingStorageLocationRelocationSendToTruck;
		internal String iniPostProcessingStorageLocationRelocationSendToTruckTurn;

		// Ini [EqualityCheck]
		/// <summary>
		/// Gesetzt, wenn das Skipping bei gleicher Job-Trigger-ID wie letzter Job vorgenommen werden soll
		/// </summary>
		internal Boolean iniEqualitySkipCurrentJobIdEqualsLastJobId;
		/// <summary>
		/// Gesetzt, wenn das Skipping bei gleichem Lagerplatz wie beim letzten Job vorgenommen werden soll
		/// </summary>
		internal Boolean iniEqualitySkipCurrentStorageLocEqualsLastStorageLoc;
		/// <summary>
		/// Gesetzt, wenn das Skipping bei gleicher Aktion wie letzter Job vorgenommen werden soll
		/// </summary>
		internal Boolean iniEqualitySkipCurrentActionEqualsLastAction;
		/// <summary>
		/// Gesetzt, wenn der Repeat bei gleicher Job-Trigger-ID wie letzter Job vorgenommen werden soll
		/// </summary>
		internal Boolean iniEqualityReplyCurrentJobIdEqualsLastJobId;
		/// <summary>
		/// Gesetzt, wenn der Repeat bei gleichem Lagerplatz wie beim letzten Job vorgenommen werden soll
		/// </summary>
		internal Boolean iniEqualityReplyCurrentStorageLocEqualsLastStorageLoc;
		/// <summary>
		/// Gesetzt, wenn der Repeat bei gleicher Aktion wie letzter Job vorgenommen werden soll
		/// </summary>
		internal Boolean iniEqualityReplyCurrentActionEqualsLastAction;
		/// <summary>
		/// Gesetzt wenn bei Equality von Letzten und Aktuellem Job nichts zum Truck gesendet wird, sondern ein Skip durchführt wird
		/// </summary>
		internal Boolean iniSkipJobIfCurrentAndLastJobAreEqual;

		// Ini [EmptyPalCooperation]
		/// <summary>
		/// Standard für Höhenoffset für das Leergutpalstapeln, der am Truck eingestellt werden soll.
		/// </summary>
		internal int iniEmptyPalDefaultEmptyPalStackingHeightOffsetInMm;
		/// <summary>
		/// Anzahl der Konvertierungsobjekte für das Leergutpalstapeln in Abhängigkeit von der Aktion oder des Zielpositionsattributs, die den Höhenversatz beeinflussen
		/// </summary>
		internal int iniEmptyPalNumberOfDynamicOffsetChangers;
		/// <summary>
		/// Datenstruktur für die Konvertierungsobjekte des Leergutpalstapelns in Abhängigkeit von der Aktion oder des Zielpositionsattributs
		/// </summary>
		internal EmptyPalDynamicOffsetChangerData[] iniEmptyPalDynamicOffsetChanger;

		// Ini [TruckAction]
		/// <summary>
		/// Eine der aufgezählten Regex-Gruppe mit X-Datum
		/// </summary>
		internal String iniTruckActionWhatToMatchAgainst;
		internal String iniTruckActionRetrievalRegex;
		internal String iniTruckActionPutAwayRegex;
		internal String iniTruckActionRetrievalOrPutAwayLoadSensorDependentRegex;
		internal String iniTruckActionOrderPickingRegex;
		internal String iniTruckActionRelocationRegex;
		internal String iniTruckActionDeleteRegex;
		internal String iniTruckActionStopReplyRegex;
		internal String iniTruckActionEmptyPalCollectRegex;
		internal String iniTruckActionGoToPositionWithCabinRegex;
		internal String iniTruckActionGoToPositionWithForksRegex;
		internal String iniTruckActionOneUnguidedRunRegex;
		internal String iniTruckActionPutawayToLastPickingOrRetrievalRegex;
		internal String iniTruckActionPickingAtLastPositionRegex;
		internal String iniTruckActionRetrievalAtLastPositionRegex;
		internal String iniTruckActionGoToLastPositionWithCabinRegex;
		internal String iniTruckActionGoToLastPositionWithForksRegex;
		internal String iniTruckActionQuitWarehouseNavigationRegex;
		internal String iniTruckActionTruckLocationMonitoringRegex;
		internal String iniTruckActionAutoIdTriggerRegex;
		internal String iniTruckActionIgnoreRegex;

		// Ini [TruckLocationRequest]
		/// <summary>
		/// Gesetzt, wenn das regex aus dem Konversionsstring der Truck-Positionsanfrage durchgeführt werden soll
		/// </summary>
		internal Boolean iniTruckLocationMonitoringConvertReceivedLocInput;
		internal String iniTruckLocationMonitoringComponentName;

		// Ini [PickingAssistant]
		internal Boolean iniPickingAssistUseSamePositionPickingAssistant;
		internal Boolean iniPickingAssistUseOppositeSidePickingAssistant;
		internal PickingAssistOppositeSideMode iniPickingAssistOppositeSideMode;
		internal String iniPickingAssistOppositeSideLocCheckComponent;

		// Ini [RS232-Send]
		/// <summary>
		/// Gesetzt, wenn die Triggerung eines RS232-Sends verfuegbar sein soll
		/// </summary>
		internal String iniRs232SendComponentName;
		internal String iniRs232SendTriggeringActionGroupRegex;
		internal String iniRs232SendContent;
		internal String iniRs232SendOsdTextToShow;
		internal int iniRs232SendReplaceControlCharacterOnPos1InWholeDataWithAsciiNum;

		// Ini [AutoID]
		/// <summary>
		/// Regex, der verwendet wird, um aus den Empfangsdaten des Truck-Barcodes (AutoID) die Datengruppen zu filtern
		/// </summary>
		internal String iniAutoIdRegexAutoIdDataIn;
		/// <summary>
		/// Festgelegte nummerische Obergrenze für Autoid-Daten
		/// </summary>
		internal int iniAutoIdMaximumIndexOfARegexGroups;
		/// <summary>
		/// Definierte Anzahl der AutoIDTriggerSections
		/// </summary>
		internal int iniAutoIdNumberOfAutoIdTriggerSections;
		
		// Ini [CounterErrorCorrection]
		/// <summary>
		/// Grundschalter für den Counterfehlerwiederholer. Kein Eintrag heisst inaktiv.
		/// </summary>
		internal Boolean ceCounterActive;
		/// <summary>
		/// Name der Komponente, an die im Wiederholungsfall eine Antwort referenziert wird
		/// </summary>
		internal String iniCeCounterComponentName;
		/// <summary>
		/// Mischung aus Regex-Regel und Groupsuche, die den Eintritt der zu beantwortenden Aktion darstellt
		/// </summary>
		internal String iniCeCounterActiveActionRegexToMatch;

		// Ini Truck-Antworten
		/// <summary>
		/// Festdefinierte Anzahl der Wiederholungen, falls der Truck mit Fehlcode 101 antwortet
		/// </summary>
		internal int iniTruckAnswerNumberOfRepeatingOrderIfTruckAnswersWithInvalidTelegram;
		/// <summary>
		/// Festdefinierte Wartezeit in Millisekunden, bevor der Order erneut gesendet wird, falls der Truck mit Fehlcode 101 antwortet
		/// </summary>
		internal int iniTruckAnswerWaitingTimeBeforeSendingTheOrderAgainInMs;

		// Ini [JHWmsSpecificRequestColorReply]
		/// <summary>
		/// Name der Komponente, von der die Gruppen des WMS angefragt werden
		/// </summary>
		internal String iniJhWmsSpecificRequestColorReplyGroupsFromWmsComponentName;

		// Ini [Replies]
		internal Boolean iniRepliesSkipRepliesForDriverRestartedJob;
		/// <summary>
		/// Sucht nach dem iniRepliesNumberOfReplySections-ten Antwortinformation, um eine Antwort an Partnerinstanzen zu senden.
		/// Der Ausgangsjob der auftritt wird über das iniRepliesOptionalUsedEventsForOnlyOnceReplyRepeating-te ausgewählt. Steht der Wert =-, so ist die Antwortinformation sofort verfügbar.
		/// Der Aufbau der nacheinander zu bearbeitenden Antwortinformation wird mittels Antwortssektionen gerecht.
		/// </summary>
		internal List<Events> iniRepliesOptional_UsedEventsForRepeatReplyAfterReceivedSameJobAsLast;
		internal int iniRepliesNumberOfReplySections;
		/// <summary>
		/// Datenstruktur für die Routingobjekte des Dispatchings z.B. Linie / Kanal 
		/// </summary>
		internal List<ReplySectionData> iniReplySection;
		public enum ReplyKind
		{
			WMS_REPLY, OSD, AUTO_ID_TRIGGER
		};
		/// <summary>
		/// The origin of raw data in externalLinkRawDataReceived (element 0); SIMULATION marks a
		/// reply this component sends to itself to be parsed again.
		/// </summary>
		public enum MessageOrigin
		{
			SIMULATION
		};
		/// <summary>
		/// Reply sections refer to these events; the explicit 0 start means the numeric values
		/// follow the order of declaration, so inserting members shifts every value after them.
		/// </summary>
		public enum Events
		{
			WMS_VALID_DATA_RECEIVED = 0,
			WMS_BEFORE_SEND_TO_TRUCK,
			WMS_INVALID_DATA,
			WMS_INVALID_JOB_GOTO_POS_NOT_POSSIBLE,
			WMS_DATA_CONVERSION_FAILED,
			WMS_DATA_Y_MATCH_FAILED,
			WMS_INVALID_EMPTY_PAL_COLLECT_HEIGHT_OFFSET,
			WMS_INVALID_ACTION,
			WMS_DATA_CONVERSION_IN_PROCESS,
			WMS_DATA_CONVERSION_TAKES_TOO_LONG,
			WMS_DATA_CONVERSION_TIMEOUT,
			WMS_PICKING_ASSIST_OTHER_SIDE,
			WMS_PICKING_ASSIST_SAME_POSITION,
			TRUCK_NEW_JOB,
			TRUCK_STARTED,
			TRUCK_SOURCE_STARTED,
			TRUCK_SOURCE_AT_DESTINATION,
			TRUCK_SOURCE_DONE,
			TRUCK_AT_DESTINATION,
			TRUCK_DONE,
			TRUCK_DRIVER_CANCEL,
			TRUCK_DRIVER_CANCELLED_JOB_RESTARTED,
			TRUCK_NOT_ACCEPTED_BY_TRUCK,
			TRUCK_TURN_HANDLING_STARTED,
			TRUCK_AT_TURN_DESTINATION,
			TRUCK_TURN_DONE,
			TRUCK_AFTER_TURN_ORIGINAL_JOB_STARTED,
			TRUCK_RETRIEVAL_NOT_POSSIBLE,
			TRUCK_PUT_AWAY_NOT_POSSIBLE,
			TRUCK_TIMEOUT,
			TRUCK_GENERAL_ERROR,
			TRUCK_INDUCTIVE_GUIDE_LOST,
			TRUCK_EMERGENCY_STOP,
			TRUCK_IN_UNEXPECTED_STATE,
			TRUCK_CONNECTION_TIMEOUT,
			TRUCK_GET_LOCATION_ANSWER,
			AUTO_ID_DATA_RECEIVED,
			AUTO_ID_DATA_NOT_VALID,
			RS232_SEND
		};
		internal class ReplySectionData
		{
			public ReplyKind replyKind;

			public Events eventThatTriggers;

			public int numberOfGroupChecks;
			public ReplyGroupCheck[] groupChecks;

			/// <summary>
			/// Set to also send a copy of the reply to the source.
			/// </summary>
			public Boolean optionalRepeatProcessingReply; // Kopie für Quelle

			public int optionalDelayOfReplyInMS;
			public Boolean optionalIsUtcTime;

			// Reply
			public String replyRecipientComponentName;
			public String optionalIndividualAddressee;
			public String replyTextToSend;

			// OSD
			public int style;
			public int duration;

			// AutoIdTrigger
			public AutoIdTrigger autoIdTrigger;

			// OSD permanent osd message
			public Boolean isPermanentTruckStatusOsd;
		}

		internal struct ReplyGroupCheck
		{
			public String name;
			public String regexRuleToMatchAgainst;
			public Boolean negateRegex;
		}

		internal struct AutoIdTrigger
		{
			public String deviceName;
			public String commandName;
		}

		// iniOsd
		/// <summary>
		/// Festdefinierte Zeit, die die einzelnen Fahrer benötigen, um die entstandenen OSD-Meldungen zu erkennen und ggf. zu protokollieren
		/// </summary>
		internal int iniOsdShowEachItemForSeconds;
		/// <summary>
		/// Soll der OSD-Standardversand grund WMS-Daten stattfinden??
		/// </summary>
		internal Boolean iniOsdUseOsdStandardSection;
		/// <summary>
		/// Anzahl der definierten OSD-Einträge
		/// </summary>
		internal int iniOsdNumberOfIndividualOsdSections;
		/// <summary>
		/// Fehlerausgabe im OSD im Falle einer Exception während der Bearbeitung des Jobs, Fehler im Code
		/// </summary>
		internal Boolean iniOsdShowMainJobParseError;
		/// <summary>
		/// Fehlerausgabe im OSD im Falle eines Fehlers beim Trucktelegram
		/// </summary>
		internal Boolean iniOsdShowTruckReplyMessageErrors;
		internal String iniOsdTextOnNew_Retrieval;
		internal String iniOsdTextOnNew_PutAway;
		internal String iniOsdTextOnNew_RetrievalOrPutAwayLoadSensorDependent;
		internal String iniOsdTextOnNew_Relocation;
		internal String iniOsdTextOnNew_OrderPicking;
		internal String iniOsdTextOnNew_GoToPositionWithCabin;
		internal String iniOsdTextOnNew_GoToPositionWithForks;
		internal String iniOsdTextOnNew_OneUnguidedRun;
		internal String iniOsdTextOnNew_Delete;
		internal String iniOsdTextOnNew_EmptyPalCollect;
		internal String iniOsdTextOnNew_StopReply;
		internal String iniOsdTextOnNew_QuitWarehouseNavigation;
		internal String iniOsdTextOnNew_PutawayToLastPickingOrRetrieval;
		internal String iniOsdTextOnNew_PickingAtLastPosition;
		internal String iniOsdTextOnNew_RetrievalAtLastPosition;
		internal String iniOsdTextOnNew_GoToLastPositionWithCabin;
		internal String iniOsdTextOnNew_GoToLastPositionWithForks;
		internal String iniOsdTextOnNew_PutAwayNotPossibleYet;
		internal String iniOsdTextOnNew_RetrievalNotPossibleYet;
		internal String iniOsdTextOnNew_JobAcceptedButRequiredTurn;
		internal String iniOsdTextOnNew_TruckRequireTurnForks;
		internal String iniOsdTextOnNew_PickingAssistOtherSide;
		internal String iniOsdTextOnNew_PickingAssistSamePosition;
		internal String iniOsdTextOnNew_InvalidWmsData;
		internal String iniOsdTextOnNew_ConversionFailed;
		internal String iniOsdTextOnNew_YMatchFailed;
		internal String iniOsdTextOnNew_InvalidAction;
		internal String iniOsdTextOnNew_InvalidEmptyPalCollectHeightOffset;
		internal String iniOsdTextOnNew_GoToLastPosNotPossible;

		// OsdPermanetTruckStatus
		internal String iniOsdTruckStatusViewNewJob;
		internal String iniOsdTruckStatusViewNewJobAccepted;
		internal String iniOsdTruckStatusViewNewJobAcceptedTurnRequired;
		internal String iniOsdTruckStatusViewPositionReached;
		internal String iniOsdTruckStatusViewTurnPositionReached;
		internal String iniOsdTruckStatusViewOrderDone;
		internal String iniOsdTruckStatusViewTurnDone;
		internal String iniOsdTruckStatusViewAfterTurnOriginalJobAccepted;
		internal String iniOsdTruckStatusViewCancelledByDriver;
		internal String iniOsdTruckStatusViewRestartedByDriver;
		internal String iniOsdTruckStatusViewGlobalTimeout;
		internal String iniOsdTruckStatusViewGeneralError;
		internal String iniOsdTruckStatusViewUnexpectedState;
		internal String iniOsdTruckStatusViewConnectionTimeout;
		internal String iniOsdTruckStatusViewWrongTelegram;
		internal String iniOsdTruckStatusViewPutAwayNotPossible_NoPalletOnForks;
		internal String iniOsdTruckStatusViewRetrievalNotPossible_OtherPalletOnForks;
		#endregion
		internal readonly Dictionary<String, String> globalGroupValuesAndConstantsAndColors = new Dictionary<string, string>();
		internal Dictionary<String, String> matchResultGlobalGroupValues = new Dictionary<string, string>();

		// Für die Filterung von TruckPostionRequests wird die zuletzt empfangene Soll-Quell-Location benötigt
		internal String currentLoc = String.Empty;
		internal String currentLocForTurn = String.Empty;

		public enum TruckActions
		{
			RETRIEVAL,
			PUTAWAY,
			RETRIEVAL_PUTAWAY_LOADSENSOR_DEPENDENT,
			RELOCATION,
			PICKING,
			GOTO_CABIN,
			GOTO_FORKS,
			UNGUIDED_RUN,
			DELETE,
			QUIT_WAREHOUSE_NAVIGATION,
			EMPTY_PAL_COLLECT,
			PUTAWAY_TO_LAST_RETRIEVAL_OR_PICKING_POS,
			PICKING_AT_LAST_POSITION,
			RETRIEVAL_AT_LAST_POSITION,
			GOTO_LAST_CABIN,
			GOTO_LAST_FORKS,
			STOP_REPLY,
			INITIAL_NO_TRUCK_ACTION
		}
		public enum JobKind
		{
			RS232_SEND, TRUCK_JOB, TRUCK_LOCATION_MONITORING, AUTO_ID
		}
		public enum TruckJobLifecycleEvents
		{
			INIT, IN_PROCESS, DONE, CANCELLED 
		}
		public enum PickingAssistOppositeSideMode
		{
			NOT_SET, ONLY_TRUCK_ANSWER, TRUCK_AND_LOGIC
		}
		#endregion

		public String getComponentName()
		{
			return Assembly.GetExecutingAssembly().GetName().Name;
		}

		internal void fillTruckActionsRegexes(){
			// The dictionary is rebuilt from the current ini strings on every call, so it has to
			// be called after the ini has been loaded. INITIAL_NO_TRUCK_ACTION has no entry.
			// Whether this listing order matters depends on how the dictionary is enumerated by
			// its users.
			truckActionsRegexes = new Dictionary<TruckActions, String>{
				                { TruckActions.QUIT_WAREHOUSE_NAVIGATION, Instance.iniTruckActionQuitWarehouseNavigationRegex },
				                { TruckActions.GOTO_LAST_FORKS, Instance.iniTruckActionGoToLastPositionWithForksRegex },
				                { TruckActions.GOTO_LAST_CABIN, Instance.iniTruckActionGoToLastPositionWithCabinRegex },
				                { TruckActions.RETRIEVAL_AT_LAST_POSITION, Instance.iniTruckActionRetrievalAtLastPositionRegex },
				                { TruckActions.PICKING_AT_LAST_POSITION, Instance.iniTruckActionPickingAtLastPositionRegex },
				                { TruckActions.PUTAWAY_TO_LAST_RETRIEVAL_OR_PICKING_POS, Instance.iniTruckActionPutawayToLastPickingOrRetrievalRegex },
				                { TruckActions.UNGUIDED_RUN, Instance.iniTruckActionOneUnguidedRunRegex },
				                { TruckActions.GOTO_FORKS, Instance.iniTruckActionGoToPositionWithForksRegex },
				                { TruckActions.GOTO_CABIN, Instance.iniTruckActionGoToPositionWithCabinRegex },
				                { TruckActions.EMPTY_PAL_COLLECT, Instance.iniTruckActionEmptyPalCollectRegex },
				                { TruckActions.STOP_REPLY, Instance.iniTruckActionStopReplyRegex },
				                { TruckActions.DELETE, Instance.iniTruckActionDeleteRegex },
				                { TruckActions.RELOCATION, Instance.iniTruckActionRelocationRegex },
				                { TruckActions.PICKING, Instance.iniTruckActionOrderPickingRegex },
				                { TruckActions.RETRIEVAL_PUTAWAY_LOADSENSOR_DEPENDENT, Instance.iniTruckActionRetrievalOrPutAwayLoadSensorDependentRegex },
				                { TruckActions.PUTAWAY, Instance.iniTruckActionPutAwayRegex },
				                { TruckActions.RETRIEVAL, Instance.iniTruckActionRetrievalRegex }
			                };
		}

		/// <summary>
		/// Die Daten werden je nach Kanal an die Quellkomponente gesendet, die die Konversion anstossen wollte. 
		/// </summary>
		internal void sendToTruckDependingOnCoversion(TruckJobData truckJobData, JobKind jobKind, Boolean isRelocation)
		{
			if (truckJobData == null){
				return;
			}
			String loc, turn;

			// Wird eine Konversion nicht durchgeführt (conversionComponentName steht leer), dann ist das WMS-Location-Info direkt im MessageContent verfügbar.
			if (Instance.iniGeneralConversionComponentName.Equals(String.Empty)){
				if (isRelocation){
					loc = truckJobData.TruckRelocation;
					turn = truckJobData.TruckRelocationTurn;
				} else {
					loc = truckJobData.TruckLocation;
					turn = truckJobData.TruckLocationTurn;
				}
			} else {
				if (isRelocation){
					loc = truckJobData.TruckConverterRelocation;
					turn = truckJobData.TruckConverterRelocationTurn;
				} else {
					loc = truckJobData.TruckConverterLocation;
					turn = truckJobData.TruckConverterLocationTurn;
				}
			}

			// These current* fields are overwritten with every job sent. Later truck position
			// requests are filtered against currentLoc and currentLocForTurn.
			this.currentAction = truckJobData.TruckActionCode;
			this.currentEmptyPalStackingHeightOffset = truckJobData.EmptyPalStackingHeightOffset;
			this.currentLoc = loc; // Mitführung am Kommunikationsweg bis zur möglichen Verwendung weitergeben
			this.currentLocForTurn = turn; // Mitführung am Kommunikationsweg bis zur möglichen Verwendung weitergeben
			// The message ID is written to the job passed in. For TRUCK_JOB, sendMessageToTruck
			// also writes it to ProcessData.Instance.CurrentJob.
			truckJobData.SendDataToTruckMsgId = this.sendMessageToTruck(truckJobData.TruckActionCode, loc, turn, truckJobData.EmptyPalStackingHeightOffset, jobKind);
		}

		/// <summary>
		/// Regex-Regel auf Day anwenden und Ergebnisse in Dictioary speichern
		/// </summary>
		internal Dictionary<String, String> matchAndSortInputInConsiderationOfGlobalGroupG(
			String regexRule,
			String data,
			String[] mandatoryStringGroups,
			String[] optionalStringGroups, 
			LIStaticHelpers.RegexGroupMultipleValue[] regexGroupMultipleValues)
		{
			// First pass: only the global G groups are extracted, with no mandatory or optional
			// groups, so it does not fail on missing job fields. Its result is merged into
			// matchResultGlobalGroupValues, which therefore keeps growing across calls until
			// something else empties it.
			Dictionary<String, String> mergedWithGlobalGroupMatch = LIStaticHelpers.matchRegexRuleAndSortGroupValuesToDictionary(regexRule, data, new String[0], new String[0], new LIStaticHelpers.RegexGroupMultipleValue[] { Instance.iniRegexGroupVarG });
			// How a key that already exists in both dictionaries is resolved depends on
			// LIStaticHelpers.mergeDictionaries. Keep this merge before the second match so the
			// returned dictionary contains this call's G values.
			Instance.matchResultGlobalGroupValues = LIStaticHelpers.mergeDictionaries<String, String>(mergedWithGlobalGroupMatch, new Dictionary<String, String>[] { this.matchResultGlobalGroupValues }); // Stelle persistent hier im Memory bereit. Muss später wieder entleert werden.
			
			// Match Data
			Dictionary<String, String> matchedDictionary = new Dictionary<string, string>();
			try{
				// Second pass with the caller's mandatory, optional and multi-value groups. A
				// mismatch is logged and the exception is rethrown unchanged, so the caller still
				// has to handle it.
				matchedDictionary = LIStaticHelpers.matchRegexRuleAndSortGroupValuesToDictionary(regexRule, data, mandatoryStringGroups, optionalStringGroups, regexGroupMultipleValues);
			} catch (Exception ex)
			{
				Instance.submitErrorLog("Input data not match in result groups: " + ex.Message);
				throw;
			}

			// Merge Dictionaries
			return LIStaticHelpers.mergeDictionaries<String, String>(matchedDictionary, new Dictionary<String, String>[] { this.matchResultGlobalGroupValues });
		}

		internal bool compareJobEqualityForSkip(TruckJobData job1, TruckJobData job2){
			// No skip if either job is null or if no skip criterion is enabled; without this
			// guard, a configuration with every flag off would treat every pair of jobs as equal.
			// Each enabled criterion after this must hold (logical AND).
			if (job1 == null || job2 == null || (!Instance.iniEqualitySkipCurrentActionEqualsLastAction && !Instance.iniEqualitySkipCurrentJobIdEqualsLastJobId && !Instance.iniEqualitySkipCurrentStorageLocEqualsLastStorageLoc)){
				return false;
			}
			
			if (Instance.iniEqualitySkipCurrentJobIdEqualsLastJobId && !helperCheckJobId(job1, job2)){
				return false;
			}

			if (Instance.iniEqualitySkipCurrentActionEqualsLastAction && !helperCheckAction(job1, job2)){
				return false;
			}

			if (Instance.iniEqualitySkipCurrentStorageLocEqualsLastStorageLoc && !helperCheckStorageLocation(job1, job2)){
				return false;
			}

			return true;	
		}

		internal bool compareJobEqualityForRepeatReply(TruckJobData job1, TruckJobData job2){
			// The same AND logic as the skip check, but driven by the separate Reply flags, so
			// skipping and repeating a reply can be configured independently.
			if (job1 == null || job2 == null || (!Instance.iniEqualityReplyCurrentActionEqualsLastAction && !Instance.iniEqualityReplyCurrentJobIdEqualsLastJobId && !Instance.iniEqualityReplyCurrentStorageLocEqualsLastStorageLoc)){
				return false;
			}
			
			if (Instance.iniEqualityReplyCurrentJobIdEqualsLastJobId && !helperCheckJobId(job1, job2)){
				return false;
			}
			
			if (Instance.iniEqualityReplyCurrentActionEqualsLastAction && !helperCheckAction(job1, job2)){
				return false;
			}
			
			if (Instance.iniEqualityReplyCurrentStorageLocEqualsLastStorageLoc && !helperCheckStorageLocation(job1, job2)){
				return false;
			}
			
			return true;	
		}

		private bool helperCheckJobId(TruckJobData job1, TruckJobData job2){
			// An empty job ID on either side never counts as equal, so two jobs that both lack an
			// ID are not merged into one.
			if (job1.EqualsJobId(String.Empty)){
				return false;
			}
			
			if (job2.EqualsJobId(String.Empty)){
				return false;
			}
			
			return job1.EqualsJobId(job2.RegexGroupData.JobId);
		}

		private bool helperCheckAction(TruckJobData job1, TruckJobData job2){
			// Only job1 is checked here: if it is load-sensor dependent, the actions are never
			// considered equal, whatever job2 is.
			if (job1.EqualsWmsSubTruckAction(GlobalContext.TruckActions.RETRIEVAL_PUTAWAY_LOADSENSOR_DEPENDENT)){
				return false; // Jobs werden immer als neuer Job betrachtet, um sie zu bearbeiten
			}
			
			return job1.EqualsWmsSubTruckAction(job2.WmsSubTruckAction);
		}

		private bool helperCheckStorageLocation(TruckJobData job1, TruckJobData job2){
			// A relocation must also match on the relocation target; for all other actions only
			// the WMS location is compared.
			if (job1.EqualsWmsSubTruckAction(GlobalContext.TruckActions.RELOCATION)){
				if (!job1.EqualsWmsRelocation(job2.WmsRelocation)){
					return false;
				}
			}
			
			return job1.EqualsWmsLocation(job2.WmsLocation);
		}
		
		/// <summary>
		/// Einheitlicher Zeitpunkt in UTC als Unix-Epoche
		/// </summary>
		internal long getTimestampNow()
		{
			// Whole seconds since the Unix epoch: ticks are 100 ns each, so dividing by 10,000,000
			// gives seconds. Example: a tick difference of 17,000,000,000 yields 1700 seconds. The
			// epoch value comes from DateTime.Parse, which reads the string with the current
			// culture, and its Kind is not UTC.
			return (DateTime.UtcNow.Ticks - DateTime.Parse("01/01/1970 00:00:00").Ticks)/10000000;
		}

		/// <summary>
		/// Nachricht an den LPK senden
		/// </summary>
		/// <param name="action"></param>
		/// <param name="location"></param>
		/// <param name="turnLocation"></param>
		/// <param name="emptyPalOffset"></param>
		internal int sendMessageToLpk(int action, String location, String turnLocation, int emptyPalOffset, string componentName){
			Object[] data = new Object[4];
			data[0] = action;
			data[1] = location;
			data[2] = turnLocation;
			// Zero and DEFAULT_NO_EMPTY_PAL_STACK_HEIGHT both go out as -1, so the receiver cannot
			// tell "offset 0" from "no offset". Any other value, positive or negative, is passed
			// through unchanged, e.g. 150 stays 150.
			data[3] = emptyPalOffset == DEFAULT_NO_EMPTY_PAL_STACK_HEIGHT || emptyPalOffset == 0 ? DEFAULT_NO_EMPTY_PAL_STACK_HEIGHT : emptyPalOffset; // -1 if not set
			return Instance.sendLiMsg(componentName, "performStorageLocationTransformation", new LIMessageCommandVersion(1, 0), LIMessageKind.COMMAND, data);
		}

		/// <summary>
		/// Nachricht an den Truck senden
		/// </summary>
		internal int sendMessageToTruck(int action, String location, String turnLocation, int emptyPalOffset, JobKind jobKind)
		{
			try
			{
				Object[] data = new Object[4];
				data[0] = action;
				data[1] = location;
				data[2] = turnLocation;
				data[3] = emptyPalOffset;

				String truckComponent;
				// Position requests go to the optional separate truck component only when one is
				// configured; an empty name falls back to the general truck component. This
				// assumes the optional name is not null.
				if (jobKind.Equals(JobKind.TRUCK_LOCATION_MONITORING) && !Instance.iniGeneralOptionalTruckComponentNameForPosReq.Equals(String.Empty))
				{
					truckComponent = Instance.iniGeneralOptionalTruckComponentNameForPosReq;
				} else
				{
					truckComponent = Instance.iniGeneralTruckComponentName;
				}

				int msgId = Instance.sendLiMsg(truckComponent, "sendCommandToLSTruck", new LIMessageCommandVersion(1, 1), LIMessageKind.COMMAND, data);

				// ID in aktuellen Job kopieren
				if (jobKind.Equals(JobKind.TRUCK_JOB))
				{
					// The message ID is stored per job kind so that later truck answers can be
					// matched to it. RS232_SEND stores nothing; any other kind is logged as
					// unknown, but the ID is still returned.
					ProcessData.Instance.CurrentJob.SendDataToTruckMsgId = msgId;
				}
				else if (jobKind.Equals(JobKind.TRUCK_LOCATION_MONITORING))
				{
					// Requires parkingWaitingTruckPosition to be set beforehand. If it is null,
					// the exception is caught below and DEFAULT_MSG_ID_NOT_VALID is returned, even
					// though the message has already been submitted.
					this.parkingWaitingTruckPosition.SendDataToTruckMsgId = msgId;
				}
				else if (!jobKind.Equals(JobKind.RS232_SEND))
				{
					submitErrorLog("Unexcepted error: Job kind unknown.");
				}
				return msgId;
			} catch (Exception ex)
			{
				Instance.submitErrorLog("General error: Send message to truck not possible: " + ex.Message);
			}
			// -1 signals that nothing could be sent; callers must check for it before using the
			// ID.
			return DEFAULT_MSG_ID_NOT_VALID;
		}

		#region OSD -----

		/// <summary>
		/// Senden an OSD; wenn nicht gefordert, Abbruch
		/// </summary>
		private void sendOsd(Object data)
		{
			// A null payload or a disabled OSD switch drops the message silently.
			if (Instance.iniGeneralSendToOnScreenDisplay && (data != null))
			{
				Instance.sendLiMsg(Instance.iniGeneralOsdComponentName, "osdDisplayMsg", new LIMessageCommandVersion(1, 0), LIMessageKind.INFO, data);
			}
		}
		
		
		
		/// <summary>
		/// Daten für ein OSD-Paket zusammenstellen
		/// </summary>
		internal Object[] getOsdData(int style, int duration, String text)
		{
			// This slot order is the payload layout of the osdDisplayMsg command, so it must not
			// be reordered. Duration is passed through in the unit given; sendErrorToOsd supplies
			// iniOsdShowEachItemForSeconds.
			Object[] data = new Object[8];
			data[0] = OSD_DISPLAY_TYPE;
			data[1] = style;
			data[2] = duration;
			data[3] = OSD_PRIORITY;
			data[4] = OSD_DELAYED_ALLOWED;
			data[5] = OSD_DUPLICATE_ALLOWED;
			data[6] = OSD_EXCLUSIVE;
			data[7] = text;
			return data;
		}
		#endregion

		/// <summary>
		/// Sende Telegramm für das OSD über das WMS-Trucktelegram
		/// </summary>
		internal void sendErrorToOsd(String text)
		{
			// OSD nur, wenn Welcher-Truck-Fehler im Telegramm erzeugt werden soll
			if (!Instance.iniOsdShowTruckReplyMessageErrors)
			{
				return;
			}
			Object[] data = this.getOsdData(OSD_STYLE_ERROR, Instance.iniOsdShowEachItemForSeconds, text);
			sendOsd(data);
		}

		/// <summary>
		/// Senden einer Nachricht
		/// </summary>
		internal int sendLiMsg(String recipient, string commandName, LIMessageCommandVersion version, LIMessageKind kind, object data)
		{
			// There is always exactly one recipient. The returned msgId is read from the message
			// after it has been submitted.
			LIMessage message = new LIMessage(Instance.internalName, new String[] { recipient }, commandName, version, kind, data);
			LIMainFrame.runningMain.submitMessage(message);
			return message.msgId;
		}

		/// <summary>
		/// Nachricht auf Log schreiben.
		/// </summary>
		internal void submitLog(Object data)
		{
			// An empty recipient list together with the "log" command sends this to the logging
			// channel rather than to a specific component.
			LIMainFrame.runningMain.submitMessage(new LIMessage(internalName, new String[] { }, new LIMessageCommand("log", new LIMessageCommandVersion(1, 0)), LIMessageKind.INFO, data));
		}

		/// <summary>
		/// Nachricht auf Detailed Log schreiben, falls aktiv.
		/// </summary>
		internal void submitDetailedLog(Object data)
		{
			// Returns early so that no detailed log message is built while detailed logging is
			// off.
			if (!LIMainFrame.runningMain.isDetailedLoggingActive())
			{
				return;
			}
			LIMainFrame.runningMain.submitMessage(new LIMessage(internalName, new String[] { }, new LIMessageCommand("log_detailed", new LIMessageCommandVersion(1, 0)), LIMessageKind.INFO, data));
		}

		/// <summary>
		/// Nachricht auf Error Log schreiben.
		/// </summary>
		internal void submitErrorLog(Object data)
		{
			LIMainFrame.runningMain.submitMessage(new LIMessage(internalName, new String[] { }, new LIMessageCommand("log_error", new LIMessageCommandVersion(1, 0)), LIMessageKind.INFO, data));
		}

		/// <summary>
		/// Private, so Instance is the only instance; all state here is shared process-wide.
		/// </summary>
		private GlobalContext()
		{
		}

	


		internal struct EmptyPalDynamicOffsetChangerData
		{
			internal String palletTypeMatch;
			internal String palletTypeRegex;
			internal int addOrSubOffset;
		}
	
	}
}
