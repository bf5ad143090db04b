namespace ProWizard
{
    /// <summary>
    /// The wizard's tabs, in the order the user goes through them.
    /// </summary>
    public enum LoadControl
    {
        Templates,
        Images,
        TextComments,
        ReportProperties
    }
}
