/*
 * Shared base for the web-page modals. It holds the page title and the starting address, which
 * subclasses compare against to detect a failed first load. It also holds a logger and an
 * interaction service, both resolved from SimpleIoc in the constructor.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using GalaSoft.MvvmLight.Ioc;
using MELNOVIK.Platform;
using MELNOVIK.Services;
using MELNOVIK.ViewModels;

namespace MELTEDOR.ViewModels
{
    public abstract class VmMeltedorWebWorkflowBase : VmStgBase
    {
        protected readonly ILogger Logger;
        protected readonly InteractionService Interact;

        protected VmMeltedorWebWorkflowBase(string title, string initialUri)
        {
            Logger = SimpleIoc.Default.GetInstance<ILogger>();
            Interact = SimpleIoc.Default.GetInstance<InteractionService>();

            Title = title;
            InitialUri = initialUri;
        }

        public string Title { get; }
        public string InitialUri { get; }

        /// <summary>
        /// Implementations need to return true to continue navigating, or false to suppress navigation.
        /// </summary>
        public abstract Task<bool> OnNavigating(WebNavigatingEventArgs args);

        /// <summary>
        /// Called after each page load, whether it succeeded or failed.
        /// </summary>
        public abstract void OnNavigated(WebNavigatedEventArgs args);
    }
}
