public static partial class SysInfo
{
  /// <summary>
  /// Synchronized on a static method locks on the SysInfo type, so only one check runs at a time.
  /// </summary>
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public static bool CheckInfo(string name)
  {
    return SysInfo.CheckInfoEx(name, 0, 4);
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
  public static bool CheckInfoEx(string name, int id, int p)
  {
    try
    {
      int num = (int) new m1.M1(name, 0, 4).V();
      // Only a V() result of 2 or 3 passes; any exception gives false, and Cleanup runs whether
      // the check passes, fails or throws.
      return num == 2 || num == 3;
    }
    catch
    {
      return false;
    }
    finally
    {
      SysInfo.Cleanup();
    }
  }
}
