/*
 * Static helpers for the bootstrapper: the shared setup-logs folder, reads under
 * HKEY_LOCAL_MACHINE including the SQL Server instance list, a path check, and logging and copying
 * of Burn's variables and logs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;

namespace UISetup.Bootstrapper.Util
{
  public class Utils {
    /// <summary>
    /// DumpVariables logs only these names, and of them only the ones the engine has defined.
    /// </summary>
    private static readonly string[] DumpedVariables = {
      "WixBundleVersion", "WixBundleAction", "WixBundleInstalled", "WixBundleLog", "InstallationPath",
      "ServiceLogonAccount", "SqlServerName", "DefaultServerPort", "DefaultServerAddress", "RebootPending"
    };

    public static string LogsFolder {
      get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DALLEREX", "Setup Logs"); }
    }

    /// <summary>
    /// A value under HKEY_LOCAL_MACHINE, or null when it is absent.
    /// </summary>
    public static string GetRegistryValue(string key, string name) {
      using (var registryKey = Registry.LocalMachine.OpenSubKey(key)) {
        // A value of a non-string kind, such as a DWORD, also gives null through the as cast.
        return registryKey == null ? null : registryKey.GetValue(name) as string;
      }
    }

    /// <summary>
    /// The SQL Server instances installed on this computer.
    /// </summary>
    public static IList<SqlServerInstance> GetSqlServerInstances() {
      using (var registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL")) {
        // Each value name under this key is an instance name, such as SQLEXPRESS; a 32-bit process
        // reads the redirected 32-bit view.
        return registryKey == null ? new List<SqlServerInstance>() : registryKey.GetValueNames().Select(name => new SqlServerInstance(name)).ToList();
      }
    }

    public static bool IsPathValid(string path) {
      try {
        // C:\x passes and x\y fails the rooted test; GetFullPath never returns null, so it serves
        // to throw on malformed paths, which the filter turns into false.
        return !string.IsNullOrWhiteSpace(path) && Path.IsPathRooted(path) && path.IndexOfAny(Path.GetInvalidPathChars()) < 0 && Path.GetFullPath(path) != null;
      } catch (Exception e) when (e is ArgumentException || e is NotSupportedException || e is PathTooLongException) {
        return false;
      }
    }

    public static void DumpVariables(Engine engine) {
      foreach (var name in DumpedVariables) {
        if (engine.StringVariables.Contains(name)) {
          engine.Log(LogLevel.Standard, string.Format("Variable {0} = {1}", name, engine.StringVariables[name]));
        }
      }
    }

    /// <summary>
    /// Copies the bundle's log and its packages' logs, which begin with its name, to the folder.
    /// </summary>
    public static void CopyLogs(string logFile, string folder) {
      if (string.IsNullOrEmpty(logFile) || !File.Exists(logFile)) {
        return;
      }
      Directory.CreateDirectory(folder);
      // For a log named Setup_1.log the pattern Setup_1* also picks up package logs such as
      // Setup_1_0_Pkg.log; existing copies are overwritten.
      foreach (var log in Directory.GetFiles(Path.GetDirectoryName(logFile), Path.GetFileNameWithoutExtension(logFile) + "*")) {
        File.Copy(log, Path.Combine(folder, Path.GetFileName(log)), true);
      }
    }
  }
}
