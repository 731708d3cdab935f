/*
 * Validates the chosen installation folder and then moves on to component selection. The path's
 * format is checked first and free disk space second, and the path is stored in the view model
 * only after both checks pass.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using UISetup.Bootstrapper.Properties;
using UISetup.Bootstrapper.Util;
using UISetup.Bootstrapper.ViewModel;

namespace UISetup.Bootstrapper.View
{
    /// <summary>
    /// Interaction logic for InstallationPathPage.xaml
    /// </summary>
    public partial class InstallationPathPage : Page
    {
        public InstallationPathPage()
        {
            InitializeComponent();
        }

        private void Next_onClick(object sender, RoutedEventArgs e)
        {
            string installationPath = InstallationPath.Text;
            if (!Utils.IsPathValid(installationPath))
            {
                WpfUtils.ShowError(Properties.Resources.invalidPath);
            }
            else
            {
                var viewModel = (MainViewModel)DataContext;
                var prerequisites = viewModel.RuntimePrerequisites;
                if (!prerequisites.IsDiskSpaceEnoughForVeripatrol(installationPath, false))
                {
                    WpfUtils.ShowError(prerequisites.LastError);
                }
                else
                {
                    // GetFullPath resolves a relative entry against the current directory, so the
                    // view model always stores an absolute path.
                    viewModel.InstallationPath = Path.GetFullPath(installationPath);
                    viewModel.ChangePageCommand.Execute("components");
                }
            }
        }

    }
}
