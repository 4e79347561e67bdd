using Xamarin.Forms;
using MELNOVIK.ViewModels;

namespace MELNOVIK.Controls
{
    /// <summary>
    /// Page shown modally; the back button cancels an ICancelable view model instead of leaving.
    /// </summary>
    public class ModalPage : ContentPage
    {
        protected override bool OnBackButtonPressed()
        {
            (BindingContext as ICancelable)?.Cancel();
            return true;
        }
    }
}
