/*
 * Tests sign-up, cancelling and the session timer from the login screen that the started app
 * shows. The constructor starts a fresh app and sets _loggedIn when LoggedIn is sent with
 * LoginResp args. Register opens the sign-up web page; the tests then play links that the page is
 * expected to intercept, and check AuthDelegateData, the stacks and the printed lines.
 */
using System;
using System.Linq;
using System.Reflection;
using GalaSoft.MvvmLight.Ioc;
using MELNOVIK.ServiceModel.Account;
using MELNOVIK.Services;
using MELNOVIK.ViewModels;
using MELTEDOR.Services;
using MELTEDOR.Views;
using StandIn;
using Xamarin.Forms;
using Xunit;

namespace BrivaNor.Tests
{
    public class SessionTests
    {
        private bool _loggedIn;

        public SessionTests()
        {
            Phone.Start();
            Messaging.Subscribe<LoginResp>(this, MessageType.LoggedIn, (sender, resp) => _loggedIn = true);
        }

        [Fact]
        public void SignUpStartsTheSessionAndGoesHome()
        {
            Phone.Press("Register");
            Assert.Equal(SimpleIoc.Default.GetInstance<StringService>()["RegisterUrl"], Phone.WebUrl);
            var page = Phone.Top;

            // The link's parts are expected to become the session's user name and token.
            Assert.True(Phone.Navigate("quatavan://JaneDoe/tok123/"));
            // A back press that reaches the page after it answered changes nothing.
            page.SendBackButtonPressed();

            Assert.Equal("tok123", VmMain.AuthDelegateData["Meltedor.SsoToken"]);
            Assert.Equal("JaneDoe", VmMain.AuthDelegateData["Meltedor.UserName"], ignoreCase: true);
            Assert.Empty(Phone.Main.Navigation.ModalStack);
            Assert.Same(Phone.Main.RootPage, Phone.Top);
            Assert.True(_loggedIn);
        }

        [Fact]
        public void NoSsoCloseBackAndAFailedFirstLoadLeaveNoSession()
        {
            Phone.Press("Register");
            Assert.True(Phone.Navigate("quatavan://nosso"));
            Assert.IsType<LoginPage>(Phone.Top);

            Phone.Press("Register");
            Phone.Press("Close");
            Assert.IsType<LoginPage>(Phone.Top);

            Phone.Press("Register");
            // ModalPage turns the back press into the view model's Cancel and keeps the page
            // itself; Cancel is expected to close it.
            Phone.Top.SendBackButtonPressed();
            Assert.IsType<LoginPage>(Phone.Top);

            Phone.Press("Register");
            Phone.Loaded(Phone.WebUrl, WebNavigationResult.Failure);
            Assert.Contains("alert: Connection Error: Unable to connect to the service. Please try again later.", Host.Lines);

            // Each of the four exits closed its page, leaving the login screen as the only modal.
            Assert.IsType<LoginPage>(Phone.Main.Navigation.ModalStack.Single());
            Assert.Null(VmMain.AuthDelegateData);
            Assert.False(_loggedIn);
        }

        [Fact]
        public void ResumeToastsWhenDueAndLogoutStopsIt()
        {
            Phone.Press("Register");
            Phone.Navigate("quatavan://JaneDoe/tok123/");
            Phone.Sleep();
            // Half an hour of the session has passed while the app slept.
            var notifier = SimpleIoc.Default.GetInstance<SessionDurationNotifier>();
            // Moves both private schedule times back 30 minutes, making the next notice due;
            // .Value throws if sign-in left either one null.
            foreach (var field in new[] { "_currentSessionStarted", "_nextNotificationDue" })
            {
                var schedule = typeof(SessionDurationNotifier).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance);
                schedule.SetValue(notifier, ((DateTime?)schedule.GetValue(notifier)).Value.AddMinutes(-30));
            }

            Phone.Resume();
            // Given a value, Assert.Single checks that exactly one printed line is this toast.
            Assert.Single(Host.Lines, "toast: Session Duration: You have been logged in for 30 minutes.");

            SimpleIoc.Default.GetInstance<VmMain>().LogoutCommand.Execute(null);
            Phone.Sleep();
            Phone.Resume();

            // Still one toast, so the resume after logout gave none.
            Assert.Single(Host.Lines, line => line.StartsWith("toast:"));
            Assert.IsType<LoginPage>(Phone.Top);
        }
    }
}
