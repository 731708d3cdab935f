/*
 * Code-behind for the server address page; its only handler, Back, returns the wizard to the page
 * keyed components through the MainViewModel in DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using UISetup.Bootstrapper.ViewModel;

namespace UISetup.Bootstrapper.View
{
    /// <summary>
    /// Interaction logic for ServerAddressPage.xaml
    /// </summary>
    public partial class ServerAddressPage : Page
    {
        public ServerAddressPage()
        {
            InitializeComponent();
        }

        private void Back_onClick(object sender, RoutedEventArgs e)
        {
            ((MainViewModel)DataContext).ChangePageCommand.Execute("components");
        }
    }
}
