/* #########################################################
 * Standard includes made in every statemachine implementation - do not remove.
 * #########################################################
 */

namespace LogistikInterface.Statemachines
{
    /// <summary>
    /// Defines the signals used by the statemachines
    /// </summary>
    public abstract class StatemachineSignals
    {
        /// <summary>
        /// Defines if the signals are already registered (do only once).
        /// </summary>
        public static bool alreadyRegistered = false;

        /// define a retutern value in case the signal lookup for an unknown event fails
        public const int NOT_DEFINED_SIGNAL = 13;



        ///<summary>timeout signal</summary>
        public const int TIMEOUT = 12;
        ///<summary>is send to serial stm to trigger a send event</summary>
        public const int RS232_SEND = 14;
        ///<summary>signaled from serial stm to indicate that the go send json message was passed to serial port</summary>
        public const int RS232_SEND_OK = 15;
        ///<summary>signaled from serial stm to indicate that something went wrong with rs232 communication</summary>
        public const int RS232_SEND_ERROR = 16;
        ///<summary>a truck answer was received --> time for statemachine to react</summary>
        public const int GOT_TRUCK_REPLY = 17;
        ///<summary>a truck answer was received, but with invalid checksum</summary>
        public const int GOT_TRUCK_DATA_INVALID_CHECKSUM = 18;
        ///<summary>sent by serial stm to main in case of valid req id. --> go back to idle and wait for ndi signal</summary>
        public const int WAIT_FOR_NDI_REPLY = 19;
        ///<summary>go back to idle condition</summary>
        public const int BACK_TO_IDLE = 20;
        ///<summary>some statemachines send and receive at the same time</summary>
        public const int GOT_TRUCK_INFORMATION = 21;

        ///<summary>called after user has confirmed order --> job is sent away. printer is not sent in case of "retrieval"</summary>
        public const int RETRIEVAL = 22;
        ///<summary>called after user has confirmed order --> job is sent away. no printer queries sent</summary>
        public const int AVB = 23;
        ///<summary>WMS requests deletion and input of a goto avb command --> let serial stm go disco</summary>
        public const int GOTO_AVB_DEL = 24;
        ///<summary>let serial stm go to idle, after done from truck2NDI<-->NDI2truck</summary>
        public const int GOTO_AVB_DONE = 25;
        ///<summary>sent from telegram pool statemachines--> let user confirm</summary>
        public const int TR33 = 26;
        ///<summary>job is done --> reset display and other resources to initial state.</summary>
        public const int TR34 = 27;
        ///<summary>goto avb request has failed --> let user confirm report of error TR28</summary>
        public const int TI28 = 28;
        ///<summary>sent from telegram pool statemachines--> user schould say materials turn</summary>
        public const int TR32 = 29;
        ///<summary>no pallet found --> ask user what to do. external signal!!!!</summary>
        public const int TR42 = 30;
        ///<summary>chain to idle from top state. deleted from database and idle --> no 254er sent to wms</summary>
        public const int DEL_AND_IDLE = 31;
        /// <summary>called when a 254er is sent to wms --> wms has not assigned a round trip --> lets sms display "no round trip"
        /// and then returns to idle after  user's confirmation. </summary>
        public const int TR20 = 32;
        /// <summary>confirm "freie Einlagerung" with truck --> turn on printer and send to wms the roundtripdata. </summary>
        public const int TI51 = 33;
        /// <summary>freies einl --> goto avb done --> ndi has allready printed the label --> reset everything (e.g. truck display)
        /// after truck's confirmation </summary>
        public const int TR59 = 34;
        /// <summary>confirm "with material" with truck --> turn the printer on for the saved job. </summary>
        public const int TI21 = 35;
        /// <summary>waiting for 254er... and after received a round trip data ready message from wms --> this signal is
        /// received. this is recognized as normal retrieval and aborting goto avb --> tell truck to confirm unloading.
        /// </summary>
        public const int TR29 = 36;
        /// <summary>this signal is received if a peristent workpiece is delivered in order to identify the if the
        /// bought the round trip was bought while speaking with the wms. LIFZ 6.1. codereview </summary>
        public const int TI20 = 37;
        /// <summary>called after 254er was sent to wms and signals timeout (i.e. wms did not answered in certain time) </summary>
        public const int TR30 = 38;

