namespace AlriLio.Properties
{
    using System.Resources;

    /// <summary>The portal's settings kept in its resources.</summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("AlriLio.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>The HKLM key that holds the licence file path.</summary>
        internal static string ReporterRegKey => ResourceManager.GetString("ReporterRegKey");
    }
}
