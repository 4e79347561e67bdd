/*
 * Results of the account settings workflow: None, or Logout ending the session.
 */
namespace MELTEDOR.ViewModels.Account
{
    public enum AcctSettingsWorkflowResult
    {
        None,
        Logout
    }
}
