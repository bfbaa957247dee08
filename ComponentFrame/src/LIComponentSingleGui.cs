using System;
using System.Threading;
using System.Windows.Forms;

namespace LogistikInterface
{
	/// <summary>
	/// A component with a window, run on its own STA thread (the host's main thread routes
	/// messages). "exit" closes the window; a user closing it ends the LI.
	/// </summary>
	public abstract class LIComponentSingleGui : LIComponentSingle
	{
		private Form mainForm;
		private volatile bool isClosingByExit;

		protected LIComponentSingleGui(string internalName)
			: base(internalName)
		{
		}

		protected abstract Form createMainForm();

		protected Form getMainForm()
		{
			return mainForm;
		}

		public bool startGuiThread()
		{
			ManualResetEvent created = new ManualResetEvent(false);
			Thread thread = new Thread(() =>
			{
				try
				{
					mainForm = createMainForm();
					mainForm.FormClosed += mainForm_FormClosed;
					mainForm.HandleCreated += (s, e) => created.Set();
					Application.Run(mainForm);
				}
				catch (Exception exc)
				{
					Console.Error.WriteLine(getInternalName() + ": " + exc);
					created.Set();
				}
			}) { CurrentCulture = LIStaticHelpers.culture, Name = getInternalName() };
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			created.WaitOne();
			return mainForm != null && mainForm.IsHandleCreated;
		}

		private void mainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (!isClosingByExit)
			{
				LIMainFrame.runningMain.submitMessage(LIMessage.getExitMessage());
			}
		}

		/// <summary>
		/// Runs action on the window's thread (no-op before the window exists or after it closed).
		/// </summary>
		protected void invokeOnForm(MethodInvoker action)
		{
			Form form = mainForm;
			if (form == null || form.IsDisposed || !form.IsHandleCreated)
			{
				return;
			}
			try
			{
				form.BeginInvoke(action);
			}
			catch (InvalidOperationException)
			{
				//window closed meanwhile
			}
		}

		protected override void exit()
		{
			isClosingByExit = true;
			base.exit();
			invokeOnForm(() => mainForm.Close());
		}
	}
}
