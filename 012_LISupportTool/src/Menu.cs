/*
 * Code-behind for the single window. The constructor creates the controls and selects the
 * defaults, and START passes the whole form to CollectionAndCompression. Any exception from that
 * work is shown in a message box and appended to SupportException.log beside the executable. The
 * Click handlers keep both radio groups consistent: Configuration mode leaves no log choice
 * checked, and All or Logs mode re-selects all logs.
 */
using System;
using LISupportTool.CompressionObjectClasses;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace LISupportTool
{
    public partial class Menu : Form
    {
        public Menu()
        {
            // This must run first because it creates the radio buttons that
            // InitializeCustomComponents sets.
            this.InitializeComponent();
            this.InitializeCustomComponents();
        }

        /// <summary>
        /// Sets checked radiobuttons for mode & logs
        /// </summary>
        private void InitializeCustomComponents()
        {
            // The two groups sit in separate panels, so each is its own exclusive group and both
            // defaults can be checked at once.
            radioButtonModeAll.Checked = true;
            radioButtonAllLogs.Checked = true;
        }

        private void ProgressBar1_Click(object sender, EventArgs e)
        {
            
        }

        private void RunButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The instance is not kept; this handler only reacts to whether its construction
                // throws.
                CollectionAndCompression support = new CollectionAndCompression(this);
            }

            // If a error occurs while compression and collection, a error messages tells the user to shut the LogisticsInterface down before using start button
            // In addition a SupportException.log is saved in the Support directory with the exception message and original exception
            catch (Exception err)
            {
                // GetParent yields the executable's folder, so for C:\Tools\LISupportTool.exe the
                // log is C:\Tools\SupportException.log.
                string debugFilePath = Path.Combine(Directory.GetParent(Assembly.GetExecutingAssembly().Location).ToString(), $"SupportException.log");

                MessageBox.Show($"Support file could not be created:\nMake sure the Logistics Interface is not running before pressing the START button!" +
                    $"\n\nPlease collect support files manually, collect the exception description at:\n -----\n{debugFilePath}" +
                    $"\n -----\nand contact ls-support-interfaces!",
                    "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Append mode creates the file on the first failure and adds a new dated block on
                // each later one, written after the modal box closes.
                using(var writer = new StreamWriter(debugFilePath, true))
                {
                    writer.WriteLine("-----------------------------------------------------------------------------");
                    writer.WriteLine($"Date : " + DateTime.Now.ToString());
                    writer.WriteLine();
                    // Walks from the outermost exception inward until InnerException is null; one
                    // thrown by CompressData logs as one entry whose message embeds the original.
                    while (!(err is null))
                    {
                        writer.WriteLine(err.GetType().FullName);
                        writer.WriteLine("Message : " + err.Message);
                        writer.WriteLine("StackTrace : " + err.StackTrace);
                        err = err.InnerException;
                    }
                }
            }
        }

        private void Menu_Load(object sender, EventArgs e)
        {
            
        }

        private void RunButton_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            MessageBox.Show($"Creates a Support file as zip archive. The file will be created at the directory of the help program:\n{Assembly.GetExecutingAssembly().Location}", "Starting the Application", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void PaneMode_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            MessageBox.Show($"Selecting the general execution mode:" +
                $"\n- All: .ini, .txt, .csv and .sqlog files will be saved" +
                $"\n- Configuration only: .ini, .csv and .txt files will be saved" +
                $"\n- Logs only: .sqlog files will be saved", "Execution mode selection", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void PanelLogSelection_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            MessageBox.Show($"Selecting the right log mode:" +
                $"\n- All: All existing .sqlog files will be saved" +
                $"\n- Today: .sqlogs from today will be saved" +
                $"\n- Yesterday: .sqlog files from yesterday will be saved", "Log mode selection", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        
        private void RadioButtonModeAll_Click(object sender, EventArgs e)
        {
            // Re-checks all logs in case Configuration mode had cleared the log group.
            radioButtonAllLogs.Checked = true;
        }

        private void RadioButtonModeConfiguration_Click(object sender, EventArgs e)
        {
            // Clearing all three leaves the log group empty, the state the log handlers below
            // preserve while Configuration is checked.
            radioButtonAllLogs.Checked = false;
            radioButtonYesterdayLogs.Checked = false;
            radioButtonTodayLogs.Checked = false;
        }

        private void RadioButtonModeLogs_Click(object sender, EventArgs e)
        {
            radioButtonAllLogs.Checked = true;
        }

        private void RadioButtonAllLogs_Click(object sender, EventArgs e)
        {
            // With the default AutoCheck the click has already checked this button, so the handler
            // undoes it in Configuration mode; Today and Yesterday do the same.
            if (radioButtonModeConfiguration.Checked)
            {
                radioButtonAllLogs.Checked = false;
            }
        }

        private void RadioButtonTodayLogs_Click(object sender, EventArgs e)
        {
            if (radioButtonModeConfiguration.Checked)
            {
                radioButtonTodayLogs.Checked = false;
            }
        }

        private void RadioButtonYesterdayLogs_Click(object sender, EventArgs e)
        {
            if (radioButtonModeConfiguration.Checked)
            {
                radioButtonYesterdayLogs.Checked = false;
            }
        }
    }
}
