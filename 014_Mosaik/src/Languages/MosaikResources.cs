/*
 * Gives lazy access to the plug-in's embedded string resources.
 */
namespace Mosaik.Languages
{
    /// <summary>The texts of the plug-in, in the languages it has.</summary>
    internal class MosaikResources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Built on first read and then reused. The name must match the embedded resource's
                // base name for lookups to succeed.
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("Mosaik.Languages.MosaikResources", typeof(MosaikResources).Assembly);
                return resourceMan;
            }
        }
    }
}
