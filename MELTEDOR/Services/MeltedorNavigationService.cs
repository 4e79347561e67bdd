/*
 * Opens web-based account modals and acts on how they end. Each public method builds a workflow
 * view model, pushes it as a modal, awaits its Execute task and pops the modal in a finally block,
 * so the modal closes whether the workflow completes, is canceled or throws. Settings and
 * transactions need the "Meltedor.SsoToken" entry of the static VmMain.AuthDelegateData and do
 * nothing without it, while registration fills that data and announces a login. Cancellations end
 * silently, and any other exception is passed to the notification view model.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using MELTEDOR.ViewModels;
using MELTEDOR.ViewModels.Account;
using MELNOVIK.ServiceModel.Account;
using MELNOVIK.Services;
using MELNOVIK.ViewModels;

namespace MELTEDOR.Services
{
    public class MeltedorNavigationService
    {
        private readonly StringService _strings;
        private readonly VmNotification _notify;
        private readonly VmMain _main;
        protected readonly NavigationService2 _nav;

        /// <summary>
        /// All four dependencies come from the SimpleIoc container, so they must be registered
        /// before this service is built.
        /// </summary>
        public MeltedorNavigationService()
        {
            _strings = SimpleIoc.Default.GetInstance<StringService>();
            _notify = SimpleIoc.Default.GetInstance<VmNotification>();
            _main = SimpleIoc.Default.GetInstance<VmMain>();
            _nav = SimpleIoc.Default.GetInstance<NavigationService2>();
        }

        /// <summary>
        /// Starts the Account Settings modal workflow (if a session is active)
        /// </summary>
        public async void AcctSettings()
        {
            try
            {
                // A null map means no session, so nothing is shown.
                var authData = VmMain.AuthDelegateData;
                if (authData == null)
                {
                    return;
                }

                if (authData.TryGetValue("Meltedor.SsoToken", out string sessionToken))
                {
                    // The token is inserted through string.Format, so the AcctSettingsUrl string
                    // must carry the placeholder for it.
                    string url = string.Format(_strings["AcctSettingsUrl"], sessionToken);

                    var vmWorkflow = new VmMeltedorAcctSettingsWorkflow(_strings["AcctSettingsPageTitle"], url);
                    await _nav.PushModal(ViewKey.MeltedorAcctSettings, vmWorkflow);

                    AcctSettingsWorkflowResult result;
                    try
                    {
                        result = await vmWorkflow.Execute();
                    }
                    finally
                    {
                        _nav.PopModal();
                    }

                    // Logout returns to the home page and then runs the main view model's logout
                    // command; None changes nothing.
                    if (result == AcctSettingsWorkflowResult.Logout)
                    {
                        _nav.NavigateHome();
                        _main.LogoutCommand.Execute(null);
                    }
                }
            }
            catch (TaskCanceledException) { }
            catch (Exception e)
            {
                // Cancellation from Close, Cancel or a failed first page load is swallowed above;
                // anything else is reported here.
                await _notify.HandleException(e);
            }
        }

        /// <summary>
        /// Starts the sign-up modal workflow; a user name and token handed back start the session
        /// </summary>
        public async void Register()
        {
            try
            {
                // The workflow writes the user name and token into this object in place, and it is
                // read only after Execute returns true.
                var tokenData = new LoginTokenData();
                var vmWorkflow = new VmMeltedorRegisterWorkflow(_strings["RegisterPageTitle"], _strings["RegisterUrl"], tokenData);
                // The register workflow is shown through the same view key as account settings.
                await _nav.PushModal(ViewKey.MeltedorAcctSettings, vmWorkflow);

                bool registered;
                try
                {
                    registered = await vmWorkflow.Execute();
                }
                finally
                {
                    _nav.PopModal();
                }

                if (registered)
                {
                    // The filled IssuerValues becomes the session data that AcctSettings and
                    // AcctTransactions read. The LoggedIn message, sent with an empty LoginResp,
                    // starts SessionDurationNotifier's timer.
                    VmMain.AuthDelegateData = tokenData.IssuerValues;
                    _nav.NavigateHome();
                    Messaging.Send(this, MessageType.LoggedIn, new LoginResp());
                }
            }
            catch (TaskCanceledException) { }
            catch (Exception e)
            {
                await _notify.HandleException(e);
            }
        }

        /// <summary>
        /// Starts the Account Transactions modal workflow (if a session is active)
        /// </summary>
        public async void AcctTransactions()
        {
            try
            {
                var authData = VmMain.AuthDelegateData;
                if (authData == null)
                {
                    return;
                }

                if (authData.TryGetValue("Meltedor.SsoToken", out string sessionToken))
                {
                    string url = string.Format(_strings["AcctTransactionsUrl"], sessionToken);

                    // This reuses the account settings workflow with a different page. Its result
                    // is ignored, so a logout confirmation only closes the modal.
                    var vmWorkflow = new VmMeltedorAcctSettingsWorkflow(_strings["AcctTransactionsPageTitle"], url);
                    await _nav.PushModal(ViewKey.MeltedorAcctSettings, vmWorkflow);
                    try
                    {
                        await vmWorkflow.Execute();
                    }
                    finally
                    {
                        _nav.PopModal();
                    }
                }
            }
            catch (TaskCanceledException) { }
            catch (Exception e)
            {
                await _notify.HandleException(e);
            }
        }
    }
}
