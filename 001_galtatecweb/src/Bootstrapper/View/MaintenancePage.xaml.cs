/*
 * Code-behind for the page shown when the bundle is already present. Each button first records a
 * LaunchAction on the view model given to the constructor. Modify then loads the installed
 * features and opens component selection, while Repair and Uninstall apply the change at once
 * through ChangeBundleCommand.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using UISetup.Bootstrapper.ViewModel;

namespace UISetup.Bootstrapper.View
{
    /// <summary>
    /// Interaction logic for MaintenancePage.xaml
    /// </summary>
    public partial class MaintenancePage : Page
    {
        private readonly MainViewModel viewModel;

        public MaintenancePage(MainViewModel viewModel)
        {
            InitializeComponent();
            // Unlike pages that read DataContext, this one receives its view model, so it sets
            // DataContext itself for the XAML bindings.
            DataContext = this.viewModel = viewModel;
        }

        private void Modify_onClick(object sender, RoutedEventArgs e)
        {
            viewModel.BundleAction = LaunchAction.Modify;
            // Features are set from what is installed before switching, so the components page
            // opens on the current selection.
            viewModel.SetInstalledFeaturesCommand.Execute(null);
            viewModel.ChangePageCommand.Execute("components");
        }

        private void Repair_onClick(object sender, RoutedEventArgs e)
        {
            viewModel.BundleAction = LaunchAction.Repair;
            viewModel.ChangeBundleCommand.Execute(null);
        }

        private void Uninstall_onClick(object sender, RoutedEventArgs e)
        {
            viewModel.BundleAction = LaunchAction.Uninstall;
            viewModel.ChangeBundleCommand.Execute(null);
        }
    }
}
