/*
 * Web modal for account pages that ends with a result for MeltedorNavigationService. Execute shows
 * a busy indicator and returns the task of a TaskCompletionSource. The navigation callbacks clear
 * the indicator and complete that task with Logout when the page asks for the logout confirmation
 * address. Close, Cancel or a failed first load cancel the task instead. Only the first completion
 * counts, since every later Try call is ignored.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Xamarin.Forms;
using MELNOVIK.ViewModels;

namespace MELTEDOR.ViewModels.Account
{
    public class VmMeltedorAcctSettingsWorkflow : VmMeltedorWebWorkflowBase, ICancelable
    {
        private readonly string _tag = "VmMeltedorAcctSettingsWorkflow";

        private readonly TaskCompletionSource<AcctSettingsWorkflowResult> _modalCompletionSource = new TaskCompletionSource<AcctSettingsWorkflowResult>();

        private RelayCommand _closeCommand;

        public VmMeltedorAcctSettingsWorkflow(string title, string initialUri) : base(title, initialUri)
        {
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }

        public ICommand CloseCommand => _closeCommand ?? (_closeCommand = new RelayCommand(CloseCommandExecute));

        private void CloseCommandExecute()
        {
            _modalCompletionSource.TrySetCanceled();
        }

        public override async Task<bool> OnNavigating(WebNavigatingEventArgs args)
        {
            RemoveBusy("Please wait");
            Logger.Debug(_tag, $"Navigating to {args.Url}");

            Uri uriObj = new Uri(args.Url);
            // Such a URL ends the modal with Logout and is never loaded; all other URLs load
            // normally.
            if (uriObj.Scheme == "quatavan" && uriObj.Host.ToLower() == "logoutconfirmation")
            {
                _modalCompletionSource.TrySetResult(AcctSettingsWorkflowResult.Logout);
                return false;
            }

            return true;
        }

        public override async void OnNavigated(WebNavigatedEventArgs args)
        {
            Logger.Debug(_tag, $"Navigated: Result={args.Result}, Url={args.Url}");
            RemoveBusy("Please wait");
            // Only a failed load of the starting page ends the modal; failures on later pages
            // leave it open.
            if (args.Result == WebNavigationResult.Failure && args.Url == InitialUri)
            {
                Logger.Error(_tag, $"Navigation failed to {args.Url}");
                await Interact.DisplayAlert("Connection Error", "Unable to connect to the service. Please try again later.", "OK");
                _modalCompletionSource.TrySetCanceled();
            }
        }

        /// <summary>
        /// Called to cancel navigation
        /// </summary>
        public void Cancel()
        {
            _modalCompletionSource.TrySetCanceled();
        }

        /// <summary>
        /// The busy entry added here is removed by the first navigation callback.
        /// </summary>
        internal Task<AcctSettingsWorkflowResult> Execute()
        {
            AddBusy("Please wait");
            return _modalCompletionSource.Task;
        }
    }
}
