/*
 * Creates the assembly's resource manager on first use and returns the two arrow bitmaps from it.
 */
namespace BradaNo.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>The pictures of the library.</summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("BradaNo.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// GetObject returns null when the named resource is missing, so this property is then
        /// null.
        /// </summary>
        internal static Bitmap ArrowExpanded => (Bitmap)ResourceManager.GetObject("ArrowExpanded");

        internal static Bitmap ArrowCollapsed => (Bitmap)ResourceManager.GetObject("ArrowCollapsed");
    }
}
