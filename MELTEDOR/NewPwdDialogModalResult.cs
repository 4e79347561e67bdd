/*
 * Enum of results for a dialog; OpenLogin is its only value.
 */
namespace MELTEDOR
{
    public enum NewPwdDialogModalResult
    {
        OpenLogin
    }
}
