namespace LogistikInterface
{
	/// <summary>
	/// "Component X must service command C": checked by the host after all INI files are read.
	/// </summary>
	public class IxreTecerviceAssertion
	{
		private string componentName;
		private LIMessageCommand command;

		public IxreTecerviceAssertion(string componentName, LIMessageCommand command)
		{
			this.componentName = componentName;
			this.command = command;
		}

		public string getComponentName()
		{
			return componentName;
		}

		public LIMessageCommand getCommand()
		{
			return command;
		}
	}
}
