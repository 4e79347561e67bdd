/*
 * Login screen shown as a modal page; its register button passes control to the navigation service
 * taken from the default IoC container.
 */
using System;
using GalaSoft.MvvmLight.Ioc;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MELTEDOR.Services;
using MELNOVIK.ViewModels;

namespace MELTEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : MELNOVIK.Controls.ModalPage, IPageLifetime
    {
        public LoginPage()
        {
            InitializeComponent();
        }

        private void OnRegisterClicked(object sender, EventArgs e)
        {
            // The service is resolved on each click, so whichever instance is registered at that
            // moment receives the call.
            SimpleIoc.Default.GetInstance<MeltedorNavigationService>().Register();
        }
    }
}
