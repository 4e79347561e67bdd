/*
 * Owns the logout path: the command clears the static session, announces LoggedOut, then shows the
 * login screen modally with no view model.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using MELNOVIK.Services;

namespace MELNOVIK.ViewModels
{
    /// <summary>
    /// Holds the session: AuthDelegateData is the signed-in user's values, or null with no session.
    /// </summary>
    public class VmMain : ViewModelBase
    {
        private readonly NavigationService2 _nav;

        private RelayCommand _logoutCommand;

        public VmMain()
        {
            // Resolved once here, so NavigationService2 must be registered before any VmMain is
            // made.
            _nav = SimpleIoc.Default.GetInstance<NavigationService2>();
        }

        /// <summary>
        /// Static, so every VmMain and the tests share one session.
        /// </summary>
        public static Dictionary<string, string> AuthDelegateData { get; set; }

        public RelayCommand LogoutCommand => _logoutCommand ?? (_logoutCommand = new RelayCommand(LogoutCommandExecute));

        private async void LogoutCommandExecute()
        {
            // Cleared before the message is sent, so LoggedOut subscribers already see no session.
            AuthDelegateData = null;
            Messaging.Send(this, MessageType.LoggedOut);
            await _nav.PushModal(ViewKey.Login, null);
        }
    }
}
