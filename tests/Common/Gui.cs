using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace LogistikInterface.Tests
{
    /// <summary>
    /// Drives Windows Forms programs inside the test process (under Xvfb): starts their code on an
    /// STA thread, finds the forms and message boxes they open and closes them, so that no modal box
    /// blocks a run.
    /// </summary>
    public static class Gui
    {
        public static Thread StartSta(Action action)
        {
            var thread = new Thread(() => action()) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return thread;
        }

        /// <summary>Calls a program's (possibly internal) static Main(string[]) in this process.</summary>
        public static void RunMain(string assemblyName, string typeName, params string[] args)
        {
            var main = System.Reflection.Assembly.Load(assemblyName).GetType(typeName, true)
                .GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            try { main.Invoke(null, main.GetParameters().Length == 0 ? null : new object[] { args }); }
            catch (System.Reflection.TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        public static Form[] OpenForms()
        {
            while (true)
            {
                try { return Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { } // the collection changed while copying
            }
        }

        /// <summary>Waits for an open form that matches, e.g. a message box with a given text, once
        /// its handle is made. Mono shows a form and runs its Load while it makes the handle, and
        /// until then the form's Invoke runs on the caller's thread, beside the form's own.</summary>
        public static Form WaitForForm(Func<Form, bool> match, int timeoutMs = 15000)
        {
            var end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (DateTime.Now < end)
            {
                var form = OpenForms().FirstOrDefault(f => { try { return f.IsHandleCreated && f.Visible && f.InvokeRequired && match(f); } catch { return false; } });
                if (form != null) return form;
                Thread.Sleep(50);
            }
            throw new TimeoutException("no matching form opened; open: " + string.Join(" | ", OpenForms().Select(AllText)));
        }

        /// <summary>Waits for a form holding the text (its title or any control's text).</summary>
        public static Form WaitForText(string text, int timeoutMs = 15000)
        {
            return WaitForForm(f => AllText(f).Contains(text), timeoutMs);
        }

        /// <summary>The form's title and the texts of all its controls, joined (with a Mono message
        /// box's own text, which it draws instead of holding in a label).</summary>
        public static string AllText(Control control)
        {
            var boxText = control.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return control.Text + "\n" + (boxText == null ? "" : boxText.GetValue(control) + "\n") + string.Join("\n", control.Controls.Cast<Control>().Select(AllText));
        }

        /// <summary>Runs the function on the control's own thread.</summary>
        public static T On<T>(Control control, Func<T> function)
        {
            return (T)control.Invoke(function);
        }

        public static void On(Control control, Action action)
        {
            control.Invoke(action);
        }

        /// <summary>The text of the form's control of that name.</summary>
        public static string Text(Form form, string name)
        {
            return On(form, () => Find<Control>(form, name).Text);
        }

        /// <summary>Closes the form (or message box) and waits until it is gone; see Dismiss.</summary>
        public static void Close(Form form)
        {
            Dismiss(form, f => f.Close());
        }

        /// <summary>Closes every open form, the last opened first, whatever fails.</summary>
        public static void CloseAll()
        {
            foreach (var form in OpenForms().Reverse())
                try { Close(form); } catch { }
        }

        /// <summary>Runs the action (a close, an answer) on the form's thread without waiting on it,
        /// and again while the form stays: a modal loop that took the action before it ran misses it
        /// until its next message. Fails after the timeout, also when the form opens a box of its own.</summary>
        public static void Dismiss(Form form, Action<Form> action, int timeoutMs = 15000)
        {
            var end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!Gone(form))
            {
                if (DateTime.Now > end) throw new TimeoutException("still open: " + AllText(form));
                try { form.BeginInvoke(action, form); }
                catch (InvalidOperationException) { } // its handle is gone meanwhile
                for (var i = 0; i < 10 && !Gone(form); i++) Thread.Sleep(100);
            }
        }

        private static bool Gone(Form form)
        {
            return form.IsDisposed || !form.IsHandleCreated || !form.Visible;
        }

        /// <summary>Finds a control by its Name anywhere in the form.</summary>
        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).First();
        }

        /// <summary>Answers the folder dialog that a button has opened (Mono's FolderBrowserDialog)
        /// with the path, as a user who picks it and presses OK.</summary>
        public static void ChooseFolderInDialog(string path)
        {
            var dialogForm = WaitForForm(f => f.GetType().Name == "DialogForm");
            On(dialogForm, () =>
            {
                var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                var dialog = (FolderBrowserDialog)dialogForm.GetType().GetField("owner", flags).GetValue(dialogForm);
                dialog.SelectedPath = path;
                ((Button)typeof(FolderBrowserDialog).GetField("okButton", flags).GetValue(dialog)).PerformClick();
            });
        }

        /// <summary>Polls until the condition holds.</summary>
        public static void WaitUntil(Func<bool> condition, int timeoutMs = 15000, string what = "condition")
        {
            var end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException(what + " not reached");
                Thread.Sleep(50);
            }
        }
    }
}
