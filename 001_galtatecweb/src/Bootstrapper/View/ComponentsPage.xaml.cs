/*
 * Handles the component selection page: Back and Next pick the neighboring page from the
 * installation state and the checked boxes, and the check handlers keep the rule that Server
 * requires Admin.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using UISetup.Bootstrapper.Util;
using UISetup.Bootstrapper.ViewModel;

namespace UISetup.Bootstrapper.View
{
    /// <summary>
    /// Interaction logic for ComponentsPage.xaml
    /// </summary>
    public partial class ComponentsPage : Page
    {
        public ComponentsPage()
        {
            InitializeComponent();
        }

        private void Back_onClick(object sender, RoutedEventArgs e)
        {
            var viewModel = (MainViewModel)DataContext;
            // The update check comes before the Modify check, so an update always returns to
            // upgradeWay.
            if (viewModel.IsUpdate)
            {
                viewModel.ChangePageCommand.Execute("upgradeWay");
            }
            else if (viewModel.BundleAction == LaunchAction.Modify)
            {
                viewModel.ChangePageCommand.Execute("maintenance");
            }
            else
            {
                viewModel.ChangePageCommand.Execute("installationPath");
            }
        }

        private void Next_onClick(object sender, RoutedEventArgs e)
        {
            var viewModel = (MainViewModel)DataContext;
            // IsChecked is nullable, so "== true" treats an indeterminate box as unchecked. Server
            // takes priority and leads to the database page even when Client or Admin is also
            // checked.
            if (Server.IsChecked == true)
            {
                viewModel.ChangePageCommand.Execute("database");
            }
            else if (Client.IsChecked == true || Admin.IsChecked == true)
            {
                viewModel.ChangePageCommand.Execute("serverAddress");
            }
            else
            {
                WpfUtils.ShowError(Properties.SpecificResources.noComponentsSelected);
            }
        }

        private void Admin_onUncheck(object sender, RoutedEventArgs e)
        {
            // While Server is checked, Admin is checked again right away and an error is shown, so
            // the pair can never end up as Server without Admin.
            if (Server.IsChecked == true)
            {
                Admin.IsChecked = true;            
                WpfUtils.ShowError(Properties.SpecificResources.adminRequired);
            }
        }

        private void Server_onCheck(object sender, RoutedEventArgs e)
        {
            Admin.IsChecked = true;
        }
    }
}
