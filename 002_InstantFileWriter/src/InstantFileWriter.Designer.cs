using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using InstantFileWriter.Properties;

namespace InstantFileWriter
{
    public partial class InstantFileWriter
    {
        /// <summary>
        /// The second pair of flags sits on tabPage2 and shares the same click handlers as the
        /// first.
        /// </summary>
        private PictureBox pictureBoxGerman;
        private PictureBox pictureBoxEnglish;
        private PictureBox pictureBoxEnglish2;
        private PictureBox pictureBoxGerman2;
        private IContainer components;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager res = new ComponentResourceManager(typeof(InstantFileWriter));

            this.tabControlFileWriter = new TabControl();
            this.tabPage1 = new TabPage();
            this.pictureBoxEnglish = new PictureBox();
            this.pictureBoxGerman = new PictureBox();
            this.tbTelegramm = new TextBox();
            this.pictureBoxDirectGenerateFileName = new PictureBox();
            this.pictureBoxDirectSaveButtons = new PictureBox();
            this.pictureBoxDirectBrowseFile = new PictureBox();
            this.labContent = new Label();
            this.labStatusDirekt = new Label();
            this.tbKeyboardReply = new TextBox();
            this.btnSend = new Button();
            this.btnSaveFile = new Button();
            this.btnBrowseSendFile1 = new Button();
            this.tbSendPath = new TextBox();
            this.lbOutputFile = new Label();
            this.checkRandomFileName = new CheckBox();
            this.tabPage2 = new TabPage();
            this.pictureBoxEnglish2 = new PictureBox();
            this.pictureBoxGerman2 = new PictureBox();
            this.btnSaveFileFileDialog = new Button();
            this.lblExampletext = new Label();
            this.labStatusFile = new Label();
            this.btOverwritingExampleFile = new Button();
            this.tbKeyboardReplyFile = new TextBox();
            this.btnBrowseSendFile2 = new Button();
            this.btnSendFile = new Button();
            this.tbCurrentExample = new TextBox();
            this.cbExamples = new ComboBox();
            this.btnBrowseExamplePath = new Button();
            this.tbExampleSendFilePath = new TextBox();
            this.lbOutputFileFileMode = new Label();
            this.pictureBoxFileBrowseExample = new PictureBox();
            this.pictureBoxFileSaveButtons = new PictureBox();
            this.pictureBoxFileBrowseFile = new PictureBox();
            this.saveFileDialog1 = new SaveFileDialog();
            this.saveFileDialog2 = new SaveFileDialog();
            this.openFileDialog1 = new OpenFileDialog();
            this.tabControlFileWriter.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxEnglish)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxGerman)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxDirectGenerateFileName)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxDirectSaveButtons)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxDirectBrowseFile)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxEnglish2)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxGerman2)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxFileBrowseExample)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxFileSaveButtons)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxFileBrowseFile)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlFileWriter
            // 
            this.tabControlFileWriter.Controls.Add(this.tabPage1);
            this.tabControlFileWriter.Controls.Add(this.tabPage2);
            this.tabControlFileWriter.Dock = DockStyle.Fill;
            this.tabControlFileWriter.Location = new System.Drawing.Point(0, 0);
            this.tabControlFileWriter.Name = "tabControlFileWriter";
            this.tabControlFileWriter.SelectedIndex = 0;
            this.tabControlFileWriter.Size = new System.Drawing.Size(323, 350);
            this.tabControlFileWriter.TabIndex = 2;
            this.tabControlFileWriter.TabStop = false;
            this.tabControlFileWriter.SelectedIndexChanged += new EventHandler(this.tabControlFileWriter_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.pictureBoxEnglish);
            this.tabPage1.Controls.Add(this.pictureBoxGerman);
            this.tabPage1.Controls.Add(this.tbTelegramm);
            this.tabPage1.Controls.Add(this.pictureBoxDirectGenerateFileName);
            this.tabPage1.Controls.Add(this.pictureBoxDirectSaveButtons);
            this.tabPage1.Controls.Add(this.pictureBoxDirectBrowseFile);
            this.tabPage1.Controls.Add(this.labContent);
            this.tabPage1.Controls.Add(this.labStatusDirekt);
            this.tabPage1.Controls.Add(this.tbKeyboardReply);
            this.tabPage1.Controls.Add(this.btnSend);
            this.tabPage1.Controls.Add(this.btnSaveFile);
            this.tabPage1.Controls.Add(this.btnBrowseSendFile1);
            this.tabPage1.Controls.Add(this.tbSendPath);
            this.tabPage1.Controls.Add(this.lbOutputFile);
            this.tabPage1.Controls.Add(this.checkRandomFileName);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(315, 324);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Direkt";
            // 
            // pictureBoxEnglish
            // 
            this.pictureBoxEnglish.Image = global::InstantFileWriter.Properties.Resources.Flag_uk;
            this.pictureBoxEnglish.Location = new System.Drawing.Point(272, 6);
            this.pictureBoxEnglish.Name = "pictureBoxEnglish";
            this.pictureBoxEnglish.Size = new System.Drawing.Size(33, 20);
            this.pictureBoxEnglish.TabIndex = 15;
            this.pictureBoxEnglish.TabStop = false;
            this.pictureBoxEnglish.Click += new EventHandler(this.pictureBoxEnglish_Click);
            // 
            // pictureBoxGerman
            // 
            this.pictureBoxGerman.Image = global::InstantFileWriter.Properties.Resources.Flag_de;
            this.pictureBoxGerman.Location = new System.Drawing.Point(236, 6);
            this.pictureBoxGerman.Name = "pictureBoxGerman";
            this.pictureBoxGerman.Size = new System.Drawing.Size(33, 20);
            this.pictureBoxGerman.TabIndex = 14;
            this.pictureBoxGerman.TabStop = false;
            this.pictureBoxGerman.Click += new EventHandler(this.pictureBoxGerman_Click);
            // 
            // tbTelegramm
            // 
            this.tbTelegramm.Location = new System.Drawing.Point(3, 136);
            this.tbTelegramm.MaxLength = 0;
            this.tbTelegramm.Multiline = true;
            this.tbTelegramm.Name = "tbTelegramm";
            this.tbTelegramm.ScrollBars = ScrollBars.Vertical;
            this.tbTelegramm.Size = new System.Drawing.Size(302, 160);
            this.tbTelegramm.TabIndex = 9;
            this.tbTelegramm.Enter += new EventHandler(this.removeStatusText);
            // 
            // pictureBoxDirectGenerateFileName
            // 
            this.pictureBoxDirectGenerateFileName.Image = global::InstantFileWriter.Properties.Resources.messagebox_info;
            this.pictureBoxDirectGenerateFileName.InitialImage = global::InstantFileWriter.Properties.Resources.messagebox_info;
            this.pictureBoxDirectGenerateFileName.Location = new System.Drawing.Point(283, 63);
            this.pictureBoxDirectGenerateFileName.Name = "pictureBoxDirectGenerateFileName";
            this.pictureBoxDirectGenerateFileName.Size = new System.Drawing.Size(22, 22);
            this.pictureBoxDirectGenerateFileName.TabIndex = 13;
            this.pictureBoxDirectGenerateFileName.TabStop = false;
            this.pictureBoxDirectGenerateFileName.Click += new EventHandler(this.pictureBox_Click);
            // 
            // pictureBoxDirectSaveButtons
            // 
            this.pictureBoxDirectSaveButtons.Image = global::InstantFileWriter.Properties.Resources.messagebox_info;
            this.pictureBoxDirectSaveButtons.InitialImage = global::InstantFileWriter.Properties.Resources.messagebox_info;
            this.pictureBoxDirectSaveButtons.Location = new System.Drawing.Point(283, 104);
            this.pictureBoxDirectSaveButtons.Name = "pictureBoxDirectSaveButtons";
            this.pictureBoxDirectSaveButtons.Size = new System.Drawing.Size(22, 22);
            this.pictureBoxDirectSaveButtons.TabIndex = 12;
            this.pictureBoxDirectSaveButtons.TabStop = false;
            this.pictureBoxDirectSaveButtons.Click += new EventHandler(this.pictureBox_Click);
            // 
            // pictureBoxDirectBrowseFile
            // 
            this.pictureBoxDirectBrowseFile.Image = global::InstantFileWriter.Properties.Resources.messagebox_info;
            this.pictureBoxDirectBrowseFile.InitialImage = global::InstantFileWriter.Properties.Resources.messagebox_info;
            this.pictureBoxDirectBrowseFile.Location = new System.Drawing.Point(283, 29);
            this.pictureBoxDirectBrowseFile.Name = "pictureBoxDirectBrowseFile";
            this.pictureBoxDirectBrowseFile.Size = new System.Drawing.Size(22, 22);
            this.pictureBoxDirectBrowseFile.TabIndex = 11;
            this.pictureBoxDirectBrowseFile.TabStop = false;
            this.pictureBoxDirectBrowseFile.Click += new EventHandler(this.pictureBox_Click);
            // 
            // labContent
            // 
            this.labContent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labContent.Location = new System.Drawing.Point(1, 112);
            this.labContent.Name = "labContent";
            this.labContent.Size = new System.Drawing.Size(69, 16);
            this.labContent.TabIndex = 6;
            this.labContent.Text = "Inhalt:";
            // 
            // labStatusDirekt
            // 
            this.labStatusDirekt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labStatusDirekt.Location = new System.Drawing.Point(0, 304);
            this.labStatusDirekt.Name = "labStatusDirekt";
            this.labStatusDirekt.Size = new System.Drawing.Size(296, 20);
            this.labStatusDirekt.TabIndex = 10;
            // 
            // tbKeyboardReply
            // 
            this.tbKeyboardReply.Location = new System.Drawing.Point(90, 5);
            this.tbKeyboardReply.Name = "tbKeyboardReply";
            this.tbKeyboardReply.Size = new System.Drawing.Size(145, 20);
            this.tbKeyboardReply.TabIndex = 0;
            this.tbKeyboardReply.Text = "Keyboard Reply";
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(77, 104);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(87, 24);
            this.btnSend.TabIndex = 7;
            this.btnSend.Text = "Speichern";
            this.btnSend.Click += new EventHandler(this.btn_send_Click);
            // 
            // btnSaveFile
            // 
            this.btnSaveFile.Location = new System.Drawing.Point(165, 104);
            this.btnSaveFile.Name = "btnSaveFile";
            this.btnSaveFile.Size = new System.Drawing.Size(112, 24);
            this.btnSaveFile.TabIndex = 8;
            this.btnSaveFile.Text = "Speichern unter...";
            this.btnSaveFile.Click += new EventHandler(this.btn_saveFile_Click);
            // 
            // btnBrowseSendFile1
            // 
            this.btnBrowseSendFile1.Location = new System.Drawing.Point(232, 29);
            this.btnBrowseSendFile1.Name = "btnBrowseSendFile1";
            this.btnBrowseSendFile1.Size = new System.Drawing.Size(45, 20);
            this.btnBrowseSendFile1.TabIndex = 4;
            this.btnBrowseSendFile1.Text = "...";
            this.btnBrowseSendFile1.Click += new EventHandler(this.btn_browseSendFile_Click);
            // 
            // tbSendPath
            // 
            this.tbSendPath.Location = new System.Drawing.Point(3, 29);
            this.tbSendPath.Name = "tbSendPath";
            this.tbSendPath.Size = new System.Drawing.Size(232, 20);
            this.tbSendPath.TabIndex = 3;
            this.tbSendPath.Text = "c:\\jalralia\\transfer\\transfer.txt";
            // 
            // lbOutputFile
            // 
            this.lbOutputFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbOutputFile.Location = new System.Drawing.Point(0, 9);
            this.lbOutputFile.Name = "lbOutputFile";
            this.lbOutputFile.Size = new System.Drawing.Size(100, 16);
            this.lbOutputFile.TabIndex = 2;
            this.lbOutputFile.Text = "Ausgabedatei:";
            // 
            // checkRandomFileName
            // 
            this.checkRandomFileName.Location = new System.Drawing.Point(77, 63);
            this.checkRandomFileName.Name = "checkRandomFileName";
            this.checkRandomFileName.Size = new System.Drawing.Size(200, 24);
            this.checkRandomFileName.TabIndex = 5;
            this.checkRandomFileName.TabStop = false;
            this.checkRandomFileName.Text = "Generiere Dateinamen automatisch";
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage2.Controls.Add(this.pictureBoxEnglish2);
            this.tabPage2.Controls.Add(this.pictureBoxGerman2);
            this.tabPage2.Controls.Add(this.btnSaveFileFileDialog);
            this.tabPage2.Controls.Add(this.lblExampletext);
            this.tabPage2.Controls.Add(this.labStatusFile);
            this.tabPage2.Controls.Add(this.btOverwritingExampleFile);
            this.tabPage2.Controls.Add(this.tbKeyboardReplyFile);
            this.tabPage2.Controls.Add(this.btnBrowseSendFile2);
            this.tabPage2.Controls.Add(this.btnSendFile);
            this.tabPage2.Controls.Add(this.tbCurrentExample);
            this.tabPage2.Controls.Add(this.cbExamples);
            this.tabPage2.Controls.Add(this.btnBrowseExamplePath);
            this.tabPage2.Controls.Add(this.tbExampleSendFilePath);
            this.tabPage2.Controls.Add(this.lbOutputFileFileMode);
            this.tabPage2.Controls.Add(this.pictureBoxFileBrowseExample);
            this.tabPage2.Controls.Add(this.pictureBoxFileSaveButtons);
            this.tabPage2.Controls.Add(this.pictureBoxFileBrowseFile);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(315, 324);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Datei";
            // 
            // pictureBoxEnglish2
            // 
            this.pictureBoxEnglish2.Image = global::InstantFileWriter.Properties.Resources.Flag_uk;
            this.pictureBoxEnglish2.Location = new System.Drawing.Point(272, 6);
            this.pictureBoxEnglish2.Name = "pictureBoxEnglish2";
            this.pictureBoxEnglish2.Size = new System.Drawing.Size(33, 20);
            this.pictureBoxEnglish2.TabIndex = 16;
            this.pictureBoxEnglish2.TabStop = false;
            this.pictureBoxEnglish2.Click += new EventHandler(this.pictureBoxEnglish_Click);
            // 
            // pictureBoxGerman2
            // 
            this.pictureBoxGerman2.Image = global::InstantFileWriter.Properties.Resources.Flag_de;
            this.pictureBoxGerman2.Location = new System.Drawing.Point(236, 6);
            this.pictureBoxGerman2.Name = "pictureBoxGerman2";
            this.pictureBoxGerman2.Size = new System.Drawing.Size(33, 20);
            this.pictureBoxGerman2.TabIndex = 15;
            this.pictureBoxGerman2.TabStop = false;
            this.pictureBoxGerman2.Click += new EventHandler(this.pictureBoxGerman_Click);
            // 
            // btnSaveFileFileDialog
            // 
            this.btnSaveFileFileDialog.Location = new System.Drawing.Point(165, 104);
            this.btnSaveFileFileDialog.Name = "btnSaveFileFileDialog";
            this.btnSaveFileFileDialog.Size = new System.Drawing.Size(112, 24);
            this.btnSaveFileFileDialog.TabIndex = 10;
            this.btnSaveFileFileDialog.Text = "Speichern unter...";
            this.btnSaveFileFileDialog.Click += new System.EventHandler(this.btn_saveFile_Click);
            // 
            // lblExampletext
            // 
            this.lblExampletext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExampletext.Location = new System.Drawing.Point(0, 53);
            this.lblExampletext.Name = "lblExampletext";
            this.lblExampletext.Size = new System.Drawing.Size(100, 16);
            this.lblExampletext.TabIndex = 5;
            this.lblExampletext.Text = "Beispieldateien:";
            // 
            // labStatusFile
            // 
            this.labStatusFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labStatusFile.Location = new System.Drawing.Point(0, 304);
            this.labStatusFile.Name = "labStatusFile";
            this.labStatusFile.Size = new System.Drawing.Size(296, 20);
            this.labStatusFile.TabIndex = 12;
            // 
            // btOverwritingExampleFile
            // 
            this.btOverwritingExampleFile.Location = new System.Drawing.Point(0, 104);
            this.btOverwritingExampleFile.Name = "btOverwritingExampleFile";
            this.btOverwritingExampleFile.Size = new System.Drawing.Size(64, 24);
            this.btOverwritingExampleFile.TabIndex = 8;
            this.btOverwritingExampleFile.Text = "Ersetzen";
            this.btOverwritingExampleFile.Click += new System.EventHandler(this.bt_overwritingExampleFile_Click);
            // 
            // tbKeyboardReplyFile
            // 
            this.tbKeyboardReplyFile.Location = new System.Drawing.Point(90, 5);
            this.tbKeyboardReplyFile.Name = "tbKeyboardReplyFile";
            this.tbKeyboardReplyFile.Size = new System.Drawing.Size(142, 20);
            this.tbKeyboardReplyFile.TabIndex = 0;
            this.tbKeyboardReplyFile.Text = "Keyboard Reply";
            // 
            // btnBrowseSendFile2
            // 
            this.btnBrowseSendFile2.Location = new System.Drawing.Point(232, 29);
            this.btnBrowseSendFile2.Name = "btnBrowseSendFile2";
            this.btnBrowseSendFile2.Size = new System.Drawing.Size(45, 20);
            this.btnBrowseSendFile2.TabIndex = 4;
            this.btnBrowseSendFile2.Text = "...";
            this.btnBrowseSendFile2.Click += new EventHandler(this.btn_browseSendFile_Click);
            // 
            // btnSendFile
            // 
            this.btnSendFile.Location = new System.Drawing.Point(72, 104);
            this.btnSendFile.Name = "btnSendFile";
            this.btnSendFile.Size = new System.Drawing.Size(87, 24);
            this.btnSendFile.TabIndex = 9;
            this.btnSendFile.Text = "Speichern";
            this.btnSendFile.Click += new System.EventHandler(this.btn_send_Click);
            // 
            // tbCurrentExample
            // 
            this.tbCurrentExample.Location = new System.Drawing.Point(3, 136);
            this.tbCurrentExample.MaxLength = 0;
            this.tbCurrentExample.Multiline = true;
            this.tbCurrentExample.Name = "tbCurrentExample";
            this.tbCurrentExample.ScrollBars = ScrollBars.Vertical;
            this.tbCurrentExample.Size = new System.Drawing.Size(304, 160);
            this.tbCurrentExample.TabIndex = 11;
            this.tbCurrentExample.Enter += new System.EventHandler(this.removeStatusText);
            // 
            // cbExamples
            // 
            this.cbExamples.Location = new System.Drawing.Point(3, 72);
            this.cbExamples.Name = "cbExamples";
            this.cbExamples.Size = new System.Drawing.Size(229, 21);
            this.cbExamples.TabIndex = 6;
            this.cbExamples.Text = "- Beispiele -";
            this.cbExamples.SelectedIndexChanged += new System.EventHandler(this.cb_sendExamples_SelectedIndexChanged);
            // 
            // btnBrowseExamplePath
            // 
            this.btnBrowseExamplePath.Location = new System.Drawing.Point(232, 72);
            this.btnBrowseExamplePath.Name = "btnBrowseExamplePath";
            this.btnBrowseExamplePath.Size = new System.Drawing.Size(45, 20);
            this.btnBrowseExamplePath.TabIndex = 7;
            this.btnBrowseExamplePath.Text = "...";
            this.btnBrowseExamplePath.Click += new System.EventHandler(this.btn_browseExamplePath_Click);
            // 
            // tbExampleSendFilePath
            // 
            this.tbExampleSendFilePath.Location = new System.Drawing.Point(3, 29);
            this.tbExampleSendFilePath.Name = "tbExampleSendFilePath";
            this.tbExampleSendFilePath.Size = new System.Drawing.Size(229, 20);
            this.tbExampleSendFilePath.TabIndex = 3;
            this.tbExampleSendFilePath.Text = "c:\\jalralia\\transfer\\transfer.txt";
            // 
            // lbOutputFileFileMode
            // 
            this.lbOutputFileFileMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbOutputFileFileMode.Location = new System.Drawing.Point(0, 9);
            this.lbOutputFileFileMode.Name = "lbOutputFileFileMode";
            this.lbOutputFileFileMode.Size = new System.Drawing.Size(184, 16);
            this.lbOutputFileFileMode.TabIndex = 2;
            this.lbOutputFileFileMode.Text = "Ausgabedatei:";
            // 
            // pictureBoxFileBrowseExample
            // 
            this.pictureBoxFileBrowseExample.Image = global::InstantFileWriter.Properties.Resources.messagebox_info;
            this.pictureBoxFileBrowseExample.Location = new System.Drawing.Point(283, 72);
            this.pictureBoxFileBrowseExample.Name = "pictureBoxFileBrowseExample";
            this.pictureBoxFileBrowseExample.Size = new System.Drawing.Size(22, 22);
            this.pictureBoxFileBrowseExample.TabIndex = 14;
            this.pictureBoxFileBrowseExample.TabStop = false;
            this.pictureBoxFileBrowseExample.Click += new EventHandler(this.pictureBox_Click);
            // 
            // pictureBoxFileSaveButtons
            // 
            this.pictureBoxFileSaveButtons.Image = global::InstantFileWriter.Properties.Resources.messagebox_info;
            this.pictureBoxFileSaveButtons.Location = new System.Drawing.Point(283, 104);
            this.pictureBoxFileSaveButtons.Name = "pictureBoxFileSaveButtons";
            this.pictureBoxFileSaveButtons.Size = new System.Drawing.Size(22, 22);
            this.pictureBoxFileSaveButtons.TabIndex = 13;
            this.pictureBoxFileSaveButtons.TabStop = false;
            this.pictureBoxFileSaveButtons.Click += new EventHandler(this.pictureBox_Click);
            // 
            // pictureBoxFileBrowseFile
            // 
            this.pictureBoxFileBrowseFile.Image = global::InstantFileWriter.Properties.Resources.messagebox_info;
            this.pictureBoxFileBrowseFile.Location = new System.Drawing.Point(283, 29);
            this.pictureBoxFileBrowseFile.Name = "pictureBoxFileBrowseFile";
            this.pictureBoxFileBrowseFile.Size = new System.Drawing.Size(22, 22);
            this.pictureBoxFileBrowseFile.TabIndex = 12;
            this.pictureBoxFileBrowseFile.TabStop = false;
            this.pictureBoxFileBrowseFile.Click += new EventHandler(this.pictureBox_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.OverwritePrompt = false;
            // 
            // saveFileDialog2
            // 
            this.saveFileDialog2.AddExtension = false;
            // 
            // InstantFileWriter
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(323, 350);
            this.Controls.Add(this.tabControlFileWriter);
            this.Icon = ((Icon)(res.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InstantFileWriter";
            this.Text = "Jalralia InstantFileWriter";
            this.tabControlFileWriter.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((ISupportInitialize)(this.pictureBoxEnglish)).EndInit();
            ((ISupportInitialize)(this.pictureBoxGerman)).EndInit();
            ((ISupportInitialize)(this.pictureBoxDirectGenerateFileName)).EndInit();
            ((ISupportInitialize)(this.pictureBoxDirectSaveButtons)).EndInit();
            ((ISupportInitialize)(this.pictureBoxDirectBrowseFile)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((ISupportInitialize)(this.pictureBoxEnglish2)).EndInit();
            ((ISupportInitialize)(this.pictureBoxGerman2)).EndInit();
            ((ISupportInitialize)(this.pictureBoxFileBrowseExample)).EndInit();
            ((ISupportInitialize)(this.pictureBoxFileSaveButtons)).EndInit();
            ((ISupportInitialize)(this.pictureBoxFileBrowseFile)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
