using System;

namespace LogistikInterface
{
	/// <summary>
	/// Base of the LI host (LIMain). The one running instance is reachable for every component
	/// through runningMain.
	/// </summary>
	public abstract class LIMainFrame
	{
		public static LIMainFrame runningMain;

		protected LIMainFrame()
		{
			runningMain = this;
		}

		public abstract void workingMethod();
		public abstract void submitMessage(LIMessage msg);
		public abstract bool isComponentNameValid(string component);
		public abstract bool isComponentNameLocal(string component);
		public abstract bool isComponentNameExternal(string component);
		public abstract string[] getBroadcastRecipientArray();
		public abstract string getMasterGuiComponentName();
		public abstract bool isDetailedLoggingActive();
	}
}
