/*
 * Main window code-behind: the reboot button is delegated to the view model, and dragging the
 * header moves the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UISetup.Bootstrapper.ViewModel;

namespace UISetup.Bootstrapper.View
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : Window
    {
        public MainView()
        {
            InitializeComponent();
        }

        private void BtnReboot_Click(object sender, RoutedEventArgs e)
        {
            ((MainViewModel)DataContext).Reboot();
        }

        void DragableHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Dragging works only in the Normal state, so a maximized or minimized window is not
            // moved through its header.
            if (WindowState == WindowState.Normal)
            {
                DragMove();
            }
        }
    }
}
