/*
 * Hands out one ResourceManager for the wizard's texts, made on first use from this class's
 * assembly.
 */
namespace NewReport.Resources
{
    using System.Resources;

    /// <summary>The wizard's texts.</summary>
    internal class NewReport
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Later calls reuse the first manager.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("NewReport.Resources.NewReport", typeof(NewReport).Assembly);
                return resourceMan;
            }
        }
    }
}
