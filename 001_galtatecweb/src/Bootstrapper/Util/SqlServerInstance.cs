/*
 * Names a local SQL Server instance; FullName and ToString give .\SQLEXPRESS for SQLEXPRESS, the
 * dot meaning this computer.
 */
namespace UISetup.Bootstrapper.Util
{
  public class SqlServerInstance {
    public SqlServerInstance(string name) {
      Name = name;
    }

    public string Name { get; private set; }

    public string FullName {
      get { return @".\" + Name; }
    }

    public override string ToString() {
      return FullName;
    }
  }
}
