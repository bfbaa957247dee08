using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace LogistikInterface
{
    public partial class SplashScreen : Form
    {
        static SplashScreen ms_frmSplash = null;
        static Thread ms_oThread = null;
        bool m_closingAllowed = false;
        double m_dblOpacityIncrement = +.1;
        double m_dblOpacityDecrement = .12;
        const int TIMER_INTERVAL = 50;
        int m_closeDelay = 500;
        string m_sStatus;
        private Label lblStatus;
        private System.Windows.Forms.Timer timer1;
        private Label label_copyright;
        private IContainer components;

        private SplashScreen()
        {
            InitializeComponent();

            // Start fully transparent; the timer fades the form in.
            Opacity = 0;

            // Set the timer interval before we start it.
            timer1.Interval = TIMER_INTERVAL;
            timer1.Start();

            // Any language key other than "DE" falls back to the English image.
            switch (LIDisplayLanguage.Instance.getCurrentlyLoadedLanguageKey())
            {
                case "DE":
                    BackgroundImage = Properties.Resources.Splash_DE;
                    break;
                case "EN":
                default:
                    BackgroundImage = Properties.Resources.Splash_EN;
                    break;
            }

            Assembly assembly = Assembly.GetExecutingAssembly();
            Version v = assembly.GetName().Version;
            DateTime buildDate = getBuildDateTime(assembly);
            label_copyright.Text = string.Format("Version {0}\r\nCopyright © 2010 - {1} Jalralia AG", v, buildDate.Year);
            lblStatus.Text = m_sStatus = LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "SplashStart");
        }

        private DateTime getBuildDateTime(Assembly assembly)
        {
            // Get the path to the executable:
            string filePath = assembly.Location;

            // The DOS header stores the 4-byte offset of the PE signature at byte 60.
            const int cPeHeaderOffset = 60; // Offset to PE Header from doco
            const int cLinkerTimestampOffset = 8; // Within the PE Header from doco

            // Read offset to PE Header from file and then the Linker value within the file

            byte[] b = new byte[8];
            Stream s = null;

            try
            {
                // Reads the assembly's own file on disk.
                s = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                // Read PE Header offset  
                s.Position = cPeHeaderOffset;
                s.Read(b, 0, 4);

                // Read Linker Value from PE Header
                s.Position = BitConverter.ToInt32(b, 0);

                // IMAGE_FILE_HEADER structure:
                //  Machine = 2 bytes
                //  NumberofSections = 2 bytes
                //  TimeDateStamp = 4 bytes
                //  PointerToSymbolTable = 4 bytes
                //  NumberOfSymbols = 4 bytes
                //  SizeOfOptionalHeader = 2 bytes
                //  Characteristics = 2 bytes

                s.Read(b, 0, cLinkerTimestampOffset);
                // The first 8 bytes read after the signature offset cover the 4-byte "PE\0\0"
                // signature, Machine and NumberOfSections, so this read lands on TimeDateStamp.
                s.Read(b, 0, 4);  // Read the TimeDateStamp value
            }
            finally
            {
                if (s != null)
                {
                    // Close the file
                    s.Close();
                }
            }

            // Convert timestamp from Unix base date (January 1st 1970).
            int linkerTimestamp = BitConverter.ToInt32(b, 0);
            System.DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return dt.AddSeconds(linkerTimestamp).ToLocalTime();
        }

        /// <summary>
        /// Show the Splash Screen (Loading...)
        /// </summary>
        public static void ShowSplashScreen(bool waitUntilVisible)
        {
            // Make sure only one splash screen is open.
            if (ms_frmSplash != null)
            {
                return;
            }

            // A background thread does not keep the process alive if the main thread exits before
            // CloseForm runs.
            ms_oThread = new Thread(new ThreadStart(ShowForm));
            ms_oThread.IsBackground = true;
            // Windows Forms needs an STA thread to run a message loop.
            ms_oThread.SetApartmentState(ApartmentState.STA);
            ms_oThread.Start();

            // Wait until ms_frmSplash has been created.
            while (ms_frmSplash == null)
            {
                // Polls until ShowForm on the splash thread has assigned the instance.
                Thread.Sleep(2);
            }

            // If desired, wait until the splash screen is completely visible on the screen, otherwise it may get closed due to its opacity being 0.
            if (waitUntilVisible)
            {
                // Wait until Opacity is 1 (completely visible).
                while (ms_frmSplash.Opacity < 1.0)
                {
                    // At 0.1 per 50 ms tick, full opacity takes about 10 ticks, roughly 0.5 s.
                    Thread.Sleep(2);
                }
            }
        }

        public static SplashScreen SplashForm
        {
            get { return ms_frmSplash; }
        }
         
        /// <summary>
        /// Method to show a new form.
        /// </summary>
        private static void ShowForm()
        {
            ms_frmSplash = new SplashScreen();

            ms_frmSplash.Activate();
            // Runs the splash form's own message loop, which blocks this thread until the form
            // closes.
            Application.Run(ms_frmSplash);
        }

        /// <summary>
        /// Method to start the fade out of the Splash Screen form, which closes itself once invisible.
        /// </summary>
        public static void CloseForm(bool waitUntilInvisible)
        {
            if (ms_frmSplash != null)
            {
                // Make it start going invisible
                if (!ms_frmSplash.IsDisposed)
                    ms_frmSplash.m_dblOpacityIncrement = -ms_frmSplash.m_dblOpacityDecrement;

                // Wait until SplashScreen is not visible any more if waitUntilInvisible == true.
                if (waitUntilInvisible)
                {
                    // On Linux the loop also waits for the timer to stop, not just for opacity to
                    // reach 0.
                    while (ms_frmSplash.Opacity > 0.0
                        || (LIStaticHelpers.IsLinux && ms_frmSplash.timer1.Enabled))
                    {
                        Thread.Sleep(2);
                    }
                }
            }

            // The statics are cleared even without waiting, so a later ShowSplashScreen call can
            // create a new form.
            ms_oThread = null;
            ms_frmSplash = null;
        }

        /// <summary>
        /// Method to allow for passing in a new status string to the form
        /// and have it appear on the form at runtime.
        /// </summary>
        public static void SetStatus(string newStatus)
        {

            if (ms_frmSplash == null)
            {
                return;
            }


            // Only the field is stored here. The label picks it up on the next tick, within about
            // 50 ms, on the UI thread.
            ms_frmSplash.m_sStatus = newStatus;

        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            lblStatus.Text = m_sStatus;
            if (m_dblOpacityIncrement > 0)
            {
                if (Opacity < 1)
                {
                    Opacity += m_dblOpacityIncrement;
                }
            }
            else
            {
                if(m_closeDelay>0)
                {
                    // This sleep runs once, before fading starts. It blocks only the splash thread
                    // for 500 ms.
                    Thread.Sleep(m_closeDelay);
                    m_closeDelay = 0;
                }
                if(Opacity>0)
                {
                    // Fade-out at 0.12 per tick reaches 0 in about 9 ticks, roughly 0.45 s.
                    Opacity += m_dblOpacityIncrement;
                }
                else
                {
                    // This must be set before Close(), or FormClosing cancels the close.
                    m_closingAllowed = true;
                    Close();
                    timer1.Stop();
                }
            }
        }

        private void SplashScreen_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close is refused, including a user's Alt+F4, until the fade-out has finished.
            e.Cancel = !m_closingAllowed;
        }
    }
}
