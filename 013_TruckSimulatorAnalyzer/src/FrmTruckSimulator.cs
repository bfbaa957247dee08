/*
 * Windows Forms tool that talks to a device over a serial port, acting as terminal or truck. It
 * frames outgoing telegrams as start byte, command byte, payload and end byte, with an optional
 * checksum, and logs every sent and received frame in three views: decimal with characters, ASCII,
 * and raw bytes. Received bytes arrive on the serial port's thread and are queued in dataQueue;
 * each arrival arms a one-shot threading timer that later calls processInput, which hands the
 * queue to the UI thread for display and, in the extended truck role, for regex-driven auto
 * replies. Command tables loaded from the TR2Cmd and Cmd2TR resources decide which quick-reply
 * buttons are enabled after each received command. A port must be opened from the settings panel
 * before the send controls are enabled, and settings, role selections and payloads are saved to
 * and restored from an XML file beside the executable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using TruckSimulatorAnalyzer.Model;

namespace TruckSimulatorAnalyzer
{
	/// <summary>
	/// Summary description for FrmTruckSimulator.
	/// </summary>
	public class FrmTruckSimulator : Form
	{
		/// <summary>
		/// Maps a command number string (a TR2Cmd resource key) to the comma list found before the
		/// ';' in its value; its keys in 20..99 decide which quick-reply buttons exist.
		/// </summary>
		private Hashtable truckReplyCommandTable = new Hashtable();
		/// <summary>
		/// Maps a received command number string to the reply numbers, read from Cmd2TR, that
		/// updateButtonsStatus enables as buttons when that command arrives.
		/// </summary>
		private Hashtable truckCommandTable = new System.Collections.Hashtable();
		/// <summary>
		/// Command numbers whose TR2Cmd flags contain "TI"; these are the buttons enabled when no
		/// command-specific list applies, such as after a quick reply has been sent.
		/// </summary>
		private ArrayList truckInfos = new ArrayList();
		/// <summary>
		/// Command numbers whose TR2Cmd flags contain "TR"; selected by updateButtonsStatus("TR").
		/// </summary>
		private ArrayList truckReplys = new ArrayList();
		/// <summary>
		/// These three names select the rendering in getByteDataByType; they are internal keys, not
		/// the tab headers.
		/// </summary>
		private const string TABNAME_NORMAL = "normal";
		private const string TABNAME_ASCII = "ascii";
		private const string TABNAME_BYTE = "byte";
		/// <summary>
		/// Constructor argument, trimmed and uppercased; FrmTruckSimulator_Load compares each
		/// language key against it in the same normalized form.
		/// </summary>
		private string initalLanguage;
		/// <summary>
		/// One-shot timer that calls processInput; it is created idle and re-armed for 100 ms by
		/// every DataReceived burst, so it fires once the line has been quiet for that long.
		/// </summary>
		private System.Threading.Timer timer;
		// Filled by the serial port's thread and the timer's, drained by the UI thread.
		private System.Collections.Queue dataQueue = System.Collections.Queue.Synchronized(new System.Collections.Queue());
		/// <summary>
		/// Evaluated in list order by getResponseStrings; a rule may name the id of an earlier rule
		/// that must already have matched the same input.
		/// </summary>
		public List<AutoReplyRule> autoTruckResponseRules = new List<AutoReplyRule>();
		private const string HIDDEN_WORD_FOR_EXTENDED_TS = "secret";
		/// <summary>
		/// Settings file next to the executable; despite the extension, save and load write and
		/// read it as XML through XmlSerializer.
		/// </summary>
		public string saveFile = Path.GetDirectoryName(Application.ExecutablePath) + "\\TruckSimulatorAnalyzer.bin";
		/// <summary>
		/// Selected index of each of the five telegram combo boxes while the terminal role is
		/// active, where -1 means none; restored when the role is chosen again and persisted by
		/// save.
		/// </summary>
		public int[] terminalRoleComboBoxSavedIndex = { -1, -1, -1, -1, -1 }; //default
		/// <summary>
		/// The same per-combo selection memory for the truck role (index 1).
		/// </summary>
		public int[] vehicleRoleComboBoxSavedIndex = { -1, -1, -1, -1, -1 }; //default
		/// <summary>
		/// Time of the last Ctrl+S settings toggle, used by ProcessCmdKey to ignore repeats within
		/// 500 ms.
		/// </summary>
		DateTime lastViewed = DateTime.Now;


		/// <summary>
		/// Set by processInput when it reads the start byte and cleared after each frame is written
		/// out; while it is set, processInput leaves display to the end-byte path instead of
		/// flushing the queue itself.
		/// </summary>
		private bool startDetected = false;
		/// <summary>
		/// Null until connectComPort builds one; btnDisconnect_Click disposes it and creates a
		/// replacement.
		/// </summary>
		private SerialPortIo serialPort;
		/// <summary>
		/// Created by each save click to restore the status line after three seconds.
		/// </summary>
		System.Windows.Forms.Timer displayTimer;

		private System.Windows.Forms.Timer timRead;
		private TextBox txt;
		private TextBox txtCmdNumberRealTelegramm1;
		private TextBox txtPlace1;
		private Button cmdSendPlaceTel1;
		private Button cmdSendCmdFromCombo1;
		private ComboBox cmbTelegramm1;
		private Button cmdSendCmdFromCombo2;
		private Button cmdSendCmdFromCombo3;
		private TextBox txtCmdNumberRealTelegramm2;
		private TextBox txtPlace2;
		private Button cmdSendPlaceTel2;
		private Button cmdClear;
		private Label lblPlace;
		private ComboBox comboComPort;
		private Button cmdOpenComPort;
		private Label lblCmdNr2;
		private Label lblCmdNr1;
		private Label lblSubmit1;
		private Label lblSubmit2;
		private Label lblModus;
		private CheckBox chkXor;
		private Label lblComPortSel;
		private ComboBox comboLanguage;
		private Button cmdSendCmdFromCombo4;
		private Button cmdSendCmdFromCombo5;
		private ComboBox cmbTelegramm2;
		private ComboBox cmbTelegramm3;
		private TextBox txtCmdNumberRealTelegramm3;
		private TextBox txtPlace3;
		private Button cmdSendPlaceTel3;
		private Label lblRolle;
		private Button cmdSendPlaceTel4;
		private Button cmdSendPlaceTel5;
		private ComboBox cmbTelegramm4;
		private ComboBox cmbTelegramm5;
		private TextBox txtCmdNumberRealTelegramm4;
		private TextBox txtPlace4;
		private TextBox txtCmdNumberRealTelegramm5;
		private TextBox txtPlace5;
		private ComboBox cmbRolle;
		private TextBox txtReply;
		private Button btnDisconnect;
		private Panel quickResponsePanel;
		private Label label1;
		protected System.Windows.Forms.TabPage tabPage1;
		protected System.Windows.Forms.TabPage tabPage2;
		protected System.Windows.Forms.TabPage tabPage3;
		private TabControl tabDataView;
		private TextBox asciiTxt;
		private TextBox byteTxt;
		private Panel longCmdPanel;
		private Panel shortCmdPanel;
		private Panel settingsPanel;
		private TextBox startCharTB;
		private TextBox endCharTB;
		private ComboBox stopBitsCB;
		private ComboBox parityCB;
		private TextBox byteSizeTB;
		private Label startCharLBL;
		private Label endCharLBL;
		private Label stopBitsLBL;
		private Label parityLBL;
		private Label byteSizeLBL;
		private Panel comSettingsPanel;
		private ComboBox baudRateCB;
		private PictureBox pictureBox1;
		private Label languageLbl;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private CheckBox autoReplyCB;
		private CheckBox transTruckCodesCB;
		private PictureBox pictureBox2;
		private Label baudRateLBL;

		/// <summary>
		/// Builds the controls, puts the form into settings mode so a port must be opened first,
		/// loads the command tables and sets up the receive timer and the auto-reply rules.
		/// </summary>
		public FrmTruckSimulator(string initialLanguage)
		{
			InitializeComponent();

			cmdOpenComPort.BackColor = System.Drawing.SystemColors.Control;
			btnDisconnect.BackColor = System.Drawing.SystemColors.Control;
			this.initalLanguage = initialLanguage.Trim().ToUpper();

			showSettings();
			// showSettings re-enables pictureBox1; disabling it again keeps the settings toggle
			// unusable until cmdOpenComPort_Click enables it after a port opens.
			pictureBox1.Enabled = false;
			initializeExtendendVersion();
			// Due time and period are both Infinite, so the timer stays idle until
			// serialPort_DataReceived calls Change.
			this.timer = new System.Threading.Timer(
					new TimerCallback(processInput), null,
					System.Threading.Timeout.Infinite,
					System.Threading.Timeout.Infinite);
			this.autoTruckResponseRules = new List<AutoReplyRule>();
			this.autoTruckResponseRules.Add(new AutoReplyRule(autoTruckResponseRules.Count, "Accept Delete", "^2\\.22\\.13$", "33"));
			this.autoTruckResponseRules.Add(new AutoReplyRule(autoTruckResponseRules.Count, "Accept Job", "^2\\.2[0179](\\.\\d{2,3})*\\.13$", "20"));
			// The last argument is also read before the Add, so Instant at Dest (id 2) follows
			// rule 1 and Instant Job Done (id 3) follows rule 2; their ".*" patterns match
			// anything, so they fire only through that chain, adding 51 and then 21 after an
			// accepted job.
			this.autoTruckResponseRules.Add(new AutoReplyRule(autoTruckResponseRules.Count, "Instant at Dest", ".*", "51", autoTruckResponseRules.Count - 1));
			this.autoTruckResponseRules.Add(new AutoReplyRule(autoTruckResponseRules.Count, "Instant Job Done", ".*", "21", autoTruckResponseRules.Count - 1));
		}


		#region code for initialize the gui because of addional role selection

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmTruckSimulator));
			this.timRead = new System.Windows.Forms.Timer(this.components);
			this.txt = new System.Windows.Forms.TextBox();
			this.cmbTelegramm1 = new System.Windows.Forms.ComboBox();
			this.cmdSendCmdFromCombo1 = new System.Windows.Forms.Button();
			this.cmbTelegramm2 = new System.Windows.Forms.ComboBox();
			this.cmdSendCmdFromCombo2 = new System.Windows.Forms.Button();
			this.cmdClear = new System.Windows.Forms.Button();
			this.txtCmdNumberRealTelegramm1 = new System.Windows.Forms.TextBox();
			this.lblCmdNr2 = new System.Windows.Forms.Label();
			this.txtPlace1 = new System.Windows.Forms.TextBox();
			this.lblPlace = new System.Windows.Forms.Label();
			this.cmdSendPlaceTel1 = new System.Windows.Forms.Button();
			this.comboComPort = new System.Windows.Forms.ComboBox();
			this.lblComPortSel = new System.Windows.Forms.Label();
			this.cmdOpenComPort = new System.Windows.Forms.Button();
			this.lblModus = new System.Windows.Forms.Label();
			this.lblCmdNr1 = new System.Windows.Forms.Label();
			this.lblSubmit1 = new System.Windows.Forms.Label();
			this.lblSubmit2 = new System.Windows.Forms.Label();
			this.txtCmdNumberRealTelegramm2 = new System.Windows.Forms.TextBox();
			this.txtPlace2 = new System.Windows.Forms.TextBox();
			this.cmdSendPlaceTel2 = new System.Windows.Forms.Button();
			this.chkXor = new System.Windows.Forms.CheckBox();
			this.comboLanguage = new System.Windows.Forms.ComboBox();
			this.cmbTelegramm3 = new System.Windows.Forms.ComboBox();
			this.cmdSendCmdFromCombo3 = new System.Windows.Forms.Button();
			this.txtCmdNumberRealTelegramm3 = new System.Windows.Forms.TextBox();
			this.txtPlace3 = new System.Windows.Forms.TextBox();
			this.cmdSendPlaceTel3 = new System.Windows.Forms.Button();
			this.lblRolle = new System.Windows.Forms.Label();
			this.cmbRolle = new System.Windows.Forms.ComboBox();
			this.cmbTelegramm4 = new System.Windows.Forms.ComboBox();
			this.cmdSendCmdFromCombo4 = new System.Windows.Forms.Button();
			this.cmbTelegramm5 = new System.Windows.Forms.ComboBox();
			this.cmdSendCmdFromCombo5 = new System.Windows.Forms.Button();
			this.txtCmdNumberRealTelegramm4 = new System.Windows.Forms.TextBox();
			this.txtPlace4 = new System.Windows.Forms.TextBox();
			this.cmdSendPlaceTel4 = new System.Windows.Forms.Button();
			this.txtCmdNumberRealTelegramm5 = new System.Windows.Forms.TextBox();
			this.txtPlace5 = new System.Windows.Forms.TextBox();
			this.cmdSendPlaceTel5 = new System.Windows.Forms.Button();
			this.txtReply = new System.Windows.Forms.TextBox();
			this.btnDisconnect = new System.Windows.Forms.Button();
			this.quickResponsePanel = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.tabDataView = new System.Windows.Forms.TabControl();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.asciiTxt = new System.Windows.Forms.TextBox();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.byteTxt = new System.Windows.Forms.TextBox();
			this.longCmdPanel = new System.Windows.Forms.Panel();
			this.shortCmdPanel = new System.Windows.Forms.Panel();
			this.settingsPanel = new System.Windows.Forms.Panel();
			this.comSettingsPanel = new System.Windows.Forms.Panel();
			this.startCharTB = new System.Windows.Forms.TextBox();
			this.endCharTB = new System.Windows.Forms.TextBox();
			this.baudRateCB = new System.Windows.Forms.ComboBox();
			this.stopBitsCB = new System.Windows.Forms.ComboBox();
			this.parityCB = new System.Windows.Forms.ComboBox();
			this.byteSizeTB = new System.Windows.Forms.TextBox();
			this.endCharLBL = new System.Windows.Forms.Label();
			this.baudRateLBL = new System.Windows.Forms.Label();
			this.byteSizeLBL = new System.Windows.Forms.Label();
			this.parityLBL = new System.Windows.Forms.Label();
			this.stopBitsLBL = new System.Windows.Forms.Label();
			this.startCharLBL = new System.Windows.Forms.Label();
			this.languageLbl = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.autoReplyCB = new System.Windows.Forms.CheckBox();
			this.transTruckCodesCB = new System.Windows.Forms.CheckBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.quickResponsePanel.SuspendLayout();
			this.tabDataView.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.longCmdPanel.SuspendLayout();
			this.shortCmdPanel.SuspendLayout();
			this.settingsPanel.SuspendLayout();
			this.comSettingsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.SuspendLayout();
			// 
			// txt
			// 
			this.txt.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txt.Font = new System.Drawing.Font("Courier New", 8.25F);
			this.txt.Location = new System.Drawing.Point(0, 0);
			this.txt.Multiline = true;
			this.txt.Name = "txt";
			this.txt.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txt.Size = new System.Drawing.Size(642, 182);
			this.txt.TabIndex = 0;
			this.txt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// cmbTelegramm1
			// 
			this.cmbTelegramm1.Enabled = false;
			this.cmbTelegramm1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.cmbTelegramm1.Location = new System.Drawing.Point(0, 20);
			this.cmbTelegramm1.Name = "cmbTelegramm1";
			this.cmbTelegramm1.Size = new System.Drawing.Size(193, 26);
			this.cmbTelegramm1.TabIndex = 2;
			this.cmbTelegramm1.SelectedIndexChanged += new System.EventHandler(this.cmbTelegramm_SelectedIndexChanged);
			this.cmbTelegramm1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbTelegramm_KeyPress);
			// 
			// cmdSendCmdFromCombo1
			// 
			this.cmdSendCmdFromCombo1.Enabled = false;
			this.cmdSendCmdFromCombo1.Location = new System.Drawing.Point(199, 18);
			this.cmdSendCmdFromCombo1.Name = "cmdSendCmdFromCombo1";
			this.cmdSendCmdFromCombo1.Size = new System.Drawing.Size(53, 30);
			this.cmdSendCmdFromCombo1.TabIndex = 3;
			this.cmdSendCmdFromCombo1.Text = "->";
			this.cmdSendCmdFromCombo1.Click += new System.EventHandler(this.cmdSendCmdFromCombo1_Click);
			// 
			// cmbTelegramm2
			// 
			this.cmbTelegramm2.Enabled = false;
			this.cmbTelegramm2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.cmbTelegramm2.Location = new System.Drawing.Point(0, 54);
			this.cmbTelegramm2.Name = "cmbTelegramm2";
			this.cmbTelegramm2.Size = new System.Drawing.Size(193, 26);
			this.cmbTelegramm2.TabIndex = 4;
			this.cmbTelegramm2.SelectedIndexChanged += new System.EventHandler(this.cmbTelegramm_SelectedIndexChanged);
			this.cmbTelegramm2.SelectedValueChanged += new System.EventHandler(this.cmbTelegramm_SelectedIndexChanged);
			this.cmbTelegramm2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbTelegramm_KeyPress);
			// 
			// cmdSendCmdFromCombo2
			// 
			this.cmdSendCmdFromCombo2.Enabled = false;
			this.cmdSendCmdFromCombo2.Location = new System.Drawing.Point(198, 52);
			this.cmdSendCmdFromCombo2.Name = "cmdSendCmdFromCombo2";
			this.cmdSendCmdFromCombo2.Size = new System.Drawing.Size(54, 30);
			this.cmdSendCmdFromCombo2.TabIndex = 5;
			this.cmdSendCmdFromCombo2.Text = "->";
			this.cmdSendCmdFromCombo2.Click += new System.EventHandler(this.cmdSendCmdFromCombo2_Click);
			// 
			// cmdClear
			// 
			this.cmdClear.Enabled = false;
			this.cmdClear.Location = new System.Drawing.Point(597, 4);
			this.cmdClear.Name = "cmdClear";
			this.cmdClear.Size = new System.Drawing.Size(56, 20);
			this.cmdClear.TabIndex = 7;
			this.cmdClear.Text = "del";
			this.cmdClear.Click += new System.EventHandler(this.cmdClear_Click);
			// 
			// txtCmdNumberRealTelegramm1
			// 
			this.txtCmdNumberRealTelegramm1.Enabled = false;
			this.txtCmdNumberRealTelegramm1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.txtCmdNumberRealTelegramm1.Location = new System.Drawing.Point(0, 19);
			this.txtCmdNumberRealTelegramm1.Name = "txtCmdNumberRealTelegramm1";
			this.txtCmdNumberRealTelegramm1.Size = new System.Drawing.Size(47, 24);
			this.txtCmdNumberRealTelegramm1.TabIndex = 0;
			// 
			// lblCmdNr2
			// 
			this.lblCmdNr2.Enabled = false;
			this.lblCmdNr2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
			this.lblCmdNr2.Location = new System.Drawing.Point(0, -1);
			this.lblCmdNr2.Name = "lblCmdNr2";
			this.lblCmdNr2.Size = new System.Drawing.Size(56, 19);
			this.lblCmdNr2.TabIndex = 1;
			this.lblCmdNr2.Text = "cmd nr";
			// 
			// txtPlace1
			// 
			this.txtPlace1.Enabled = false;
			this.txtPlace1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.txtPlace1.Location = new System.Drawing.Point(53, 19);
			this.txtPlace1.Name = "txtPlace1";
			this.txtPlace1.Size = new System.Drawing.Size(259, 24);
			this.txtPlace1.TabIndex = 2;
			// 
			// lblPlace
			// 
			this.lblPlace.Enabled = false;
			this.lblPlace.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
			this.lblPlace.Location = new System.Drawing.Point(62, 0);
			this.lblPlace.Name = "lblPlace";
			this.lblPlace.Size = new System.Drawing.Size(200, 19);
			this.lblPlace.TabIndex = 3;
			this.lblPlace.Text = "place label";
			// 
			// cmdSendPlaceTel1
			// 
			this.cmdSendPlaceTel1.Enabled = false;
			this.cmdSendPlaceTel1.Location = new System.Drawing.Point(318, 17);
			this.cmdSendPlaceTel1.Name = "cmdSendPlaceTel1";
			this.cmdSendPlaceTel1.Size = new System.Drawing.Size(53, 30);
			this.cmdSendPlaceTel1.TabIndex = 4;
			this.cmdSendPlaceTel1.Text = "->";
			this.cmdSendPlaceTel1.Click += new System.EventHandler(this.cmdSendPlaceTel_Click);
			// 
			// comboComPort
			// 
			this.comboComPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.5F);
			this.comboComPort.Location = new System.Drawing.Point(59, 207);
			this.comboComPort.Name = "comboComPort";
			this.comboComPort.Size = new System.Drawing.Size(80, 26);
			this.comboComPort.TabIndex = 0;
			this.comboComPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboComPort_KeyPress);
			// 
			// lblComPortSel
			// 
			this.lblComPortSel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.lblComPortSel.Location = new System.Drawing.Point(14, 203);
			this.lblComPortSel.Name = "lblComPortSel";
			this.lblComPortSel.Size = new System.Drawing.Size(63, 32);
			this.lblComPortSel.TabIndex = 6;
			this.lblComPortSel.Text = "Port:";
			// 
			// cmdOpenComPort
			// 
			this.cmdOpenComPort.Location = new System.Drawing.Point(144, 204);
			this.cmdOpenComPort.Name = "cmdOpenComPort";
			this.cmdOpenComPort.Size = new System.Drawing.Size(71, 33);
			this.cmdOpenComPort.TabIndex = 3;
			this.cmdOpenComPort.Text = "open port";
			this.cmdOpenComPort.Click += new System.EventHandler(this.cmdOpenComPort_Click);
			// 
			// lblModus
			// 
			this.lblModus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.lblModus.Location = new System.Drawing.Point(6, 408);
			this.lblModus.Name = "lblModus";
			this.lblModus.Size = new System.Drawing.Size(651, 15);
			this.lblModus.TabIndex = 8;
			this.lblModus.Text = "start, end, br, sb, partiy, bytesize etc.";
			// 
			// lblCmdNr1
			// 
			this.lblCmdNr1.Enabled = false;
			this.lblCmdNr1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
			this.lblCmdNr1.Location = new System.Drawing.Point(0, 1);
			this.lblCmdNr1.Name = "lblCmdNr1";
			this.lblCmdNr1.Size = new System.Drawing.Size(120, 16);
			this.lblCmdNr1.TabIndex = 0;
			this.lblCmdNr1.Text = "cmd nr";
			// 
			// lblSubmit1
			// 
			this.lblSubmit1.Enabled = false;
			this.lblSubmit1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
			this.lblSubmit1.Location = new System.Drawing.Point(180, 1);
			this.lblSubmit1.Name = "lblSubmit1";
			this.lblSubmit1.Size = new System.Drawing.Size(80, 16);
			this.lblSubmit1.TabIndex = 1;
			this.lblSubmit1.Text = "submit lbl";
			this.lblSubmit1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblSubmit2
			// 
			this.lblSubmit2.Enabled = false;
			this.lblSubmit2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
			this.lblSubmit2.Location = new System.Drawing.Point(299, 0);
			this.lblSubmit2.Name = "lblSubmit2";
			this.lblSubmit2.Size = new System.Drawing.Size(72, 19);
			this.lblSubmit2.TabIndex = 5;
			this.lblSubmit2.Text = "submit";
			this.lblSubmit2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtCmdNumberRealTelegramm2
			// 
			this.txtCmdNumberRealTelegramm2.Enabled = false;
			this.txtCmdNumberRealTelegramm2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.txtCmdNumberRealTelegramm2.Location = new System.Drawing.Point(0, 53);
			this.txtCmdNumberRealTelegramm2.Name = "txtCmdNumberRealTelegramm2";
			this.txtCmdNumberRealTelegramm2.Size = new System.Drawing.Size(47, 24);
			this.txtCmdNumberRealTelegramm2.TabIndex = 6;
			// 
			// txtPlace2
			// 
			this.txtPlace2.Enabled = false;
			this.txtPlace2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.txtPlace2.Location = new System.Drawing.Point(53, 53);
			this.txtPlace2.Name = "txtPlace2";
			this.txtPlace2.Size = new System.Drawing.Size(259, 24);
			this.txtPlace2.TabIndex = 7;
			// 
			// cmdSendPlaceTel2
			// 
			this.cmdSendPlaceTel2.Enabled = false;
			this.cmdSendPlaceTel2.Location = new System.Drawing.Point(318, 51);
			this.cmdSendPlaceTel2.Name = "cmdSendPlaceTel2";
			this.cmdSendPlaceTel2.Size = new System.Drawing.Size(53, 30);
			this.cmdSendPlaceTel2.TabIndex = 8;
			this.cmdSendPlaceTel2.Text = "->";
			this.cmdSendPlaceTel2.Click += new System.EventHandler(this.cmdSendPlaceTel2_Click);
			// 
			// chkXor
			// 
			this.chkXor.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkXor.Enabled = false;
			this.chkXor.Location = new System.Drawing.Point(129, 130);
			this.chkXor.Name = "chkXor";
			this.chkXor.Size = new System.Drawing.Size(76, 18);
			this.chkXor.TabIndex = 1;
			this.chkXor.Text = "checksum";
			// 
			// comboLanguage
			// 
			this.comboLanguage.Location = new System.Drawing.Point(152, 163);
			this.comboLanguage.Name = "comboLanguage";
			this.comboLanguage.Size = new System.Drawing.Size(56, 21);
			this.comboLanguage.TabIndex = 2;
			this.comboLanguage.SelectedIndexChanged += new System.EventHandler(this.comboLanguage_SelectedIndexChanged);
			// 
			// cmbTelegramm3
			// 
			this.cmbTelegramm3.Enabled = false;
			this.cmbTelegramm3.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.cmbTelegramm3.Location = new System.Drawing.Point(-1, 87);
			this.cmbTelegramm3.Name = "cmbTelegramm3";
			this.cmbTelegramm3.Size = new System.Drawing.Size(194, 26);
			this.cmbTelegramm3.TabIndex = 6;
			this.cmbTelegramm3.SelectedIndexChanged += new System.EventHandler(this.cmbTelegramm_SelectedIndexChanged);
			this.cmbTelegramm3.SelectedValueChanged += new System.EventHandler(this.cmbTelegramm_SelectedIndexChanged);
			this.cmbTelegramm3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbTelegramm_KeyPress);
			// 
			// cmdSendCmdFromCombo3
			// 
			this.cmdSendCmdFromCombo3.Enabled = false;
			this.cmdSendCmdFromCombo3.Location = new System.Drawing.Point(198, 85);
			this.cmdSendCmdFromCombo3.Name = "cmdSendCmdFromCombo3";
			this.cmdSendCmdFromCombo3.Size = new System.Drawing.Size(54, 30);
			this.cmdSendCmdFromCombo3.TabIndex = 7;
			this.cmdSendCmdFromCombo3.Text = "->";
			this.cmdSendCmdFromCombo3.Click += new System.EventHandler(this.cmdSendCmdFromCombo3_Click);
			// 
			// txtCmdNumberRealTelegramm3
			// 
			this.txtCmdNumberRealTelegramm3.Enabled = false;
			this.txtCmdNumberRealTelegramm3.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.txtCmdNumberRealTelegramm3.Location = new System.Drawing.Point(0, 86);
			this.txtCmdNumberRealTelegramm3.Name = "txtCmdNumberRealTelegramm3";
			this.txtCmdNumberRealTelegramm3.Size = new System.Drawing.Size(47, 24);
			this.txtCmdNumberRealTelegramm3.TabIndex = 9;
			// 
			// txtPlace3
			// 
			this.txtPlace3.Enabled = false;
			this.txtPlace3.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.txtPlace3.Location = new System.Drawing.Point(53, 86);
			this.txtPlace3.Name = "txtPlace3";
			this.txtPlace3.Size = new System.Drawing.Size(259, 24);
			this.txtPlace3.TabIndex = 10;
			// 
			// cmdSendPlaceTel3
			// 
			this.cmdSendPlaceTel3.Enabled = false;
			this.cmdSendPlaceTel3.Location = new System.Drawing.Point(318, 84);
			this.cmdSendPlaceTel3.Name = "cmdSendPlaceTel3";
			this.cmdSendPlaceTel3.Size = new System.Drawing.Size(53, 30);
			this.cmdSendPlaceTel3.TabIndex = 11;
			this.cmdSendPlaceTel3.Text = "->";
			this.cmdSendPlaceTel3.Click += new System.EventHandler(this.cmdSendPlaceTel3_Click);
			// 
			// lblRolle
			// 
			this.lblRolle.Location = new System.Drawing.Point(176, 6);
			this.lblRolle.Name = "lblRolle";
			this.lblRolle.Size = new System.Drawing.Size(40, 16);
			this.lblRolle.TabIndex = 4;
			this.lblRolle.Text = "Rolle:";
			// 
			// cmbRolle
			// 
			this.cmbRolle.Enabled = false;
			this.cmbRolle.Location = new System.Drawing.Point(216, 4);
			this.cmbRolle.Name = "cmbRolle";
			this.cmbRolle.Size = new System.Drawing.Size(109, 21);
			this.cmbRolle.TabIndex = 3;
			this.cmbRolle.SelectedIndexChanged += new System.EventHandler(this.cmbRolle_SelectedIndexChanged);
			// 
			// cmbTelegramm4
			// 
			this.cmbTelegramm4.Enabled = false;
			this.cmbTelegramm4.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.cmbTelegramm4.Location = new System.Drawing.Point(-1, 123);
			this.cmbTelegramm4.Name = "cmbTelegramm4";
			this.cmbTelegramm4.Size = new System.Drawing.Size(194, 26);
			this.cmbTelegramm4.TabIndex = 8;
			this.cmbTelegramm4.SelectedIndexChanged += new System.EventHandler(this.cmbTelegramm_SelectedIndexChanged);
			this.cmbTelegramm4.SelectedValueChanged += new System.EventHandler(this.cmbTelegramm_SelectedIndexChanged);
			this.cmbTelegramm4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbTelegramm_KeyPress);
			// 
			// cmdSendCmdFromCombo4
			// 
			this.cmdSendCmdFromCombo4.Enabled = false;
			this.cmdSendCmdFromCombo4.Location = new System.Drawing.Point(198, 121);
			this.cmdSendCmdFromCombo4.Name = "cmdSendCmdFromCombo4";
			this.cmdSendCmdFromCombo4.Size = new System.Drawing.Size(53, 30);
			this.cmdSendCmdFromCombo4.TabIndex = 9;
			this.cmdSendCmdFromCombo4.Text = "->";
			this.cmdSendCmdFromCombo4.Click += new System.EventHandler(this.cmdSendCmdFromCombo4_Click);
			// 
			// cmbTelegramm5
			// 
			this.cmbTelegramm5.Enabled = false;
			this.cmbTelegramm5.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.cmbTelegramm5.Location = new System.Drawing.Point(-1, 159);
			this.cmbTelegramm5.Name = "cmbTelegramm5";
			this.cmbTelegramm5.Size = new System.Drawing.Size(194, 26);
			this.cmbTelegramm5.TabIndex = 10;
			this.cmbTelegramm5.SelectedIndexChanged += new System.EventHandler(this.cmbTelegramm_SelectedIndexChanged);
			this.cmbTelegramm5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbTelegramm_KeyPress);
			// 
			// cmdSendCmdFromCombo5
			// 
			this.cmdSendCmdFromCombo5.Enabled = false;
			this.cmdSendCmdFromCombo5.Location = new System.Drawing.Point(199, 157);
			this.cmdSendCmdFromCombo5.Name = "cmdSendCmdFromCombo5";
			this.cmdSendCmdFromCombo5.Size = new System.Drawing.Size(53, 30);
			this.cmdSendCmdFromCombo5.TabIndex = 11;
			this.cmdSendCmdFromCombo5.Text = "->";
			this.cmdSendCmdFromCombo5.Click += new System.EventHandler(this.cmdSendCmdFromCombo5_Click);
			// 
			// txtCmdNumberRealTelegramm4
			// 
			this.txtCmdNumberRealTelegramm4.Enabled = false;
			this.txtCmdNumberRealTelegramm4.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.txtCmdNumberRealTelegramm4.Location = new System.Drawing.Point(0, 122);
			this.txtCmdNumberRealTelegramm4.Name = "txtCmdNumberRealTelegramm4";
			this.txtCmdNumberRealTelegramm4.Size = new System.Drawing.Size(47, 24);
			this.txtCmdNumberRealTelegramm4.TabIndex = 12;
			// 
			// txtPlace4
			// 
			this.txtPlace4.Enabled = false;
			this.txtPlace4.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.txtPlace4.Location = new System.Drawing.Point(53, 122);
			this.txtPlace4.Name = "txtPlace4";
			this.txtPlace4.Size = new System.Drawing.Size(259, 24);
			this.txtPlace4.TabIndex = 13;
			// 
			// cmdSendPlaceTel4
			// 
			this.cmdSendPlaceTel4.Enabled = false;
			this.cmdSendPlaceTel4.Location = new System.Drawing.Point(318, 120);
			this.cmdSendPlaceTel4.Name = "cmdSendPlaceTel4";
			this.cmdSendPlaceTel4.Size = new System.Drawing.Size(53, 30);
			this.cmdSendPlaceTel4.TabIndex = 14;
			this.cmdSendPlaceTel4.Text = "->";
			this.cmdSendPlaceTel4.Click += new System.EventHandler(this.cmdSendPlaceTel4_Click);
			// 
			// txtCmdNumberRealTelegramm5
			// 
			this.txtCmdNumberRealTelegramm5.Enabled = false;
			this.txtCmdNumberRealTelegramm5.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.txtCmdNumberRealTelegramm5.Location = new System.Drawing.Point(0, 158);
			this.txtCmdNumberRealTelegramm5.Name = "txtCmdNumberRealTelegramm5";
			this.txtCmdNumberRealTelegramm5.Size = new System.Drawing.Size(47, 24);
			this.txtCmdNumberRealTelegramm5.TabIndex = 15;
			// 
			// txtPlace5
			// 
			this.txtPlace5.Enabled = false;
			this.txtPlace5.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
			this.txtPlace5.Location = new System.Drawing.Point(53, 158);
			this.txtPlace5.Name = "txtPlace5";
			this.txtPlace5.Size = new System.Drawing.Size(259, 24);
			this.txtPlace5.TabIndex = 16;
			// 
			// cmdSendPlaceTel5
			// 
			this.cmdSendPlaceTel5.Enabled = false;
			this.cmdSendPlaceTel5.Location = new System.Drawing.Point(318, 156);
			this.cmdSendPlaceTel5.Name = "cmdSendPlaceTel5";
			this.cmdSendPlaceTel5.Size = new System.Drawing.Size(53, 30);
			this.cmdSendPlaceTel5.TabIndex = 17;
			this.cmdSendPlaceTel5.Text = "->";
			this.cmdSendPlaceTel5.Click += new System.EventHandler(this.cmdSendPlaceTel5_Click);
			// 
			// txtReply
			// 
			this.txtReply.Location = new System.Drawing.Point(413, 4);
			this.txtReply.Name = "txtReply";
			this.txtReply.Size = new System.Drawing.Size(176, 20);
			this.txtReply.TabIndex = 2;
			this.txtReply.Text = "Keyboard Reply";
			this.txtReply.Visible = false;
			// 
			// btnDisconnect
			// 
			this.btnDisconnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnDisconnect.Location = new System.Drawing.Point(145, 203);
			this.btnDisconnect.Name = "btnDisconnect";
			this.btnDisconnect.Size = new System.Drawing.Size(70, 30);
			this.btnDisconnect.TabIndex = 7;
			this.btnDisconnect.Text = "OK";
			this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
			// 
			// quickResponsePanel
			// 
			this.quickResponsePanel.Controls.Add(this.label1);
			this.quickResponsePanel.Location = new System.Drawing.Point(7, 218);
			this.quickResponsePanel.Name = "quickResponsePanel";
			this.quickResponsePanel.Size = new System.Drawing.Size(264, 188);
			this.quickResponsePanel.TabIndex = 10;
			this.quickResponsePanel.Visible = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(1, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(271, 18);
			this.label1.TabIndex = 0;
			// 
			// tabDataView
			// 
			this.tabDataView.Controls.Add(this.tabPage2);
			this.tabDataView.Controls.Add(this.tabPage1);
			this.tabDataView.Controls.Add(this.tabPage3);
			this.tabDataView.Location = new System.Drawing.Point(7, 8);
			this.tabDataView.Name = "tabDataView";
			this.tabDataView.SelectedIndex = 0;
			this.tabDataView.Size = new System.Drawing.Size(650, 208);
			this.tabDataView.TabIndex = 9;
			this.tabDataView.SelectedIndexChanged += new System.EventHandler(this.tabDataView_SelectedIndexChanged);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.asciiTxt);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(642, 182);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "ASCII";
			// 
			// asciiTxt
			// 
			this.asciiTxt.Dock = System.Windows.Forms.DockStyle.Fill;
			this.asciiTxt.Font = new System.Drawing.Font("Courier New", 8.25F);
			this.asciiTxt.Location = new System.Drawing.Point(0, 0);
			this.asciiTxt.Multiline = true;
			this.asciiTxt.Name = "asciiTxt";
			this.asciiTxt.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.asciiTxt.Size = new System.Drawing.Size(642, 182);
			this.asciiTxt.TabIndex = 0;
			this.asciiTxt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.txt);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(642, 182);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Normal";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.byteTxt);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(642, 182);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "BYTE";
			// 
			// byteTxt
			// 
			this.byteTxt.Dock = System.Windows.Forms.DockStyle.Fill;
			this.byteTxt.Font = new System.Drawing.Font("Courier New", 8.25F);
			this.byteTxt.Location = new System.Drawing.Point(0, 0);
			this.byteTxt.Multiline = true;
			this.byteTxt.Name = "byteTxt";
			this.byteTxt.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.byteTxt.Size = new System.Drawing.Size(642, 182);
			this.byteTxt.TabIndex = 0;
			this.byteTxt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
			// 
			// longCmdPanel
			// 
			this.longCmdPanel.Controls.Add(this.txtCmdNumberRealTelegramm1);
			this.longCmdPanel.Controls.Add(this.lblCmdNr2);
			this.longCmdPanel.Controls.Add(this.txtPlace1);
			this.longCmdPanel.Controls.Add(this.lblPlace);
			this.longCmdPanel.Controls.Add(this.cmdSendPlaceTel1);
			this.longCmdPanel.Controls.Add(this.lblSubmit2);
			this.longCmdPanel.Controls.Add(this.txtCmdNumberRealTelegramm2);
			this.longCmdPanel.Controls.Add(this.txtPlace2);
			this.longCmdPanel.Controls.Add(this.cmdSendPlaceTel2);
			this.longCmdPanel.Controls.Add(this.txtCmdNumberRealTelegramm3);
			this.longCmdPanel.Controls.Add(this.txtPlace3);
			this.longCmdPanel.Controls.Add(this.cmdSendPlaceTel3);
			this.longCmdPanel.Controls.Add(this.txtCmdNumberRealTelegramm4);
			this.longCmdPanel.Controls.Add(this.txtPlace4);
			this.longCmdPanel.Controls.Add(this.cmdSendPlaceTel4);
			this.longCmdPanel.Controls.Add(this.txtCmdNumberRealTelegramm5);
			this.longCmdPanel.Controls.Add(this.txtPlace5);
			this.longCmdPanel.Controls.Add(this.cmdSendPlaceTel5);
			this.longCmdPanel.Location = new System.Drawing.Point(277, 219);
			this.longCmdPanel.Name = "longCmdPanel";
			this.longCmdPanel.Size = new System.Drawing.Size(380, 187);
			this.longCmdPanel.TabIndex = 6;
			// 
			// shortCmdPanel
			// 
			this.shortCmdPanel.Controls.Add(this.lblCmdNr1);
			this.shortCmdPanel.Controls.Add(this.lblSubmit1);
			this.shortCmdPanel.Controls.Add(this.cmbTelegramm1);
			this.shortCmdPanel.Controls.Add(this.cmdSendCmdFromCombo1);
			this.shortCmdPanel.Controls.Add(this.cmbTelegramm2);
			this.shortCmdPanel.Controls.Add(this.cmdSendCmdFromCombo2);
			this.shortCmdPanel.Controls.Add(this.cmbTelegramm3);
			this.shortCmdPanel.Controls.Add(this.cmdSendCmdFromCombo3);
			this.shortCmdPanel.Controls.Add(this.cmbTelegramm4);
			this.shortCmdPanel.Controls.Add(this.cmdSendCmdFromCombo4);
			this.shortCmdPanel.Controls.Add(this.cmbTelegramm5);
			this.shortCmdPanel.Controls.Add(this.cmdSendCmdFromCombo5);
			this.shortCmdPanel.Location = new System.Drawing.Point(8, 218);
			this.shortCmdPanel.Name = "shortCmdPanel";
			this.shortCmdPanel.Size = new System.Drawing.Size(263, 187);
			this.shortCmdPanel.TabIndex = 5;
			// 
			// settingsPanel
			// 
			this.settingsPanel.BackColor = System.Drawing.Color.RosyBrown;
			this.settingsPanel.Controls.Add(this.comboComPort);
			this.settingsPanel.Controls.Add(this.comboLanguage);
			this.settingsPanel.Controls.Add(this.cmdOpenComPort);
			this.settingsPanel.Controls.Add(this.comSettingsPanel);
			this.settingsPanel.Controls.Add(this.languageLbl);
			this.settingsPanel.Controls.Add(this.lblComPortSel);
			this.settingsPanel.Controls.Add(this.btnDisconnect);
			this.settingsPanel.Location = new System.Drawing.Point(226, 54);
			this.settingsPanel.Name = "settingsPanel";
			this.settingsPanel.Size = new System.Drawing.Size(224, 256);
			this.settingsPanel.TabIndex = 1;
			// 
			// comSettingsPanel
			// 
			this.comSettingsPanel.Controls.Add(this.startCharTB);
			this.comSettingsPanel.Controls.Add(this.chkXor);
			this.comSettingsPanel.Controls.Add(this.endCharTB);
			this.comSettingsPanel.Controls.Add(this.baudRateCB);
			this.comSettingsPanel.Controls.Add(this.stopBitsCB);
			this.comSettingsPanel.Controls.Add(this.parityCB);
			this.comSettingsPanel.Controls.Add(this.byteSizeTB);
			this.comSettingsPanel.Controls.Add(this.endCharLBL);
			this.comSettingsPanel.Controls.Add(this.baudRateLBL);
			this.comSettingsPanel.Controls.Add(this.byteSizeLBL);
			this.comSettingsPanel.Controls.Add(this.parityLBL);
			this.comSettingsPanel.Controls.Add(this.stopBitsLBL);
			this.comSettingsPanel.Controls.Add(this.startCharLBL);
			this.comSettingsPanel.Location = new System.Drawing.Point(8, 8);
			this.comSettingsPanel.Name = "comSettingsPanel";
			this.comSettingsPanel.Size = new System.Drawing.Size(208, 152);
			this.comSettingsPanel.TabIndex = 4;
			// 
			// startCharTB
			// 
			this.startCharTB.Location = new System.Drawing.Point(101, 8);
			this.startCharTB.Name = "startCharTB";
			this.startCharTB.Size = new System.Drawing.Size(100, 20);
			this.startCharTB.TabIndex = 0;
			this.startCharTB.Text = "2";
			// 
			// endCharTB
			// 
			this.endCharTB.Location = new System.Drawing.Point(101, 32);
			this.endCharTB.Name = "endCharTB";
			this.endCharTB.Size = new System.Drawing.Size(100, 20);
			this.endCharTB.TabIndex = 1;
			this.endCharTB.Text = "13";
			// 
			// baudRateCB
			// 
			this.baudRateCB.Location = new System.Drawing.Point(101, 56);
			this.baudRateCB.Name = "baudRateCB";
			this.baudRateCB.Size = new System.Drawing.Size(99, 21);
			this.baudRateCB.TabIndex = 2;
			// 
			// stopBitsCB
			// 
			this.stopBitsCB.Location = new System.Drawing.Point(101, 80);
			this.stopBitsCB.Name = "stopBitsCB";
			this.stopBitsCB.Size = new System.Drawing.Size(99, 21);
			this.stopBitsCB.TabIndex = 3;
			// 
			// parityCB
			// 
			this.parityCB.Location = new System.Drawing.Point(101, 104);
			this.parityCB.Name = "parityCB";
			this.parityCB.Size = new System.Drawing.Size(99, 21);
			this.parityCB.TabIndex = 4;
			// 
			// byteSizeTB
			// 
			this.byteSizeTB.Location = new System.Drawing.Point(101, 128);
			this.byteSizeTB.Name = "byteSizeTB";
			this.byteSizeTB.Size = new System.Drawing.Size(24, 20);
			this.byteSizeTB.TabIndex = 5;
			this.byteSizeTB.Text = "8";
			// 
			// endCharLBL
			// 
			this.endCharLBL.Location = new System.Drawing.Point(8, 32);
			this.endCharLBL.Name = "endCharLBL";
			this.endCharLBL.Size = new System.Drawing.Size(72, 20);
			this.endCharLBL.TabIndex = 6;
			this.endCharLBL.Text = "Endzeichen:";
			// 
			// baudRateLBL
			// 
			this.baudRateLBL.Location = new System.Drawing.Point(8, 56);
			this.baudRateLBL.Name = "baudRateLBL";
			this.baudRateLBL.Size = new System.Drawing.Size(72, 20);
			this.baudRateLBL.TabIndex = 7;
			this.baudRateLBL.Text = "Baudrate:";
			// 
			// byteSizeLBL
			// 
			this.byteSizeLBL.Location = new System.Drawing.Point(8, 128);
			this.byteSizeLBL.Name = "byteSizeLBL";
			this.byteSizeLBL.Size = new System.Drawing.Size(72, 20);
			this.byteSizeLBL.TabIndex = 8;
			this.byteSizeLBL.Text = "ByteSize:";
			// 
			// parityLBL
			// 
			this.parityLBL.Location = new System.Drawing.Point(8, 104);
			this.parityLBL.Name = "parityLBL";
			this.parityLBL.Size = new System.Drawing.Size(72, 20);
			this.parityLBL.TabIndex = 9;
			this.parityLBL.Text = "Parität:";
			// 
			// stopBitsLBL
			// 
			this.stopBitsLBL.Location = new System.Drawing.Point(8, 80);
			this.stopBitsLBL.Name = "stopBitsLBL";
			this.stopBitsLBL.Size = new System.Drawing.Size(72, 20);
			this.stopBitsLBL.TabIndex = 10;
			this.stopBitsLBL.Text = "Stop Bits:";
			// 
			// startCharLBL
			// 
			this.startCharLBL.Location = new System.Drawing.Point(8, 8);
			this.startCharLBL.Name = "startCharLBL";
			this.startCharLBL.Size = new System.Drawing.Size(72, 20);
			this.startCharLBL.TabIndex = 11;
			this.startCharLBL.Text = "Startzeichen:";
			// 
			// languageLbl
			// 
			this.languageLbl.Location = new System.Drawing.Point(16, 163);
			this.languageLbl.Name = "languageLbl";
			this.languageLbl.Size = new System.Drawing.Size(104, 20);
			this.languageLbl.TabIndex = 5;
			this.languageLbl.Text = "language";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(331, 5);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(40, 20);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// autoReplyCB
			// 
			this.autoReplyCB.AutoSize = true;
			this.autoReplyCB.Location = new System.Drawing.Point(582, 409);
			this.autoReplyCB.Name = "autoReplyCB";
			this.autoReplyCB.Size = new System.Drawing.Size(75, 17);
			this.autoReplyCB.TabIndex = 11;
			this.autoReplyCB.Text = "AutoReply";
			this.autoReplyCB.UseVisualStyleBackColor = true;
			this.autoReplyCB.Visible = false;
			// 
			// transTruckCodesCB
			// 
			this.transTruckCodesCB.AutoSize = true;
			this.transTruckCodesCB.Location = new System.Drawing.Point(486, 409);
			this.transTruckCodesCB.Name = "transTruckCodesCB";
			this.transTruckCodesCB.Size = new System.Drawing.Size(53, 17);
			this.transTruckCodesCB.TabIndex = 12;
			this.transTruckCodesCB.Text = "Trans";
			this.transTruckCodesCB.UseVisualStyleBackColor = true;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox2.InitialImage")));
			this.pictureBox2.Location = new System.Drawing.Point(372, 5);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(40, 20);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox2.TabIndex = 13;
			this.pictureBox2.TabStop = false;
			this.pictureBox2.Click += new System.EventHandler(this.save_Click);
			// 
			// FrmTruckSimulator
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(667, 429);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.transTruckCodesCB);
			this.Controls.Add(this.autoReplyCB);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.settingsPanel);
			this.Controls.Add(this.txtReply);
			this.Controls.Add(this.cmbRolle);
			this.Controls.Add(this.lblRolle);
			this.Controls.Add(this.shortCmdPanel);
			this.Controls.Add(this.longCmdPanel);
			this.Controls.Add(this.cmdClear);
			this.Controls.Add(this.lblModus);
			this.Controls.Add(this.tabDataView);
			this.Controls.Add(this.quickResponsePanel);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmTruckSimulator";
			this.Text = "Titel";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmTruckSimulator_Closing);
			this.Load += new System.EventHandler(this.FrmTruckSimulator_Load);
			this.quickResponsePanel.ResumeLayout(false);
			this.tabDataView.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.longCmdPanel.ResumeLayout(false);
			this.longCmdPanel.PerformLayout();
			this.shortCmdPanel.ResumeLayout(false);
			this.settingsPanel.ResumeLayout(false);
			this.comSettingsPanel.ResumeLayout(false);
			this.comSettingsPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion


		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main(string[] args)
		{
			// With no argument the UI starts in German ("DE"); otherwise the first argument is the
			// language key, matched case-insensitively in FrmTruckSimulator_Load.
			if (args.Length == 0)
			{
				Application.Run(new FrmTruckSimulator("DE"));
			}
			else
			{
				Application.Run(new FrmTruckSimulator(args[0]));
			}
		}


		private void FrmTruckSimulator_Load(object sender, EventArgs e)
		{
			// Sets a language before any text lookup; the combo selection below replaces it
			// through comboLanguage_SelectedIndexChanged.
			DisplayLanguage.Instance.setLanguageKey("DE");

			this.comboLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
			// Local fallback that hides the field; it becomes the exact resource key whose trimmed
			// uppercase form equals the constructor argument, so "en" can select a key spelled
			// "En", and it stays "DE" when none matches.
			string initalLanguage = "DE";
			foreach (object key in DisplayLanguage.Instance.getLanguageKeyCollection())
			{
				this.comboLanguage.Items.Add(key);
				if (key.ToString().ToUpper().Trim().Equals(this.initalLanguage))
				{
					initalLanguage = key.ToString();
				}
			}
			// Fills the port option lists before the language update, so updateStatusBar, called
			// from it, finds the baud, stop-bit and parity selections.
			this.initializeComPortSettings();
			// Assigning the item raises comboLanguage_SelectedIndexChanged, which passes the key
			// to DisplayLanguage and relabels the controls.
			this.comboLanguage.SelectedItem = initalLanguage;
			this.updateLanguageToControlTexts();
			btnDisconnect.Visible = false;
			List<String> comPortNamesSorted = new List<String>(System.IO.Ports.SerialPort.GetPortNames());
			// The port names are read once here and ordered with NaturalComparer for the
			// drop-down.
			comPortNamesSorted.Sort(new NaturalComparer());
			this.comboComPort.Items.AddRange(comPortNamesSorted.ToArray());
			// When saved settings exist and restore without error, the port is opened at once as
			// if the open button had been clicked; a failed restore leaves the settings panel up.
			if (File.Exists(saveFile) && load(saveFile)) this.cmdOpenComPort_Click(this, null);
		}


		private void FrmTruckSimulator_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Dispose throws when no port was ever opened because serialPort is still null; the
			// empty catch lets the form close anyway.
			try
			{
				this.serialPort.Dispose();
			} catch { }
		}

		#region create hashtables from resources
		/// <summary>
		/// Loads the two command tables from embedded resources, then builds one quick-reply button
		/// for each command number 20..99 present in the TR2Cmd table.
		/// </summary>
		public void initializeExtendendVersion()
		{
			try
			{
				ResourceManager rm = new ResourceManager("TR2Cmd", Assembly.GetExecutingAssembly());
				// The two true arguments let the set be created if not yet loaded and let parent
				// cultures be tried when the current UI culture has no specific set.
				ResourceSet resourceSet = rm.GetResourceSet(System.Globalization.CultureInfo.CurrentUICulture, true, true);
				foreach (DictionaryEntry entry in resourceSet)
				{
					string commandNumber = entry.Key.ToString();
					string commandValue = entry.Value.ToString();
					if (!commandNumber.StartsWith("#"))
					{
						// A TR2Cmd value has the form "list;flags": the part before ';' is split
						// on commas and stored, and the flags part is searched for TR and TI, so
						// one number can land in both lists. A value without ';' makes index 1
						// fail, and the catch below then ends all further loading, Cmd2TR
						// included.
						string[] commandValueArray = commandValue.Split(';');
						truckReplyCommandTable.Add(commandNumber, commandValueArray[0].Split(','));
						if (commandValueArray[1].IndexOf("TR") >= 0)
							truckReplys.Add(commandNumber);
						if (commandValueArray[1].IndexOf("TI") >= 0)
							truckInfos.Add(commandNumber);
					}
				}
				rm = new ResourceManager("Cmd2TR", Assembly.GetExecutingAssembly());
				resourceSet = rm.GetResourceSet(System.Globalization.CultureInfo.CurrentUICulture, true, true);
				foreach (DictionaryEntry entry in resourceSet)
				{
					string commandNumber = entry.Key.ToString();
					string commandValue = entry.Value.ToString();
					if (!commandNumber.StartsWith("#"))
					{
						// Each Cmd2TR value is a comma list of the reply numbers allowed after the
						// key command.
						truckCommandTable.Add(commandNumber, commandValue.Split(','));
					}
				}
			}
			catch(Exception e)
			{
				// A failure is only reported; the button grid below is still built from whatever
				// was loaded before the exception.
				MessageBox.Show("Init extendend TruckSimulator version fail with: " + e.Message);
			}
			if (this.truckReplyCommandTable != null)
			{
				// xPos is the next button's left edge, yPos counts the buttons already placed in
				// the current row and yPosIni is the row's top.
				int xPos = 0;
				int yPos = 0;
				int yPosIni = 34;
				int partQuantity = 8;
				for (int commandValue = 20; commandValue < 100; commandValue++)
				{
					if (this.truckReplyCommandTable[commandValue.ToString()] != null)
					{
						Button newCommandButton = new Button();
						newCommandButton.Text = commandValue.ToString();
						newCommandButton.Size = new System.Drawing.Size(29, 29);
						newCommandButton.Location = new System.Drawing.Point(xPos, yPosIni);
						newCommandButton.Visible = true;
						newCommandButton.BringToFront();
						// Click sends the number shown; MouseDown, which fires first, shows the
						// number's description in label1.
						newCommandButton.Click += this.quickResponseButton_Click;
						newCommandButton.MouseDown += this.quickResponseButton_MouseDown;
						quickResponsePanel.Controls.Add(newCommandButton);
						// A row takes nine buttons: the ninth is placed at x 232 with yPos already
						// 8, which then wraps to x 0 and moves the row down by the 29-pixel button
						// size, giving rows at y 34, 63, 92 and so on inside the 264-pixel panel.
						if (yPos < partQuantity)
						{
							xPos += 29;
							yPos++;
						}
						else
						{
							xPos = 0;
							yPosIni += 29;
							yPos = 0;
						}
					}
				}
			}
		}
		#endregion


		private void initializeComPortSettings()
		{
			// Items are boxed int values and connectComPort casts SelectedItem straight back to
			// int, so every baud entry must stay an int; the defaults chosen below are start 2,
			// end 13, 9600 baud, one stop bit, no parity and 8 data bits.
			this.baudRateCB.Items.Add(4800);
			this.baudRateCB.Items.Add(9600);
			this.baudRateCB.Items.Add(14400);
			this.baudRateCB.Items.Add(19200);
			this.stopBitsCB.Items.Add(StopBits.None);
			this.stopBitsCB.Items.Add(StopBits.One);
			this.stopBitsCB.Items.Add(StopBits.OnePointFive);
			this.stopBitsCB.Items.Add(StopBits.Two);
			this.parityCB.Items.Add(Parity.None);
			this.parityCB.Items.Add(Parity.Odd);
			this.parityCB.Items.Add(Parity.Even);
			this.parityCB.Items.Add(Parity.Mark);
			this.parityCB.Items.Add(Parity.Space);
			this.startCharTB.Text = "2";
			this.endCharTB.Text = "13";
			this.baudRateCB.SelectedItem = 9600;
			this.stopBitsCB.SelectedItem = StopBits.One;
			this.parityCB.SelectedItem = Parity.None;
			this.byteSizeTB.Text = "8";
		}

		#region getting com port be used
		public static bool IsLinux
		{
			get
			{
				// PlatformID values 4 and 6 are Unix and MacOSX; those and 128 make the property
				// true.
				int p = (int)Environment.OSVersion.Platform;
				return (p == 4) || (p == 6) || (p == 128);
			}
		}

		/// <summary>
		/// Opens the named port with the options from the settings panel and hooks its receive and
		/// error events; it returns without a message when a port is already open, the name is
		/// empty, or the start or end field is not a byte value 0..255.
		/// </summary>
		private void connectComPort(String comPortString)
		{
			comPortString = comPortString.Trim();
			//if only number is present, prepend "COM" prefix
			int tmpPortNr;
			// A bare number such as "3" becomes "COM3"; names such as "COM3" or "/dev/ttyS0" pass
			// unchanged.
			if (Int32.TryParse(comPortString, out tmpPortNr))
			{
				comPortString = "COM" + comPortString;
			}
			if ((this.serialPort != null && this.serialPort.IsOpen) || comPortString.Equals(String.Empty))
			{
				return;
			}
			try
			{
				// Parsed here only as a check; sendLongTelegramm and processInput parse both
				// fields again on every use.
				Byte.Parse(this.startCharTB.Text);
				Byte.Parse(this.endCharTB.Text);
			}
			catch { return; }
			try
			{
				// A missing combo selection makes a cast throw, which lands in the catch below; a
				// port that fails to open is still stored in serialPort, so callers test IsOpen to
				// learn whether it worked.
				SerialPortConfig conf = new SerialPortConfig(comPortString, (int)this.baudRateCB.SelectedItem, Byte.Parse(this.byteSizeTB.Text), (StopBits)this.stopBitsCB.SelectedItem, (Parity)this.parityCB.SelectedItem, false, false);
				this.serialPort = new SerialPortIo(conf);
				// The handlers are attached before Open so that data arriving right after opening
				// is not missed.
				this.serialPort.Port.DataReceived += this.serialPort_DataReceived;
				this.serialPort.Port.ErrorReceived += this.serialPort_ErrorReceived;
				this.serialPort.Open();
			}
			catch
			{
				MessageBox.Show(DisplayLanguage.Instance.getTextFromKey("errorOpeningComPort") + " " + comPortString,
						DisplayLanguage.Instance.getTextFromKey("Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Runs on the port's event thread and shows the SerialError kind, such as Frame or
		/// RXParity, in a message box.
		/// </summary>
		private void serialPort_ErrorReceived(object sender, System.IO.Ports.SerialErrorReceivedEventArgs args) {
			MessageBox.Show(args.EventType.ToString());
		}

		/// <summary>
		/// Runs on a serial port thread, not the UI thread. It moves every byte currently available
		/// into dataQueue and re-arms the one-shot timer, so a frame arriving in several bursts is
		/// processed 100 ms after the last one.
		/// </summary>
		private void serialPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs args)
		{
			try {
				int numBytes = GetBytesToRead();
				while (numBytes > 0){
					var buffer = new byte[numBytes];
					// Read may return fewer bytes than requested, so only the first readBytes
					// entries of the buffer are queued.
					var readBytes = this.serialPort.Port.Read(buffer, 0, buffer.Length);
					for (var i = 0; i < readBytes; i++){
						this.dataQueue.Enqueue(buffer[i]);
					}
					numBytes = GetBytesToRead();
				}

				if (this.dataQueue.Count > 0) {
					// Period -1 means no repeat; each call restarts the 100 ms countdown.
					this.timer.Change(100, -1);
				}
			}catch {
				MessageBox.Show(DisplayLanguage.Instance.getTextFromKey("errorReceivingTelegram"),
						DisplayLanguage.Instance.getTextFromKey("Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button1);
			}
		}

		private int GetBytesToRead()
		{
			return this.serialPort.Port.BytesToRead;
		}


		/// <summary>
		/// Collect data from the serial port.
		/// </summary>
		private void processInput(object state)
		{
			// Runs on a thread-pool thread when the timer expires; before any port has been
			// created there is nothing to read.
			if (this.serialPort == null)
			{
				return;
			}
			try
			{
				// Reads only bytes that arrived after the last DataReceived call and scans those
				// for the start and end bytes; bytes already queued by serialPort_DataReceived are
				// not scanned here.
				lock (this)
				{
					while (this.serialPort.Port.BytesToRead > 0)
					{
						var buffer = new byte[this.serialPort.Port.BytesToRead];
						var readBytes = this.serialPort.Port.Read(buffer, 0, buffer.Length);
						for (var i = 0; i < readBytes; i++)
						{
							byte b = buffer[i];
							this.dataQueue.Enqueue(b);
							// Start is tested first, so if the start and end characters are set to
							// the same value, that byte only ever marks a start.
							if (b == byte.Parse(this.startCharTB.Text.Trim()))
							{
								this.startDetected = true;
								Console.WriteLine("StartDetected");
							}else if (b == byte.Parse(this.endCharTB.Text.Trim()) && this.startDetected)	{
								UpdateTextBoxesDel del = this.updateTextBoxesOnInput;
								if (del != null)
								{
									// The UI thread drains the queue and shows the frame once
									// this lock is released: it takes the lock to write the text
									// boxes, so waiting for it here would deadlock.
									this.BeginInvoke(del);
								}
							}
						}
					}
				}

				// Covers the usual case in which DataReceived already drained the port: no start
				// byte was seen here, so the whole queue is handed to the UI thread synchronously
				// and shown as one line. While startDetected is set this is skipped, leaving the
				// data to the call queued at the end byte or to a later timer run.
				if (this.dataQueue.Count > 0 && !this.startDetected)
				{
					UpdateTextBoxesDel del = this.updateTextBoxesOnInput;
					if (del != null)
					{
						this.Invoke(del);
					}
				}
			}
			catch
			{
				// This message box is shown from the timer thread.
				MessageBox.Show(DisplayLanguage.Instance.getTextFromKey("errorReceivingTelegram"),
					DisplayLanguage.Instance.getTextFromKey("Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button1);
			}
		}

		#endregion

		#region serial port specific


		/// <summary>
		/// Sends a telegram without payload, taking the command number from a combo or button text.
		/// </summary>
		private void sendShortTelegramm(String truckCmdNumber)
		{
			if (truckCmdNumber == null)
			{
				return;
			}
			if (truckCmdNumber.Equals(String.Empty))
			{
				// An empty selection sends command 0.
				truckCmdNumber = "0";
			}
			//take only the first 2 character
			if (truckCmdNumber.Length > 2 && truckCmdNumber.IndexOf("-") >= 0)
			{
				// Combo entries look like "20 - description"; text longer than two characters that
				// contains '-' keeps its first two characters, so "20 - Accept" becomes "20". Text
				// without '-' is passed whole and must parse as a byte later.
				truckCmdNumber = truckCmdNumber.Remove(2, truckCmdNumber.Length - 2);
			}
			this.sendLongTelegramm(truckCmdNumber, String.Empty);
		}

		/// <summary>
		/// Frames and writes one telegram: start byte, the command byte if given, payload
		/// characters, the optional checksum and the end byte; the sent bytes are then logged with
		/// the O: marker. Any parse or write error ends in a message box before logging.
		/// </summary>
		private void sendLongTelegramm(String truckCmdNumber, String data)
		{
			if (truckCmdNumber == null)
			{
				return;
			}
			truckCmdNumber = truckCmdNumber.Trim();
			try
			{
				ArrayList cmdBuffer = new ArrayList();
				bool insideQuotes = false;
				cmdBuffer.Add(Byte.Parse(this.startCharTB.Text.Trim()));
				if (!truckCmdNumber.Equals(String.Empty))
				{
					// The command field must parse as 0..255; "300" or "ab" throws and the generic
					// catch reports an unknown write error.
					cmdBuffer.Add(Byte.Parse(truckCmdNumber));
				}
				foreach (char c in data.ToCharArray())
				{
					// A double quote toggles quoted mode and is never sent itself; outside quotes
					// every '.' is dropped, so 12.34 sends the characters 1 2 3 4, while "1.2" in
					// quotes sends 1 . 2.
					if (c.Equals('"'))
					{
						insideQuotes = !insideQuotes;
						continue;
					}
					if (!c.Equals('.') || insideQuotes)
					{
						// Each character is sent as its code unit value; Convert.ToByte throws for
						// characters above 255, which aborts the whole telegram.
						cmdBuffer.Add(Convert.ToByte(c));
					}
				}
				cmdBuffer.Add(Byte.Parse(endCharTB.Text.Trim()));
				if (chkXor.Checked)
				{
					// The checksum covers every byte except the end byte and goes just before it.
					// For command 20 with no payload the buffer 2,20,13 gives (1*2) xor (2*20) = 2
					// xor 40 = 42, so 2,20,42,13 is sent.
					cmdBuffer.Insert(cmdBuffer.Count - 1, (byte)getCheckSum((byte[])cmdBuffer.ToArray(typeof(byte))));
				}
				Byte[] CmdArray = (byte[])cmdBuffer.ToArray(typeof(byte));
				if (CmdArray != null)
				{
					// With no port created serialPort is null, so this throws and lands in the
					// generic catch.
					this.serialPort.Port.Write(CmdArray, 0, CmdArray.Length);
				}
				writeDataToTextboxes(CmdArray, false);
				// Returns focus to the keyboard reply box after each send.
				this.txtReply.Focus();
			}catch (TimeoutException)
			{
				MessageBox.Show(DisplayLanguage.Instance.getTextFromKey("errorWhileWritingToComPort"),
						DisplayLanguage.Instance.getTextFromKey("Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button1);
			}
			catch (Exception)
			{
				//everything else
				MessageBox.Show(DisplayLanguage.Instance.getTextFromKey("errorUnknownWhileWritingToComPort"),
						DisplayLanguage.Instance.getTextFromKey("Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning,
						MessageBoxDefaultButton.Button1);
			}
		}
		#endregion

		#region GUI specific functions
		/// <summary>
		/// Connects to the port named in the combo; on success it leaves settings mode, enables the
		/// role selector and both command panels, and swaps the open button for btnDisconnect at
		/// the same spot. On failure the settings panel is shown again.
		/// </summary>
		private void cmdOpenComPort_Click(object sender, EventArgs e)
		{
			if (comboComPort == null)
			{
				return;
			}
			// Drops bytes left over from an earlier connection so they are not shown with the new
			// one.
			this.dataQueue.Clear();
			this.connectComPort(comboComPort.Text);
			if (serialPort != null && serialPort.IsOpen)
			{
				hideSettings();
				cmbRolle.Enabled = true;

				this.enableDisablePanel(this.longCmdPanel,true);
				this.enableDisablePanel(this.shortCmdPanel, true);
				this.settingsPanel.Visible = false;
				this.pictureBox1.Enabled = true;
				this.btnDisconnect.Visible = true;
				this.cmdOpenComPort.Visible = false;
				this.comboComPort.Enabled = false;
				this.txtReply.Visible = true;
				this.txtReply.SelectAll();
				this.txtReply.Focus();

				updateLanguageToControlTexts();
			} else {
				showSettings();
			}
		}

		private void cmdClear_Click(object sender, EventArgs e)
		{
			// Typing the HIDDEN_WORD_FOR_EXTENDED_TS word into the normal view and clearing, by
			// button or Esc, adds the Extended Truck role and shows the quick-reply panel with the
			// TI buttons enabled.
			if (this.txt.Text.ToLower().Equals(HIDDEN_WORD_FOR_EXTENDED_TS) && !this.cmbRolle.Items.Contains("Extended Truck"))
			{
				this.cmbRolle.Items.Add("Extended Truck");
				this.quickResponsePanel.Visible = true;
				quickResponsePanel.BringToFront();
				this.updateButtonsStatus("TI");
			}
			// Takes the same lock as writeDataToTextboxes, so a clear cannot interleave with an
			// append.
			lock (this)
			{
				this.txt.Text = String.Empty;
				this.asciiTxt.Text = String.Empty;
				this.byteTxt.Text = String.Empty;
				this.txtReply.Text = String.Empty;
			}
		}


		/// <summary>
		/// Applies changed settings by disposing the current port and opening a new one with the
		/// current name and options; this button reads OK and stands in place of the open button
		/// once connected.
		/// </summary>
		private void btnDisconnect_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.serialPort != null && this.serialPort.IsOpen)
				{
					// Unread bytes mean the queue may hold part of a frame, so it is discarded
					// before the port goes.
					if (this.serialPort.Port.BytesToRead > 0)
					{
						this.dataQueue.Clear();
					}
				}
				// Throws when no port exists yet; the empty catch carries on to the reconnect.
				this.serialPort.Dispose();
			}catch {}
			this.connectComPort(this.comboComPort.Text);
			// Refreshes the status line to the new options even when reopening failed.
			updateStatusBar();
			if (serialPort != null && serialPort.IsOpen)
			{
				hideSettings();
			}
		}

		/// <summary>
		/// Each of the five combo buttons sends the text of its own combo box as a short telegram.
		/// </summary>
		private void cmdSendCmdFromCombo1_Click(object sender, System.EventArgs e)
		{
			sendShortTelegramm(cmbTelegramm1.Text);
		}

		private void cmdSendCmdFromCombo2_Click(object sender, System.EventArgs e)
		{
			sendShortTelegramm(cmbTelegramm2.Text);
		}

		private void cmdSendCmdFromCombo3_Click(object sender, System.EventArgs e)
		{
			sendShortTelegramm(cmbTelegramm3.Text);
		}

		private void cmdSendCmdFromCombo4_Click(object sender, System.EventArgs e)
		{
			sendShortTelegramm(cmbTelegramm4.Text);
		}

		private void cmdSendCmdFromCombo5_Click(object sender, System.EventArgs e)
		{
			sendShortTelegramm(cmbTelegramm5.Text);
		}

		/// <summary>
		/// Each of the five place buttons sends its command number box together with the matching
		/// payload box as a long telegram.
		/// </summary>
		private void cmdSendPlaceTel_Click(object sender, System.EventArgs e)
		{
			sendLongTelegramm(txtCmdNumberRealTelegramm1.Text, txtPlace1.Text);
		}

		private void cmdSendPlaceTel2_Click(object sender, System.EventArgs e)
		{
			sendLongTelegramm(txtCmdNumberRealTelegramm2.Text, txtPlace2.Text);
		}


		private void cmdSendPlaceTel3_Click(object sender, System.EventArgs e)
		{
			sendLongTelegramm(txtCmdNumberRealTelegramm3.Text, txtPlace3.Text);
		}

		private void cmdSendPlaceTel4_Click(object sender, System.EventArgs e)
		{
			sendLongTelegramm(txtCmdNumberRealTelegramm4.Text, txtPlace4.Text);
		}

		private void cmdSendPlaceTel5_Click(object sender, System.EventArgs e)
		{
			sendLongTelegramm(txtCmdNumberRealTelegramm5.Text, txtPlace5.Text);
		}

		private void quickResponseButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				sendShortTelegramm(((Button)sender).Text);
				// After the reply is sent the buttons fall back to the TI set until the next
				// received command selects its own reply list.
				updateButtonsStatus("TI");
			}
			catch
			{
				MessageBox.Show(DisplayLanguage.Instance.getTextFromKey("errorSendingTelegramBadCmdNr"),
					DisplayLanguage.Instance.getTextFromKey("Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button1);
			}
		}


		private void quickResponseButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Button bt = (Button)sender;
			// Looks up the truck-side description for the button's number, such as
			// commandTruck_20.
			label1.Text = DisplayLanguage.Instance.getTextFromKey("commandTruck_" + bt.Text);
		}

		private void pictureBox1_Click(object sender, System.EventArgs e)
		{
			// Toggles the settings panel; ProcessCmdKey also calls this for Ctrl+S.
			if (settingsPanel != null && settingsPanel.Visible)
			{
				hideSettings();
				return;
			}
			showSettings();
		}

		private string getVersion() {
			var version = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
			return string.Format("{0}.{1}", version.FileMajorPart, version.FileMinorPart);
		}


		/// <summary>
		/// Relabels every control from DisplayLanguage in the current language. The lblModus text
		/// must hold six comma-separated labels (start, end, baud, stop bits, parity, byte size);
		/// with fewer, the indexing throws and the empty catch skips the status bar and role list
		/// updates that follow.
		/// </summary>
		private void updateLanguageToControlTexts()
		{
			try
			{
				this.Text = DisplayLanguage.Instance.getTextFromKey("Title") + " v" + getVersion();

				this.chkXor.Text = DisplayLanguage.Instance.getTextFromKey("chkXor");
				this.cmdClear.Text = DisplayLanguage.Instance.getTextFromKey("cmdClear");
				this.cmdOpenComPort.Text = DisplayLanguage.Instance.getTextFromKey("cmdOpenComPort");
				this.lblCmdNr1.Text = DisplayLanguage.Instance.getTextFromKey("lblCmdNr1");
				this.lblCmdNr2.Text = DisplayLanguage.Instance.getTextFromKey("lblCmdNr2");
				this.lblComPortSel.Text = DisplayLanguage.Instance.getTextFromKey("lblComPortSel");
				this.lblPlace.Text = DisplayLanguage.Instance.getTextFromKey("lblPlace");
				this.lblSubmit1.Text = DisplayLanguage.Instance.getTextFromKey("lblSubmit1");
				this.lblSubmit2.Text = DisplayLanguage.Instance.getTextFromKey("lblSubmit2");
				this.lblRolle.Text = DisplayLanguage.Instance.getTextFromKey("lblRolle");
				this.languageLbl.Text = DisplayLanguage.Instance.getTextFromKey("languageLbl");
				this.transTruckCodesCB.Text = DisplayLanguage.Instance.getTextFromKey("transTruckCodesCB");
				string[] tmpArr = DisplayLanguage.Instance.getTextFromKey("lblModus").Split(',');
				this.startCharLBL.Text = tmpArr[0].Trim();
				this.endCharLBL.Text = tmpArr[1].Trim();
				this.baudRateLBL.Text = tmpArr[2].Trim();
				this.stopBitsLBL.Text = tmpArr[3].Trim();
				this.parityLBL.Text = tmpArr[4].Trim();
				this.byteSizeLBL.Text = tmpArr[5].Trim();
				updateStatusBar();

				int tmpRoleSelIdx = this.cmbRolle.SelectedIndex;
				// Clearing resets the selection to -1, so restoring the old index raises
				// cmbRolle_SelectedIndexChanged and rebuilds the telegram lists in the new
				// language; Extended Truck is always the third entry.
				this.cmbRolle.Items.Clear();
				this.cmbRolle.Items.Add(DisplayLanguage.Instance.getTextFromKey("cmbRolleTerminal"));
				this.cmbRolle.Items.Add(DisplayLanguage.Instance.getTextFromKey("cmbRolleTruck"));
				this.cmbRolle.Items.Add("Extended Truck");
				this.cmbRolle.SelectedIndex = tmpRoleSelIdx;
			}catch { }
		}

		private void updateStatusBar(){
			// Pairs each of the six lblModus labels with its current value, e.g. "<start label> 2,
			// <end label> 13, <baud label> 9600, …, Com Port: COM3", adding ", Xor" when the
			// checksum box is ticked.
			string[] tmpArr = DisplayLanguage.Instance.getTextFromKey("lblModus").Split(',');
			this.lblModus.Text = tmpArr[0] + " " + this.startCharTB.Text + ", ";
			this.lblModus.Text += tmpArr[1] + " " + this.endCharTB.Text + ", ";
			this.lblModus.Text += tmpArr[2] + " " + (this.baudRateCB.SelectedItem != null ? this.baudRateCB.SelectedItem.ToString() : "") + ", ";
			this.lblModus.Text += tmpArr[3] + " " + (this.stopBitsCB.SelectedItem != null ? this.stopBitsCB.SelectedItem.ToString() : "") + ", ";
			this.lblModus.Text += tmpArr[4] + " " + (this.parityCB.SelectedItem != null ? this.parityCB.SelectedItem.ToString() : "") + ", ";
			this.lblModus.Text += tmpArr[5] + " " + this.byteSizeTB.Text + ", ";
			this.lblModus.Text += "Com Port: " + this.comboComPort.Text;
			if (this.chkXor.Checked) this.lblModus.Text += ", Xor";
		}

		/// <summary>
		/// Switches every child control and the panel itself, and visibility follows the same flag,
		/// so turning a panel off also hides it.
		/// </summary>
		private void enableDisablePanel(Panel panel, bool on)
		{
			if (panel == null)
			{
				return;
			}
			foreach (Control c in panel.Controls)
			{
				if (on)
				{
					c.Enabled = true;
				}
				else
				{
					c.Enabled = false;
				}
			}
			panel.Enabled = on;
			panel.Visible = on;
		}

		/// <summary>
		/// Puts the form into settings mode: all top-level controls are disabled, then pictureBox1
		/// is re-enabled as the way back and settingsPanel is enabled, shown and raised above the
		/// command panels.
		/// </summary>
		public void showSettings()
		{
			if (this.Controls == null) return;
			foreach(object c in this.Controls)
			{
				((Control)c).Enabled = false;
			}
			this.pictureBox1.Enabled = true;
			this.enableDisablePanel(this.settingsPanel, true);
			this.settingsPanel.BringToFront();
			this.comSettingsPanel.Visible = true;
			this.comboComPort.Focus();
		}

		/// <summary>
		/// Enables every top-level control, including ones the designer created disabled such as
		/// cmbRolle, and hides the settings panel.
		/// </summary>
		public void hideSettings()
		{
			if (this.Controls == null) return;
			foreach (object c in this.Controls)
			{
				((Control)c).Enabled = true;
			}
			this.settingsPanel.Visible = false;
		}

		/// <summary>
		/// Scrolls all three views to their end; the emptiness checks avoid setting SelectionStart
		/// to -1, which TextBox rejects.
		/// </summary>
		private void tabDataView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.txt == null || this.asciiTxt == null || this.byteTxt == null)
			{
				return;
			}
			if (!this.txt.Text.Equals(String.Empty))
			{
				this.txt.SelectionStart = this.txt.Text.Length - 1;
				this.txt.ScrollToCaret();
			}
			if (!this.asciiTxt.Text.Equals(String.Empty))
			{
				this.asciiTxt.SelectionStart = this.asciiTxt.Text.Length - 1;
				this.asciiTxt.ScrollToCaret();
			}
			if (!this.byteTxt.Text.Equals(String.Empty))
			{
				this.byteTxt.SelectionStart = this.byteTxt.Text.Length - 1;
				this.byteTxt.ScrollToCaret();
			}
		}

		/// <summary>
		/// Enables in green the quick-reply buttons whose number is in the chosen list and disables
		/// the rest in silver. "TI" and "TR" pick the flagged lists; any other input is a received
		/// command number looked up in truckCommandTable, and an unknown one leaves the buttons as
		/// they are.
		/// </summary>
		private void updateButtonsStatus(string input)
		{
			if ((input == null) || (input.Equals(String.Empty)) || (input.Equals("")))
			{
				return;
			}
			string[] cmdArray = null;
			ArrayList cmdArrayList = null;
			if (input.Equals("TI"))
			{
				cmdArrayList = this.truckInfos;
			}else if (input.Equals("TR"))
			{
				cmdArrayList = this.truckReplys;
			}
			else
			{
				cmdArray = (string[])this.truckCommandTable[input];
				if (cmdArray != null)
				{
					cmdArrayList = new ArrayList(cmdArray);
				}
			}
			if (cmdArrayList != null)
			{
				// Only buttons are switched; label1 also lives in this panel and is skipped.
				foreach (Control c in this.quickResponsePanel.Controls)
				{
					Button bt = null;
					if (c is Button)
					{
						bt = (Button)c;
						if (!cmdArrayList.Contains(bt.Text))
						{
							bt.Enabled = false;
							bt.BackColor = Color.Silver;
						}
						else
						{
							bt.Enabled = true;
							bt.BackColor = Color.LimeGreen;
						}
					}
				}
			}
		}

		private void comboLanguage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Reached both by a user choice and by the SelectedItem assignment in
			// FrmTruckSimulator_Load.
			DisplayLanguage.Instance.setLanguageKey(this.comboLanguage.SelectedItem.ToString());
			this.updateLanguageToControlTexts();
		}

		/// <summary>
		/// Rebuilds the five telegram lists for the chosen role. Slots 20..99 are prefilled with "N
		/// - ", the role appends a description to the numbers it knows, and AddItemsToComboBox
		/// drops every slot still ending in "- ": the terminal role lists 15 commands and the truck
		/// role 41, while Extended Truck (index 2) lists none and shows the quick-reply panel
		/// instead.
		/// </summary>
		private void cmbRolle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string[] allCommands = new string[100];
			for (int i = 20; i < 100; i++) allCommands[i] = i + " - ";
			this.cmbTelegramm1.Items.Clear();
			this.cmbTelegramm2.Items.Clear();
			this.cmbTelegramm3.Items.Clear();
			this.cmbTelegramm4.Items.Clear();
			this.cmbTelegramm5.Items.Clear();
			// Stays all -1 for Extended Truck, which clears every combo selection.
			int [] tmpComboBoxSavedIndex = new int[] { -1,-1,-1,-1,-1 };
			if(this.cmbRolle.SelectedIndex == 0) //terminal
			{
				tmpComboBoxSavedIndex = this.terminalRoleComboBoxSavedIndex;
				quickResponsePanel.Visible = false;
				//commands are prefixed with "commandTerminal"
				allCommands[20] += DisplayLanguage.Instance.getTextFromKey("commandTerminal_20");
				allCommands[21] += DisplayLanguage.Instance.getTextFromKey("commandTerminal_21");
				allCommands[22] += DisplayLanguage.Instance.getTextFromKey("commandTerminal_22");
				allCommands[23] += DisplayLanguage.Instance.getTextFromKey("commandTerminal_23");
				allCommands[24] += DisplayLanguage.Instance.getTextFromKey("commandTerminal_24");
				allCommands[25] += DisplayLanguage.Instance.getTextFromKey("commandTerminal_25");
				allCommands[26] += DisplayLanguage.Instance.getTextFromKey("commandTerminal_26");
				allCommands[27] += DisplayLanguage.Instance.getTextFromKey("commandTerminal_27");
				allCommands[28] += DisplayLanguage.Instance.getTextFromKey("commandTerminal_28");
				allCommands[29] += DisplayLanguage.Instance.getTextFromKey("commandTerminal_29");
				allCommands[34] += DisplayLanguage.Instance.getTextFromKey("commandTerminal_34");
				allCommands[36] += DisplayLanguage.Instance.getTextFromKey("commandTerminal_36");
				allCommands[37] += DisplayLanguage.Instance.getTextFromKey("commandTerminal_37");
				allCommands[40] += DisplayLanguage.Instance.getTextFromKey("commandTerminal_40");
				allCommands[99] += DisplayLanguage.Instance.getTextFromKey("commandTerminal_99");
				autoReplyCB.Visible = false;
			}
			else if(this.cmbRolle.SelectedIndex == 1) //truck
			{
				tmpComboBoxSavedIndex = this.vehicleRoleComboBoxSavedIndex;
				quickResponsePanel.Visible = false;
				//commands are prefixed with "commandTruck"
				allCommands[20] += DisplayLanguage.Instance.getTextFromKey("commandTruck_20");
				allCommands[21] += DisplayLanguage.Instance.getTextFromKey("commandTruck_21");
				allCommands[22] += DisplayLanguage.Instance.getTextFromKey("commandTruck_22");
				allCommands[23] += DisplayLanguage.Instance.getTextFromKey("commandTruck_23");
				allCommands[24] += DisplayLanguage.Instance.getTextFromKey("commandTruck_24");
				allCommands[25] += DisplayLanguage.Instance.getTextFromKey("commandTruck_25");
				allCommands[26] += DisplayLanguage.Instance.getTextFromKey("commandTruck_26");
				allCommands[27] += DisplayLanguage.Instance.getTextFromKey("commandTruck_27");
				allCommands[28] += DisplayLanguage.Instance.getTextFromKey("commandTruck_28");
				allCommands[29] += DisplayLanguage.Instance.getTextFromKey("commandTruck_29");
				allCommands[30] += DisplayLanguage.Instance.getTextFromKey("commandTruck_30");
				allCommands[31] += DisplayLanguage.Instance.getTextFromKey("commandTruck_31");
				allCommands[32] += DisplayLanguage.Instance.getTextFromKey("commandTruck_32");
				allCommands[33] += DisplayLanguage.Instance.getTextFromKey("commandTruck_33");
				allCommands[34] += DisplayLanguage.Instance.getTextFromKey("commandTruck_34");
				allCommands[35] += DisplayLanguage.Instance.getTextFromKey("commandTruck_35");
				allCommands[36] += DisplayLanguage.Instance.getTextFromKey("commandTruck_36");
				allCommands[37] += DisplayLanguage.Instance.getTextFromKey("commandTruck_37");
				allCommands[38] += DisplayLanguage.Instance.getTextFromKey("commandTruck_38");
				allCommands[39] += DisplayLanguage.Instance.getTextFromKey("commandTruck_39");
				allCommands[40] += DisplayLanguage.Instance.getTextFromKey("commandTruck_40");
				allCommands[41] += DisplayLanguage.Instance.getTextFromKey("commandTruck_41");
				allCommands[42] += DisplayLanguage.Instance.getTextFromKey("commandTruck_42");
				allCommands[43] += DisplayLanguage.Instance.getTextFromKey("commandTruck_43");
				allCommands[44] += DisplayLanguage.Instance.getTextFromKey("commandTruck_44");
				allCommands[45] += DisplayLanguage.Instance.getTextFromKey("commandTruck_45");
				allCommands[46] += DisplayLanguage.Instance.getTextFromKey("commandTruck_46");
				allCommands[47] += DisplayLanguage.Instance.getTextFromKey("commandTruck_47");
				allCommands[48] += DisplayLanguage.Instance.getTextFromKey("commandTruck_48");
				allCommands[49] += DisplayLanguage.Instance.getTextFromKey("commandTruck_49");
				allCommands[50] += DisplayLanguage.Instance.getTextFromKey("commandTruck_50");
				allCommands[51] += DisplayLanguage.Instance.getTextFromKey("commandTruck_51");
				allCommands[53] += DisplayLanguage.Instance.getTextFromKey("commandTruck_53");
				allCommands[54] += DisplayLanguage.Instance.getTextFromKey("commandTruck_54");
				allCommands[55] += DisplayLanguage.Instance.getTextFromKey("commandTruck_55");
				allCommands[56] += DisplayLanguage.Instance.getTextFromKey("commandTruck_56");
				allCommands[57] += DisplayLanguage.Instance.getTextFromKey("commandTruck_57");
				allCommands[59] += DisplayLanguage.Instance.getTextFromKey("commandTruck_59");
				allCommands[60] += DisplayLanguage.Instance.getTextFromKey("commandTruck_60");
				allCommands[98] += DisplayLanguage.Instance.getTextFromKey("commandTruck_98");
				allCommands[99] += DisplayLanguage.Instance.getTextFromKey("commandTruck_99");
				autoReplyCB.Visible = false;
			}
			if (this.cmbRolle.SelectedIndex == 2) //extended truck
			{
				this.quickResponsePanel.Visible = true;
				quickResponsePanel.BringToFront();
				this.label1.Text = string.Empty;
				this.autoReplyCB.Visible = true;
				this.updateButtonsStatus("TI");
			}
			AddItemsToComboBox(this.cmbTelegramm1, allCommands);
			AddItemsToComboBox(this.cmbTelegramm2, allCommands);
			AddItemsToComboBox(this.cmbTelegramm3, allCommands);
			AddItemsToComboBox(this.cmbTelegramm4, allCommands);
			AddItemsToComboBox(this.cmbTelegramm5, allCommands);
			// The saved indexes are positions within the filtered list, so they select the same
			// command only while the role's list keeps its contents and order.
			this.cmbTelegramm1.SelectedIndex = tmpComboBoxSavedIndex[0];
			this.cmbTelegramm2.SelectedIndex = tmpComboBoxSavedIndex[1];
			this.cmbTelegramm3.SelectedIndex = tmpComboBoxSavedIndex[2];
			this.cmbTelegramm4.SelectedIndex = tmpComboBoxSavedIndex[3];
			this.cmbTelegramm5.SelectedIndex = tmpComboBoxSavedIndex[4];
		}

		/// <summary>
		/// Indexes below 20 are never read, so their null entries do no harm; the visible text is
		/// then cleared so no earlier typed value remains.
		/// </summary>
		private void AddItemsToComboBox(ComboBox comboBox, string[] arrCommands)
		{
			for (int i = 20; i < 100; i++)
			{
				if (!arrCommands[i].EndsWith("- "))
				{
					comboBox.Items.Add(arrCommands[i]);
				}
			}
			comboBox.Text = String.Empty;
		}





		/// <summary>
		/// Esc in any of the three views acts as the clear button, hidden-word check included.
		/// </summary>
		private void txt_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (sender == null)
			{
				return;
			}
			//esc
			if (e.KeyChar.Equals((char)0x1b))
			{
				cmdClear_Click(sender, e);
			}
		}

		/// <summary>
		/// Enter in the port box reopens through btnDisconnect_Click once any port object exists,
		/// even a closed one, and otherwise opens through cmdOpenComPort_Click.
		/// </summary>
		private void comboComPort_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (sender == null)
			{
				return;
			}
			if (e.KeyChar.Equals('\r'))
			{
				if (serialPort != null)
				{
					this.btnDisconnect_Click(sender, e);
					return;
				}
				this.cmdOpenComPort_Click(sender, e);
			}
		}

		/// <summary>
		/// Enter sends whatever the combo shows, so a typed number such as 25 can be sent without
		/// picking a list entry.
		/// </summary>
		private void cmbTelegramm_KeyPress(object sender, KeyPressEventArgs e)
		{
			ComboBox cmb = (ComboBox)sender;
			if(cmb == null)
			{
				return;
			}
			if (e.KeyChar.Equals('\r'))
			{
				sendShortTelegramm(cmb.Text);
			}
		}

		/// <summary>
		/// Matches updateTextBoxesOnInput so it can be marshalled to the UI thread with Invoke or
		/// BeginInvoke.
		/// </summary>
		delegate void UpdateTextBoxesDel();

		/// <summary>
		/// Runs on the UI thread. It drains exactly the number of bytes queued at entry, shows them
		/// as one incoming line and may answer them automatically; bytes queued in the meantime
		/// wait for the next call.
		/// </summary>
		private void updateTextBoxesOnInput()
		{
			byte[] readBuffer = new byte[this.dataQueue.Count];
			for (int i = 0; i < readBuffer.Length; i++)
			{
				readBuffer[i] = (byte)this.dataQueue.Dequeue();
			}
			if (readBuffer.Length != 0)
			{
				this.writeDataToTextboxes(readBuffer, true);
			}
			//check if auto reply should be send or what reply has to be send; the box is shown, and
			// so in force, only for the extended truck, though it stays ticked in the other roles
			if (this.autoReplyCB.Checked && this.cmbRolle.SelectedIndex == 2)
			{
				string byteDataOfReceivedInput = getPlainDotSeparatedStringFromByteArr(readBuffer);
				foreach (string reply in getResponseStrings(byteDataOfReceivedInput))
				{
					// Waits 100 ms before each reply, blocking the UI thread for that time.
					System.Threading.Thread.Sleep(100);
					sendShortTelegramm(reply);
				}
			}
			// Clears the flag again after the replies, whose own logging also clears it.
			this.startDetected = false;
		}

		/// <summary>
		/// Appends one line per view, with CRLF between lines but none before the first, and
		/// scrolls each view to its end; it also resets startDetected, for sent as well as received
		/// data.
		/// </summary>
		private void writeDataToTextboxes(byte[] data, bool isDataIncoming)
		{
			if (data == null)
			{
				return;
			}
			lock (this)
			{
				this.txt.Text += (!this.txt.Text.Equals(String.Empty) ? "\r\n" : String.Empty) + this.getByteDataByType(data, TABNAME_NORMAL, isDataIncoming);
				this.asciiTxt.Text += (!this.asciiTxt.Text.Equals(String.Empty) ? "\r\n" : String.Empty) + this.getByteDataByType(data, TABNAME_ASCII, isDataIncoming);
				this.byteTxt.Text += (!this.byteTxt.Text.Equals(String.Empty) ? "\r\n" : String.Empty) + this.getByteDataByType(data, TABNAME_BYTE, isDataIncoming);
				this.txt.SelectionStart = this.txt.Text.Length - 1;
				this.txt.ScrollToCaret();
				this.asciiTxt.SelectionStart = this.asciiTxt.Text.Length - 1;
				this.asciiTxt.ScrollToCaret();
				this.byteTxt.SelectionStart = this.byteTxt.Text.Length - 1;
				this.byteTxt.ScrollToCaret();
			}
			this.startDetected = false;
		}

		/// <summary>
		/// Xors the products (position+1)*byte, each taken mod 256, over all bytes but the last,
		/// which every caller passes as the end byte. Example: 2,65,66,13 gives 2 xor 130 xor 198 =
		/// 70.
		/// </summary>
		private int getCheckSum(byte[] data)
		{
			int result = 0;
			for (int i = 0; i < data.Length - 1; i++)
			{
				result ^= (i + 1) * data[i] % 256;
			}
			result %= 256;
			return result;
		}

		/// <summary>
		/// Renders one frame for a view, prefixed with the local time and I: or O:. The normal view
		/// shows dot-separated decimals with the character in parentheses, e.g. 2.65(A).13; the
		/// byte view shows 2.65.13; the ASCII view uses no dots and puts the first two bytes, the
		/// last byte and non-printable bytes in braces, so 2,20,72,105,13 becomes {2}{20}Hi{13}.
		/// </summary>
		private string getByteDataByType(byte[] data, string viewType, bool isDataIncoming)
		{
			string result = "[" + DateTime.Now.Hour.ToString().PadLeft(2, '0') + ":"
				+ DateTime.Now.Minute.ToString().PadLeft(2, '0') + ":"
				+ DateTime.Now.Second.ToString().PadLeft(2, '0') + "] "
				+ (isDataIncoming ? "I: " : "O: ");
			bool checkSumResult = false;
			for (int i = 0; i < data.Length; i++)
			{
				if (i == 1 && isDataIncoming)
				{
					// The command byte of each received frame sets the quick-reply buttons; this
					// runs once per view, so three times per frame with the same result.
					this.updateButtonsStatus(data[i].ToString());
				}
				if (i != 0 && !viewType.Equals(TABNAME_ASCII))
				{
					result += ".";
				}
				//check sum block
				if (this.chkXor.Checked && i == data.Length - 2 && isDataIncoming)
				{
					// The received checksum sits just before the end byte; it is removed and
					// recomputed over the rest, so 2,20,42,13 becomes 2,20,13, which yields 42 and
					// therefore [OK].
					ArrayList dataArrayList = new ArrayList(data);
					dataArrayList.RemoveAt(data.Length - 2);
					if (data[i] == getCheckSum((byte[])dataArrayList.ToArray(typeof(byte))))
					{
						checkSumResult = true;
					}
				}
				//end check sum
				if (viewType.Equals(TABNAME_NORMAL))
				{
					if (i == data.Length - 2 && this.chkXor.Checked && isDataIncoming)
					{
						result += data[i].ToString() + (checkSumResult ? "[OK]" : "[ERR]");
					}
					else if (i == data.Length - 2 && this.chkXor.Checked && !isDataIncoming)
					{
						result += data[i].ToString();
					}
					else
					{
						// Codes 32 through 125 get their character in parentheses; control codes
						// and 126 and above show only the number.
						result += data[i].ToString() + ((data[i] > 31 && data[i] < 126) ?
							"(" + Convert.ToChar(data[i]).ToString() + ")" : "");
					}
				}
				else
				if (viewType.Equals(TABNAME_ASCII))
				{
					//if checkbox is selected
					if (transTruckCodesCB.Checked)
					{
						// With descriptions on, the same byte positions as in the plain ASCII
						// branch are shown in braces, and the command byte at index 1 also gets
						// its description.
						if (i < 2 || data[i] < 32 || data[i] > 126 || i == (data.Length - 1) || (this.chkXor.Checked && i == (data.Length - 2) && !isDataIncoming))
						{
							string cmdKey = String.Empty;

							// The description side follows the direction: a terminal receives
							// truck commands and sends terminal commands, the truck roles (index 1
							// and up) the reverse; with no role selected neither branch matches
							// and the key stays empty.
							if ((cmbRolle.SelectedIndex == 0 && isDataIncoming) || (cmbRolle.SelectedIndex >= 1 && !isDataIncoming))
							{
								cmdKey = "commandTruck_" + data[i].ToString();
							}
							else if ((cmbRolle.SelectedIndex >= 1 && isDataIncoming) || (cmbRolle.SelectedIndex == 0 && !isDataIncoming))
							{
								cmdKey = "commandTerminal_" + data[i].ToString();
							}
							//after the command number the command name should be shown too.
							if (i == 1)
							{
								string d = DisplayLanguage.Instance.getTextFromKey(cmdKey);
								// A lookup result starting with '#' is treated as missing and only
								// the number is shown.
								if (d.Equals("#err key not found#") || d.StartsWith("#"))
								{
									result += "{" + data[i].ToString() + "}";
									continue;
								}
								else {
									result += "{" + data[i].ToString() + "-" + d + "}";
									continue;
								}
							}
							result += "{" + data[i].ToString() + "}";
							continue;
						}
					}
					if (i < 2 || data[i] < 32 || data[i] > 126 || i == (data.Length - 1) || (this.chkXor.Checked && i == (data.Length - 2) && !isDataIncoming))
					{
						result += "{" + data[i].ToString() + "}";
					}
					else
					{
						// Only a printable incoming checksum reaches this branch and gets [OK] or
						// [ERR]; a non-printable one was already shown in braces without a
						// verdict.
						if ((i == data.Length - 2 && this.chkXor.Checked) && isDataIncoming)
						{
							result += "{" + data[i].ToString() + "}" + (checkSumResult ? "[OK]" : "[ERR]");
						}
						else
						{
							result += Convert.ToChar(data[i]).ToString();
						}
					}
				}
				else
				if (viewType.Equals(TABNAME_BYTE))
				{
					if (i == data.Length - 2 && this.chkXor.Checked && isDataIncoming)
					{
						result += data[i].ToString() + (checkSumResult ? "[OK]" : "[ERR]");
					}
					else
					{
						result += data[i].ToString();
					}
				}
			}
			return result;
		}

		protected override bool ProcessCmdKey(ref Message message, Keys keys)
		{
			// Ctrl+S toggles the settings panel at most once per 500 ms; returning false lets
			// every key, Ctrl+S included, go on through normal processing.
			if (keys == (Keys.S | Keys.Control))
			{
				TimeSpan diff = DateTime.Now - this.lastViewed;
				if (diff.TotalMilliseconds > 500 || diff.TotalMinutes > 1)//me want no key spam
				{
					this.lastViewed = DateTime.Now;
					pictureBox1_Click(null, null);
				}
				return false;
			}
			return false;
		}


		/// <summary>
		/// Collects, in list order, the replies of all rules whose pattern matches the
		/// dot-separated frame. A rule naming a predecessor is kept only if that rule already fired
		/// for this input; otherwise the dictionary lookup throws and the catch skips it. For
		/// 2.22.13, Accept Delete can yield 33 while Accept Job does not match, 22 not being 20,
		/// 21, 27 or 29, so the two rules chained behind it add nothing.
		/// </summary>
		private List<string> getResponseStrings(string input)
		{
			List<string> resultList = new List<string>();
			Dictionary<int, AutoReplyRule> dict = new Dictionary<int, AutoReplyRule>();
			foreach (AutoReplyRule rule in this.autoTruckResponseRules)
			{
				// The pattern is compiled anew for every rule on every frame.
				Regex pattern = new Regex(rule.Rule);
				if (pattern.IsMatch(input))
				{
					try
					{
						if (rule.SendAfterRuleId != -1 && dict[rule.SendAfterRuleId].RuleId != rule.SendAfterRuleId)
						{
							continue;
						}
					}catch (Exception)
					{
						continue;// if key not found
					}
					
					resultList.Add(rule.Reply);
					dict.Add(rule.RuleId, rule);
				}
			}
			return resultList;
		}

		private string getPlainDotSeparatedStringFromByteArr(byte[] bytes)
		{
			// Writes each byte in decimal followed by a dot, then removes the trailing dot, so
			// 2,22,13 gives "2.22.13".
			string result = string.Empty;
			foreach (byte b in bytes)
			{
				result += b.ToString() + ".";
			}
			return result.Remove(result.Length - 1);
		}

		/// <summary>
		/// Selects the first item whose text equals the given value and leaves the selection
		/// unchanged when none does; used for saved language, parity and stop-bit names such as
		/// "None" or "One".
		/// </summary>
		private void selectComboPortWithContent(ComboBox cmb, object item)
		{
			for (int i=0;i< cmb.Items.Count;i++)
			{
				if(cmb.Items[i].ToString().Equals(item))
				{
					cmb.SelectedIndex = i;
					return;
				}
			}
		}

		/// <summary>
		/// Matches on the visible tab header: "ASCII", "Normal" or "BYTE".
		/// </summary>
		private void selectTabWithHeader(TabControl tabControl,string header)
		{
			for (int i=0;i< tabControl.TabCount;i++)
			{
				if(tabControl.TabPages[i].Text.Equals(header))
				{
					tabControl.SelectedIndex = i;
					return;
				}
			}
		}
		
		/// <summary>
		/// Reads the XML settings file and pushes each saved value into its control; any exception
		/// is written to the console and reported as false, so the caller opens no port. DTD
		/// processing is prohibited and XmlResolver is null, so a file containing a DOCTYPE fails
		/// to load instead of being processed.
		/// </summary>
		private bool load(string path)
		{
			if(!File.Exists(saveFile)) return false;
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(SaveModel));
				Stream openFileStream = new FileStream(saveFile, FileMode.Open, FileAccess.Read, FileShare.Read);
				XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
				SaveModel modelLoaded;
				using (XmlReader reader = XmlReader.Create(openFileStream, readerSettings))
				{
					modelLoaded = (SaveModel)serializer.Deserialize(reader);
				}
				openFileStream.Close();
				//setting values to program
				this.cmbRolle.Text = modelLoaded.ActiveRole;
				selectTabWithHeader(this.tabDataView, modelLoaded.ActiveTab);
				this.autoReplyCB.Checked = modelLoaded.AutoResponse;
				this.baudRateCB.Text = modelLoaded.BR;
				this.byteSizeTB.Text = modelLoaded.ByteSize;
				this.comboComPort.Text = modelLoaded.ComPort;
				this.transTruckCodesCB.Checked = modelLoaded.Details;
				this.endCharTB.Text = modelLoaded.End;
				selectComboPortWithContent(this.comboLanguage, modelLoaded.Language);
				this.txtPlace1.Text = modelLoaded.LongOrderPayload1;
				this.txtPlace2.Text = modelLoaded.LongOrderPayload2;
				this.txtPlace3.Text = modelLoaded.LongOrderPayload3;
				this.txtPlace4.Text = modelLoaded.LongOrderPayload4;
				this.txtPlace5.Text = modelLoaded.LongOrderPayload5;
				this.txtCmdNumberRealTelegramm1.Text = modelLoaded.LongOrderType1;
				this.txtCmdNumberRealTelegramm2.Text = modelLoaded.LongOrderType2;
				this.txtCmdNumberRealTelegramm3.Text = modelLoaded.LongOrderType3;
				this.txtCmdNumberRealTelegramm4.Text = modelLoaded.LongOrderType4;
				this.txtCmdNumberRealTelegramm5.Text = modelLoaded.LongOrderType5;
				selectComboPortWithContent(this.parityCB, modelLoaded.Parity);
				selectComboPortWithContent(this.stopBitsCB, modelLoaded.SB);
				// The saved selection arrays replace the current ones and take effect the next
				// time cmbRolle_SelectedIndexChanged runs.
				this.vehicleRoleComboBoxSavedIndex = modelLoaded.VehicleRoleComboBoxSavedIndex;
				this.terminalRoleComboBoxSavedIndex = modelLoaded.TerminalRoleComboBoxSavedIndex;
				this.startCharTB.Text = modelLoaded.Start;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Captures the control texts and selection memories into a SaveModel and writes it as XML
		/// to path, replacing any earlier file; write errors are shown in a message box.
		/// </summary>
		private void save(string path)
		{
			SaveModel model = new SaveModel()
			{
				ActiveRole = this.cmbRolle.Text,
				ActiveTab = this.tabDataView.SelectedTab.Text,
				AutoResponse = this.autoReplyCB.Checked,
				BR = this.baudRateCB.Text,
				ByteSize = this.byteSizeTB.Text,
				ComPort = this.comboComPort.Text,
				Details = this.transTruckCodesCB.Checked,
				End = this.endCharTB.Text,
				Language = this.comboLanguage.Text,
				LongOrderPayload1 = this.txtPlace1.Text,
				LongOrderPayload2 = this.txtPlace2.Text,
				LongOrderPayload3 = this.txtPlace3.Text,
				LongOrderPayload4 = this.txtPlace4.Text,
				LongOrderPayload5 = this.txtPlace5.Text,
				LongOrderType1 = this.txtCmdNumberRealTelegramm1.Text,
				LongOrderType2 = this.txtCmdNumberRealTelegramm2.Text,
				LongOrderType3 = this.txtCmdNumberRealTelegramm3.Text,
				LongOrderType4 = this.txtCmdNumberRealTelegramm4.Text,
				LongOrderType5 = this.txtCmdNumberRealTelegramm5.Text,
				VehicleRoleComboBoxSavedIndex = this.vehicleRoleComboBoxSavedIndex,
				TerminalRoleComboBoxSavedIndex = this.terminalRoleComboBoxSavedIndex,
				Parity = this.parityCB.Text,
				SB = this.stopBitsCB.Text,
				Start = this.startCharTB.Text
			};
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(SaveModel));
				Stream openStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None);
				serializer.Serialize(openStream, model);
				openStream.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Remembers each telegram combo's selection for the active role, keyed by control name;
		/// the Extended Truck role (index 2) keeps none.
		/// </summary>
		private void cmbTelegramm_SelectedIndexChanged(object sender, EventArgs e)
		{
			var cmbTelegramm = sender as ComboBox;
			if (cmbTelegramm == null)
			{
				return;
			}
			if(cmbRolle.SelectedIndex == 0)
			{
				switch (cmbTelegramm.Name)
				{
					case "cmbTelegramm1":
						this.terminalRoleComboBoxSavedIndex[0] = cmbTelegramm.SelectedIndex;
						break;
					case "cmbTelegramm2":
						this.terminalRoleComboBoxSavedIndex[1] = cmbTelegramm.SelectedIndex;
						break;
					case "cmbTelegramm3":
						this.terminalRoleComboBoxSavedIndex[2] = cmbTelegramm.SelectedIndex;
						break;
					case "cmbTelegramm4":
						this.terminalRoleComboBoxSavedIndex[3] = cmbTelegramm.SelectedIndex;
						break;
					case "cmbTelegramm5":
						this.terminalRoleComboBoxSavedIndex[4] = cmbTelegramm.SelectedIndex;
						break;
				}
			}
			if (cmbRolle.SelectedIndex == 1)
			{
				switch (cmbTelegramm.Name)
				{
					case "cmbTelegramm1":
						this.vehicleRoleComboBoxSavedIndex[0] = cmbTelegramm.SelectedIndex;
						break;
					case "cmbTelegramm2":
						this.vehicleRoleComboBoxSavedIndex[1] = cmbTelegramm.SelectedIndex;
						break;
					case "cmbTelegramm3":
						this.vehicleRoleComboBoxSavedIndex[2] = cmbTelegramm.SelectedIndex;
						break;
					case "cmbTelegramm4":
						this.vehicleRoleComboBoxSavedIndex[3] = cmbTelegramm.SelectedIndex;
						break;
					case "cmbTelegramm5":
						this.vehicleRoleComboBoxSavedIndex[4] = cmbTelegramm.SelectedIndex;
						break;
				}
			}
		}

		/// <summary>
		/// Shows the save notice in the status line, writes saveFile and starts a three-second
		/// Windows Forms timer whose tick restores the normal status text.
		/// </summary>
		private void save_Click(object sender, EventArgs e)
		{
			lblModus.Text = DisplayLanguage.Instance.getTextFromKey("saveStatusText");
			this.save(saveFile);
			displayTimer = new System.Windows.Forms.Timer();
			displayTimer.Interval = 3000;
			displayTimer.Tick += new System.EventHandler(updateStatusBar);
			displayTimer.Enabled = true;
		}

		/// <summary>
		/// Tick handler: rebuilds the status line, then stops and disposes the timer so it fires
		/// only once.
		/// </summary>
		private void updateStatusBar(object sender, System.EventArgs e) {
			updateStatusBar();
			displayTimer.Enabled = false;
			displayTimer.Dispose();
		}
		#endregion
	}
}
