/*
 * Starts the app by giving the container's string service an environment key, merging a theme into
 * resources, then showing the container-supplied main page.
 */
using GalaSoft.MvvmLight.Ioc;
using MELNOVIK.Services;
using MELNOVIK.Views;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrivaNor
{
    public class App : MELTEDOR.App
    {
        private const string StringStoreEnvironment = "MOBILE_LANREFEN";

        public App()
        {
            SimpleIoc.Default.GetInstance<StringService>().StringStoreEnvironment = App.StringStoreEnvironment;
            this.Resources.MergedDictionaries.Add(new Theme());

            // Resolved from the SimpleIoc container rather than constructed here, so the page's
            // setup follows its registration there.
            this.MainPage = SimpleIoc.Default.GetInstance<MELNOVIK.Views.MainPage>();
        }
    }
}