        /// <summary>normal putaway from pickup point</summary>
        public const int PUTAWAY = 39;
        /// <summary>pallet order picking from top</summary>
        public const int ORDERPICKING = 40;
        /// <summary>only goes to next free pos in lift --> used for pick pallet; also for empty pal -->
        /// to reset the position and height</summary>
        public const int FREEDRIVE = 41;
        /// <summary>entry fault --> no pallet gepickt and lift is driving to pickup spot</summary>
        public const int TR40 = 42;
        /// <summary>entry fault --> pallet picked --> sth went wrong while driving to pickup spot --> wms user
        /// has to get the truck driver out of the pallet using the afb.</summary>
        public const int TI41 = 43;
        /// <summary>expects mission type 8 --> lowers pallet on ground and shortly goes up to check for sensor
        /// signal if the pallet is really empty --> will be followed by DELETE</summary>
        public const int EMPTYPALSTACKING = 44;
        /// <summary>normal driving request to certain internal position --> goes idle after done.</summary>
        public const int DRIVETOPOS = 45;
        /// <summary>signal for "delete and idle" </summary>
        public const int DELETE = 46;
        /// <summary>the lift is active and is busy, when a goto avb request from wms is pending...</summary>
        public const int TR50 = 47;

        /// <summary>Nachhoch</summary>
        public const int HEIGHTPRESELECTION = 48;
        
        /// <summary>get identification for turn!</summary>
        public const int RETRIEVAL_PUTAWAY_BY_LOADSENSOR = 49;

        /// <summary> aus irgend einem grund kann eine einlagerung nicht ans wms übergeben </summary>
        public const int DEL_AND_REPORT254_AND_IDLE = 50;
        /// <summary>
        /// Each value here must stay unique across the class. Two constants sharing a number would
        /// be indistinguishable to the statemachines and to registration.
        /// </summary>
        public const int TR37 = 51;
        public const int TR49 = 52;

        /// <summary>let lift drive to order picking pos</summary>
        public const int DRIVETOORDERPICKINGPOS = 53;
        /// <summary> workpiece is at avb --> user has to confirm position</summary>
        public const int TI98 = 54;

        ///<summary>internal signal of lift to indicate new identical job</summary>
        public const int NEW_IDENTICAL_JOB = 55;
        /// <summary>
        /// Registered under SM_Main. Its value follows NEW_IDENTICAL_JOB and must not collide with
        /// any other constant.
        /// </summary>
        public const int TRUCKPOSITION = 56;
        /// <summary> priority error --> orderpicking with more than one materials at once is not possible while another round trip is active</summary>
        public const int TR60 = 57;
        /// <summary> signaled from the engine fzg exe, to tell ndi statemachine to resend the last order</summary>
        public const int RESEND_ORDER = 58;

        /// <summary> timeout while sending - try again.</summary>
        public const int SENDING_TIMEOUT = 59;
        /// <summary> freies Einlagern lehnt user ab --> delete curr job, idle, textstate0</summary>
        public const int TI43 = 60;
        /// <summary>All Paletten B7 verschachtelt --> go to idle, delete job from db and send 254er to wms</summary>
        public const int TI44 = 61;
        /// warte auf verschachtelung B7</summary>
        public const int TI45 = 62;
        /// ist nicht geradeaus eingefahren --> bitte anonym verschachtelt einlagern</summary>
        public const int TI46 = 63;

        /// <summary>
        /// Values 64 to 75 continue the numbering without gaps. Inserting a signal here means
        /// renumbering everything after it, including any code that uses the bare numbers.
        /// </summary>
        public const int TR22 = 64;
        public const int TR23 = 65;
        public const int TR24 = 66;

        public const int TR25 = 67;
        public const int TR26 = 68;
        public const int TR27 = 69;
        public const int TR31 = 70;
        public const int TR35 = 71;
        public const int TR53 = 72;
        public const int TR54 = 73;
        public const int TR55 = 74;
        public const int TR56 = 75;

        /// <summary>avb nicht frei - gerade etwas anderes los --> User soll abwaren</summary>
        public const int TR36 = 76;
        /// <summary>Tour Vorhanden --> User soll bestätigen</summary>
        public const int TI36 = 77;

        /// <summary>
        /// TI48 and TR47 take the last two numbers, 78 and 79. A new signal would start at 80.
        /// </summary>
        public const int TI48 = 78;
        public const int TR47 = 79;
        
