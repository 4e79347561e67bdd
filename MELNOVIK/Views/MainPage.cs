using GalaSoft.MvvmLight.Ioc;
using MELNOVIK.Services;
using MELNOVIK.ViewModels.Account;
using MELNOVIK.ViewModels.Settings;
using Xamarin.Forms;

namespace MELNOVIK.Views
{
    /// <summary>
    /// Navigation root: a home page whose texts come from the string set and whose buttons push the
    /// My Account and Settings screens. Resolve it only after the client's theme is merged.
    /// </summary>
    public class MainPage : NavigationPage
    {
        public MainPage() : base(CreateHome())
        {
            BarBackgroundColor = (Color)Application.Current.Resources["BarBackgroundColor"];
            BarTextColor = (Color)Application.Current.Resources["ColorPrimaryText"];
        }

        private static ContentPage CreateHome()
        {
            var strings = SimpleIoc.Default.GetInstance<StringService>();
            var nav = SimpleIoc.Default.GetInstance<NavigationService2>();
            return new ContentPage
            {
                Title = strings["HomePageTitle"],
                Content = new StackLayout
                {
                    Children =
                    {
                        new Button
                        {
                            Text = strings["MyAccountButtonText"],
                            Command = new Command(() => nav.Navigate(ViewKey.MyAccount, SimpleIoc.Default.GetInstance<VmMyAccount>()))
                        },
                        new Button
                        {
                            Text = strings["SettingsButtonText"],
                            Command = new Command(() => nav.Navigate(ViewKey.SettingsMenu, SimpleIoc.Default.GetInstance<VmSettingsMenu>()))
                        }
                    }
                }
            };
        }
    }
}
