/*
 * Drives a setup wizard on top of the WiX Burn bootstrapper engine and serves as the binding
 * source for every wizard page. The constructor reads defaults from engine variables, builds the
 * pages, subscribes to engine events and picks the start page. InstallExecute copies the user's
 * answers back into engine variables, and ChangeBundleExecute kills the listed application
 * processes, shows the progress page and calls Plan. The Plan handlers turn the selection flags
 * into package and feature requests, and OnPlanComplete starts Apply. Progress, error and
 * apply-complete callbacks then update the progress value, error text and cancel state that the
 * finish page shows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using UISetup.Bootstrapper.Properties;
using UISetup.Bootstrapper.Util;
using UISetup.Bootstrapper.View;
using MessageBox = System.Windows.MessageBox;

namespace UISetup.Bootstrapper.ViewModel
{
    /// <summary>
    /// Each page gets this instance as its DataContext (MaintenancePage through its constructor),
    /// so every binding and command resolves against one shared state.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// The pages are indexed by position, and ChangePage and QuitExecute depend on the order
        /// built in the constructor (6 is progress, 7 is finish, 8 is maintenance). Reordering the
        /// array means updating those indexes too.
        /// </summary>
        private readonly Page[] pages;
        /// <summary>
        /// ChangeBundleExecute kills every running process whose name matches one of these before
        /// planning. Process.GetProcessesByName expects names without the .exe extension.
        /// </summary>
        private readonly string[] appProcesses = { "AdminApp", "ClientApp", "ServerConfigApp", "ExportImportTool", "DownloadFirmwareTool" };
        /// <summary>
        /// Only SetFeature sets this, when the installed feature list contains MD, and no property
        /// exposes it. The MD feature is therefore kept local only if it was already installed.
        /// </summary>
        private bool installMDS;

        public MainViewModel(BootstrapperApplication bootstrapper, PreRequisites preRequisites)
        {
            RuntimePrerequisites = preRequisites;
            // The engine's launch action decides the start page chosen below and is later passed
            // unchanged to Engine.Plan.
            BundleAction = (LaunchAction)bootstrapper.Engine.NumericVariables["WixBundleAction"];
            Bootstrapper = bootstrapper;
            // This must run after Bootstrapper is assigned because it reads engine variables
            // through it, and before the pages are created so they start with the engine's
            // defaults.
            InitializeViewModelState();
            pages = new Page[]
            {
                new AgreementPage { DataContext = this },
                new InstallationPathPage { DataContext = this },
                new ComponentsPage { DataContext = this },
                new DatabasePage { DataContext = this },
                new LogonConfigurationPage { DataContext = this },
                new ServerAddressPage { DataContext = this },
                new ProgressPage { DataContext = this },
                new FinishPage { DataContext = this },
                new MaintenancePage(this),
                new InstallationWayPage {DataContext = this},
                new UpgradeWayPage {DataContext = this}
            };

            // Together these handlers form the install pipeline. The Plan handlers turn the user's
            // choices into requested states, PlanComplete starts Apply, ExecuteProgress reports
            // progress and cancels, and ApplyComplete and Error feed the finish page.
            Bootstrapper.PlanMsiFeature += OnPlanMsiFeature;
            Bootstrapper.PlanPackageBegin += OnPlanPackageBegin;
            Bootstrapper.PlanComplete += OnPlanComplete;
            Bootstrapper.ExecutePackageBegin += OnExecutePackageBegin;
            Bootstrapper.ExecuteProgress += OnExecuteProgress;
            Bootstrapper.ApplyComplete += OnApplyComplete;
            Bootstrapper.Error += OnError;

            var isInstalled = bootstrapper.Engine.NumericVariables["WixBundleInstalled"] == 1; // 1 is installed, 0 is not installed
            // Fresh installs and updates start at the agreement page. Every other case falls
            // through to the maintenance page, for example Install on an installed bundle that is
            // not an update, or any non-Install action.
            if (BundleAction == LaunchAction.Install)
            {
                if (!isInstalled || IsUpdate)
                {
                    ChangePage("agreement");
                    return;
                }
            }

            ChangePage("maintenance");
        }

        public BootstrapperApplication Bootstrapper { get; private set; }
        public PreRequisites RuntimePrerequisites { get; private set; }
        public CloseableMessageBox CancelMessageBox { get; set; }
        public int ActionResult { get; private set; }
        /// <summary>
        /// ChangePage is the only writer in this class. The change notification lets bindings
        /// switch the displayed page.
        /// </summary>
        public Page CurrentPage { get { return currentPage; } set { currentPage = value; RaisePropertyChanged("CurrentPage"); } }
        public string Version { get { return Bootstrapper.Engine.StringVariables["WixBundleVersion"]; } }

        public bool IsUpdate
        {
            get { return RuntimePrerequisites.IsUpdate; }
        }

        
        #region Input obtained from user (licence accepted, installation path, feature selected)
        private LaunchAction bundleAction;
        /// <summary>
        /// The setter also notifies the two derived texts, because BundleActionString and
        /// FinishPageTitle are both computed from this value.
        /// </summary>
        public LaunchAction BundleAction
        {
            get
            {
                return bundleAction;
            }
            set
            {
                bundleAction = value;
                RaisePropertyChanged("BundleAction");
                RaisePropertyChanged("BundleActionString");
                RaisePropertyChanged("FinishPageTitle");
            }
        }

        private string installationPath;
        public string InstallationPath
        {
            get { return installationPath; }
            set
            {
                installationPath = value;
                RaisePropertyChanged("InstallationPath");
            }
        }        

        private bool installClient;
        public bool InstallClient
        {
            get { return installClient; } 
            set
            {
                installClient = value;
                RaisePropertyChanged("InstallClient");
            }
        }

        private bool installAdmin;
        public bool InstallAdmin
        {
            get { return installAdmin; }
            set
            {
                installAdmin = value;
                RaisePropertyChanged("InstallAdmin");
            }
        }
        
        private bool installServer;
        public bool InstallServer
        {
            get { return installServer; }
            set
            {
                installServer = value;
                RaisePropertyChanged("InstallServer");
            }
        }

        /// <summary>
        /// InitializeViewModelState fills this once from Utils.GetSqlServerInstances.
        /// SetBasicScenarioExecute searches it by Name, while the initial selection matches on
        /// FullName.
        /// </summary>
        public IList<SqlServerInstance> SqlServerInstances { get; private set; }
        /// <summary>
        /// Unlike the feature flags above, these auto-properties raise no change notification.
        /// </summary>
        public bool InstallSqlServer { get; set; }
        public bool UseLocalSqlServer { get; set; }
        public SqlServerInstance SelectedSqlServer { get; set; }
        public string RemoteSqlServer { get; set; }
        /// <summary>
        /// Installing the bundled instance takes precedence, then a chosen local instance, then the
        /// typed remote name. For example, InstallSqlServer false and UseLocalSqlServer true with a
        /// selected FullName of .\X yields .\X. InstallExecute writes this value to the
        /// SqlServerName engine variable.
        /// </summary>
        public string SqlServerName
        {
            get
            {
                if (InstallSqlServer) return @".\DALLEREX";
                if (UseLocalSqlServer) return SelectedSqlServer.FullName;
                return RemoteSqlServer;
            }
        }
        /// <summary>
        /// When UseLocalSystemAccount is true, InstallExecute replaces the account and password
        /// just before they are written to the engine.
        /// </summary>
        public bool UseLocalSystemAccount { get; set; }
        public string ServiceLogonAccount { get; set; }
        public SecureString ServiceLogonPassword { get; set; }
        public string ServerIP { get; set; }
        public string ServerPort { get; set; }
        #endregion Input obtained from user (licence accepted, installation path, feature selected)

        public string BundleActionString
        {
            // Only Uninstall reads as Uninstalling; Install, Repair and any other action read as
            // Installing.
            get { return BundleAction == LaunchAction.Uninstall ? "Uninstalling" : "Installing"; }
        }

        #region Installation progress properties
        private bool cancelInstallation;
        /// <summary>
        /// Only RevertExecute writes this, and it sets true. OnExecuteProgress checks the flag on
        /// each progress callback, so a cancel takes effect at the engine's next progress report.
        /// </summary>
        public bool CancelInstallation
        {
            get { return cancelInstallation; }
            set
            {
                cancelInstallation = value;
                RaisePropertyChanged("CancelInstallation");
                RaisePropertyChanged("FinishPageTitle");
            }
        }

        private int progressValue;
        /// <summary>
        /// The value only rises: a lower value is ignored with no notification. For example,
        /// reports of 40 then 35 leave the bar at 40. Nothing here resets it.
        /// </summary>
        public int ProgressValue
        {
            get { return progressValue; }
            set
            {
                if (value > progressValue)
                {
                    progressValue = value;
                    RaisePropertyChanged("ProgressValue");
                }
            }
        }

        private string progressPackage;
        public string ProgressPackage
        {
            get { return progressPackage; }
            set
            {
                progressPackage = value;
                RaisePropertyChanged("ProgressPackage");
            }
        }
        #endregion Installation progress properties

        /// <summary>
        /// An error outranks a cancel: with InstallationError set and CancelInstallation true, an
        /// uninstall reads Uninstallation Failed. The title is recomputed on each read after the
        /// notifications raised by BundleAction, CancelInstallation and InstallationError.
        /// </summary>
        public string FinishPageTitle
        {
            get
            {
                var operation = BundleAction == LaunchAction.Uninstall ? "Uninstallation" : "Installation";
                string result;

                if (InstallationError != null)
                {
                    result = "Failed";
                }
                else if (CancelInstallation)
                {
                    result = "Interrupted";
                }
                else
                {
                    result = "Complete";
                }

                return operation + " " + result;
            }
        }

        private string installationError;
        /// <summary>
        /// OnError, OnPlanComplete and OnApplyComplete write this property. A non-null value marks
        /// the run as failed and keeps OnApplyComplete from replacing an engine message with the
        /// generic one.
        /// </summary>
        public string InstallationError
        {
            get { return installationError; }
            set
            {
                installationError = value;
                RaisePropertyChanged("InstallationError");
                RaisePropertyChanged("FinishPageTitle");
            }
        }

        #region Page Navigation Commands
        private RelayCommand<string> changePageCommand;
        public RelayCommand<string> ChangePageCommand
        {
            // The command is created on the first get and cached, so bindings always receive the
            // same instance. Its parameter is the page key passed to ChangePage.
            get { return changePageCommand ?? (changePageCommand = new RelayCommand<string>(p => ChangePage(p))); }
        }

        private RelayCommand changeBundleCommand;
        public RelayCommand ChangeBundleCommand
        {
            get { return changeBundleCommand ?? (changeBundleCommand = new RelayCommand(() => ChangeBundleExecute())); }
        }
        #endregion Page Navigation Commands

        #region Basic Command Actions
        private RelayCommand installCommand;
        public RelayCommand InstallCommand
        {
            get { return installCommand ?? (installCommand = new RelayCommand(() => InstallExecute())); }
        }

        private RelayCommand exitCommand;
        public RelayCommand ExitCommand
        {
            get { return exitCommand ?? (exitCommand = new RelayCommand(() => ExitExecute())); }
        }

        private RelayCommand quitCommand;
        public RelayCommand QuitCommand
        {
            get { return quitCommand ?? (quitCommand = new RelayCommand(() => QuitExecute())); }
        }
        
        private RelayCommand cancelCommand;
        public RelayCommand CancelCommand
        {
            get { return cancelCommand ?? (cancelCommand = new RelayCommand(() => CancelExecute())); }
        }

        private RelayCommand revertCommand;
        public RelayCommand RevertCommand
        {
            get { return revertCommand ?? (revertCommand = new RelayCommand(() => RevertExecute())); }
        }
        #endregion Basic Command Actions

        #region Additional Command Actions
        private RelayCommand selectInstallationPathCommand;
        public RelayCommand SelectInstallationPathCommand
        {
            get { return selectInstallationPathCommand ?? (selectInstallationPathCommand = new RelayCommand(() => SelectInstallationPathExecute())); }
        }

        private RelayCommand setBasicScenarioCommand;
        public RelayCommand SetBasicScenarioCommand
        {
            get { return setBasicScenarioCommand ?? (setBasicScenarioCommand = new RelayCommand(() => SetBasicScenarioExecute())); }
        }

        private RelayCommand setInstalledFeaturesCommand;
        public RelayCommand SetInstalledFeaturesCommand
        {
            get { return setInstalledFeaturesCommand ?? (setInstalledFeaturesCommand = new RelayCommand(() => SetInstalledFeaturesExecute())); }
        }
        #endregion Additional Command Actions

        /// <summary>
        /// Selects the three main features and prefers an existing instance whose Name is DALLEREX,
        /// otherwise it falls back to installing the bundled one. RemoteSqlServer is left
        /// untouched, and SqlServerName ignores it whenever either flag is true.
        /// </summary>
        private void SetBasicScenarioExecute()
        {
            InstallClient = true;
            InstallAdmin = true;
            InstallServer = true;
            SqlServerInstance localSqlServer = SqlServerInstances.FirstOrDefault(x => x.Name == "DALLEREX");
            if (localSqlServer != null)
            {
                InstallSqlServer = false;
                UseLocalSqlServer = true;
                SelectedSqlServer = localSqlServer;
            }
            else
            {
                InstallSqlServer = true;
                UseLocalSqlServer = false;
            }
        }

        /// <summary>
        /// Clears every selection, then turns on only the features the prerequisites report as
        /// installed. UseLocalSqlServer is forced true, while SelectedSqlServer keeps whatever
        /// InitializeViewModelState chose.
        /// </summary>
        private void SetInstalledFeaturesExecute()
        {
            InstallServer = false;
            InstallClient = false;
            InstallAdmin = false;
            InstallSqlServer = false;
            UseLocalSqlServer = true;

            foreach (var feature in RuntimePrerequisites.InstalledFeatures)
            {
                SetFeature(feature);
            }
        }
        
        private Page currentPage;
        /// <summary>
        /// Maps the case-sensitive page keys to array slots. An unknown key leaves CurrentPage
        /// unchanged.
        /// </summary>
        private void ChangePage(string page)
        {
            switch (page)
            {
                case "agreement":
                    CurrentPage = pages[0];
                    break;
                case "installationPath":
                    CurrentPage = pages[1];
                    break;
                case "components":
                    CurrentPage = pages[2];
                    break;
                case "database":
                    CurrentPage = pages[3];
                    break;
                case "logonConfiguration":
                    CurrentPage = pages[4];
                    break;
                case "serverAddress":
                    CurrentPage = pages[5];
                    break;
                case "progress":
                    CurrentPage = pages[6];
                    break;
                case "finish":
                    CurrentPage = pages[7];
                    break;
                case "maintenance":
                    CurrentPage = pages[8];
                    break;
                case "installationWay":
                    CurrentPage = pages[9];
                    break;
                case "upgradeWay":
                    CurrentPage = pages[10];
                    break;
            }
        }

        /// <summary>
        /// With the system account chosen, the account becomes LocalSystem and the password an
        /// empty SecureString. All wizard answers are then written to engine variables before
        /// planning starts.
        /// </summary>
        private void InstallExecute()
        {
            if (UseLocalSystemAccount)
            {
                ServiceLogonAccount = "LocalSystem";
                ServiceLogonPassword = new SecureString();
            }
            Bootstrapper.Engine.StringVariables["SqlServerName"] = SqlServerName;
            Bootstrapper.Engine.StringVariables["ServiceLogonAccount"] = ServiceLogonAccount;
            Bootstrapper.Engine.SecureStringVariables["ServiceLogonPassword"] = ServiceLogonPassword;
            Bootstrapper.Engine.StringVariables["DefaultServerPort"] = ServerPort;
            Bootstrapper.Engine.StringVariables["DefaultServerAddress"] = ServerIP;
            Bootstrapper.Engine.StringVariables["InstallationPath"] = InstallationPath;

            ChangeBundleExecute();
        }

        /// <summary>
        /// Kills the listed processes, shows the progress page, then plans the current
        /// BundleAction. The results arrive through the Plan handlers, not as a return value.
        /// </summary>
        private void ChangeBundleExecute()
        {
            foreach (string appProcess in appProcesses)
            {
                foreach (var process in Process.GetProcessesByName(appProcess))
                {
                    process.Kill();
                }
            }

            ChangePage("progress");
            Bootstrapper.Engine.Plan(BundleAction);
        }

        /// <summary>
        /// Behaviour depends on the current page. On the finish page it exits at once. On the
        /// progress page a confirmed cancel only requests cancellation, and the wizard stays open
        /// until ApplyComplete moves to finish. On any other page a confirmed cancel exits.
        /// </summary>
        private void QuitExecute()
        {
            if (CurrentPage == pages[7])
            {
                ExitExecute();
            }
            else
            {
                if (CurrentPage == pages[6])
                {
                    if (CancelProcess() == MessageBoxResult.Yes)
                    {
                        RevertCommand.Execute(null);
                    }
                }
                else
                {
                    if (CancelProcess() == MessageBoxResult.Yes)
                    {
                        ExitExecute();
                    }
                }
            }
        }

        private void ExitExecute()
        {
            // isApplied is true only after a successful apply, so the restart question is asked
            // only then. Fresh non-update installs get their own wording, and Yes starts an
            // immediate reboot (/r /t 00).
            if (isApplied && WpfUtils.ShowQuestion((!IsUpdate && BundleAction == LaunchAction.Install) ? Resources.restartQuestionOnInstall : Resources.restartQuestion) == MessageBoxResult.Yes)
            {
                Process.Start("shutdown.exe", "/r /t 00");
            }

            // The dispatcher is shut down whether or not a reboot was requested.
            DalleRexBootstrapperApp.ApplicationDispatcher.InvokeShutdown();
        }

        /// <summary>
        /// Restarts without asking and without checking isApplied, then shuts the dispatcher down.
        /// </summary>
        public void Reboot()
        {
            Process.Start("shutdown.exe", "/r /t 00");
            DalleRexBootstrapperApp.ApplicationDispatcher.InvokeShutdown();
        }

        private void CancelExecute()
        {
            if (CancelProcess() == MessageBoxResult.Yes)
            {
                RevertCommand.Execute(null);
            }
        }
        /// <summary>
        /// CancelMessageBox must be assigned before any cancel or quit command runs.
        /// OnApplyComplete closes it when the run ends.
        /// </summary>
        private MessageBoxResult CancelProcess()
        {
            var operation = BundleAction == LaunchAction.Uninstall ? "uninstallation" : "installation";
            return CancelMessageBox.Show(string.Format("Are you sure you want to cancel the {0}?", operation), "Cancel", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
        }

        /// <summary>
        /// Only raises the flag; the engine learns of it through OnExecuteProgress.
        /// </summary>
        private void RevertExecute()
        {
            CancelInstallation = true;
        }

        private void SelectInstallationPathExecute()
        {
            // The dialog opens at the current path with the whole computer as root. The chosen
            // folder replaces InstallationPath only when the user presses OK.
            var folderBrowser = new FolderBrowserDialog
            {
                RootFolder = Environment.SpecialFolder.MyComputer,
                SelectedPath = InstallationPath,
            };

            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                InstallationPath = folderBrowser.SelectedPath;
            }
        }        

        /// <summary>
        /// Only the SQLServer2014 package is overridden: it is requested Present when both the
        /// server feature and the bundled instance are chosen and the action is not Repair,
        /// otherwise None. For example, Repair with both flags true still yields None. Other
        /// packages keep the engine's default request.
        /// </summary>
        private void OnPlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
        {
            switch (e.PackageId)
            {
                case "SQLServer2014":
                    e.State = InstallServer && InstallSqlServer && BundleAction != LaunchAction.Repair ? RequestState.Present : RequestState.None;
                    break;
            }
        }

        /// <summary>
        /// D is always requested local. C, A and S follow the user's flags, and MD follows
        /// installMDS. Absent removes a feature that was installed before, and ids not listed keep
        /// the engine's plan.
        /// </summary>
        private void OnPlanMsiFeature(object sender, PlanMsiFeatureEventArgs e)
        {
            switch (e.FeatureId)
            {
                case "D":
                    e.State = FeatureState.Local;
                    break;
                case "C":
                    e.State = InstallClient ? FeatureState.Local : FeatureState.Absent;
                    break;
                case "A":
                    e.State = InstallAdmin ? FeatureState.Local : FeatureState.Absent;
                    break;
                case "S":
                    e.State = InstallServer ? FeatureState.Local : FeatureState.Absent;
                    break;
                case "MD":
                    e.State = installMDS ? FeatureState.Local : FeatureState.Absent;
                    break;
            }
        }
        
        private void OnPlanComplete(object sender, PlanCompleteEventArgs e)
        {
            // Only a successful plan continues to Apply, and IntPtr.Zero passes no parent window
            // handle.
            if (HResult.Succeeded(e.Status))
            {
                Bootstrapper.Engine.Apply(IntPtr.Zero);
            }
            else
            {
                // A failed plan puts its status into the unknownError resource text and goes
                // straight to the finish page without applying.
                InstallationError = string.Format(Resources.unknownError, e.Status);
                ChangePage("finish");
            }
        }



        /// <summary>
        /// Sets the progress-page label for known package ids. Any other package leaves the
        /// previous label in place.
        /// </summary>
        private void OnExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
        {
            switch (e.PackageId)
            {
                case "VeripatrolPackageId":
                    ProgressPackage = "VERIPATROL Software";
                    break;
                case "SQLServer2014":
                    ProgressPackage = "SQL Server 2014 Express (DALLEREX). This will take several minutes.";
                    break;
                case "VCRedist":
                case "VCRedistx64":
                    ProgressPackage = "Visual C++ 2017 Redistributable";
                    break;
            }
        }

        /// <summary>
        /// Called for each progress report. Setting Result.Cancel is how a user cancel reaches the
        /// engine.
        /// </summary>
        private void OnExecuteProgress(object sender, ExecuteProgressEventArgs e)
        {
            ProgressValue = e.OverallPercentage;
            if (CancelInstallation)
            {
                e.Result = Result.Cancel;
            }
        }

        private bool isApplied;
        private void OnApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            // The cancel prompt is closed through the UI dispatcher because this callback arrives
            // from the engine rather than on the UI thread.
            DalleRexBootstrapperApp.ApplicationDispatcher.Invoke((Action) (() => CancelMessageBox.Close()));
            
            ActionResult = e.Status;
            isApplied = HResult.Succeeded(e.Status);
            // The generic message is used only if the run failed, the user did not cancel and no
            // more specific error was recorded. So a failing status with CancelInstallation true
            // leaves the title at Interrupted rather than Failed.
            if (!isApplied && !CancelInstallation && InstallationError == null)
            {
                InstallationError = string.Format(Resources.unknownError, e.Status);
            }

            ChangePage("finish");
        }

        private void OnError(object sender, Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs e)
        {
            // The code is printed as eight uppercase hex digits; for example, 1603 becomes
            // 0x00000643. A later error overwrites an earlier one.
            InstallationError = string.Format("{0} Error code: 0x{1:X8}.", e.ErrorMessage, e.ErrorCode);
        }        

        /// <summary>
        /// Only turns flags on, never off, and ignores D and unknown ids.
        /// SetInstalledFeaturesExecute clears the flags first when it needs an exact match.
        /// </summary>
        private void SetFeature(string featureId)
        {
            switch (featureId)
            {
                case "C":
                    InstallClient = true;
                    break;
                case "A":
                    InstallAdmin = true;
                    break;
                case "S":
                    InstallServer = true;
                    break;
                case "MD":
                    installMDS = true;
                    break;
            }
        }

        private void InitializeViewModelState()
        {
            // FormatString expands the bracketed variable references stored in the path, so the
            // field shows a concrete folder.
            InstallationPath = Bootstrapper.Engine.FormatString(Bootstrapper.Engine.StringVariables["InstallationPath"]);

            ServerIP = Bootstrapper.Engine.StringVariables["DefaultServerAddress"];
            ServerPort = Bootstrapper.Engine.StringVariables["DefaultServerPort"];

            // A stored account of LocalSystem selects the system-account option and leaves
            // ServiceLogonAccount null; any other value is shown as the account name.
            UseLocalSystemAccount = Bootstrapper.Engine.StringVariables["ServiceLogonAccount"] == "LocalSystem";
            if (!UseLocalSystemAccount) 
                ServiceLogonAccount = Bootstrapper.Engine.StringVariables["ServiceLogonAccount"];

            SqlServerInstances = Utils.GetSqlServerInstances();
            string sqlServerNameVariable = Bootstrapper.Engine.StringVariables["SqlServerName"];
            // A name starting with .\ means a local instance. With none detected, the bundled
            // instance is installed; otherwise the instance whose FullName matches is selected, or
            // else the first detected one. For example, .\X with detected .\A and .\X selects .\X.
            if (sqlServerNameVariable.StartsWith(@".\"))
            {
                InstallSqlServer = SqlServerInstances.Count == 0;
                if (SqlServerInstances.Count > 0)
                {
                    UseLocalSqlServer = true;
                    SelectedSqlServer = SqlServerInstances.FirstOrDefault(x => x.FullName == sqlServerNameVariable)
                                        ?? SqlServerInstances.First();
                }
            }
            // Both flags are still false only for names that do not start with .\, so only those
            // are treated as a remote server.
            if (!InstallSqlServer && !UseLocalSqlServer) 
                RemoteSqlServer = sqlServerNameVariable;

            // Preselects the features the prerequisites report as installed; if none are reported,
            // every flag stays false.
            foreach (var feature in RuntimePrerequisites.InstalledFeatures)
            {
                SetFeature(feature);
            }
        }
    }
}
