/*
 * Adds to the settings menu view model a command that opens the account settings modal through
 * MeltedorNavigationService.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using MELTEDOR.Services;
using MELNOVIK.ViewModels.Settings;

namespace MELTEDOR.ViewModels.Settings
{
    public class VmMeltedorSettingsMenu : VmSettingsMenu
    {
        private readonly MeltedorNavigationService _meltedorNav;

        private RelayCommand _meltedorAcctSettingsCommand;

        public VmMeltedorSettingsMenu()
        {
            _meltedorNav = SimpleIoc.Default.GetInstance<MeltedorNavigationService>();
        }

        /// <summary>
        /// Created on first access and reused; execution does not wait for the modal to close,
        /// because AcctSettings is async void.
        /// </summary>
        public RelayCommand MeltedorAcctSettingsCommand => _meltedorAcctSettingsCommand ?? (_meltedorAcctSettingsCommand = new RelayCommand(MeltedorAcctSettingsCommandExecute));

        /// <summary>
        /// Does nothing when no session token is held; see MeltedorNavigationService.AcctSettings.
        /// </summary>
        private void MeltedorAcctSettingsCommandExecute()
        {
            _meltedorNav.AcctSettings();
        }
    }
}
