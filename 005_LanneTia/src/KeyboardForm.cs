/*
 * An on-screen touch keyboard dialog for editing a single text or numeric value. The constructor
 * stores a caption, the starting text, a reset text, three layout flags and the owning main form.
 * Load then aligns the form with that form, loads the button images and fills the text box. Every
 * character button goes through sendKey, which splices the character in at the caret, and setText,
 * which writes the text and places the caret. OK and Cancel carry a DialogResult, so they close
 * the form when it is shown modally; getValue then reads whatever the text box holds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace LanneTia
{
    /// <summary>
    /// Digit buttons start visible and letter buttons start hidden, so the form always opens in the
    /// numeric layout; cmdAbc123 swaps the two sets.
    /// </summary>
    public class KeyboardForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// When true, Load hides the ABC/123 toggle, so the letter buttons can never be brought up
        /// from this form.
        /// </summary>
        private bool onlyNumbers;
        /// <summary>
        /// Read only in Load, to line this form up with the main form's right edge and top.
        /// </summary>
        private MainForm MainF;
        /// <summary>
        /// Starting text for TBResult, shown with the caret at its end; Load reads its Length, so
        /// it must not be null.
        /// </summary>
        private string actValue;
        /// <summary>
        /// Text restored by cmdClearAll_Click, whose caret position is this string's Length, so it
        /// must not be null.
        /// </summary>
        private string defaultValue;
        private string valueName;
        /// <summary>
        /// Controls the point button in both layouts, both at load and on every ABC/123 switch.
        /// </summary>
        private bool pointAllowed;
        /// <summary>
        /// Controls the +/- button, which only ever appears in the numeric layout.
        /// </summary>
        private bool plusMinusAllowed;

        private System.Windows.Forms.Label lblYellow;
        private System.Windows.Forms.Label lblGray;
        private System.Windows.Forms.PictureBox picExit;
        private System.Windows.Forms.Button cmd1;
        private System.Windows.Forms.Button cmd2;
        private System.Windows.Forms.Button cmd3;
        private System.Windows.Forms.Button cmd4;
        private System.Windows.Forms.Button cmd5;
        private System.Windows.Forms.Button cmd6;
        private System.Windows.Forms.Button cmd9;
        private System.Windows.Forms.Button cmd7;
        private System.Windows.Forms.Button cmd8;
        private System.Windows.Forms.Button cmd0;
        private System.Windows.Forms.Button cmdA;
        private System.Windows.Forms.Button cmdB;
        private System.Windows.Forms.Button cmdC;
        private System.Windows.Forms.Button cmdD;
        private System.Windows.Forms.Button cmdE;
        private System.Windows.Forms.Button cmdG;
        private System.Windows.Forms.Button cmdI;
        private System.Windows.Forms.Button cmdF;
        private System.Windows.Forms.Button cmdH;
        private System.Windows.Forms.Button cmdJ;
        private System.Windows.Forms.Button cmdM;
        private System.Windows.Forms.Button cmdO;
        private System.Windows.Forms.Button cmdK;
        private System.Windows.Forms.Button cmdN;
        private System.Windows.Forms.Button cmdL;
        private System.Windows.Forms.Button cmdQ;
        private System.Windows.Forms.Button cmdT;
        private System.Windows.Forms.Button cmdP;
        private System.Windows.Forms.Button cmdS;
        private System.Windows.Forms.Button cmdR;
        private System.Windows.Forms.Button cmdX;
        private System.Windows.Forms.Button cmdW;
        private System.Windows.Forms.Button cmdV;
        private System.Windows.Forms.Button cmdY;
        private System.Windows.Forms.Button cmdU;
        private System.Windows.Forms.Button cmdZ;
        private System.Windows.Forms.Button cmdClear;
        private System.Windows.Forms.Button cmdAbc123;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdBack;
        private System.Windows.Forms.Button cmdClearAll;
        private System.Windows.Forms.Button cmdPointNumbers;
        private System.Windows.Forms.Button cmdPointAbc;
        private System.Windows.Forms.TextBox TBResult;
        private System.Windows.Forms.Label LBValueName;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdPlusMinus;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Only stores the arguments; nothing reads them until the Load event and the click
        /// handlers, which run after InitializeComponent has created the controls.
        /// </summary>
        public KeyboardForm(string valueName, string actValue, string defaultValue, bool onlyNumbers, bool pointAllowed, bool plusMinusAllowed, MainForm MainF)
        {
            this.valueName = valueName;
            this.actValue = actValue;
            this.defaultValue = defaultValue;
            this.onlyNumbers = onlyNumbers;
            this.pointAllowed = pointAllowed;
            this.plusMinusAllowed = plusMinusAllowed;
            this.MainF = MainF;
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // InitializeComponent never assigns components, so this branch does nothing here; the
            // controls in Controls are disposed by base.Dispose.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblYellow = new System.Windows.Forms.Label();
            this.lblGray = new System.Windows.Forms.Label();
            this.picExit = new System.Windows.Forms.PictureBox();
            this.cmd1 = new System.Windows.Forms.Button();
            this.cmd2 = new System.Windows.Forms.Button();
            this.cmd3 = new System.Windows.Forms.Button();
            this.cmd4 = new System.Windows.Forms.Button();
            this.cmd5 = new System.Windows.Forms.Button();
            this.cmd6 = new System.Windows.Forms.Button();
            this.cmd9 = new System.Windows.Forms.Button();
            this.cmd7 = new System.Windows.Forms.Button();
            this.cmd8 = new System.Windows.Forms.Button();
            this.cmd0 = new System.Windows.Forms.Button();
            this.cmdA = new System.Windows.Forms.Button();
            this.cmdB = new System.Windows.Forms.Button();
            this.cmdC = new System.Windows.Forms.Button();
            this.cmdD = new System.Windows.Forms.Button();
            this.cmdE = new System.Windows.Forms.Button();
            this.cmdG = new System.Windows.Forms.Button();
            this.cmdI = new System.Windows.Forms.Button();
            this.cmdF = new System.Windows.Forms.Button();
            this.cmdH = new System.Windows.Forms.Button();
            this.cmdJ = new System.Windows.Forms.Button();
            this.cmdM = new System.Windows.Forms.Button();
            this.cmdO = new System.Windows.Forms.Button();
            this.cmdK = new System.Windows.Forms.Button();
            this.cmdN = new System.Windows.Forms.Button();
            this.cmdL = new System.Windows.Forms.Button();
            this.cmdQ = new System.Windows.Forms.Button();
            this.cmdT = new System.Windows.Forms.Button();
            this.cmdP = new System.Windows.Forms.Button();
            this.cmdS = new System.Windows.Forms.Button();
            this.cmdR = new System.Windows.Forms.Button();
            this.cmdX = new System.Windows.Forms.Button();
            this.cmdW = new System.Windows.Forms.Button();
            this.cmdV = new System.Windows.Forms.Button();
            this.cmdY = new System.Windows.Forms.Button();
            this.cmdU = new System.Windows.Forms.Button();
            this.cmdZ = new System.Windows.Forms.Button();
            this.cmdClear = new System.Windows.Forms.Button();
            this.cmdAbc123 = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdBack = new System.Windows.Forms.Button();
            this.cmdClearAll = new System.Windows.Forms.Button();
            this.cmdPointNumbers = new System.Windows.Forms.Button();
            this.cmdPointAbc = new System.Windows.Forms.Button();
            this.TBResult = new System.Windows.Forms.TextBox();
            this.LBValueName = new System.Windows.Forms.Label();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdPlusMinus = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picExit)).BeginInit();
            this.SuspendLayout();
            // 
            // lblYellow
            // 
            this.lblYellow.BackColor = System.Drawing.Color.Gold;
            this.lblYellow.Location = new System.Drawing.Point(0, 0);
            this.lblYellow.Name = "lblYellow";
            this.lblYellow.Size = new System.Drawing.Size(16, 600);
            this.lblYellow.TabIndex = 0;
            // 
            // lblGray
            // 
            this.lblGray.BackColor = System.Drawing.Color.Silver;
            this.lblGray.Location = new System.Drawing.Point(16, 88);
            this.lblGray.Name = "lblGray";
            this.lblGray.Size = new System.Drawing.Size(344, 8);
            this.lblGray.TabIndex = 1;
            // 
            // picExit
            // 
            this.picExit.Location = new System.Drawing.Point(744, 8);
            this.picExit.Name = "picExit";
            this.picExit.Size = new System.Drawing.Size(32, 32);
            this.picExit.TabIndex = 2;
            this.picExit.TabStop = false;
            // 
            // cmd1
            // 
            this.cmd1.BackColor = System.Drawing.Color.LightGray;
            this.cmd1.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmd1.Location = new System.Drawing.Point(32, 144);
            this.cmd1.Name = "cmd1";
            this.cmd1.Size = new System.Drawing.Size(64, 64);
            this.cmd1.TabIndex = 11;
            this.cmd1.Text = "1";
            this.cmd1.UseVisualStyleBackColor = true;
            this.cmd1.Click += new System.EventHandler(this.cmd1_Click);
            // 
            // cmd2
            // 
            this.cmd2.BackColor = System.Drawing.Color.LightGray;
            this.cmd2.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmd2.Location = new System.Drawing.Point(104, 144);
            this.cmd2.Name = "cmd2";
            this.cmd2.Size = new System.Drawing.Size(64, 64);
            this.cmd2.TabIndex = 10;
            this.cmd2.Text = "2";
            this.cmd2.UseVisualStyleBackColor = true;
            this.cmd2.Click += new System.EventHandler(this.cmd2_Click);
            // 
            // cmd3
            // 
            this.cmd3.BackColor = System.Drawing.Color.LightGray;
            this.cmd3.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmd3.Location = new System.Drawing.Point(176, 144);
            this.cmd3.Name = "cmd3";
            this.cmd3.Size = new System.Drawing.Size(64, 64);
            this.cmd3.TabIndex = 12;
            this.cmd3.Text = "3";
            this.cmd3.UseVisualStyleBackColor = true;
            this.cmd3.Click += new System.EventHandler(this.cmd3_Click);
            // 
            // cmd4
            // 
            this.cmd4.BackColor = System.Drawing.Color.LightGray;
            this.cmd4.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmd4.Location = new System.Drawing.Point(32, 216);
            this.cmd4.Name = "cmd4";
            this.cmd4.Size = new System.Drawing.Size(64, 64);
            this.cmd4.TabIndex = 14;
            this.cmd4.Text = "4";
            this.cmd4.UseVisualStyleBackColor = true;
            this.cmd4.Click += new System.EventHandler(this.cmd4_Click);
            // 
            // cmd5
            // 
            this.cmd5.BackColor = System.Drawing.Color.LightGray;
            this.cmd5.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmd5.Location = new System.Drawing.Point(104, 216);
            this.cmd5.Name = "cmd5";
            this.cmd5.Size = new System.Drawing.Size(64, 64);
            this.cmd5.TabIndex = 13;
            this.cmd5.Text = "5";
            this.cmd5.UseVisualStyleBackColor = true;
            this.cmd5.Click += new System.EventHandler(this.cmd5_Click);
            // 
            // cmd6
            // 
            this.cmd6.BackColor = System.Drawing.Color.LightGray;
            this.cmd6.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmd6.Location = new System.Drawing.Point(176, 216);
            this.cmd6.Name = "cmd6";
            this.cmd6.Size = new System.Drawing.Size(64, 64);
            this.cmd6.TabIndex = 6;
            this.cmd6.Text = "6";
            this.cmd6.UseVisualStyleBackColor = true;
            this.cmd6.Click += new System.EventHandler(this.cmd6_Click);
            // 
            // cmd9
            // 
            this.cmd9.BackColor = System.Drawing.Color.LightGray;
            this.cmd9.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmd9.Location = new System.Drawing.Point(176, 288);
            this.cmd9.Name = "cmd9";
            this.cmd9.Size = new System.Drawing.Size(64, 64);
            this.cmd9.TabIndex = 5;
            this.cmd9.Text = "9";
            this.cmd9.UseVisualStyleBackColor = true;
            this.cmd9.Click += new System.EventHandler(this.cmd9_Click);
            // 
            // cmd7
            // 
            this.cmd7.BackColor = System.Drawing.Color.LightGray;
            this.cmd7.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmd7.Location = new System.Drawing.Point(32, 288);
            this.cmd7.Name = "cmd7";
            this.cmd7.Size = new System.Drawing.Size(64, 64);
            this.cmd7.TabIndex = 7;
            this.cmd7.Text = "7";
            this.cmd7.UseVisualStyleBackColor = true;
            this.cmd7.Click += new System.EventHandler(this.cmd7_Click);
            // 
            // cmd8
            // 
            this.cmd8.BackColor = System.Drawing.Color.LightGray;
            this.cmd8.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmd8.Location = new System.Drawing.Point(104, 288);
            this.cmd8.Name = "cmd8";
            this.cmd8.Size = new System.Drawing.Size(64, 64);
            this.cmd8.TabIndex = 9;
            this.cmd8.Text = "8";
            this.cmd8.UseVisualStyleBackColor = true;
            this.cmd8.Click += new System.EventHandler(this.cmd8_Click);
            // 
            // cmd0
            // 
            this.cmd0.BackColor = System.Drawing.Color.LightGray;
            this.cmd0.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmd0.Location = new System.Drawing.Point(104, 360);
            this.cmd0.Name = "cmd0";
            this.cmd0.Size = new System.Drawing.Size(64, 64);
            this.cmd0.TabIndex = 8;
            this.cmd0.Text = "0";
            this.cmd0.UseVisualStyleBackColor = true;
            this.cmd0.Click += new System.EventHandler(this.cmd0_Click);
            // 
            // cmdA
            // 
            this.cmdA.BackColor = System.Drawing.Color.LightGray;
            this.cmdA.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdA.Location = new System.Drawing.Point(32, 104);
            this.cmdA.Name = "cmdA";
            this.cmdA.Size = new System.Drawing.Size(40, 40);
            this.cmdA.TabIndex = 31;
            this.cmdA.Text = "A";
            this.cmdA.UseVisualStyleBackColor = true;
            this.cmdA.Visible = false;
            this.cmdA.Click += new System.EventHandler(this.cmdA_Click);
            // 
            // cmdB
            // 
            this.cmdB.BackColor = System.Drawing.Color.LightGray;
            this.cmdB.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdB.Location = new System.Drawing.Point(88, 104);
            this.cmdB.Name = "cmdB";
            this.cmdB.Size = new System.Drawing.Size(40, 40);
            this.cmdB.TabIndex = 32;
            this.cmdB.Text = "B";
            this.cmdB.UseVisualStyleBackColor = true;
            this.cmdB.Visible = false;
            this.cmdB.Click += new System.EventHandler(this.cmdB_Click);
            // 
            // cmdC
            // 
            this.cmdC.BackColor = System.Drawing.Color.LightGray;
            this.cmdC.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdC.Location = new System.Drawing.Point(144, 104);
            this.cmdC.Name = "cmdC";
            this.cmdC.Size = new System.Drawing.Size(40, 40);
            this.cmdC.TabIndex = 33;
            this.cmdC.Text = "C";
            this.cmdC.UseVisualStyleBackColor = true;
            this.cmdC.Visible = false;
            this.cmdC.Click += new System.EventHandler(this.cmdC_Click);
            // 
            // cmdD
            // 
            this.cmdD.BackColor = System.Drawing.Color.LightGray;
            this.cmdD.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdD.Location = new System.Drawing.Point(200, 104);
            this.cmdD.Name = "cmdD";
            this.cmdD.Size = new System.Drawing.Size(40, 40);
            this.cmdD.TabIndex = 28;
            this.cmdD.Text = "D";
            this.cmdD.UseVisualStyleBackColor = true;
            this.cmdD.Visible = false;
            this.cmdD.Click += new System.EventHandler(this.cmdD_Click);
            // 
            // cmdE
            // 
            this.cmdE.BackColor = System.Drawing.Color.LightGray;
            this.cmdE.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdE.Location = new System.Drawing.Point(32, 160);
            this.cmdE.Name = "cmdE";
            this.cmdE.Size = new System.Drawing.Size(40, 40);
            this.cmdE.TabIndex = 29;
            this.cmdE.Text = "E";
            this.cmdE.UseVisualStyleBackColor = true;
            this.cmdE.Visible = false;
            this.cmdE.Click += new System.EventHandler(this.cmdE_Click);
            // 
            // cmdG
            // 
            this.cmdG.BackColor = System.Drawing.Color.LightGray;
            this.cmdG.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdG.Location = new System.Drawing.Point(144, 160);
            this.cmdG.Name = "cmdG";
            this.cmdG.Size = new System.Drawing.Size(40, 40);
            this.cmdG.TabIndex = 30;
            this.cmdG.Text = "G";
            this.cmdG.UseVisualStyleBackColor = true;
            this.cmdG.Visible = false;
            this.cmdG.Click += new System.EventHandler(this.cmdG_Click);
            // 
            // cmdI
            // 
            this.cmdI.BackColor = System.Drawing.Color.LightGray;
            this.cmdI.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdI.Location = new System.Drawing.Point(32, 216);
            this.cmdI.Name = "cmdI";
            this.cmdI.Size = new System.Drawing.Size(40, 40);
            this.cmdI.TabIndex = 34;
            this.cmdI.Text = "I";
            this.cmdI.UseVisualStyleBackColor = true;
            this.cmdI.Visible = false;
            this.cmdI.Click += new System.EventHandler(this.cmdI_Click);
            // 
            // cmdF
            // 
            this.cmdF.BackColor = System.Drawing.Color.LightGray;
            this.cmdF.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdF.Location = new System.Drawing.Point(88, 160);
            this.cmdF.Name = "cmdF";
            this.cmdF.Size = new System.Drawing.Size(40, 40);
            this.cmdF.TabIndex = 38;
            this.cmdF.Text = "F";
            this.cmdF.UseVisualStyleBackColor = true;
            this.cmdF.Visible = false;
            this.cmdF.Click += new System.EventHandler(this.cmdF_Click);
            // 
            // cmdH
            // 
            this.cmdH.BackColor = System.Drawing.Color.LightGray;
            this.cmdH.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdH.Location = new System.Drawing.Point(200, 160);
            this.cmdH.Name = "cmdH";
            this.cmdH.Size = new System.Drawing.Size(40, 40);
            this.cmdH.TabIndex = 39;
            this.cmdH.Text = "H";
            this.cmdH.UseVisualStyleBackColor = true;
            this.cmdH.Visible = false;
            this.cmdH.Click += new System.EventHandler(this.cmdH_Click);
            // 
            // cmdJ
            // 
            this.cmdJ.BackColor = System.Drawing.Color.LightGray;
            this.cmdJ.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdJ.Location = new System.Drawing.Point(88, 216);
            this.cmdJ.Name = "cmdJ";
            this.cmdJ.Size = new System.Drawing.Size(40, 40);
            this.cmdJ.TabIndex = 40;
            this.cmdJ.Text = "J";
            this.cmdJ.UseVisualStyleBackColor = true;
            this.cmdJ.Visible = false;
            this.cmdJ.Click += new System.EventHandler(this.cmdJ_Click);
            // 
            // cmdM
            // 
            this.cmdM.BackColor = System.Drawing.Color.LightGray;
            this.cmdM.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdM.Location = new System.Drawing.Point(32, 272);
            this.cmdM.Name = "cmdM";
            this.cmdM.Size = new System.Drawing.Size(40, 40);
            this.cmdM.TabIndex = 35;
            this.cmdM.Text = "M";
            this.cmdM.UseVisualStyleBackColor = true;
            this.cmdM.Visible = false;
            this.cmdM.Click += new System.EventHandler(this.cmdM_Click);
            // 
            // cmdO
            // 
            this.cmdO.BackColor = System.Drawing.Color.LightGray;
            this.cmdO.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdO.Location = new System.Drawing.Point(144, 272);
            this.cmdO.Name = "cmdO";
            this.cmdO.Size = new System.Drawing.Size(40, 40);
            this.cmdO.TabIndex = 36;
            this.cmdO.Text = "O";
            this.cmdO.UseVisualStyleBackColor = true;
            this.cmdO.Visible = false;
            this.cmdO.Click += new System.EventHandler(this.cmdO_Click);
            // 
            // cmdK
            // 
            this.cmdK.BackColor = System.Drawing.Color.LightGray;
            this.cmdK.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdK.Location = new System.Drawing.Point(144, 216);
            this.cmdK.Name = "cmdK";
            this.cmdK.Size = new System.Drawing.Size(40, 40);
            this.cmdK.TabIndex = 37;
            this.cmdK.Text = "K";
            this.cmdK.UseVisualStyleBackColor = true;
            this.cmdK.Visible = false;
            this.cmdK.Click += new System.EventHandler(this.cmdK_Click);
            // 
            // cmdN
            // 
            this.cmdN.BackColor = System.Drawing.Color.LightGray;
            this.cmdN.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdN.Location = new System.Drawing.Point(88, 272);
            this.cmdN.Name = "cmdN";
            this.cmdN.Size = new System.Drawing.Size(40, 40);
            this.cmdN.TabIndex = 18;
            this.cmdN.Text = "N";
            this.cmdN.UseVisualStyleBackColor = true;
            this.cmdN.Visible = false;
            this.cmdN.Click += new System.EventHandler(this.cmdN_Click);
            // 
            // cmdL
            // 
            this.cmdL.BackColor = System.Drawing.Color.LightGray;
            this.cmdL.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdL.Location = new System.Drawing.Point(200, 216);
            this.cmdL.Name = "cmdL";
            this.cmdL.Size = new System.Drawing.Size(40, 40);
            this.cmdL.TabIndex = 19;
            this.cmdL.Text = "L";
            this.cmdL.UseVisualStyleBackColor = true;
            this.cmdL.Visible = false;
            this.cmdL.Click += new System.EventHandler(this.cmdL_Click);
            // 
            // cmdQ
            // 
            this.cmdQ.BackColor = System.Drawing.Color.LightGray;
            this.cmdQ.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdQ.Location = new System.Drawing.Point(32, 328);
            this.cmdQ.Name = "cmdQ";
            this.cmdQ.Size = new System.Drawing.Size(40, 40);
            this.cmdQ.TabIndex = 20;
            this.cmdQ.Text = "Q";
            this.cmdQ.UseVisualStyleBackColor = true;
            this.cmdQ.Visible = false;
            this.cmdQ.Click += new System.EventHandler(this.cmdQ_Click);
            // 
            // cmdT
            // 
            this.cmdT.BackColor = System.Drawing.Color.LightGray;
            this.cmdT.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdT.Location = new System.Drawing.Point(200, 328);
            this.cmdT.Name = "cmdT";
            this.cmdT.Size = new System.Drawing.Size(40, 40);
            this.cmdT.TabIndex = 15;
            this.cmdT.Text = "T";
            this.cmdT.UseVisualStyleBackColor = true;
            this.cmdT.Visible = false;
            this.cmdT.Click += new System.EventHandler(this.cmdT_Click);
            // 
            // cmdP
            // 
            this.cmdP.BackColor = System.Drawing.Color.LightGray;
            this.cmdP.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdP.Location = new System.Drawing.Point(200, 272);
            this.cmdP.Name = "cmdP";
            this.cmdP.Size = new System.Drawing.Size(40, 40);
            this.cmdP.TabIndex = 16;
            this.cmdP.Text = "P";
            this.cmdP.UseVisualStyleBackColor = true;
            this.cmdP.Visible = false;
            this.cmdP.Click += new System.EventHandler(this.cmdP_Click);
            // 
            // cmdS
            // 
            this.cmdS.BackColor = System.Drawing.Color.LightGray;
            this.cmdS.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdS.Location = new System.Drawing.Point(144, 328);
            this.cmdS.Name = "cmdS";
            this.cmdS.Size = new System.Drawing.Size(40, 40);
            this.cmdS.TabIndex = 17;
            this.cmdS.Text = "S";
            this.cmdS.UseVisualStyleBackColor = true;
            this.cmdS.Visible = false;
            this.cmdS.Click += new System.EventHandler(this.cmdS_Click);
            // 
            // cmdR
            // 
            this.cmdR.BackColor = System.Drawing.Color.LightGray;
            this.cmdR.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdR.Location = new System.Drawing.Point(88, 328);
            this.cmdR.Name = "cmdR";
            this.cmdR.Size = new System.Drawing.Size(40, 40);
            this.cmdR.TabIndex = 21;
            this.cmdR.Text = "R";
            this.cmdR.UseVisualStyleBackColor = true;
            this.cmdR.Visible = false;
            this.cmdR.Click += new System.EventHandler(this.cmdR_Click);
            // 
            // cmdX
            // 
            this.cmdX.BackColor = System.Drawing.Color.LightGray;
            this.cmdX.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdX.Location = new System.Drawing.Point(200, 384);
            this.cmdX.Name = "cmdX";
            this.cmdX.Size = new System.Drawing.Size(40, 40);
            this.cmdX.TabIndex = 25;
            this.cmdX.Text = "X";
            this.cmdX.UseVisualStyleBackColor = true;
            this.cmdX.Visible = false;
            this.cmdX.Click += new System.EventHandler(this.cmdX_Click);
            // 
            // cmdW
            // 
            this.cmdW.BackColor = System.Drawing.Color.LightGray;
            this.cmdW.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdW.Location = new System.Drawing.Point(144, 384);
            this.cmdW.Name = "cmdW";
            this.cmdW.Size = new System.Drawing.Size(40, 40);
            this.cmdW.TabIndex = 26;
            this.cmdW.Text = "W";
            this.cmdW.UseVisualStyleBackColor = true;
            this.cmdW.Visible = false;
            this.cmdW.Click += new System.EventHandler(this.cmdW_Click);
            // 
            // cmdV
            // 
            this.cmdV.BackColor = System.Drawing.Color.LightGray;
            this.cmdV.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdV.Location = new System.Drawing.Point(88, 384);
            this.cmdV.Name = "cmdV";
            this.cmdV.Size = new System.Drawing.Size(40, 40);
            this.cmdV.TabIndex = 27;
            this.cmdV.Text = "V";
            this.cmdV.UseVisualStyleBackColor = true;
            this.cmdV.Visible = false;
            this.cmdV.Click += new System.EventHandler(this.cmdV_Click);
            // 
            // cmdY
            // 
            this.cmdY.BackColor = System.Drawing.Color.LightGray;
            this.cmdY.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdY.Location = new System.Drawing.Point(32, 440);
            this.cmdY.Name = "cmdY";
            this.cmdY.Size = new System.Drawing.Size(40, 40);
            this.cmdY.TabIndex = 22;
            this.cmdY.Text = "Y";
            this.cmdY.UseVisualStyleBackColor = true;
            this.cmdY.Visible = false;
            this.cmdY.Click += new System.EventHandler(this.cmdY_Click);
            // 
            // cmdU
            // 
            this.cmdU.BackColor = System.Drawing.Color.LightGray;
            this.cmdU.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdU.Location = new System.Drawing.Point(32, 384);
            this.cmdU.Name = "cmdU";
            this.cmdU.Size = new System.Drawing.Size(40, 40);
            this.cmdU.TabIndex = 23;
            this.cmdU.Text = "U";
            this.cmdU.UseVisualStyleBackColor = true;
            this.cmdU.Visible = false;
            this.cmdU.Click += new System.EventHandler(this.cmdU_Click);
            // 
            // cmdZ
            // 
            this.cmdZ.BackColor = System.Drawing.Color.LightGray;
            this.cmdZ.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdZ.Location = new System.Drawing.Point(88, 440);
            this.cmdZ.Name = "cmdZ";
            this.cmdZ.Size = new System.Drawing.Size(40, 40);
            this.cmdZ.TabIndex = 24;
            this.cmdZ.Text = "Z";
            this.cmdZ.UseVisualStyleBackColor = true;
            this.cmdZ.Visible = false;
            this.cmdZ.Click += new System.EventHandler(this.cmdZ_Click);
            // 
            // cmdClear
            // 
            this.cmdClear.BackColor = System.Drawing.Color.LightGray;
            this.cmdClear.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdClear.Location = new System.Drawing.Point(328, 216);
            this.cmdClear.Name = "cmdClear";
            this.cmdClear.Size = new System.Drawing.Size(64, 48);
            this.cmdClear.TabIndex = 8;
            this.cmdClear.UseVisualStyleBackColor = true;
            this.cmdClear.Click += new System.EventHandler(this.cmdClear_Click);
            // 
            // cmdAbc123
            // 
            this.cmdAbc123.BackColor = System.Drawing.Color.LightGray;
            this.cmdAbc123.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdAbc123.Location = new System.Drawing.Point(304, 384);
            this.cmdAbc123.Name = "cmdAbc123";
            this.cmdAbc123.Size = new System.Drawing.Size(96, 40);
            this.cmdAbc123.TabIndex = 41;
            this.cmdAbc123.Text = "ABC";
            this.cmdAbc123.UseVisualStyleBackColor = true;
            this.cmdAbc123.Click += new System.EventHandler(this.cmdAbc123_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.BackColor = System.Drawing.Color.LightGray;
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdOK.Location = new System.Drawing.Point(320, 464);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(80, 48);
            this.cmdOK.TabIndex = 8;
            this.cmdOK.UseVisualStyleBackColor = true;
            // 
            // cmdBack
            // 
            this.cmdBack.BackColor = System.Drawing.Color.LightGray;
            this.cmdBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdBack.Location = new System.Drawing.Point(328, 144);
            this.cmdBack.Name = "cmdBack";
            this.cmdBack.Size = new System.Drawing.Size(64, 48);
            this.cmdBack.TabIndex = 8;
            this.cmdBack.UseVisualStyleBackColor = true;
            this.cmdBack.Click += new System.EventHandler(this.cmdBack_Click);
            // 
            // cmdClearAll
            // 
            this.cmdClearAll.BackColor = System.Drawing.Color.LightGray;
            this.cmdClearAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdClearAll.Location = new System.Drawing.Point(328, 288);
            this.cmdClearAll.Name = "cmdClearAll";
            this.cmdClearAll.Size = new System.Drawing.Size(64, 48);
            this.cmdClearAll.TabIndex = 8;
            this.cmdClearAll.UseVisualStyleBackColor = true;
            this.cmdClearAll.Click += new System.EventHandler(this.cmdClearAll_Click);
            // 
            // cmdPointNumbers
            // 
            this.cmdPointNumbers.BackColor = System.Drawing.Color.LightGray;
            this.cmdPointNumbers.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdPointNumbers.Location = new System.Drawing.Point(176, 360);
            this.cmdPointNumbers.Name = "cmdPointNumbers";
            this.cmdPointNumbers.Size = new System.Drawing.Size(64, 64);
            this.cmdPointNumbers.TabIndex = 42;
            this.cmdPointNumbers.Text = ".";
            this.cmdPointNumbers.UseVisualStyleBackColor = true;
            this.cmdPointNumbers.Click += new System.EventHandler(this.cmdPoint_Click);
            // 
            // cmdPointAbc
            // 
            this.cmdPointAbc.BackColor = System.Drawing.Color.LightGray;
            this.cmdPointAbc.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdPointAbc.Location = new System.Drawing.Point(144, 440);
            this.cmdPointAbc.Name = "cmdPointAbc";
            this.cmdPointAbc.Size = new System.Drawing.Size(40, 40);
            this.cmdPointAbc.TabIndex = 43;
            this.cmdPointAbc.Text = ".";
            this.cmdPointAbc.UseVisualStyleBackColor = true;
            this.cmdPointAbc.Visible = false;
            this.cmdPointAbc.Click += new System.EventHandler(this.cmdPoint_Click);
            // 
            // TBResult
            // 
            this.TBResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.TBResult.Location = new System.Drawing.Point(32, 40);
            this.TBResult.Name = "TBResult";
            this.TBResult.Size = new System.Drawing.Size(320, 35);
            this.TBResult.TabIndex = 44;
            // 
            // LBValueName
            // 
            this.LBValueName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.LBValueName.Location = new System.Drawing.Point(32, 8);
            this.LBValueName.Name = "LBValueName";
            this.LBValueName.Size = new System.Drawing.Size(320, 32);
            this.LBValueName.TabIndex = 45;
            this.LBValueName.Text = "ValueName";
            this.LBValueName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmdCancel
            // 
            this.cmdCancel.BackColor = System.Drawing.Color.LightGray;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdCancel.Location = new System.Drawing.Point(224, 464);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(80, 48);
            this.cmdCancel.TabIndex = 46;
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // cmdPlusMinus
            // 
            this.cmdPlusMinus.BackColor = System.Drawing.Color.LightGray;
            this.cmdPlusMinus.Font = new System.Drawing.Font("Microsoft Sans Serif", 25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.cmdPlusMinus.Location = new System.Drawing.Point(32, 360);
            this.cmdPlusMinus.Name = "cmdPlusMinus";
            this.cmdPlusMinus.Size = new System.Drawing.Size(64, 64);
            this.cmdPlusMinus.TabIndex = 47;
            this.cmdPlusMinus.Text = "+/-";
            this.cmdPlusMinus.UseVisualStyleBackColor = true;
            this.cmdPlusMinus.Click += new System.EventHandler(this.cmdPlusMinus_Click);
            // 
            // KeyboardForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(410, 526);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.LBValueName);
            this.Controls.Add(this.TBResult);
            this.Controls.Add(this.cmdPointAbc);
            this.Controls.Add(this.cmdAbc123);
            this.Controls.Add(this.picExit);
            this.Controls.Add(this.lblGray);
            this.Controls.Add(this.lblYellow);
            this.Controls.Add(this.cmdA);
            this.Controls.Add(this.cmdB);
            this.Controls.Add(this.cmdC);
            this.Controls.Add(this.cmdD);
            this.Controls.Add(this.cmdE);
            this.Controls.Add(this.cmdG);
            this.Controls.Add(this.cmdI);
            this.Controls.Add(this.cmdF);
            this.Controls.Add(this.cmdH);
            this.Controls.Add(this.cmdJ);
            this.Controls.Add(this.cmdM);
            this.Controls.Add(this.cmdO);
            this.Controls.Add(this.cmdK);
            this.Controls.Add(this.cmdN);
            this.Controls.Add(this.cmdL);
            this.Controls.Add(this.cmdQ);
            this.Controls.Add(this.cmdT);
            this.Controls.Add(this.cmdP);
            this.Controls.Add(this.cmdS);
            this.Controls.Add(this.cmdR);
            this.Controls.Add(this.cmdX);
            this.Controls.Add(this.cmdW);
            this.Controls.Add(this.cmdV);
            this.Controls.Add(this.cmdY);
            this.Controls.Add(this.cmdU);
            this.Controls.Add(this.cmdZ);
            this.Controls.Add(this.cmdClear);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmd1);
            this.Controls.Add(this.cmd2);
            this.Controls.Add(this.cmd3);
            this.Controls.Add(this.cmd4);
            this.Controls.Add(this.cmd5);
            this.Controls.Add(this.cmd6);
            this.Controls.Add(this.cmd9);
            this.Controls.Add(this.cmd7);
            this.Controls.Add(this.cmd8);
            this.Controls.Add(this.cmd0);
            this.Controls.Add(this.cmdBack);
            this.Controls.Add(this.cmdClearAll);
            this.Controls.Add(this.cmdPointNumbers);
            this.Controls.Add(this.cmdPlusMinus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "KeyboardForm";
            this.Text = "Keyboard";
            this.Load += new System.EventHandler(this.KeyboardForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picExit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        // ========================================================================
        //   +++ GUI functions +++
        // ========================================================================

        // Form load -------------------------------------------------------------
        private void KeyboardForm_Load(object sender, System.EventArgs e)
        {
            // Right edges line up: with MainF.Left 100, MainF.Width 800 and this.Width 420, Left
            // becomes 100 + 800 - 420 = 480.
            this.Left = MainF.Left + MainF.Width - this.Width;
            this.Top = MainF.Top;
            lblYellow.BackColor = Color.Gold;
            // Overrides the designer's Silver with DarkGray at runtime.
            lblGray.BackColor = Color.DarkGray;
            // Images come from embedded resources by exact manifest name; if a name has no match,
            // GetManifestResourceStream returns null and the Bitmap constructor fails, which stops
            // Load.
            picExit.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.fileclose.png"));
            cmdOK.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.button_ok.png"));
            cmdBack.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.back_big.png"));
            cmdClear.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.start.png"));
            cmdClearAll.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.undo_big.png"));
            cmdCancel.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.button_cancel.png"));

            // Visibility is set from the flags before any layout switch, so the point and +/-
            // buttons follow them from the start.
            cmdAbc123.Visible = !onlyNumbers;
            cmdPointNumbers.Visible = pointAllowed;
            cmdPlusMinus.Visible = plusMinusAllowed;
            LBValueName.Text = valueName;
            // Puts the caret after the last character, so typing appends to the starting value.
            setText(actValue, actValue.Length);
        }

        // Switch abc123 ----------------------------------------------------------
        private void cmdAbc123_Click(object sender, System.EventArgs e)
        {
            // The toggle's caption is the only record of the current layout: "ABC" means digits
            // are showing and this click switches to letters, then the caption becomes "123".
            bool abcActive = cmdAbc123.Text.Equals("ABC");
            cmd0.Visible = !abcActive;
            cmd1.Visible = !abcActive;
            cmd2.Visible = !abcActive;
            cmd3.Visible = !abcActive;
            cmd4.Visible = !abcActive;
            cmd5.Visible = !abcActive;
            cmd6.Visible = !abcActive;
            cmd7.Visible = !abcActive;
            cmd8.Visible = !abcActive;
            cmd9.Visible = !abcActive;
            // A flag that is false keeps its button hidden in both layouts, because each
            // visibility here is ANDed with its flag.
            cmdPointNumbers.Visible = !abcActive && pointAllowed;
            cmdPlusMinus.Visible = !abcActive && plusMinusAllowed;

            cmdA.Visible = abcActive;
            cmdB.Visible = abcActive;
            cmdC.Visible = abcActive;
            cmdD.Visible = abcActive;
            cmdE.Visible = abcActive;
            cmdF.Visible = abcActive;
            cmdG.Visible = abcActive;
            cmdH.Visible = abcActive;
            cmdI.Visible = abcActive;
            cmdJ.Visible = abcActive;
            cmdK.Visible = abcActive;
            cmdL.Visible = abcActive;
            cmdM.Visible = abcActive;
            cmdN.Visible = abcActive;
            cmdO.Visible = abcActive;
            cmdP.Visible = abcActive;
            cmdQ.Visible = abcActive;
            cmdR.Visible = abcActive;
            cmdS.Visible = abcActive;
            cmdT.Visible = abcActive;
            cmdU.Visible = abcActive;
            cmdV.Visible = abcActive;
            cmdW.Visible = abcActive;
            cmdX.Visible = abcActive;
            cmdY.Visible = abcActive;
            cmdZ.Visible = abcActive;
            // The letter layout has its own point button; both point buttons share cmdPoint_Click.
            cmdPointAbc.Visible = abcActive && pointAllowed;

            // Flipping the caption here keeps the next click's test in step with what is now on
            // screen.
            cmdAbc123.Text = abcActive ? "123" : "ABC";
        }

        // Alphabet ABC ----------------------------------------------------------
        private void cmdZ_Click(object sender, System.EventArgs e)
        {
            // Each letter handler passes one fixed uppercase character to sendKey; no lowercase
            // input is offered.
            sendKey('Z');
        }

        private void cmdY_Click(object sender, System.EventArgs e)
        {
            sendKey('Y');
        }

        private void cmdX_Click(object sender, System.EventArgs e)
        {
            sendKey('X');
        }

        private void cmdW_Click(object sender, System.EventArgs e)
        {
            sendKey('W');
        }

        private void cmdV_Click(object sender, System.EventArgs e)
        {
            sendKey('V');
        }

        private void cmdU_Click(object sender, System.EventArgs e)
        {
            sendKey('U');
        }

        private void cmdT_Click(object sender, System.EventArgs e)
        {
            sendKey('T');
        }

        private void cmdS_Click(object sender, System.EventArgs e)
        {
            sendKey('S');
        }

        private void cmdR_Click(object sender, System.EventArgs e)
        {
            sendKey('R');
        }

        private void cmdQ_Click(object sender, System.EventArgs e)
        {
            sendKey('Q');
        }

        private void cmdP_Click(object sender, System.EventArgs e)
        {
            sendKey('P');
        }

        private void cmdO_Click(object sender, System.EventArgs e)
        {
            sendKey('O');
        }

        private void cmdN_Click(object sender, System.EventArgs e)
        {
            sendKey('N');
        }

        private void cmdM_Click(object sender, System.EventArgs e)
        {
            sendKey('M');
        }

        private void cmdL_Click(object sender, System.EventArgs e)
        {
            sendKey('L');
        }

        private void cmdK_Click(object sender, System.EventArgs e)
        {
            sendKey('K');
        }

        private void cmdJ_Click(object sender, System.EventArgs e)
        {
            sendKey('J');
        }

        private void cmdI_Click(object sender, System.EventArgs e)
        {
            sendKey('I');
        }

        private void cmdH_Click(object sender, System.EventArgs e)
        {
            sendKey('H');
        }

        private void cmdG_Click(object sender, System.EventArgs e)
        {
            sendKey('G');
        }

        private void cmdF_Click(object sender, System.EventArgs e)
        {
            sendKey('F');
        }

        private void cmdE_Click(object sender, System.EventArgs e)
        {
            sendKey('E');
        }

        private void cmdD_Click(object sender, System.EventArgs e)
        {
            sendKey('D');
        }

        private void cmdC_Click(object sender, System.EventArgs e)
        {
            sendKey('C');
        }

        private void cmdB_Click(object sender, System.EventArgs e)
        {
            sendKey('B');
        }

        private void cmdA_Click(object sender, System.EventArgs e)
        {
            sendKey('A');
        }

        // Numbers ---------------------------------------------------------------
        private void cmd1_Click(object sender, System.EventArgs e)
        {
            // Each digit handler passes its digit to sendKey, the same path the letters use.
            sendKey('1');
        }

        private void cmd2_Click(object sender, System.EventArgs e)
        {
            sendKey('2');
        }

        private void cmd3_Click(object sender, System.EventArgs e)
        {
            sendKey('3');
        }

        private void cmd4_Click(object sender, System.EventArgs e)
        {
            sendKey('4');
        }

        private void cmd5_Click(object sender, System.EventArgs e)
        {
            sendKey('5');
        }

        private void cmd6_Click(object sender, System.EventArgs e)
        {
            sendKey('6');
        }

        private void cmd7_Click(object sender, System.EventArgs e)
        {
            sendKey('7');
        }

        private void cmd8_Click(object sender, System.EventArgs e)
        {
            sendKey('8');
        }

        private void cmd9_Click(object sender, System.EventArgs e)
        {
            sendKey('9');
        }

        private void cmd0_Click(object sender, System.EventArgs e)
        {
            sendKey('0');
        }

        /// <summary>
        /// Shared by cmdPointNumbers and cmdPointAbc, so a point goes in wherever the caret is.
        /// </summary>
        private void cmdPoint_Click(object sender, System.EventArgs e)
        {
            sendKey('.');
        }

        // +/- Button ------------------------------------------------------------
        private void cmdPlusMinus_Click(object sender, System.EventArgs e)
        {
            // This local hides the field of the same name; only the text box is read and changed.
            string actValue = TBResult.Text;
            if (actValue.StartsWith("-"))
            {
                // Changes the sign directly instead of through setText, so the caret is not moved
                // and focus is not set: "-12" becomes "12", "12" becomes "-12", and an empty box
                // becomes "-".
                TBResult.Text = actValue.Substring(1, actValue.Length - 1);
            }
            else
            {
                TBResult.Text = "-" + TBResult.Text;
            }
        }

        // Send the keystroke to TextBox -----------------------------------------
        private void sendKey(char key)
        {
            // The key replaces any selection: with "1234", the caret at 2 and a selection of
            // length 1 ("3"), pressing 5 gives "12" + "5" + "4" = "1254".
            int selectionStart = TBResult.SelectionStart;
            int selectionLength = TBResult.SelectionLength;
            string actText = TBResult.Text;
            string txt = actText.Substring(0, selectionStart) + key.ToString();
            // When the caret is at the end there is no tail to keep, so the second Substring is
            // skipped.
            if (selectionStart < actText.Length)
            {
                txt = txt + actText.Substring(selectionStart + selectionLength, actText.Length - selectionStart - selectionLength);
            }
            // Places the caret just after the inserted character, so the next key lands after it.
            setText(txt, selectionStart + 1);
        }

        // Sets text and cursor --------------------------------------------------
        private void setText(string txt, int pos)
        {
            TBResult.Text = txt;
            // Clicking a button gives it focus; this hands focus back to the text box so the caret
            // shows there.
            TBResult.Focus();
            // Clearing the length first leaves a bare caret at pos rather than a selection.
            TBResult.SelectionLength = 0;
            TBResult.SelectionStart = pos;
        }

        // Clear -----------------------------------------------------------------
        private void cmdClear_Click(object sender, System.EventArgs e)
        {
            // Empties the box and puts the caret at position 0.
            setText("", 0);
        }

        // Back Button -----------------------------------------------------------
        private void cmdBack_Click(object sender, System.EventArgs e)
        {
            // Removes the last character whatever the caret or selection is; an empty box is left
            // as it is.
            int TBLength = TBResult.Text.Length;
            if (TBLength == 0) return;
            // The caret position passed is the old length, one past the end of the shortened text.
            setText(TBResult.Text.Substring(0, TBLength - 1), TBLength);
        }

        // Default Value -----------------------------------------------
        private void cmdClearAll_Click(object sender, System.EventArgs e)
        {
            // Restores the reset value given to the constructor, with the caret at its end.
            setText(defaultValue, defaultValue.Length);
        }

        // Is label selected -----------------------------------------------------
        private bool isLabelFormatSelected(Label l)
        {
            // A label counts as selected exactly when its BackColor is Gold, the same colour
            // setLabelFormat uses to mark one.
            return l.BackColor == Color.Gold;
        }

        // Set Labelformat -------------------------------------------------------
        private void setLabelFormat(Label l, bool isControl, bool setGold)
        {
            // Gold marks a selected label in both cases; isControl only picks the unselected
            // colour, the system Control colour or White.
            if (isControl)
            {
                l.BackColor = setGold ? Color.Gold : Color.FromKnownColor(KnownColor.Control);
            }
            else
            {
                l.BackColor = setGold ? Color.Gold : Color.White;
            }
        }

        public string getValue()
        {
            // Returns the current text whichever button closed the form; telling OK from Cancel is
            // left to the form's DialogResult.
            return TBResult.Text;
        }
    }
}
