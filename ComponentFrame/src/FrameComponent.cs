namespace ComponentFrame
{
	/// <summary>
	/// The framework's own internal component: the sender of its messages (e.g. exit, one-time
	/// timer ticks) and the owner of its texts.
	/// </summary>
	public static class FrameComponent
	{
		public const string INTERNAL_NAME = "compframe_34BAFDE2";
		public const string TRANSLATIONLIST_RESOURCE_LOCATION = "ComponentFrame.Resources.Translations.csv";
	}
}
