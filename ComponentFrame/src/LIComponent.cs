using System;
using System.Collections;
using System.IO;
using System.Threading;

namespace LogistikInterface
{
	/// <summary>
	/// Base of every plug-in. The host enqueues each message and schedules processMessages on the
	/// thread pool; the component handles one message at a time, in order. "exit" calls
	/// performCleanupBeforeExit once, on a foreground thread, and ends message handling.
	/// </summary>
	public abstract class LIComponent
	{
		private const int EXIT_CLEANUP_MAX_WAIT_MS = 10000;

		private string internalName;
		private Queue messageQueue = new Queue(10);
		private bool isProcessingMessages;
		private ManualResetEvent exitDone = new ManualResetEvent(false);
		protected volatile bool wasExitReceived;

		protected LIComponent(string internalName)
		{
			this.internalName = internalName;
		}

		public string getInternalName()
		{
			return internalName;
		}

		public abstract bool processIniFileAndVerifyAllData();
		public abstract LIMessageCommand[] getRequestMessageCommandsServiced();
		public abstract IxreTecerviceAssertion[] getAssertionList();
		public abstract string getComponentName();
		public abstract string getComponentVersion();
		public abstract string getTranslationListResourceLocation();
		protected abstract void performCleanupBeforeExit();
		public abstract void processSingleMessage(LIMessage msg);

		public virtual void setComponentTextsToLanguageTexts()
		{
		}

		/// <summary>
		/// Loads the component's translation CSV (an embedded resource of its assembly) for the
		/// current language. False on error.
		/// </summary>
		public bool loadLanguageTexts()
		{
			try
			{
				using (Stream stream = GetType().Assembly.GetManifestResourceStream(getTranslationListResourceLocation()))
				{
					if (stream == null)
					{
						return false;
					}
					LIDisplayLanguage.Instance.provideTextsForComponent(getInternalName(), stream);
				}
				setComponentTextsToLanguageTexts();
				return true;
			}
			catch
			{
				return false;
			}
		}

		public void enqueueMessage(LIMessage msg)
		{
			lock (messageQueue)
			{
				messageQueue.Enqueue(msg);
			}
			if (msg.isExitMessage())
			{
				// The host returns right after handing out "exit", and pool threads do not keep
				// the process alive: a foreground thread waits until the cleanup is done.
				Thread exitThread = new Thread(() => { processMessages(null); exitDone.WaitOne(EXIT_CLEANUP_MAX_WAIT_MS, false); });
				exitThread.Start();
			}
		}

		public void processMessages(object stateInfo)
		{
			lock (messageQueue)
			{
				if (isProcessingMessages)
				{
					return;
				}
				isProcessingMessages = true;
			}
			while (true)
			{
				LIMessage msg;
				lock (messageQueue)
				{
					if (messageQueue.Count == 0)
					{
						isProcessingMessages = false;
						return;
					}
					msg = (LIMessage)messageQueue.Dequeue();
				}
				if (wasExitReceived)
				{
					continue;
				}
				if (msg.isExitMessage())
				{
					exit();
					continue;
				}
				try
				{
					processSingleMessage(msg);
				}
				catch (Exception exc)
				{
					submitFrameError("Error in " + getInternalName() + " processing " + msg.command + ": " + exc.Message);
				}
			}
		}

		protected virtual void exit()
		{
			wasExitReceived = true;
			try
			{
				performCleanupBeforeExit();
			}
			catch (Exception exc)
			{
				Console.Error.WriteLine(getInternalName() + ": " + exc);
			}
			exitDone.Set();
		}

		protected void submitFrameError(string text)
		{
			LIMainFrame.runningMain.submitMessage(new LIMessage(getInternalName(), new string[0], "log_error",
				new LIMessageCommandVersion(1, 0), LIMessageKind.Information, text));
		}
	}

	/// <summary>
	/// A component without a thread of its own: it works on messages only.
	/// </summary>
	public abstract class LIComponentSingle : LIComponent
	{
		protected LIComponentSingle(string internalName)
			: base(internalName)
		{
		}
	}

	/// <summary>
	/// A component with its own foreground thread that calls extraThreadSingleWorkStepInInfiniteLoop
	/// until "exit", then extraThreadCleanupWorkstep. Messages still arrive on pool threads.
	/// </summary>
	public abstract class LIComponentExtraThread : LIComponent
	{
		private const int EXTRA_THREAD_SLEEP_MS = 10;

		protected LIComponentExtraThread(string internalName)
			: base(internalName)
		{
		}

		public abstract void extraThreadSingleWorkStepInInfiniteLoop();
		protected abstract void extraThreadCleanupWorkstep();

		public bool startExtraThread()
		{
			try
			{
				Thread thread = new Thread(extraThreadLoop) { CurrentCulture = LIStaticHelpers.culture, Name = getInternalName() };
				thread.Start();
				return true;
			}
			catch
			{
				return false;
			}
		}

		private void extraThreadLoop()
		{
			while (!wasExitReceived)
			{
				try
				{
					extraThreadSingleWorkStepInInfiniteLoop();
				}
				catch (Exception exc)
				{
					submitFrameError("Error in " + getInternalName() + " work step: " + exc.Message);
				}
				Thread.Sleep(EXTRA_THREAD_SLEEP_MS);
			}
			try
			{
				extraThreadCleanupWorkstep();
			}
			catch (Exception exc)
			{
				Console.Error.WriteLine(getInternalName() + ": " + exc);
			}
		}
	}
}
