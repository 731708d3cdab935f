using System.Windows;

namespace UISetup.Bootstrapper {
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		/// <summary>
		/// InitializeComponent loads App.xaml, so its resources exist only after this call.
		/// </summary>
		public App()
		{
			InitializeComponent();
		}
	}
}
