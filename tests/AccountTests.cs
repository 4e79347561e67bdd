using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using MELNOVIK.Services;
using MELNOVIK.ViewModels;
using MELTEDOR.Views;
using StandIn;
using Xamarin.Forms;
using Xunit;

namespace BrivaNor.Tests
{
    public class AccountTests
    {
        private readonly StringService _strings;
        // A field, not a local: MessagingCenter holds a callback's target weakly.
        private bool _loggedOut;

        public AccountTests()
        {
            Phone.Start();
            _strings = SimpleIoc.Default.GetInstance<StringService>();
            // The session as the sign-up leaves it.
            VmMain.AuthDelegateData = new Dictionary<string, string> { ["Meltedor.UserName"] = "JaneDoe", ["Meltedor.SsoToken"] = "tok123" };
            // Closes the modals the started app shows, so Top is the home page with its My Account
            // and Settings buttons.
            SimpleIoc.Default.GetInstance<NavigationService2>().NavigateHome();
        }

        [Fact]
        public void AccountSettingsLogoutConfirmationGoesHomeAndLogsOut()
        {
            // The argless overload, matching VmMain's Send of LoggedOut without args.
            Messaging.Subscribe(this, MessageType.LoggedOut, sender => _loggedOut = true);
            Phone.Press("My Account");
            Phone.Press("Account Settings");
            Assert.Equal(string.Format(_strings["AcctSettingsUrl"], "tok123"), Phone.WebUrl);
            Assert.True(Phone.Web.IsVisible);
            var page = Phone.Top;

            // True means the page cancelled the load; the link is expected to log out instead, as
            // the asserts below check.
            Assert.True(Phone.Navigate("quatavan://logoutconfirmation"));
            // A back press that reaches the page after it answered changes nothing.
            page.SendBackButtonPressed();

            Assert.Null(VmMain.AuthDelegateData);
            Assert.True(_loggedOut);
            Assert.Same(Phone.Main.RootPage, Phone.Main.CurrentPage);
            // The login screen as the only modal over the root is what VmMain's logout leaves.
            Assert.IsType<LoginPage>(Phone.Main.Navigation.ModalStack.Single());
        }

        [Fact]
        public void TransactionsOpensWithTheTokenAndCloseReturns()
        {
            Phone.Press("My Account");
            Phone.Press("Transactions");
            Assert.Equal(string.Format(_strings["AcctTransactionsUrl"], "tok123"), Phone.WebUrl);
            Assert.Equal(_strings["AcctTransactionsPageTitle"], Phone.Top.Title);

            Phone.Press("Close");

            Assert.IsType<MyAccountPage>(Phone.Top);
        }

        [Fact]
        public void SettingsAccountSettingsOpensThePage()
        {
            Phone.Press("Settings");
            Phone.Press("Account Settings");

            Assert.Equal(string.Format(_strings["AcctSettingsUrl"], "tok123"), Phone.WebUrl);
        }

        [Fact]
        public void NoSessionOpensNothing()
        {
            // The constructor's session is dropped, so neither web screen is expected to open.
            VmMain.AuthDelegateData = null;
            Phone.Press("My Account");
            Phone.Press("Account Settings");
            Phone.Press("Transactions");

            Assert.IsType<MyAccountPage>(Phone.Top);
        }

        [Fact]
        public void OnlyAFailedFirstPageClosesItWithConnectionError()
        {
            Phone.Press("Settings");
            Phone.Press("Account Settings");
            var first = Phone.WebUrl;
            // A failed load of any URL but the first is expected to leave the page open.
            Assert.False(Phone.Navigate("http://localhost:5080/account/other"));
            Phone.Loaded("http://localhost:5080/account/other", WebNavigationResult.Failure);
            Assert.IsType<MeltedorAcctSettingsPage>(Phone.Top);

            Phone.Loaded(first, WebNavigationResult.Failure);

            Assert.Contains("alert: Connection Error: Unable to connect to the service. Please try again later.", Host.Lines);
            Assert.IsType<SettingsMenuPage>(Phone.Top);
        }
    }
}
