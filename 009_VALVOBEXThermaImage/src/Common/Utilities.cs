namespace VALVOBEX.Common.Utilities
{
    /// <summary>Holds the namespace that the image classes import; its helpers are not used here.</summary>
    internal static class NamespaceHolder
    {
    }
}
