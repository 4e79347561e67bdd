/*
 * Loads its XAML only; the parameterless constructor lets NavigationService2 create it with
 * Activator.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MELTEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsMenuPage : ContentPage
    {
        public SettingsMenuPage()
        {
            InitializeComponent();
        }
    }
}
