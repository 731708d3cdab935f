/*
 * Zero or positive status is success and negative is failure, per the HRESULT sign bit.
 */
namespace UISetup.Bootstrapper.Util
{
  public static class HResult {
    public static bool Succeeded(int status) {
      return status >= 0;
    }
  }
}
