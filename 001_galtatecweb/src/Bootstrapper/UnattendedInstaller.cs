/*
 * Runs a bundle action with no user interaction, using settings read from an XML file. The
 * constructor reads the bundle action from the engine and subscribes to plan and apply completion.
 * SetSettings parses and validates the file, marks installed features on an upgrade, and writes
 * the server address and port into engine variables. Launch starts planning and then blocks until
 * a completion handler signals. For installs, plan callbacks skip one package and choose each MSI
 * feature from the settings, and the final engine status becomes Launch's return value.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using UISetup.Bootstrapper.Util;

namespace UISetup.Bootstrapper
{
    /// <summary>
    /// Contains information about unattended installation obtained via XML file
    /// </summary>
    class UnattendedVeripatrolSettings
    {
        public bool AgreeToLicense { get; set; }

        public string IPAddress { get; set; }

        public string Port { get; set; }

        public bool UpgradeExistingComponentsOnly { get; set; }

        public bool Admin { get; set; }

        public bool Client { get; set; }

        /// <summary>
        /// The XML file never sets this flag; only SetFeature turns it on, during an upgrade of
        /// existing components.
        /// </summary>
        public bool Server { get; set; }

        /// <summary>
        /// Like Server, this flag is only set by SetFeature from the installed features.
        /// </summary>
        public bool MDS { get; set; }
    }

    public class UnattendedInstaller
    {
        private const string VPSettingsNodeName = "VERIPATROL";

        private const string LicenseElementName = "AgreeToLicense";

        private const string IPAddressElementName = "IPAddress";

        private const string PortElementName = "Port";

        private const string UpgradeElementName = "UpgradeExistingComponentsOnly";

        private const string AdminInstallElementName = "Admin";

        private const string ClientInstallElementName = "Client";

        private const string YesValue = "yes";

        /// <summary>
        /// ExecuteFinished sets this event and Launch waits on it; being auto-reset, each Set
        /// releases one wait.
        /// </summary>
        private readonly AutoResetEvent executeFinished = new AutoResetEvent(false);

        private readonly LaunchAction bundleAction;

        private BootstrapperApplication Bootstrapper { get; set; }

        private PreRequisites RuntimePrerequisites { get; set; }

        private UnattendedVeripatrolSettings vpSettings;

        /// <summary>
        /// Holds the engine status from a failed plan or from a finished apply, and Launch returns
        /// it.
        /// </summary>
        private int actionResult;

        public UnattendedInstaller(BootstrapperApplication bootstrapper, PreRequisites preRequisites)
        {
            Bootstrapper = bootstrapper;
            RuntimePrerequisites = preRequisites;
            // The engine keeps the action as a number, so it is cast back to the LaunchAction
            // enum.
            bundleAction = (LaunchAction)bootstrapper.Engine.NumericVariables["WixBundleAction"];

            // These handlers are subscribed at construction, so every completion reaches
            // ExecuteFinished and releases Launch.
            Bootstrapper.PlanComplete += OnPlanComplete;
            Bootstrapper.ApplyComplete += OnApplyComplete;
        }

        /// <summary>
        /// Initializes veripatrol settings from the file provided
        /// </summary>
        /// <param name="unattendFile"></param>
        /// <returns>true if the settings assigned successfully; otherwise - false</returns>
        public bool SetSettings(string unattendFile)
        {
            try
            {
                // DTDs are prohibited and no resolver is set, so the file cannot pull in external
                // entities or documents.
                var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                XDocument doc;
                using (var reader = XmlReader.Create(unattendFile, readerSettings))
                {
                    doc = XDocument.Load(reader);
                }
                // If a child element is missing, Element returns null and reading Value throws
                // NullReferenceException, which the catch turns into false. Values are compared to
                // "yes" ignoring case, so "YES" gives true while "no" or "1" give false.
                Func<XElement, UnattendedVeripatrolSettings> selector = r => new UnattendedVeripatrolSettings
                {
                    AgreeToLicense = String.Equals(r.Element(LicenseElementName).Value, YesValue,
                        StringComparison.OrdinalIgnoreCase),
                    IPAddress = r.Element(IPAddressElementName).Value,
                    Port = r.Element(PortElementName).Value,
                    UpgradeExistingComponentsOnly = String.Equals(r.Element(UpgradeElementName).Value, YesValue,
                        StringComparison.OrdinalIgnoreCase),
                    Admin = String.Equals(r.Element(AdminInstallElementName).Value, YesValue, StringComparison.OrdinalIgnoreCase),
                    Client = String.Equals(r.Element(ClientInstallElementName).Value, YesValue, StringComparison.OrdinalIgnoreCase),
                    Server = false,
                    MDS = false
                };

                // SingleOrDefault returns null when there is no VERIPATROL element and throws
                // InvalidOperationException when there are two or more; the catch handles both.
                var intermediateSettings = doc.Descendants(VPSettingsNodeName).Select(selector).SingleOrDefault();
                // The file is rejected when the license is not agreed or when upgrade, admin and
                // client are all off. For example, license yes with only client yes is accepted.
                if (intermediateSettings == null || !intermediateSettings.AgreeToLicense || 
                    !intermediateSettings.UpgradeExistingComponentsOnly && 
                    !intermediateSettings.Admin && !intermediateSettings.Client)
                {
                    return false;
                }

                vpSettings = intermediateSettings;

                // Each installed feature id turns on its flag, and unknown ids are ignored. Flags
                // already true from the file stay true.
                if (RuntimePrerequisites.IsUpdate && vpSettings.UpgradeExistingComponentsOnly)
                {
                    foreach (var feature in RuntimePrerequisites.InstalledFeatures)
                    {
                        SetFeature(feature);
                    }
                }

                // On an update the existing server address and port variables are left untouched.
                if (!RuntimePrerequisites.IsUpdate)
                {
                        Bootstrapper.Engine.StringVariables["DefaultServerPort"] = vpSettings.Port;
                        Bootstrapper.Engine.StringVariables["DefaultServerAddress"] = vpSettings.IPAddress;
                }
            }
            catch (Exception e) when (e is XmlException || e is IOException || e is UnauthorizedAccessException || e is NullReferenceException || e is InvalidOperationException)
            {
                // Exceptions outside the listed types propagate to the caller.
                return false;
            }

            return true;
        }

        public int Launch()
        {
            // The package and feature overrides apply only to Install; other actions plan with the
            // engine's own choices.
            if (bundleAction == LaunchAction.Install)
            {
                Bootstrapper.PlanPackageBegin += OnPlanPackageBegin;
                Bootstrapper.PlanMsiFeature += OnPlanMsiFeature;
            }

            Bootstrapper.Engine.Plan(bundleAction);
            // Blocks until OnPlanComplete fails or OnApplyComplete finishes, since both routes end
            // in ExecuteFinished.
            executeFinished.WaitOne();
            
            return actionResult;
        }

        private void OnPlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
        {
            var packageId = e.PackageId;
            if (packageId == "SQLServer2014")
            {
                // RequestState.None drops this package from the plan.
                e.State = RequestState.None;
            }
        }

        private void OnPlanMsiFeature(object sender, PlanMsiFeatureEventArgs e)
        {
            var featureId = e.FeatureId;
            // Feature "D" is always installed locally, and the others follow their flags. Ids not
            // listed keep the state the engine proposed.
            switch (featureId)
            {
                case "D":
                    e.State = FeatureState.Local;
                    break;
                case "S":
                    e.State = vpSettings.Server ? FeatureState.Local : FeatureState.Absent;
                    break;
                case "C":
                    e.State = vpSettings.Client ? FeatureState.Local : FeatureState.Absent;
                    break;
                case "A":
                    e.State = vpSettings.Admin ? FeatureState.Local : FeatureState.Absent;
                    break;
                case "MD":
                    e.State = vpSettings.MDS ? FeatureState.Local : FeatureState.Absent;
                    break;

            }
        }  

        private void OnPlanComplete(object sender, PlanCompleteEventArgs e)
        {
            // A non-negative HRESULT counts as success and moves on to Apply, whose completion
            // reports the final status. A failed plan ends the run at once with the plan status.
            if (HResult.Succeeded(e.Status))
            {
                // IntPtr.Zero passes no parent window handle to Apply.
                Bootstrapper.Engine.Apply(IntPtr.Zero);
            }
            else
            {
                ExecuteFinished(e.Status);
            }
        }  

        private void OnApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            ExecuteFinished(e.Status);
        }

        private void SetFeature(string featureId)
        {
            switch (featureId)
            {
                case "S":
                    vpSettings.Server = true;
                    break;
                case "C":
                    vpSettings.Client = true;
                    break;
                case "A":
                    vpSettings.Admin = true;
                    break;
                case "MD":
                    vpSettings.MDS = true;
                    break;
            }
        }

        private void ExecuteFinished(int status)
        {
            // The status is stored before the event is set, so Launch reads the final value after
            // it wakes.
            actionResult = status;
            executeFinished.Set();
        }
    }
}
