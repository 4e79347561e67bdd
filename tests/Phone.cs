using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MELNOVIK.Views;
using StandIn;
using Xamarin.Forms;

namespace BrivaNor.Tests
{
    /// <summary>
    /// What a user does on the started app: press a button by its text, play a web page's loads.
    /// Each acts on the main thread as the phone does, outside xunit's context, which would
    /// otherwise wait for the app's pending async void work.
    /// </summary>
    internal static class Phone
    {
        public static App App;

        public static MainPage Main => (MainPage)App.MainPage;

        public static Page Top => Main.Navigation.ModalStack.LastOrDefault() ?? Main.CurrentPage;

        public static WebView Web => Top.FindByName<WebView>("webView");

        public static string WebUrl => ((UrlWebViewSource)Web.Source).Url;

        public static App Start()
        {
            return App = Host.Start(() => new App());
        }

        public static void Press(string text)
        {
            MainThread();
            Descendants(Top).OfType<Button>().Single(button => button.Text == text).SendClicked();
        }

        /// <summary>
        /// The web view asks to go to the URL; true when the page cancels that navigation.
        /// </summary>
        public static bool Navigate(string url)
        {
            MainThread();
            var args = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url);
            Web.SendNavigating(args);
            return args.Cancel;
        }

        public static void Loaded(string url, WebNavigationResult result)
        {
            MainThread();
            Web.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url, result));
        }

        public static void Sleep()
        {
            MainThread();
            App.SendSleep();
        }

        public static void Resume()
        {
            MainThread();
            App.SendResume();
        }

        private static void MainThread()
        {
            SynchronizationContext.SetSynchronizationContext(null);
        }

        private static IEnumerable<Element> Descendants(Element element)
        {
            return ((IElementController)element).LogicalChildren.SelectMany(child => Descendants(child).Prepend(child));
        }
    }
}
