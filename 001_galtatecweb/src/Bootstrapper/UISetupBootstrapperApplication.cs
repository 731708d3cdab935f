using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using UISetup.Bootstrapper.Util;
using UISetup.Bootstrapper.View;
using UISetup.Bootstrapper.ViewModel;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace UISetup.Bootstrapper
{
    /// <summary>
    /// Burn calls Run as the bundle UI. It always ends with Engine.Quit: the result of Main, -1 if
    /// Main throws, or 0 when another instance already holds the mutex.
    /// </summary>
    public class DalleRexBootstrapperApp : BootstrapperApplication
    {
        private static readonly string LogOutputDirectory = Utils.LogsFolder;

        /// <summary>
        /// Used to avoid multiple setup instances in the same session
        /// </summary>
        private static readonly Mutex Mutex =
            new Mutex(false, "{B78C0B40-5AB2-494B-8CB1-1C313AE968C3}");

        private const string UnattendFile = "VP_unattend.xml";
    
        public static Dispatcher ApplicationDispatcher { get; private set; }
        protected override void Run()
        {
            int exitCode = 0;
            // A zero timeout tests the mutex without blocking, so a second instance gets false at
            // once. The mutex is never released, so this process holds it until it exits.
            var waitResult = Mutex.WaitOne(TimeSpan.Zero, true);

            // Installer can be invoked without UI even if an instance that have UI is running 
            if (waitResult || Command.Relation != RelationType.None)
            {
                try
                {
                    exitCode = Main();
                }
                catch (Exception e)
                {
                    exitCode = -1;
                    Engine.Log(LogLevel.Error, "Exception in Main: \n" + e);
                }
            }
            else
            {
                WpfUtils.ShowError(Properties.SpecificResources.alreadyRunning);
            }

            Engine.Quit(exitCode);
        }

        /// <summary>
        /// Starts the application
        /// </summary>
        /// <returns>Returns the code that should be returned to MBA and interpreted as MBA return code</returns>
        private int Main()
        {
           
            // should update the state of the installation first
            var preRequisites = new PreRequisites(this);
            // Detect must run first: PreviousVersion, RebootRequired and IsUpdate, which the
            // branches below read, come from it.
            preRequisites.Detect();

            int mainResult = 0;

            // A silent or passive uninstall never shows the wizard and never reads the unattend
            // file.
            if ((Command.Display != Display.Full) && (Command.Action == LaunchAction.Uninstall))
            {
                mainResult = new UnattendedInstaller(this, preRequisites).Launch();
            }
            else if (preRequisites.PreviousVersion > Engine.VersionVariables["WixBundleVersion"])
            {
                WpfUtils.ShowInfo(Properties.SpecificResources.newerVersionExists);
            }
            else if (preRequisites.RebootRequired)
            {
                WpfUtils.ShowError(Properties.Resources.rebootRequired);
            }
            else if (File.Exists(UnattendFile))
            {
                Engine.Log(LogLevel.Error, "Unattended file exists");
                var unattendedInstaller = new UnattendedInstaller(this, preRequisites);
                if (unattendedInstaller.SetSettings(UnattendFile))
                {
                    mainResult = unattendedInstaller.Launch();
                }
                else
                {
                    mainResult = -1;
                    WpfUtils.ShowError(String.Format(Properties.Resources.unattendedFileMalformed, UnattendFile));
                }
            }
            else
            {
                var application = new App();

                // lets WPF locate the resources of this assembly
                Application.ResourceAssembly = typeof(DalleRexBootstrapperApp).Assembly;

                // Application.Current exists only after new App() above, so this line must stay
                // after it. The view model uses this dispatcher to shut down.
                ApplicationDispatcher = Application.Current.Dispatcher;

                var viewModel = new MainViewModel(this, preRequisites);
                var mainWindow = new MainView {DataContext = viewModel};

                // QuitExecute and CancelExecute call this box, so it must be assigned before Run.
                viewModel.CancelMessageBox = new CloseableMessageBox(mainWindow);
                application.Run(mainWindow);
                // Stays 0 if the user leaves before anything is applied.
                mainResult = viewModel.ActionResult;
            }

            return mainResult;
        }

        // At the end output the state of the variables
        // and copy the logs to the log directory.
        protected override void OnShutdown(ShutdownEventArgs e)
        {
            Utils.DumpVariables(Engine);
            Utils.CopyLogs(Engine.StringVariables["WixBundleLog"], LogOutputDirectory);
        }
    }
}
