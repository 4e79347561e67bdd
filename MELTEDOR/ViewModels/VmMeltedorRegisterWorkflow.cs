/*
 * Web modal for sign-up that reports success by filling the caller's LoginTokenData. Execute shows
 * a busy indicator and returns a TaskCompletionSource task. OnNavigating catches the page's
 * "quatavan" URLs: it stores the user name and token and completes the task with true, or cancels
 * it when the host is "nosso". Close, Cancel and a failed first load also cancel the task, and
 * only the first completion takes effect.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Xamarin.Forms;
using MELNOVIK.ServiceModel.Account;
using MELNOVIK.ViewModels;

namespace MELTEDOR.ViewModels
{
    public class VmMeltedorRegisterWorkflow : VmMeltedorWebWorkflowBase, ICancelable
    {
        private readonly string _tag = "VmMeltedorRegisterWorkflow";

        private readonly LoginTokenData _tokenData;
        private readonly TaskCompletionSource<bool> _modalCompletionSource = new TaskCompletionSource<bool>();

        private RelayCommand _closeCommand;

        public VmMeltedorRegisterWorkflow(string title, string initialUri, LoginTokenData tokenData) : base(title, initialUri)
        {
            // A null token object is rejected at once, because success is reported only through
            // it.
            _tokenData = tokenData ?? throw new ArgumentNullException(nameof(tokenData));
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

            // Every navigation passes through here, including the custom "quatavan" scheme the page
            // uses to report back; the browser never loads that scheme.
            Uri uriObj = new Uri(args.Url);
            if (uriObj.Scheme == "quatavan")
            {
                // The host is lowered before the check, so any casing of "nosso" cancels.
                if (uriObj.Host.ToLower() == "nosso")
                {
                    _modalCompletionSource.TrySetCanceled();
                }
                else
                {
                    var username = uriObj.Host;
                    var sessionToken = uriObj.PathAndQuery.Substring(1);
                    if (sessionToken.Length > 0 && sessionToken[sessionToken.Length - 1] == '/')
                    {
                        sessionToken = sessionToken.Substring(0, sessionToken.Length - 1);
                    }

                    // Any entries already in a supplied map are kept; only the two keys below are
                    // overwritten.
                    if (_tokenData.IssuerValues == null)
                    {
                        _tokenData.IssuerValues = new System.Collections.Generic.Dictionary<string, string>();
                    }

                    // The caller's token data is changed in place; these keys are the ones
                    // MeltedorNavigationService reads back.
                    _tokenData.IssuerValues["Meltedor.UserName"] = username;
                    _tokenData.IssuerValues["Meltedor.SsoToken"] = sessionToken;

                    _modalCompletionSource.TrySetResult(true);
                }

                // Every quatavan URL is blocked, whatever its host.
                return false;
            }

            return true;

        }

        public override async void OnNavigated(WebNavigatedEventArgs args)
        {
            Logger.Debug(_tag, $"Navigated: Result={args.Result}, Url={args.Url}");
            RemoveBusy("Please wait");
            // Only a failed load of the starting page ends the modal; later failures leave it
            // open.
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

        internal Task<bool> Execute()
        {
            // The busy entry added here is removed by the first navigation callback.
            AddBusy("Please wait");
            return _modalCompletionSource.Task;
        }
    }
}
