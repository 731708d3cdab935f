/*
 * Defines logon outcome codes, with Success zero and LoginInvalid negative.
 */
namespace UISetup.Bootstrapper.Util
{
  public enum LogonResult{
    LoginInvalid=-1,
    Success=0,
    ServerIsDown=1311,
    CredentialsInvalid=1326,
    NotHavePermission=1385
  }
}
