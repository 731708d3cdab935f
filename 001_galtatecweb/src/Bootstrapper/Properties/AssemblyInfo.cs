using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using UISetup.Bootstrapper;

// Burn loads this class as the bundle's user interface (BootstrapperCore.config names the assembly).
[assembly: BootstrapperApplication(typeof(DalleRexBootstrapperApp))]
