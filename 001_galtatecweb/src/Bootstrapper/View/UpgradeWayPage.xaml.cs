using System.Windows.Controls;

namespace UISetup.Bootstrapper.View
{
    /// <summary>
    /// Interaction logic for UpgradeWayPage.xaml
    /// </summary>
    public partial class UpgradeWayPage : Page
    {
        /// <summary>
        /// Has no logic of its own. During an update, ComponentsPage's Back returns here.
        /// </summary>
        public UpgradeWayPage()
        {
            InitializeComponent();
        }
    }
}
