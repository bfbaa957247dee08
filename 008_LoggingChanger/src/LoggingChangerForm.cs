/*
 * Window mode: On and Off buttons show whether logging is active, both buttons are disabled with
 * an error text when the INI data is invalid, and a folder button sets the log path. A click on On
 * or Off writes the change, reads the files again, shows a message, restarts the first running
 * interface process and exits the application.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Logging_Changer
{
  public partial class LoggingChangerForm : Form
  {
    private readonly LoggingChangerDomain domain;

    public LoggingChangerForm()
    {
      InitializeComponent();
      domain = new LoggingChangerDomain();
      errorTextLabel.Text = "";
      setButtonStatesFromFiles();
    }

    void setButtonStatesFromFiles()
    {
      domain.getPropertiesFromIniFiles();
      if (!domain.HasValidIniData)
      {
        errorTextLabel.Text = "Error occured";
        errorTextLabel.ForeColor = Color.Red;
        offBtn.Enabled = false;
        onBtn.Enabled = false;
        return;
      }
      errorTextLabel.Text = " ";

      // The button for the current state is disabled and colored: On turns green when logging is
      // active, and Off turns red when it is inactive.
      if (domain.IsLoggingActive)
      {
        offBtn.Enabled = true;
        onBtn.Enabled = false;
        offBtn.BackColor = Color.LightGray;
        onBtn.BackColor = Color.LimeGreen;
      }
      else
      {
        offBtn.Enabled = false;
        onBtn.Enabled = true;
        onBtn.BackColor = Color.LightGray;
        offBtn.BackColor = Color.Red;
      }
    }

    private void onBtn_Click(object sender, EventArgs e)
    {
      domain.enableLogging();
      restartLiAndExit();
    }

    private void offBtn_Click(object sender, EventArgs e)
    {
      domain.disableLogging();
      restartLiAndExit();
    }

    private void restartLiAndExit()
    {
      // Reads the files again because the domain keeps its cached state after writing.
      setButtonStatesFromFiles();
      // false means the first process with the interface's name is restarted, wherever its
      // executable lives.
      domain.restartRunningLogistikInterface(false, delegate() { MessageBox.Show("The running Logistics Interface will be restarted!"); });
      Application.Exit();
    }

    private void chooseFolderBtn_Click(object sender, EventArgs e)
    {
      try
      {
        folderBrowserDialog1.ShowDialog();
        string folderPath = folderBrowserDialog1.SelectedPath;
        // An empty SelectedPath, as after cancelling with nothing chosen, writes nothing; any
        // exception from the dialog or the write is ignored.
        if (!folderPath.Equals(String.Empty))
        {
          domain.setLoggingFolderPath(folderPath);
        }
      }
      catch {}
    }
  }
}
