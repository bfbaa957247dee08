/*
 * A two-tab Windows Forms window that writes text, typed in or loaded from a file, to a file as
 * ASCII bytes, and reports each outcome as a colored, localized status line on the active tab. The
 * Direct tab saves its text to a typed path, and can pick a numbered file name that does not exist
 * yet. The File tab lists the files of an example folder, loads the chosen one for editing, and
 * saves it to a path or back over the example. The activeTabPage field is set in the constructor
 * and by the tab-change handler. It decides which status label, content box and keyboard reply box
 * the shared helpers touch, so it must be set before any of them runs. Every status write, and
 * most handlers, end by moving the focus to the keyboard reply box of the active tab.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using InstantFileWriter.Properties;

namespace InstantFileWriter
{
    public partial class InstantFileWriter : Form
    {
        /// <summary>
        /// Folder listed for the File tab. loadExamples replaces it, and example paths are built
        /// from it by appending a backslash and the chosen bare file name.
        /// </summary>
        private string examplePath = @"c:\jalralia\BeispielTransferDateien";
        /// <summary>
        /// Default output path. The constructor copies it into the Direct tab's path box and reads
        /// it once to fill the Direct content box.
        /// </summary>
        private string filePath = @"c:\jalralia\transfer\transfer.txt";
        /// <summary>
        /// Running number for generated file names. btn_send_Click resets it to 1 after each
        /// numbered save, so each save scans again from 0001 upward.
        /// </summary>
        private int counter = 1;
        /// <summary>
        /// Appended by the Save As handler when the chosen name has no extension, because the
        /// designer turns AddExtension off on saveFileDialog2.
        /// </summary>
        private const string DEFAULT_EXTENSION = ".txt";

        /// <summary>
        /// Name of the selected tab page, compared with tabPage1.Name to choose which tab's
        /// controls the helpers use. It is null until the constructor sets it.
        /// </summary>
        private string activeTabPage;
        /// <summary>
        /// Looks up status and help texts in the current language, and translates texts already on
        /// screen when the language changes.
        /// </summary>
        private Languages language;

        private TabPage tabPage1;
        private TabPage tabPage2;
        private TextBox tbSendPath;
        private TextBox tbTelegramm;
        private ComboBox cbExamples;
        private TextBox tbCurrentExample;
        private SaveFileDialog saveFileDialog1;
        private SaveFileDialog saveFileDialog2;
        private Button btnSend;
        private Button btnSendFile;
        private Button btnSaveFile;
        private Button btnBrowseSendFile1;
        private Button btnBrowseSendFile2;
        private Button btnBrowseExamplePath;
        private TextBox tbExampleSendFilePath;
        private TextBox tbKeyboardReply;
        private TextBox tbKeyboardReplyFile;
        private TabControl tabControlFileWriter;
        private Label lbOutputFile;
        private Label lbOutputFileFileMode;
        private Button btOverwritingExampleFile;
        private OpenFileDialog openFileDialog1;
        private Label labStatusDirekt;
        private Label labStatusFile;
        private CheckBox checkRandomFileName;
        private Label lblExampletext;
        private Label labContent;
        private PictureBox pictureBoxDirectBrowseFile;
        private PictureBox pictureBoxDirectSaveButtons;
        private PictureBox pictureBoxDirectGenerateFileName;
        private PictureBox pictureBoxFileBrowseFile;
        private PictureBox pictureBoxFileSaveButtons;
        private PictureBox pictureBoxFileBrowseExample;
        private Button btnSaveFileFileDialog;

        /// <summary>
        /// Builds the controls and picks German when the UI culture's two-letter code is "de",
        /// otherwise English. It then calls the matching flag handler with a null sender, so every
        /// control gets its text in that language.
        /// </summary>
        public InstantFileWriter()
        {
            InitializeComponent();

            // change language, if culture is german
            if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("de"))
                language = new Languages(GlobalLanguage.DE);
            else
                language = new Languages(GlobalLanguage.EN);

            // call oncclick function of flag
            if (language.getCurrentLanguage().Equals(GlobalLanguage.DE))
                pictureBoxGerman_Click(null, new EventArgs());
            else
                pictureBoxEnglish_Click(null, new EventArgs());

            // Must be set before writeContent and loadExamples below, since both call
            // activeTabPage.Equals and would throw on null. The Direct tab is active here, so the
            // startup loadExamples call does nothing; the example list is filled when the File tab
            // is first selected.
            activeTabPage = tabPage1.Name;
            tbSendPath.Text = filePath;

            // set default filename
            saveFileDialog1.FileName = "send.txt";
            saveFileDialog1.Filter = "Text File(*.txt)|*.txt|Output File(*.out)|*.out|CSV File(*.csv)|*.csv";
            saveFileDialog2.FileName = "send.txt";
            saveFileDialog2.Filter = "Text File(*.txt)|*.txt|Output File(*.out)|*.out|CSV File(*.csv)|*.csv";

            // read file at startup
            writeContent(filePath, ErrorAndStatus.OPEN_FILE_ERROR, Color.Red);

            // read examples files at startup
            loadExamples(examplePath);
            // set focus to keyboard wedge textbox
            setFocusToKeyboardWedge();
        }

        /// <summary>
        /// Returns true only when the path has a file name, an extension and a directory part.
        /// "c:\out\a.txt" passes, while "a.txt" (no directory) and "c:\out\a" (no extension) fail.
        /// Whether the folder or file exists is not checked here.
        /// </summary>
        private bool checkPath(string path)
        {
            // if path not valid
            try
            {
                if (Path.GetFileName(path).Equals(string.Empty) || Path.GetExtension(path).Equals(string.Empty) || Path.GetDirectoryName(path).Equals(string.Empty))
                    return false;
            }
            // characters that a path may not hold, such as '|' or '<'
            catch (ArgumentException)
            {
                // Invalid path characters make the Path methods throw ArgumentException, which is
                // reported as an invalid path instead of reaching the button handler.
                return false;
            }
            return true;
        }


        /// <summary>
        /// Fills the example combo box with the bare file names of one folder, but only while the
        /// File tab is active. Otherwise the call is ignored and examplePath keeps its old value.
        /// </summary>
        private void loadExamples(string directoryPath)
        {
            if (activeTabPage.Equals(tabPage2.Name))
            {
                // Stored before the listing, so a folder that fails to list still becomes the
                // folder used to build later example paths.
                examplePath = directoryPath;

                try
                {
                    // The listing runs before the combo box is cleared, so when it throws, the old
                    // items stay. Only files directly in the folder are listed, not those in
                    // subfolders.
                    string[] filePaths = Directory.GetFiles(directoryPath);
                    // clear comboBox
                    cbExamples.Items.Clear();

                    foreach (string path in filePaths)
                    {
                        // remove path from file (a root such as "E:\" ends with its separator)
                        string filePathCb = Path.GetFileName(path);
                        cbExamples.Items.Add(filePathCb);
                    }

                    writeStatusLabel(ErrorAndStatus.LOAD_EXAMPLES_SUCCESSFUL, Color.Green);
                }

                catch (IOException)
                {
                    // A missing folder raises DirectoryNotFoundException, which is an IOException,
                    // and lands here.
                    writeStatusLabel(ErrorAndStatus.LOAD_EXAMPLES_ERROR, Color.Red);
                }
                // a folder that may not be read
                catch (UnauthorizedAccessException)
                {
                    writeStatusLabel(ErrorAndStatus.LOAD_EXAMPLES_ERROR, Color.Red);
                }
            }
        }


        /// <summary>
        /// Clears both status labels, then returns true and shows CONTENT_EMPTY when the box holds
        /// no text at all. Whitespace alone counts as content. Callers go on only when it returns
        /// false.
        /// </summary>
        private bool checkIfContentEmpty(TextBox textbox)
        {
            removeStatusLabelText();

            if (textbox.Text.Equals(string.Empty))
            {
                writeStatusLabel(ErrorAndStatus.CONTENT_EMPTY, Color.Red);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The function writes the content to a file.
        /// If the directory not exist, the directory will be created.
        /// </summary>
        /// <param name="telegramm">content of the file</param>
        /// <param name="filePath">path of the file </param>
        private bool writeFile(string telegramm, string filePath)
        {
            // Returns true on success. On a missing folder it creates the folder and calls itself
            // once. Every outcome is also reported on the active tab's status label.
            try
            {
                // FileMode.Create makes a new file or truncates an existing one, so a save
                // replaces the whole file.
                FileStream file = new FileStream(filePath, FileMode.Create);
                // Characters outside ASCII are written as '?'; a surrogate pair may become a single
                // '?', so the count is that of the bytes, not of telegramm.
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(telegramm);
                file.Write(bytes, 0, bytes.Length);
                file.Close();

                writeStatusLabel(ErrorAndStatus.SUCCESSFULLY_SAVED, Color.Green);
                return true;
            }
            // if directory not found create directory
            catch (DirectoryNotFoundException)
            {
                // Rebuilds the folder from the path. "c:/out/sub/a.txt" splits into "c:", "out",
                // "sub" and "a.txt"; all parts but the last are joined with the platform separator
                // into "c:\out\sub\", with a trailing separator.
                string[] splittPath = filePath.Split('\\', '/');
                string dirPath = string.Empty;

                // create dir path
                for (int i = 0; i < (splittPath.Length - 1); i++)
                {
                    dirPath += splittPath[i] + Path.DirectorySeparatorChar;
                }

                // a folder that is there and still can't be written into is no reason to try again
                if (Directory.Exists(dirPath))
                {
                    // Without this check, a folder that exists but cannot be written into would
                    // lead to another recursive attempt.
                    writeStatusLabel(ErrorAndStatus.FILE_WRITE_ERROR, Color.Red);
                    return false;
                }

                try
                {
                    // CreateDirectory also creates any missing parent folders along the path, not
                    // just the last one.
                    Directory.CreateDirectory(dirPath);
                }
                // a folder that may not be created, or a drive that is not there
                catch (Exception)
                {
                    writeStatusLabel(ErrorAndStatus.FILE_WRITE_ERROR, Color.Red);
                    return false;
                }
                // try to write file again
                if (writeFile(telegramm, filePath))
                {
                    // The nested call has already shown SUCCESSFULLY_SAVED, and this replaces it
                    // so the user sees that a folder was created. If the nested call fails, it has
                    // shown its own error, and control falls through to return false.
                    writeStatusLabel(ErrorAndStatus.SUCCESSFULLY_SAVED_WITH_DIR, Color.Green);
                    return true;
                }
            }
            catch (Exception)
            {
                // Other failures, such as a locked file or a read-only target, show as a write
                // error and give false.
                writeStatusLabel(ErrorAndStatus.FILE_WRITE_ERROR, Color.Red);
            }
            return false;
        }


        /// <summary>
        /// The function writes the error status code to the label and sets the color
        /// </summary>
        /// <param name="errorAndStatusCode"></param>
        /// <param name="color"></param>
        private void writeStatusLabel(ErrorAndStatus errorAndStatusCode, Color color)
        {
            // Status goes to the Direct tab's label when that tab is active, otherwise to the File
            // tab's label. The other tab's label keeps whatever it showed.
            if (activeTabPage.Equals(tabPage1.Name))
            {
                labStatusDirekt.Text = searchStatusText(errorAndStatusCode);
                labStatusDirekt.ForeColor = color;
            }
            else
            {
                labStatusFile.Text = searchStatusText(errorAndStatusCode);
                labStatusFile.ForeColor = color;
            }

            // always set focus to keyboard wedge 
            setFocusToKeyboardWedge();
        }


        /// <summary>
        /// The function searches for the correct status text for the code and returns it
        /// </summary>
        /// <param name="errorAndStatusCode"></param>
        /// <returns>The text to the return code</returns>
        private string searchStatusText(ErrorAndStatus errorAndStatusCode)
        {
            // The text follows the language chosen most recently with the flag icons or at
            // startup.
            return language.getEntry(errorAndStatusCode);
        }


        /// <summary>
        /// Sets the focus to the keyboard wedge textbox of the current tabpage
        /// </summary>
        private void setFocusToKeyboardWedge()
        {
            // The focused box depends only on activeTabPage, so it must be current before this
            // runs.
            if (activeTabPage.Equals(tabPage1.Name))
                tbKeyboardReply.Focus();
            else
                tbKeyboardReplyFile.Focus();
        }


        /// <summary>
        /// Removes the text of the status labels
        /// </summary>
        private void removeStatusLabelText()
        {
            // Clears both tabs' labels, not only the active one, so neither tab keeps a stale
            // message.
            labStatusDirekt.Text = "";
            labStatusFile.Text = "";
        }

        /// <summary>
        /// This function reads the contents of a file and writes it to the textbox of the active tab page
        /// </summary>
        /// <param name="path"></param>
        /// <param name="errorStatusCode"></param>
        /// <param name="color"></param>
        private void writeContent(string path, ErrorAndStatus errorStatusCode, Color color)
        {
            // Fills the active tab's content box with the file's bytes decoded as ASCII, where
            // bytes above 127 show as '?'. An empty file shows NO_READ in the given color and
            // clears the box. A missing or unreadable file shows errorStatusCode and leaves the
            // box as it was.
            try
            {
                // opened for reading only, so a read-only file is read too
                using (FileStream fsSource = new FileStream(path, FileMode.Open, FileAccess.Read))
                {

                    // Read the source file into a byte array.
                    byte[] bytes = new byte[fsSource.Length];
                    int numBytesToRead = (int)fsSource.Length;
                    int numBytesRead = 0;
                    // Loops because one Read call can return fewer bytes than asked for. For
                    // example, a 10-byte file read as 6 and then 4 bytes ends with numBytesRead at
                    // 10 and numBytesToRead at 0.
                    while (numBytesToRead > 0)
                    {
                        // Read may return anything from 0 to numBytesToRead.
                        int n = fsSource.Read(bytes, numBytesRead, numBytesToRead);

                        // Break when the end of the file is reached.
                        if (n == 0)
                            break;

                        numBytesRead += n;
                        numBytesToRead -= n;
                    }


                    // Tests the buffer size, which is the file length, not the number of bytes
                    // actually read.
                    if (bytes.Length != 0)
                    {
                        if (activeTabPage.Equals(tabPage1.Name))
                        {
                            tbTelegramm.Text = System.Text.Encoding.ASCII.GetString(bytes);
                        }

                        else
                        {
                            tbCurrentExample.Text = System.Text.Encoding.ASCII.GetString(bytes);
                        }

                    }
                    else
                    {
                        // The color passed in for errors is reused for this empty-file notice.
                        writeStatusLabel(ErrorAndStatus.NO_READ, color);

                        if (activeTabPage.Equals(tabPage1.Name))
                            tbTelegramm.Clear();
                        else
                            tbCurrentExample.Clear();
                    }

                    fsSource.Close();
                }
            }
            catch (IOException)
            {
                // FileNotFoundException and DirectoryNotFoundException are IOExceptions, so a
                // missing file lands here with the caller's code, e.g. OPEN_FILE_ERROR at startup.
                writeStatusLabel(errorStatusCode, color);
            }
        }

        /// <summary>
        /// This function writes the selected example to the textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cb_sendExamples_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Joins the stored folder and the selected bare name, e.g. "c:\ex" and "a.txt" give
            // "c:\ex\a.txt". The combo box sits on the File tab, so the text goes to
            // tbCurrentExample.
            writeContent(examplePath + "\\" + cbExamples.SelectedItem.ToString(), ErrorAndStatus.READ_EXAMPLE_ERROR, Color.Red);
        }

        /// <summary>
        /// Records the newly selected tab first, because loadExamples and the status and focus
        /// helpers below all read activeTabPage.
        /// </summary>
        private void tabControlFileWriter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControlFileWriter.SelectedTab.Name.Equals(tabPage1.Name))
            {
                activeTabPage = tabPage1.Name;
            }
            else if (tabControlFileWriter.SelectedTab.Name.Equals(tabPage2.Name))
            {
                // Reloading on each switch to this tab picks up files added to the example folder
                // in the meantime.
                activeTabPage = tabPage2.Name;
                //Reload examples
                loadExamples(examplePath);
            }
            removeStatusLabelText();
            setFocusToKeyboardWedge();
        }


        /// <summary>
        /// Bound to the Enter event of both content boxes, so clicking into a text area clears old
        /// status messages.
        /// </summary>
        private void removeStatusText(object sender, EventArgs e)
        {
            removeStatusLabelText();
        }

        /// <summary>
        /// Shared by the browse buttons of both tabs. The sender's Name decides which path box
        /// receives the folder path picked in the dialog.
        /// </summary>
        private void btn_browseSendFile_Click(object sender, EventArgs e)
        {
            removeStatusLabelText();

            FolderBrowserDialog dlg = new FolderBrowserDialog();
            DialogResult result = dlg.ShowDialog();

            if (result.Equals(DialogResult.OK))
            {
                if (((Button)sender).Name.Equals(btnBrowseSendFile1.Name))
                    tbSendPath.Text = dlg.SelectedPath;
                else
                    tbExampleSendFilePath.Text = dlg.SelectedPath;
            }
            else if (result.Equals(DialogResult.Cancel))
                setFocusToKeyboardWedge();
            else
                writeStatusLabel(ErrorAndStatus.UNEXPECTED_ERROR, Color.Red);

            // always set focus to keyboard wedge
            setFocusToKeyboardWedge();
        }

        /// <summary>
        /// The function opens a messagebox with the help to the function
        /// </summary>
        /// <param name="sender">PictureBox</param>
        /// <param name="e"></param>
        private void pictureBox_Click(object sender, EventArgs e)
        {
            // Maps each info icon to its help text by comparing control names. A sender that
            // matches none of them gets an empty message body under the help title.
            PictureBox pbControl = (PictureBox)sender;
            string text = "";
            if (pbControl.Name.Equals(pictureBoxDirectBrowseFile.Name))
                text = language.getEntry(ErrorAndStatus.MESSAGE_DIRECT_BROWSE_FILE);
            else if (pbControl.Name.Equals(pictureBoxDirectGenerateFileName.Name))
                text = language.getEntry(ErrorAndStatus.MESSAGE_DIRECT_GENERATE_FILE_NAME);
            else if (pbControl.Name.Equals(pictureBoxDirectSaveButtons.Name))
                text = language.getEntry(ErrorAndStatus.MESSAGE_DIRECT_SAVE_BUTTON);

            else if (pbControl.Name.Equals(pictureBoxFileBrowseExample.Name))
                text = language.getEntry(ErrorAndStatus.MESSAGE_FILE_BROWSE_EXAMPLE);
            else if (pbControl.Name.Equals(pictureBoxFileBrowseFile.Name))
                text = language.getEntry(ErrorAndStatus.MESSAGE_FILE_BROWSE_FILE);
            else if (pbControl.Name.Equals(pictureBoxFileSaveButtons.Name))
                text = language.getEntry(ErrorAndStatus.MESSAGE_FILE_SAVE_BUTTON);

            // The message box is modal, so the focus moves back to the keyboard reply box only
            // after it is closed.
            MessageBox.Show(text,
            language.getEntry(ErrorAndStatus.MESSAGE_PROGRAM_HELP),
            MessageBoxButtons.OK);

            setFocusToKeyboardWedge();
        }

        /// <summary>
        /// Shared by both Save buttons. fileMode is true only for the File tab's button, and it
        /// selects which content box and path box are used.
        /// </summary>
        private void btn_send_Click(object sender, EventArgs e)
        {
            bool fileMode = ((Button)sender).Name.Equals(btnSendFile.Name);

            // check if content empty
            if ((!fileMode && !checkIfContentEmpty(tbTelegramm)) || (fileMode && !checkIfContentEmpty(tbCurrentExample)))
            {
                // Reached only when the box for this mode has text. Short-circuiting means the
                // other tab's box is never checked.
                if (fileMode)
                {
                    // File tab saves validate the path and write to it directly. They never use
                    // numbered names.
                    if (checkPath(tbExampleSendFilePath.Text))
                        writeFile(tbCurrentExample.Text, tbExampleSendFilePath.Text);
                    else
                        writeStatusLabel(ErrorAndStatus.PATH_ERROR, Color.Red);
                }
                else
                {
                    if (checkPath(tbSendPath.Text))
                    {
                        // Without the checkbox, the typed path is written as it is, replacing any
                        // existing file.
                        if (!checkRandomFileName.Checked)
                        {
                            writeFile(tbTelegramm.Text, tbSendPath.Text);
                        }
                        else
                        {
                            try
                            {
                                bool isNewFileName = true;

                                // Loop, if the filename already exists
                                while (isNewFileName)
                                {
                                    // A numbered name puts four digits before the extension.
                                    // "c:\out\t.txt" with counter 1 gives "c:\out\t0001.txt". If
                                    // t0001 and t0002 exist, the loop moves on and writes
                                    // t0003.txt.
                                    string fileDir = Path.GetDirectoryName(tbSendPath.Text);
                                    string fileName = Path.GetFileNameWithoutExtension(tbSendPath.Text);
                                    string fileExtension = Path.GetExtension(tbSendPath.Text);
                                    string fileCounter = string.Format("{0:0000}", counter);

                                    // build file path and file name
                                    string filePath = fileDir + "\\" + fileName + fileCounter + fileExtension;
                                    // Incremented before the limit test, so the highest number
                                    // tried is 9998. Building from 9998 raises counter to 9999,
                                    // which ends the loop after this pass.
                                    counter++;
                                    // stop function if no more files can be created
                                    if (counter >= 9999)
                                    {
                                        // stop loop manually
                                        isNewFileName = false;
                                        writeStatusLabel(ErrorAndStatus.MAX_FILE_NUMBER_REACHED, Color.Red);
                                    }

                                    // In this mode an existing file is skipped, never overwritten.
                                    if (!File.Exists(filePath))
                                    {
                                        isNewFileName = false;

                                        writeFile(tbTelegramm.Text, filePath);
                                    }

                                }

                                // Reset so the next save scans again from 0001, which also finds
                                // numbers freed by deleted files.
                                counter = 1;
                            }
                            catch (Exception)
                            {
                                // Exceptions thrown by the Path calls or by File.Exists inside the
                                // loop are reported here as a write error.
                                writeStatusLabel(ErrorAndStatus.FILE_WRITE_ERROR, Color.Red);
                            }
                        }
                    }
                    else
                        writeStatusLabel(ErrorAndStatus.PATH_ERROR, Color.Red);
                }
            }

            // always set focus to keyboard wedge 
            setFocusToKeyboardWedge();
        }

        /// <summary>
        /// Shared by both Save As buttons; any sender other than btnSaveFile counts as File mode.
        /// Both buttons open saveFileDialog2, so the name chosen last is offered again next time.
        /// </summary>
        private void btn_saveFile_Click(object sender, EventArgs e)
        {
            bool fileMode = !((Button)sender).Name.Equals(btnSaveFile.Name);
            if (!checkIfContentEmpty(fileMode ? tbCurrentExample : tbTelegramm))
            {
                DialogResult result = saveFileDialog2.ShowDialog();

                // if click ok
                if (result.Equals(DialogResult.OK))
                {
                    // "notes" becomes "notes.txt", while "notes.csv" is kept. The changed name is
                    // written back into the dialog, so it is also the one offered on the next
                    // opening.
                    if (Path.GetExtension(saveFileDialog2.FileName).Equals(string.Empty))
                        saveFileDialog2.FileName += DEFAULT_EXTENSION;

                    writeFile(fileMode ? tbCurrentExample.Text : tbTelegramm.Text, saveFileDialog2.FileName);
                }
                else if (result.Equals(DialogResult.Cancel))
                    setFocusToKeyboardWedge();
                else
                    // error save file dialog
                    writeStatusLabel(ErrorAndStatus.FILE_NAME_ERROR, Color.Red);
            }
            // always set focus to keyboard wedge 
            setFocusToKeyboardWedge();
        }

        /// <summary>
        /// Writes the edited text back over the selected file in examplePath, replacing its
        /// content.
        /// </summary>
        private void bt_overwritingExampleFile_Click(object sender, EventArgs e)
        {

            if (!checkIfContentEmpty(tbCurrentExample))
            {
                try
                {
                    // With no selection, SelectedItem is null and ToString throws before writeFile
                    // runs. writeFile catches its own errors, so this catch only covers the
                    // missing selection.
                    writeFile(tbCurrentExample.Text, examplePath + "\\" + cbExamples.SelectedItem.ToString());
                }
                catch (NullReferenceException)
                {
                    writeStatusLabel(ErrorAndStatus.NO_VALID_EXAMPLE, Color.Red);
                }
            }

            setFocusToKeyboardWedge();
        }


        /// <summary>
        /// This function opens a folder dialog and allows the user to choose a directory. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_browseExamplePath_Click(object sender, EventArgs e)
        {
            // Lists the chosen folder through loadExamples. The button sits on the File tab, and
            // that is the only tab on which loadExamples acts.
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            DialogResult result = dlg.ShowDialog();
            if (result.Equals(DialogResult.OK))
            {
                loadExamples(dlg.SelectedPath);
                setFocusToKeyboardWedge();
            }
            else if (result.Equals(DialogResult.Cancel))
                setFocusToKeyboardWedge();
            else
                // error save file dialog
                writeStatusLabel(ErrorAndStatus.FILE_NAME_ERROR, Color.Red);
        }

        /// <summary>
        /// This function calls the method to switch to the language chosen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBoxGerman_Click(object sender, EventArgs e)
        {
            // Switches the lookup language first, then relabels the controls from resources. The
            // constructor also calls this with a null sender, so sender must stay unused.
            language.setCurrentLanguage(GlobalLanguage.DE);

            tabPage1.Text = Resources.InstantFileWriter_pictureBoxGerman_Click_Direkt;
            tabPage2.Text = Resources.InstantFileWriter_pictureBoxGerman_Click_Datei;

            cbExamples.Text = Resources.InstantFileWriter_pictureBoxGerman_Click___Beispiele__;

            btnSend.Text = Resources.InstantFileWriter_pictureBoxGerman_Click_Speichern;
            btnSendFile.Text = Resources.InstantFileWriter_pictureBoxGerman_Click_Speichern;
            btnSaveFile.Text = Resources.InstantFileWriter_pictureBoxGerman_Click_Speichern_unter___;
            btnSaveFileFileDialog.Text = Resources.InstantFileWriter_pictureBoxGerman_Click_Speichern_unter___;

            btnBrowseSendFile1.Text = Resources.InstantFileWriter_pictureBoxGerman_Click____;
            btnBrowseSendFile2.Text = Resources.InstantFileWriter_pictureBoxGerman_Click____;
            btnBrowseExamplePath.Text = Resources.InstantFileWriter_pictureBoxGerman_Click____;

            // Puts the resource text into the keyboard reply boxes, replacing anything typed
            // there.
            tbKeyboardReply.Text = Resources.InstantFileWriter_pictureBoxGerman_Click_Keyboard_Reply;
            tbKeyboardReplyFile.Text = Resources.InstantFileWriter_pictureBoxGerman_Click_Keyboard_Reply;

            
            tabControlFileWriter.Text = "";

            lbOutputFile.Text = Resources.InstantFileWriter_pictureBoxGerman_Click_Ausgabedatei_;
            lbOutputFileFileMode.Text = Resources.InstantFileWriter_pictureBoxGerman_Click_Ausgabedatei_;

            btOverwritingExampleFile.Text = Resources.InstantFileWriter_pictureBoxGerman_Click_Ersetzen;

            // Translates the status text already shown instead of clearing it, so the message
            // stays visible across the switch.
            labStatusDirekt.Text = language.transformToGerman(labStatusDirekt.Text);
            labStatusFile.Text = language.transformToGerman(labStatusFile.Text);

            checkRandomFileName.Text = Resources.InstantFileWriter_pictureBoxGerman_Click_Generiere_Dateinamen_automatisch;

            lblExampletext.Text = Resources.InstantFileWriter_pictureBoxGerman_Click_Beispieldateien_;

            labContent.Text = Resources.InstantFileWriter_pictureBoxGerman_Click_Inhalt_;
        }

        /// <summary>
        /// This function calls the method to switch to the language chosen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBoxEnglish_Click(object sender, EventArgs e)
        {
            // Mirrors pictureBoxGerman_Click with English resources, and is also called from the
            // constructor with a null sender.
            language.setCurrentLanguage(GlobalLanguage.EN);
            tabPage1.Text = Resources.InstantFileWriter_pictureBoxEnglish_Click_Direct;
            tabPage2.Text = Resources.InstantFileWriter_pictureBoxEnglish_Click_File;

            cbExamples.Text = Resources.InstantFileWriter_pictureBoxEnglish_Click___Examples__;

            btnSend.Text = Resources.InstantFileWriter_pictureBoxEnglish_Click_Save;
            btnSendFile.Text = Resources.InstantFileWriter_pictureBoxEnglish_Click_Save;
            btnSaveFile.Text = Resources.InstantFileWriter_pictureBoxEnglish_Click_Save_as___;
            btnSaveFileFileDialog.Text = Resources.InstantFileWriter_pictureBoxEnglish_Click_Save_as___;

            btnBrowseSendFile1.Text = Resources.InstantFileWriter_pictureBoxEnglish_Click____;
            btnBrowseSendFile2.Text = Resources.InstantFileWriter_pictureBoxEnglish_Click____;
            btnBrowseExamplePath.Text = Resources.InstantFileWriter_pictureBoxEnglish_Click____;

            // Both language handlers put the same Keyboard Reply resource into these boxes.
            tbKeyboardReply.Text = Resources.InstantFileWriter_pictureBoxGerman_Click_Keyboard_Reply;
            tbKeyboardReplyFile.Text = Resources.InstantFileWriter_pictureBoxGerman_Click_Keyboard_Reply;

            
            tabControlFileWriter.Text = "";

            lbOutputFile.Text = Resources.InstantFileWriter_pictureBoxEnglish_Click_Output_file_;
            lbOutputFileFileMode.Text = Resources.InstantFileWriter_pictureBoxEnglish_Click_Output_file_;

            btOverwritingExampleFile.Text = Resources.InstantFileWriter_pictureBoxEnglish_Click_Replace;

            // Translates the status text on screen, as the German handler does.
            labStatusDirekt.Text = language.transformToEnglish(labStatusDirekt.Text);
            labStatusFile.Text = language.transformToEnglish(labStatusFile.Text);

            checkRandomFileName.Text = Resources.InstantFileWriter_pictureBoxEnglish_Click_Generate_file_name_automatically;

            lblExampletext.Text = Resources.InstantFileWriter_pictureBoxEnglish_Click_Example_files_;

            labContent.Text = Resources.InstantFileWriter_pictureBoxEnglish_Click_Content_;
        }
    }
}
