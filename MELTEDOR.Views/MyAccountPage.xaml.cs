/*
 * The code-behind only builds the XAML; NavigationService2 creates the page by type through this
 * parameterless constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MELTEDOR.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyAccountPage : ContentPage
    {
        public MyAccountPage()
        {
            InitializeComponent();
        }
    }
}
