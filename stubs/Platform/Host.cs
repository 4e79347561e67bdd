// Stand-in for the phone: plays the Android platform and the renderer for the app, since no
// Android runs here. It prints what a user would see (pages, alerts, toasts) and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using MELNOVIK.Platform;
using MELNOVIK.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace StandIn
{
    public class Host : IPlatformServices, ISystemResourcesProvider, ILogger, IToastService
    {
        /// <summary>
        /// Every line printed since the last Start.
        /// </summary>
        public static readonly List<string> Lines = new List<string>();

        private static readonly Host Instance = new Host();

        static Host()
        {
            Device.PlatformServices = Instance;
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(Instance);
            MessagingCenter.Subscribe<Page, AlertArguments>(Instance, Page.AlertSignalName, (page, alert) =>
            {
                Print($"alert: {alert.Title}: {alert.Message}");
                // Each alert is answered at once with false, the cancel result, where Android
                // shows a dialog and waits for the user.
                alert.SetResult(false);
            });
        }

        /// <summary>
        /// A fresh process: the platform services registered, the app made, shown and started.
        /// Main-thread work runs at once on the caller's thread.
        /// </summary>
        public static TApp Start<TApp>(Func<TApp> create) where TApp : Application
        {
            SynchronizationContext.SetSynchronizationContext(null);
            Lines.Clear();
            SimpleIoc.Default.Reset();
            SimpleIoc.Default.Register<ILogger>(() => Instance);
            SimpleIoc.Default.Register<IToastService>(() => Instance);
            VmMain.AuthDelegateData = null;

            var app = create();
            var main = (NavigationPage)app.MainPage;
            main.IsPlatformEnabled = true;
            main.Pushed += (sender, e) => Print("page: " + e.Page.Title);
            main.Popped += (sender, e) => Print("closed: " + e.Page.Title);
            app.ModalPushed += (sender, e) =>
            {
                e.Modal.IsPlatformEnabled = true;
                Print("page: " + e.Modal.Title);
            };
            app.ModalPopped += (sender, e) => Print("closed: " + e.Modal.Title);
            Print("page: " + main.CurrentPage.Title);
            app.SendStart();
            return app;
        }

        private static void Print(string line)
        {
            lock (Lines)
            {
                Lines.Add(line);
            }
            Console.WriteLine(line);
        }

        public void Debug(string tag, string message) => Print($"debug {tag}: {message}");
        public void Warn(string tag, string message) => Print($"warn {tag}: {message}");
        public void Error(string tag, string message) => Print($"error {tag}: {message}");
        public void Toast(string title, string message) => Print($"toast: {title}: {message}");

        public string RuntimePlatform => Device.Android;
        public bool IsInvokeRequired => false;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        /// <summary>
        /// Android posts the action to the UI thread's queue to run later; here it runs inside the
        /// call.
        /// </summary>
        public void BeginInvokeOnMainThread(Action action) => action();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        /// <summary>
        /// Fixed values: every named size is 14 and every named color is the default, whatever the
        /// arguments, unlike the phone.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Color GetNamedColor(string name) => Color.Default;
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        /// <summary>
        /// This member and those below throw, where the Android platform provides them.
        /// </summary>
        public Ticker CreateTicker() => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
    }
}
