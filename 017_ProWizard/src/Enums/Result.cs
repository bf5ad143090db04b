/*
 * Answers a message popup can return; Undefined, first, is the default value.
 */
namespace ProWizard.Enums
{
    public enum Result
    {
        Undefined,
        Yes,
        No,
        YesToAll,
        NoToAll,
        OK,
        Cancel,
        Abort,
        Retry,
        Ignore
    }
}
