/*
 * Logs the exception's full text, stack trace included, then shows only its message in an alert.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using MELNOVIK.Platform;
using MELNOVIK.Services;

namespace MELNOVIK.ViewModels
{
    /// <summary>
    /// Reports an error to the user.
    /// </summary>
    public class VmNotification
    {
        private const string Tag = "VmNotification";

        public Task HandleException(Exception e)
        {
            SimpleIoc.Default.GetInstance<ILogger>().Error(Tag, e.ToString());
            // The returned task completes once the alert is dismissed.
            return SimpleIoc.Default.GetInstance<InteractionService>().DisplayAlert("Error", e.Message, "OK");
        }
    }
}
