/*
 * Reads a prior installation's settings from the registry, detects which program files exist, and
 * checks a domain account's credentials through the Windows logon API. All registry reads go
 * through Utils.GetRegistryValue with fixed key paths. ValidateCredentials copies the password
 * into unmanaged memory only for the logon call, then releases that copy and any token before
 * returning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;

namespace UISetup.Bootstrapper.Util
{
  public class VPUtils
  {
    /// <summary>
    /// Builds a snapshot under fixed key names, reading each value once per call.
    /// </summary>
    public static IDictionary<string, string> GetInstalledPackageState() {
      return new Dictionary<string, string> {
        {"InstallationPath", GetInstallationPath()},
        {"ServiceLogonAccount", GetLogonAccount()},
        {"SqlServerName", GetServerProperty("SqlServerInstanceName")},
        {"DefaultServerPort", GetClientProperty("serverPort")},
        {"DefaultServerAddress", GetClientProperty("serverAddress")}
      };
    }

    /// <summary>
    /// Detects features by whether each executable exists under bin and adds a short code for each
    /// one in a fixed order, so a path with only the client and server binaries yields ["C", "S"].
    /// </summary>
    public static IList<string> GetInstalledFeatures(string installationPath) {
      var installedFeatures = new List<string>();
      
      if (File.Exists(Path.Combine(installationPath, @"bin\ClientApp.exe"))) {
        installedFeatures.Add("C");
      }
      if (File.Exists(Path.Combine(installationPath, @"bin\AdminApp.exe"))) {
        installedFeatures.Add("A");
      }
      if (File.Exists(Path.Combine(installationPath, @"bin\SvdsServer.exe"))) {
        installedFeatures.Add("S");
      }
      if (File.Exists(Path.Combine(installationPath, @"bin\SvdsServerMultiDock.exe"))) {
        installedFeatures.Add("MD");
      }

      return installedFeatures;
    }
    
    static string GetInstallationPath() {
      return Utils.GetRegistryValue(@"SOFTWARE\DALLEREX\DALLEREX VERIPATROL\Setup", "InstallPath");
    }

    static string GetLogonAccount() {
      return Utils.GetRegistryValue(@"SYSTEM\CurrentControlSet\services\DALLEREXSvdsServer", "ObjectName");
    }

    static string GetServerProperty(string propertyName) {
      return Utils.GetRegistryValue(@"SOFTWARE\DALLEREX\DALLEREX VERIPATROL Server\General", propertyName);
    }

    /// <summary>
    /// Prefers the Admin key and falls back to the Client key only when the Admin read returns
    /// null.
    /// </summary>
    static string GetClientProperty(string propertyName) {
      return Utils.GetRegistryValue(@"SOFTWARE\DALLEREX\DALLEREX VERIPATROL Admin", propertyName) ??
             Utils.GetRegistryValue(@"SOFTWARE\DALLEREX\DALLEREX VERIPATROL Client", propertyName);
    }

    [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    static extern bool LogonUser(string lpszUsername,
                                 
                                 string lpszDomain,
                                 IntPtr lpszPassword,
                                 int dwLogonType,
                                 int dwLogonProvider,
                                 out IntPtr phToken);

    [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
    static extern bool CloseHandle(IntPtr handle);

    public static LogonResult ValidateCredentials(string login, SecureString password){
      var parsedLogin = login.Split(new[] {'\\'});
      int error;
      if (parsedLogin.Length==2) {
        var domain = parsedLogin[0];
        var user = parsedLogin[1];
        var tokenHandle = IntPtr.Zero;
        var passwordHandle = IntPtr.Zero;
        try {
          passwordHandle = Marshal.SecureStringToGlobalAllocUnicode(password);
          // 5 = LOGON32_LOGON_SERVICE, 0 = LOGON32_PROVIDER_DEFAULT
          if (LogonUser(user, domain, passwordHandle, 5, 0, out tokenHandle)) {
            error = (int)LogonResult.Success;
          } else {
            // On failure, the raw Win32 error code becomes the result and is cast straight to
            // LogonResult.
            error = Marshal.GetLastWin32Error();
          }
        } finally {
          // Zeroes the unmanaged plaintext copy before freeing it. The token is closed at once,
          // since only whether the logon succeeded is used.
          Marshal.ZeroFreeGlobalAllocUnicode(passwordHandle);
          if (tokenHandle!=IntPtr.Zero) {
            CloseHandle(tokenHandle);
          }
        }
      } else {
        error = (int) LogonResult.LoginInvalid;
      }
      return (LogonResult) error;
    }
  }
}
