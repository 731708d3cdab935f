/*
 * Hooks three Burn detection events in the constructor and collects their results. Related bundles
 * set the previous version and the update flag, and the subclass's package marks whether it is
 * present. DetectComplete reads the reboot flag, copies the installed package state into engine
 * string variables and loads the installed features. Detect starts the engine's detection and
 * blocks until DetectComplete signals.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace UISetup.Bootstrapper.Util
{
  /// <summary>
  /// What Burn's detection tells of the machine: an installed or previous version, a pending reboot, the installed features.
  /// </summary>
  public abstract class PreRequisitesBase {
    /// <summary>
    /// 1L &lt;&lt; 30 is 1 GiB, always needed; SQL Server adds 4 GiB, so 5 GiB in all, and a drive
    /// with 3 GiB free fails only when withSqlServer is true.
    /// </summary>
    private const long RequiredSpace = 1L << 30;
    private const long SqlServerRequiredSpace = 4L << 30;

    private readonly BootstrapperApplication bootstrapper;
    /// <summary>
    /// Auto-reset: each Set releases one WaitOne, so every Detect waits for its own DetectComplete.
    /// </summary>
    private readonly AutoResetEvent detectFinished = new AutoResetEvent(false);
    private bool packageInstalled;

    protected PreRequisitesBase(BootstrapperApplication bootstrapper) {
      this.bootstrapper = bootstrapper;
      PreviousVersion = new Version();
      InstalledFeatures = new List<string>();
      bootstrapper.DetectRelatedBundle += OnDetectRelatedBundle;
      bootstrapper.DetectPackageComplete += OnDetectPackageComplete;
      bootstrapper.DetectComplete += OnDetectComplete;
    }

    protected abstract string PackageId { get; }

    public Version PreviousVersion { get; private set; }
    public bool IsUpdate { get; private set; }
    public bool RebootRequired { get; private set; }
    public IList<string> InstalledFeatures { get; private set; }
    public string LastError { get; private set; }

    /// <summary>
    /// Runs the engine's detection and waits for it.
    /// </summary>
    public void Detect() {
      bootstrapper.Engine.Detect();
      detectFinished.WaitOne();
    }

    public bool IsDiskSpaceEnoughForVeripatrol(string path, bool withSqlServer) {
      var drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path)));
      if (drive.AvailableFreeSpace < RequiredSpace + (withSqlServer ? SqlServerRequiredSpace : 0)) {
        LastError = Properties.SpecificResources.notEnoughSpace;
        return false;
      }
      return true;
    }

    private void OnDetectRelatedBundle(object sender, DetectRelatedBundleEventArgs e) {
      PreviousVersion = e.Version;
      // Overwritten for each related bundle, so the last one reported wins; downgrades and other
      // operations leave IsUpdate false.
      IsUpdate = e.Operation == RelatedOperation.MajorUpgrade || e.Operation == RelatedOperation.MinorUpdate;
    }

    private void OnDetectPackageComplete(object sender, DetectPackageCompleteEventArgs e) {
      if (e.PackageId == PackageId) {
        packageInstalled = e.State == PackageState.Present;
      }
    }

    private void OnDetectComplete(object sender, DetectCompleteEventArgs e) {
      var engine = bootstrapper.Engine;
      // A missing RebootPending variable counts as zero.
      RebootRequired = engine.NumericVariables.Contains("RebootPending") && engine.NumericVariables["RebootPending"] != 0;
      if (packageInstalled || IsUpdate) {
        foreach (var variable in VPUtils.GetInstalledPackageState()) {
          if (variable.Value != null) {
            engine.StringVariables[variable.Key] = variable.Value;
          }
        }
        var installationPath = engine.StringVariables["InstallationPath"];
        if (!string.IsNullOrEmpty(installationPath)) {
          InstalledFeatures = VPUtils.GetInstalledFeatures(installationPath);
        }
      }
      // Signalled last, after every property is written, so Detect returns with complete results.
      detectFinished.Set();
    }
  }
}
