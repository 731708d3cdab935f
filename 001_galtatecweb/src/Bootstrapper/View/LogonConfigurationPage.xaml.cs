/*
 * Code-behind for the service logon page. Install either starts the install as local system or
 * first checks a typed account and password. Only credentials that pass the check are handed to
 * the MainViewModel from DataContext before InstallCommand runs. Back returns the wizard to the
 * page keyed database.
 */
using System.Windows;
using System.Windows.Controls;
using UISetup.Bootstrapper.Properties;
using UISetup.Bootstrapper.Util;
using UISetup.Bootstrapper.ViewModel;

namespace UISetup.Bootstrapper.View
{
    /// <summary>
    /// Interaction logic for LogonConfigurationPage.xaml
    /// </summary>
    public partial class LogonConfigurationPage : Page
    {
        public LogonConfigurationPage()
        {
            InitializeComponent();
        }

        private void Back_onClick(object sender, RoutedEventArgs e)
        {
            ((MainViewModel)DataContext).ChangePageCommand.Execute("database");
        }

        private void Install_onClick(object sender, RoutedEventArgs e)
        {
            var viewModel = (MainViewModel)DataContext;
            // IsChecked is a nullable bool, so an indeterminate button also counts as not local
            // system and demands credentials.
            if (LocalSystemBtn.IsChecked != true)
            {
                string error = null;
                // The checks run in order and stop at the first failure: blank account, then empty
                // password, then the credentials check, so only one error is ever shown.
                if (string.IsNullOrWhiteSpace(Account.Text))
                {
                    error = SpecificResources.logonAccountBlank;
                }
                else if (Password.SecurePassword.Length == 0)
                {
                    error = SpecificResources.logonPasswordBlank;
                }
                else
                {
                    switch (VPUtils.ValidateCredentials(Account.Text, Password.SecurePassword))
                    {
                        case LogonResult.Success: break;
                        case LogonResult.LoginInvalid: error = SpecificResources.logonAccountInvalid; break;
                        case LogonResult.CredentialsInvalid: error = SpecificResources.credentialsNotValid; break;
                        case LogonResult.ServerIsDown: error = SpecificResources.ldapServerDown; break;
                        case LogonResult.NotHavePermission: error = SpecificResources.logonAccountNotHavePermission; break;
                        // Any result not listed above gets the generic could-not-validate message
                        // rather than being let through.
                        default: error = SpecificResources.couldNotValidateCredentials; break;
                    }
                }

                // On an error the install is not started, and the view model keeps whatever
                // account values it held before.
                if (error != null)
                {
                    WpfUtils.ShowError(error);
                    return;
                }
                // With local system checked these stay as they were, so a previously stored
                // account is not cleared here.
                viewModel.ServiceLogonAccount = Account.Text;
                viewModel.ServiceLogonPassword = Password.SecurePassword;
            }
            viewModel.InstallCommand.Execute(null);
        }
    }
}
