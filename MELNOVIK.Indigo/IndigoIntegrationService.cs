using System;
using MELNOVIK.AppServices;
using MELNOVIK.Indigo.Models;
namespace MELNOVIK.Indigo
{
    /// <summary>
    /// Sends the shared AppEvent instance to the configured endpoint; nothing is sent when the
    /// endpoint or the front end is empty.
    /// </summary>
    public class IndigoIntegrationService : MELNOVIK.Platform.IApplicationTrackingService
    {
        /// <summary>
        /// Application Service factory.
        /// </summary>
        IApiServiceFactory _svcFactory;

        /// <summary>
        /// Indigo notification url to push the AppEvent model
        /// </summary>
        public string IndigoEndPoint { get; set; }
        /// <summary>
        /// Register an Application Event with Indigo for various MELNOVIK Apps
        /// </summary>
        public async void registerAppEvent()
        {
            // The method is async void, so callers cannot await it; every failure is caught here
            // and only printed.
            try
            {
                if (!String.IsNullOrEmpty(IndigoEndPoint) && !String.IsNullOrEmpty(AppEvent.Instance.FrontEnd))
                {
                    var http = new CustomHttp();
                    // The response body is ignored; only a failure status matters, and it arrives
                    // as an exception.
                    await http.PostFunc<AppEvent , string>(IndigoEndPoint, AppEvent.Instance);
                }
            }
            catch(Exception err)
            {
                Console.WriteLine(err.Message);
            }
        }
    }
}
