namespace LogistikInterface.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx (the splash images).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("LogistikInterface.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap Splash_DE
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Splash_DE"); }
        }

        internal static global::System.Drawing.Bitmap Splash_EN
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Splash_EN"); }
        }
    }
}
