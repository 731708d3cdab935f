/*
 * Controls the license page's buttons and leaves the page in the direction the installation state
 * calls for. Choosing "agreed" shows Next and hides Cancel, and choosing "not agreed" does the
 * reverse, so Next can only be reached after agreeing. Next goes to the upgrade path when the view
 * model reports an update and to the installation path otherwise.
 */
using System.Windows;
using System.Windows.Controls;
using UISetup.Bootstrapper.Properties;
using UISetup.Bootstrapper.Util;
using UISetup.Bootstrapper.ViewModel;

namespace UISetup.Bootstrapper.View
{
    /// <summary>
    /// Interaction logic for AgreementPage.xaml
    /// </summary>
    public partial class AgreementPage : Page
    {
        public AgreementPage()
        {
            InitializeComponent();
            WpfUtils.InitializeAgreementBlock(AgreementTextBlock);
        }

        private void Agreed_Checked(object sender, RoutedEventArgs e)
        {
            NextBtn.Visibility = Visibility.Visible;
            CancelBtn.Visibility = Visibility.Hidden;
        }

        private void Not_Agreed_Checked(object sender, RoutedEventArgs e)
        {
            NextBtn.Visibility = Visibility.Hidden;
            CancelBtn.Visibility = Visibility.Visible;
        }

        private void NextBtn_OnClick(object sender, RoutedEventArgs e)
        {
            var viewModel = (MainViewModel)DataContext;
            viewModel.ChangePageCommand.Execute(viewModel.IsUpdate ? "upgradeWay" : "installationWay");
        }
    }
}
