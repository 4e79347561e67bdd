using MELTEDOR.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MELTEDOR.Views
{
    /// <summary>
    /// The modal web page of a MELTEDOR web workflow; its WebView's navigation events go to the
    /// view model, which may cancel a navigation.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeltedorAcctSettingsPage : MELNOVIK.Controls.ModalPage
    {
        public MeltedorAcctSettingsPage()
        {
            InitializeComponent();
        }

        private VmMeltedorWebWorkflowBase Workflow => (VmMeltedorWebWorkflowBase)BindingContext;

        private async void OnNavigating(object sender, WebNavigatingEventArgs e)
        {
            e.Cancel = !await Workflow.OnNavigating(e);
        }

        private void OnNavigated(object sender, WebNavigatedEventArgs e)
        {
            Workflow.OnNavigated(e);
        }
    }
}
