using System.Windows.Controls;

namespace UISetup.Bootstrapper.View
{
    /// <summary>
    /// Interaction logic for ProgressPage.xaml
    /// </summary>
    public partial class ProgressPage : Page
    {
        /// <summary>
        /// Has no logic of its own. MainViewModel sets itself as DataContext.
        /// </summary>
        public ProgressPage()
        {
            InitializeComponent();
        }
    }
}
