using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MELNOVIK.Services
{
    /// <summary>
    /// Makes the page configured for a key, with the view model as its BindingContext, and shows it
    /// on the application's main page.
    /// </summary>
    public class NavigationService2
    {
        private readonly Dictionary<ViewKey, Type> _pages = new Dictionary<ViewKey, Type>();

        private static INavigation Navigation => Application.Current.MainPage.Navigation;

        public void Configure(ViewKey key, Type pageType)
        {
            _pages[key] = pageType;
        }

        public Task Navigate(ViewKey key, object vm)
        {
            return Navigation.PushAsync(CreatePage(key, vm));
        }

        public Task PushModal(ViewKey key, object vm)
        {
            return Navigation.PushModalAsync(CreatePage(key, vm));
        }

        public async void PopModal()
        {
            await Navigation.PopModalAsync();
        }

        /// <summary>
        /// Closes every modal, then goes back to the home page.
        /// </summary>
        public async void NavigateHome()
        {
            while (Navigation.ModalStack.Count > 0)
            {
                await Navigation.PopModalAsync();
            }
            await Navigation.PopToRootAsync();
        }

        private Page CreatePage(ViewKey key, object vm)
        {
            var page = (Page)Activator.CreateInstance(_pages[key]);
            page.BindingContext = vm;
            return page;
        }
    }
}
