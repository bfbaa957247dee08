/*
 * A probe plug-in for the LogistikInterface tests. It appends one semicolon-separated line to
 * LIUnitTest.txt in the application base directory for each of these events: its construction (the
 * splash check), each message it processes, each text refresh and its cleanup. For unitTestSubmit,
 * processSingleMessage hands the carried message to the running main. For unitTestClick, it clicks
 * the named button in the open forms. The tests read this file to see what the host delivered and
 * in which order.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LogistikInterface;

namespace LIUnitTest
{
    /// <summary>
    /// Probe plug-in for the tests: writes what it sees to LIUnitTest.txt next to the exe, one line
    /// each ("msg;command;sender;kind;msgId;data", "splash;..", "texts;.."). Commands:
    /// unitTestSubmit (data: a message, submitted to the host), unitTestClick (data: a control
    /// name, clicked in the open windows). Its INI may name an assertion ([Test] AssertComponent,
    /// AssertCommand).
    /// </summary>
    public class LIUnitTestComponent : LIComponentSingle
    {
        /// <summary>
        /// Logs "splash;True" if a visible open form with the type name SplashScreen exists when
        /// the component is built, and "splash;False" otherwise.
        /// </summary>
        public LIUnitTestComponent(string internalName)
            : base(internalName)
        {
            // created while LIMain loads the components: the splash must be up
            write("splash;" + Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "SplashScreen" && f.Visible));
        }

        private static void write(string line)
        {
            // Locking the type object serialises appends from different threads in the process, so
            // whole lines never interleave.
            lock (typeof(LIUnitTestComponent))
            {
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LIUnitTest.txt"), line + Environment.NewLine);
            }
        }

        public override void processSingleMessage(LIMessage msg)
        {
            // If the data is an object array such as {0, "raw data"}, the data field is logged as
            // "0,raw data". Any other data goes through Convert.ToString, which turns null into an
            // empty field.
            object[] array = msg.data as object[];
            write("msg;" + msg.command.commandName + ";" + msg.sender + ";" + (int)msg.kind + ";" + msg.msgId + ";" +
                (array != null ? string.Join(",", array) : Convert.ToString(msg.data)));
            if (msg.command.commandName == "unitTestSubmit")
            {
                // The data must be an LIMessage. It is submitted unchanged, so its own sender and
                // recipients decide where it is routed.
                LIMainFrame.runningMain.submitMessage((LIMessage)msg.data);
            }
            else if (msg.command.commandName == "unitTestClick")
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // Searches all nested controls of each form by name. A form without a match is
                    // skipped.
                    Control[] found = form.Controls.Find((string)msg.data, true);
                    if (found.Length > 0)
                    {
                        // Only the first match in a form is clicked, and it is cast to Button.
                        // BeginInvoke posts the click to the form's thread and does not wait for
                        // it.
                        form.BeginInvoke((MethodInvoker)(() => ((Button)found[0]).PerformClick()));
                    }
                }
            }
        }

        public override void setComponentTextsToLanguageTexts()
        {
            // Logs the probe's own text for key Probe and the main's text for SplashStart, so a
            // language switch appears as a new texts line.
            write("texts;" + LIDisplayLanguage.Instance.getTextFromKey(getInternalName(), "Probe") + ";" +
                LIDisplayLanguage.Instance.getTextFromKey("main_F0E54FF3", "SplashStart"));
        }

        public override IxreTecerviceAssertion[] getAssertionList()
        {
            string ini = LIStaticHelpers.getCompnentsIniFileNameFullPath(getInternalName());
            string component = LIStaticHelpers.getIniStringItem(ini, "Test", "AssertComponent", "");
            // Without [Test] AssertComponent the probe asserts nothing. Otherwise it asserts that
            // the component services AssertCommand v1.0, and the start fails if it does not.
            if (component == "")
            {
                return new IxreTecerviceAssertion[0];
            }
            return new[] { new IxreTecerviceAssertion(component, new LIMessageCommand(LIStaticHelpers.getIniStringItem(ini, "Test", "AssertCommand", ""), new LIMessageCommandVersion(1, 0))) };
        }

        public override LIMessageCommand[] getRequestMessageCommandsServiced()
        {
            return new[] { new LIMessageCommand("unitTestSubmit", new LIMessageCommandVersion(1, 0)) };
        }

        public override bool processIniFileAndVerifyAllData() { return true; }
        public override string getComponentName() { return "LIUnitTest"; }
        public override string getComponentVersion() { return "1.0"; }
        public override string getTranslationListResourceLocation() { return "LIUnitTest.Resources.Translations.csv"; }
        /// <summary>
        /// Written during cleanup, so a clean shutdown leaves the log ending in "exit".
        /// </summary>
        protected override void performCleanupBeforeExit() { write("exit"); }
    }
}
