using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using MELNOVIK.Platform;
using Xamarin.Forms;

namespace MELNOVIK.Services
{
    /// <summary>
    /// Toasts through the platform's toast service, alerts on the main page.
    /// </summary>
    public class InteractionService
    {
        public void Toast(string title, string message)
        {
            SimpleIoc.Default.GetInstance<IToastService>().Toast(title, message);
        }

        public Task DisplayAlert(string title, string message, string cancel)
        {
            return Application.Current.MainPage.DisplayAlert(title, message, cancel);
        }
    }
}
