/*
 * Builds the on-screen keys in the constructor, then does all setup in Load. Load locates the
 * installation or closes, repairs an invalid configuration after backing up both INI files and
 * offers a restart when the LI is running. It then reads the listen port and fills recipients and
 * examples. _examples and the combo box are filled in step, so a combo index selects a file whose
 * whole text replaces the telegram box. Keys insert their caption at the caret; Send hands the
 * selected recipients, the text and _port to sendWmsMessage.
 */
using STA.Settings;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace LIServiceTool
{
    /// <summary>
    /// The tool's window: finds the installation, makes its LI listen for other programs, lists the
    /// process components and the examples, and sends the telegram typed or loaded into the
    /// telegram box to the chosen components.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Upper-case captions of the on-screen keys, row by row, as KeyboardButtons expects them
        /// at registration. Y and Z take their captions from GLOBAL by language.
        /// </summary>
        private static readonly string[] KEYBOARD_ROWS = { "1234567890-+", "QWERTYUIOP_'", "ASDFGHJKL;\"", "ZXCVBNM,./|" };

        /// <summary>
        /// Taken once from the keyboard layout at construction; every caption and message picks its
        /// language from it.
        /// </summary>
        private readonly bool _german = LIHelpers.currentKeyboardLayout() == GLOBAL.INPUT_LANGUAGE_DE;
        private readonly KeyboardButtons _keyboardButtons = new KeyboardButtons();
        /// <summary>
        /// Index-aligned with comboBoxExamples.Items: Form1_Load adds to both together, and the
        /// selection handler indexes this list with SelectedIndex.
        /// </summary>
        private readonly List<CustomFile> _examples = new List<CustomFile>();
        /// <summary>
        /// Stays at the default until Load reads the port from the INI, passing PORT_DEFAULT as the
        /// default value.
        /// </summary>
        private int _port = GLOBAL.PORT_DEFAULT;

        public Form1()
        {
            InitializeComponent();
            // Rows are staggered 20 px each, and keys sit 44 px apart at width 40, leaving 4 px
            // gaps. E.g. row 1, column 2 ('E') lands at x = 10 + 20 + 88 = 118, y = 20 + 42 = 62.
            for (int row = 0; row < KEYBOARD_ROWS.Length; row++)
            {
                for (int column = 0; column < KEYBOARD_ROWS[row].Length; column++)
                {
                    string caption = KEYBOARD_ROWS[row][column].ToString();
                    Button key = addKey("buttonKey" + caption, caption, 10 + row * 20 + column * 44, 20 + row * 42, 40, keyboardKey_Click);
                    if (caption == "Y")
                    {
                        key.Text = _german ? GLOBAL.KEYBOARD_Y_TEXT_DE : GLOBAL.KEYBOARD_Y_TEXT_EN;
                    }
                    else if (caption == "Z")
                    {
                        key.Text = _german ? GLOBAL.KEYBOARD_Z_TEXT_DE : GLOBAL.KEYBOARD_Z_TEXT_EN;
                    }
                    // Registered after the Y/Z swap, so KeyboardButtons gets the language's
                    // caption for those two.
                    _keyboardButtons.RegisterButton(key);
                }
            }
            // Not registered with KeyboardButtons; its click only calls ToggleUpperLowerCase.
            addKey("buttonShift", "⇧", 10, 188, 60, (s, e) => _keyboardButtons.ToggleUpperLowerCase());
            groupBoxKeyboardWedge.Text = _german ? GLOBAL.KEYBOARD_KEYBOARDWEDGE_TEXT_DE : GLOBAL.KEYBOARD_KEYBOARDWEDGE_TEXT_EN;
            buttonSend.Text = _german ? GLOBAL.KEYBOARD_SENDBUTTON_TEXT_DE : GLOBAL.KEYBOARD_SENDBUTTON_TEXT_EN;
        }

        private Button addKey(string name, string caption, int x, int y, int width, EventHandler click)
        {
            Button key = new Button { Name = name, Text = caption, Left = x, Top = y, Width = width, Height = 38, TabStop = false };
            key.Click += click;
            groupBoxKeyboardWedge.Controls.Add(key);
            return key;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            string pathToInstallation;
            try
            {
                pathToInstallation = LIHelpers.pathToLogistikInterfaceInstallation();
            }
            catch (Exception)
            {
                // The application's base directory is appended to the message text.
                MessageBox.Show((_german ? GLOBAL.MESSAGE_LINOTFOUND_DE : GLOBAL.MESSAGE_LINOTFOUND_EN) + AppDomain.CurrentDomain.BaseDirectory,
                    _german ? GLOBAL.MESSAGE_CAPTION_LINOTFOUND_DE : GLOBAL.MESSAGE_CAPTION_LINOTFOUND_EN, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Close does not end this handler, so the return keeps the rest of setup from
                // running without a path.
                Close();
                return;
            }
            labelPathToInstallation.Text = pathToInstallation;

            IniProcessor iniFile = LIHelpers.loadLogistikInterfaceConfiguration(pathToInstallation);
            if (!LIHelpers.isConfigurationValid(iniFile))
            {
                // Either INI may be the one in use; a missing one is skipped by the backup.
                string installationWithoutSeparator = pathToInstallation.TrimEnd('\\', '/');
                // The backups come before updateAndPersistConfiguration, so the old files are
                // saved before they are rewritten.
                LIHelpers.saveOldConfigurationInBUfolder(installationWithoutSeparator, GLOBAL.FILENAME_LIINI, GLOBAL.FILEPATH_BACKUP_SUBFOLDER);
                LIHelpers.saveOldConfigurationInBUfolder(installationWithoutSeparator, GLOBAL.FILENAME_LISERVICEINI, GLOBAL.FILEPATH_BACKUP_SUBFOLDER);
                LIHelpers.updateAndPersistConfiguration(iniFile);
                // A running LI gets a restart offer; otherwise the user is only told that the
                // configuration changed.
                if (LIHelpers.isLogisticsInterfaceRunning())
                {
                    if (MessageBox.Show(_german ? GLOBAL.RESTART_DIALOGUE_FORM_ALERT_TEXT_DE : GLOBAL.RESTART_DIALOGUE_FORM_ALERT_TEXT_EN,
                        _german ? GLOBAL.RESTART_DIALOGUE_FORM_WINDOW_TITLE_DE : GLOBAL.RESTART_DIALOGUE_FORM_WINDOW_TITLE_EN,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        LIHelpers.restartRunningLogistikInterface();
                    }
                }
                else
                {
                    MessageBox.Show(_german ? GLOBAL.CONFIG_CHANGE_DIALOGUE_FORM_ALERT_TEXT_DE : GLOBAL.CONFIG_CHANGE_DIALOGUE_FORM_ALERT_TEXT_EN,
                        _german ? GLOBAL.CONFIG_CHANGE_DIALOGUE_FORM_WINDOW_TITLE_DE : GLOBAL.CONFIG_CHANGE_DIALOGUE_FORM_WINDOW_TITLE_EN,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            // Read from the same iniFile, after any update above.
            _port = iniFile.GetValue(GLOBAL.INISECTION_EXTERNAL, GLOBAL.INIITEM_EXTERNAL_LISTENPORT, GLOBAL.PORT_DEFAULT);

            listBoxRecipients.Items.AddRange(LIHelpers.discoverProcessComponentNames(pathToInstallation));
            if (listBoxRecipients.Items.Count > 0)
            {
                // Preselects the first component so that Send has a recipient once any exist.
                listBoxRecipients.SelectedIndex = 0;
            }

            // The examples folder path ends with a backslash, so CustomFile finds the name after it.
            string examplesPath = LIHelpers.retrieveExamplesDirectoryPath(pathToInstallation);
            if (examplesPath != null)
            {
                foreach (FileInfo example in LIHelpers.getFiles(examplesPath, GLOBAL.FILEEXT_ALL))
                {
                    _examples.Add(new CustomFile(examplesPath + example.Name));
                    comboBoxExamples.Items.Add(_examples.Last().GetFileName());
                }
            }
        }

        private void comboBoxExamples_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Replaces the whole telegram text with the file's contents, discarding edits.
            textBoxTelegram.Text = File.ReadAllText(_examples[comboBoxExamples.SelectedIndex].GetFilePath(), Encoding.Default);
        }

        /// <summary>
        /// SelectedText replaces the selection, or inserts at the caret when nothing is selected.
        /// </summary>
        private void keyboardKey_Click(object sender, EventArgs e)
        {
            // "&&" is the caption of a literal '&'.
            textBoxTelegram.SelectedText = ((Button)sender).Text.Replace("&&", "&");
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            // The recipients are the names added in Load, so the cast to string holds. Several may
            // be selected, since the list allows MultiExtended.
            LIHelpers.sendWmsMessage(listBoxRecipients.SelectedItems.Cast<string>().ToArray(), textBoxTelegram.Text, _port);
        }
    }
}
