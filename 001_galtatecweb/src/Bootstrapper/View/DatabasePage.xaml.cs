/*
 * Validates the database choices before going to logon configuration, checking in order the remote
 * instance name, a clash with an existing instance, and disk space for a local install.
 */
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using UISetup.Bootstrapper.Properties;
using UISetup.Bootstrapper.Util;
using UISetup.Bootstrapper.ViewModel;

namespace UISetup.Bootstrapper.View
{
    /// <summary>
    /// Interaction logic for DatabasePage.xaml
    /// </summary>
    public partial class DatabasePage : Page
    {
        public DatabasePage()
        {
            InitializeComponent();
        }

        private void Next_onClick(object sender, RoutedEventArgs e)
        {
            var viewModel = (MainViewModel) DataContext;
             // The remote name must split on the backslash into exactly two parts. "HOST\INST"
             // passes, while "HOST" (one part) and "A\B\C" (three parts) fail.
             if (RemoteBtn.IsChecked == true && RemoteSqlServer.Text.Split('\\').Length != 2)
            {
                RemoteSqlServer.Focus();
                WpfUtils.ShowError(SpecificResources.instanceNameInvalid);
            }
            else if (InstallServerBtn.IsChecked == true && viewModel.SqlServerInstances.Any(x => x.Name == "DALLEREX"))
            {
                WpfUtils.ShowError(Properties.Resources.instanceExists);
            }
            else
            {
                var preRequisites = viewModel.RuntimePrerequisites;
                // The disk check runs only for a new server install and passes true here, where
                // the installation path page passes false.
                if (InstallServerBtn.IsChecked == true && !preRequisites.IsDiskSpaceEnoughForVeripatrol(viewModel.InstallationPath, true))
                {
                    WpfUtils.ShowError(preRequisites.LastError);
                }
                else
                {
                    viewModel.ChangePageCommand.Execute("logonConfiguration");
                }
            }
        }
    }
}
