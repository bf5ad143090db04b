namespace ProWizard.Enums
{
    /// <summary>
    /// The symbol a message popup is shown with.
    /// </summary>
    public enum MessageBoxIcon
    {
        Information,
        Error,
        Question
    }
}
