/*
 * Starts the application behind a password prompt: the main window opens only if the dialog
 * returns OK and MainForm.validatePassword accepts the entered password; otherwise Main returns
 * and the process ends.
 */
using System;
using System.Windows.Forms;

namespace LanneTia {
    static class Program {
        private const bool USE_CONFIRMING_BY_PASSWORD_CHECK = true;
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            PasswordForm passwordForm = new PasswordForm();
            if (passwordForm.ShowDialog() == DialogResult.OK && MainForm.validatePassword(passwordForm.Password))
                Application.Run(new MainForm());
        }
    }
}
