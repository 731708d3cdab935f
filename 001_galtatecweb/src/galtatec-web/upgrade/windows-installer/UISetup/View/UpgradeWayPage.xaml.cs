using System.Windows;
using System.Windows.Controls;
using UISetup.Bootstrapper.ViewModel;

namespace UISetup.Bootstrapper.View
{
    /// <summary>
    /// Interaction logic for UpgradeWayPage.xaml
    /// </summary>
    public partial class UpgradeWayPage : Page
    {
        public UpgradeWayPage()
        {
            InitializeComponent();
        }

        private void Upgrade_onClick(object sender, RoutedEventArgs e)
        {
            var viewModel = (MainViewModel)DataContext;
            viewModel.SetInstalledFeaturesCommand.Execute(null);
            viewModel.InstallCommand.Execute(null);
        }

        private void Change_onClick(object sender, RoutedEventArgs e)
        {
            var viewModel = (MainViewModel)DataContext;
            viewModel.SetInstalledFeaturesCommand.Execute(null);
            viewModel.ChangePageCommand.Execute("components");
        }
    }
}
