/*
 * Sets up the shared container and the view-key-to-page map in the constructor, then drives the
 * session from the lifecycle hooks. OnStart reads the client's strings to set up tracking and
 * shows the login modal when there is no auth data. OnSleep and OnResume only send messages. A
 * derived client's constructor runs after this one, so its string environment is already set by
 * the time OnStart first reads a string.
 */
using GalaSoft.MvvmLight.Ioc;
using MELTEDOR.Services;
using MELTEDOR.ViewModels.Account;
using MELTEDOR.ViewModels.Settings;
using MELTEDOR.Views;
using MELNOVIK.Indigo;
using MELNOVIK.Indigo.Models;
using MELNOVIK.Platform;
using MELNOVIK.Services;
using MELNOVIK.ViewModels;
using MELNOVIK.ViewModels.Account;
using MELNOVIK.ViewModels.Settings;
using MELNOVIK.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MELTEDOR
{
    /// <summary>
    /// Base of a MELTEDOR client app: holds the base styles, registers the services, view models and
    /// pages, and handles the session across start, sleep and resume.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            var ioc = SimpleIoc.Default;
            ioc.Register<StringService>();
            ioc.Register<NavigationService2>();
            ioc.Register<InteractionService>();
            ioc.Register<IApplicationTrackingService, IndigoIntegrationService>();
            ioc.Register<VmNotification>();
            ioc.Register<VmMain>();
            ioc.Register<MeltedorNavigationService>();
            ioc.Register<VmMyAccount, VmMeltedorMyAccount>();
            ioc.Register<VmSettingsMenu, VmMeltedorSettingsMenu>();
            ioc.Register<MainPage>();
            // In MvvmLight, passing true creates the notifier at registration instead of on first
            // request.
            ioc.Register<SessionDurationNotifier>(true);

            // Every key must be configured before navigation, because the page lookup indexes the
            // map directly and throws on a missing key.
            var nav = ioc.GetInstance<NavigationService2>();
            nav.Configure(ViewKey.Login, typeof(LoginPage));
            nav.Configure(ViewKey.MyAccount, typeof(MyAccountPage));
            nav.Configure(ViewKey.SettingsMenu, typeof(SettingsMenuPage));
            nav.Configure(ViewKey.MeltedorAcctSettings, typeof(MeltedorAcctSettingsPage));
        }

        protected override async void OnStart()
        {
            var strings = SimpleIoc.Default.GetInstance<StringService>();
            // The cast holds because the interface is registered to this type above.
            var tracking = (IndigoIntegrationService)SimpleIoc.Default.GetInstance<IApplicationTrackingService>();
            tracking.IndigoEndPoint = strings["IndigoEndPoint"];
            AppEvent.Instance.FrontEnd = strings["IndigoFrontEnd"];
            // The endpoint and front end are assigned first so the registered event carries them.
            tracking.registerAppEvent();

            if (VmMain.AuthDelegateData == null)
            {
                // The login page gets a null view model.
                await SimpleIoc.Default.GetInstance<NavigationService2>().PushModal(ViewKey.Login, null);
            }
        }

        protected override void OnSleep()
        {
            Messaging.Send(this, MessageType.AppSuspended);
        }

        protected override void OnResume()
        {
            // The resume message is sent only while auth data is present, so a signed-out resume
            // sends nothing.
            if (VmMain.AuthDelegateData != null)
            {
                Messaging.Send(this, MessageType.PostResumeSessionValid);
            }
        }
    }
}
