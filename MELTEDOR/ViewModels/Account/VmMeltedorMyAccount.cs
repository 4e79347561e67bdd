/*
 * Extends the account view model with two commands that open the settings and transactions modals
 * through MeltedorNavigationService, which is resolved from the container at construction.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using MELTEDOR.Services;
using MELNOVIK.ViewModels.Account;

namespace MELTEDOR.ViewModels.Account
{
    public class VmMeltedorMyAccount : VmMyAccount
    {
        private readonly MeltedorNavigationService _meltedorNav;

        private RelayCommand _meltedorAcctSettingsCommand;
        private RelayCommand _meltedorAcctTransactionsCommand;

        public VmMeltedorMyAccount()
        {
            _meltedorNav = SimpleIoc.Default.GetInstance<MeltedorNavigationService>();
        }

        /// <summary>
        /// The command is created on first access and then reused. Executing it returns at once,
        /// because the service methods are async void.
        /// </summary>
        public RelayCommand MeltedorAcctSettingsCommand => _meltedorAcctSettingsCommand ?? (_meltedorAcctSettingsCommand = new RelayCommand(MeltedorAcctSettingsCommandExecute));

        private void MeltedorAcctSettingsCommandExecute()
        {
            _meltedorNav.AcctSettings();
        }

        public RelayCommand MeltedorAcctTransactionsCommand => _meltedorAcctTransactionsCommand ?? (_meltedorAcctTransactionsCommand = new RelayCommand(MeltedorAcctTransactionsCommandExecute));

        private void MeltedorAcctTransactionsCommandExecute()
        {
            _meltedorNav.AcctTransactions();
        }
    }
}
