/*
 * Supplies a fixed package identifier to its base class and passes the bootstrapper application
 * straight through to it.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace UISetup.Bootstrapper.Util
{
  public class PreRequisites : PreRequisitesBase {

    protected override string PackageId {
      get { return "VeripatrolPackageId"; }
    }

    public PreRequisites(BootstrapperApplication bootstrapper) : base(bootstrapper) {}
  }
}
