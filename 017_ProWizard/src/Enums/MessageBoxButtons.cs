/*
 * The sets of buttons a message popup can offer.
 */
namespace ProWizard.Enums
{
    public enum MessageBoxButtons
    {
        OK,
        OKCancel,
        AbortRetryIgnore,
        YesNoCancel,
        YesNo,
        Cancel,
        Overwrite
    }
}
