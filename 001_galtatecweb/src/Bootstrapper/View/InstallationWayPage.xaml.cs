/*
 * Code-behind for the page that chooses how to install. Its Basic button sets the basic scenario
 * on the MainViewModel held in DataContext, then moves the wizard to the page keyed
 * installationPath. The cast throws if DataContext holds anything else.
 */
using System.Windows;
using System.Windows.Controls;
using UISetup.Bootstrapper.ViewModel;

namespace UISetup.Bootstrapper.View
{
    /// <summary>
    /// Interaction logic for InstallationWayPage.xaml
    /// </summary>
    public partial class InstallationWayPage : Page
    {
        public InstallationWayPage()
        {
            InitializeComponent();
        }

        private void Basic_onClick(object sender, RoutedEventArgs e)
        {
            var viewModel = (MainViewModel)DataContext;
            viewModel.SetBasicScenarioCommand.Execute(null);
            viewModel.ChangePageCommand.Execute("installationPath");
        }
    }
}