        /// <summary>
        /// Registers every signal number with its name and owning statemachine in
        /// Simulation.Instance, once per process. Signals 12 (TIMEOUT) and 13 (NOT_DEFINED_SIGNAL)
        /// are never registered here.
        /// </summary>
        public static void registerSignals()
        {
            // only register these signals once!
            if (StatemachineSignals.alreadyRegistered == true)
            {
                // A second call returns at once, so the signals are never registered twice. The
                // flag is static, so this holds for all callers in the process.
                return;
            }

            // The first eight signals belong to SM_Serial. SM_Serial matches them by bare number
            // (17, 18, 20 and so on), not by these constants, so renumbering one of them here
            // breaks its case labels.
            Simulation.Instance.registerSignal("SM_Serial", StatemachineSignals.RS232_SEND, "RS232_SEND");
            Simulation.Instance.registerSignal("SM_Serial", StatemachineSignals.RS232_SEND_OK, "RS232_SEND_OK");
            Simulation.Instance.registerSignal("SM_Serial", StatemachineSignals.RS232_SEND_ERROR, "RS232_SEND_ERROR");
            Simulation.Instance.registerSignal("SM_Serial", StatemachineSignals.GOT_TRUCK_REPLY, "GOT_TRUCK_REPLY");
            Simulation.Instance.registerSignal("SM_Serial", StatemachineSignals.GOT_TRUCK_DATA_INVALID_CHECKSUM, "GOT_TRUCK_DATA_INVALID_CHECKSUM");
            Simulation.Instance.registerSignal("SM_Serial", StatemachineSignals.WAIT_FOR_NDI_REPLY, "WAIT_FOR_NDI_REPLY");
            Simulation.Instance.registerSignal("SM_Serial", StatemachineSignals.BACK_TO_IDLE, "BACK_TO_IDLE");
            Simulation.Instance.registerSignal("SM_Serial", StatemachineSignals.GOT_TRUCK_INFORMATION, "GOT_TRUCK_INFORMATION");
            // From here on every signal is registered under SM_Main. A new signal needs its
            // constant above and a line here, or it is unknown by name.
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.RETRIEVAL, "RETRIEVAL");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.AVB, "AVB");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.GOTO_AVB_DEL, "GOTO_AVB_DEL");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.GOTO_AVB_DONE, "GOTO_AVB_DONE");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR33, "TR33");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR34, "TR34");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TI28, "TI28");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR32, "TR32");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR42, "TR42");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.DEL_AND_IDLE, "DEL_AND_IDLE");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR20, "TR20");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TI51, "TI51");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR59, "TR59");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TI21, "TI21");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR29, "TR29");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TI20, "TI20");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR30, "TR30");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.PUTAWAY, "PUTAWAY");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.ORDERPICKING, "ORDERPICKING");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.FREEDRIVE, "FREEDRIVE");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR40, "TR40");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TI41, "TI41");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.EMPTYPALSTACKING, "EMPTYPALSTACKING");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.DRIVETOPOS, "DRIVETOPOS");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.DELETE, "DELETE");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR50, "TR50");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.HEIGHTPRESELECTION, "HEIGHTPRESELECTION");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.RETRIEVAL_PUTAWAY_BY_LOADSENSOR, "RETRIEVAL_PUTAWAY_BY_LOADSENSOR");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.DEL_AND_REPORT254_AND_IDLE, "DEL_AND_REPORT254_AND_IDLE");
            // TR37 and TR49 have no summary above. They are registered the same way as the
            // documented signals.
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR37, "TR37");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR49, "TR49");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.DRIVETOORDERPICKINGPOS, "DRIVETOORDERPICKINGPOS");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TI98, "TI98");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.NEW_IDENTICAL_JOB, "NEW_IDENTICAL_JOB");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TRUCKPOSITION, "TRUCKPOSITION");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR60, "TR60");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.RESEND_ORDER, "RESEND_ORDER");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.SENDING_TIMEOUT, "SENDING_TIMEOUT");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TI43, "TI43");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TI44, "TI44");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TI45, "TI45");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TI46, "TI46");
            // The TR22 to TR27 block is registered one by one in the same order as the constants
            // are declared, to keep it easy to check against them.
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR22, "TR22");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR23, "TR23");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR24, "TR24");

            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR25, "TR25");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR26, "TR26");

            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR27, "TR27");

            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR31, "TR31");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR35, "TR35");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR53, "TR53");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR54, "TR54");

            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR55, "TR55");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR56, "TR56");

            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR36, "TR36");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TI36, "TI36");
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TI48, "TI48");
            // Last registration. Any signal added above must also be added before the flag is set
            // below.
            Simulation.Instance.registerSignal("SM_Main", StatemachineSignals.TR47, "TR47");



            // The flag is set only after every registration has run. If a registration throws
            // partway, the flag stays false and the next call starts again from the first signal.
            StatemachineSignals.alreadyRegistered = true;
        }
         
    }
}
