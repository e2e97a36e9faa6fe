/*
 * Checks a name and number against a status value, accepts two status values, returns false on any
 * exception, and forces finalizers and a collection after each check.
 */
using System;
using System.Runtime.CompilerServices;
using m1;

public static partial class SysInfo
{
    private static void Cleanup()
    {
        try { GC.WaitForPendingFinalizers(); } catch { }
        try { GC.Collect(); } catch { }
    }

    /// <summary>
    /// Locks on the type, and calling CheckInfoEx re-enters that same lock, which the monitor
    /// allows.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static bool CheckInfo(string name, int feature)
    {
        return CheckInfoEx(name, feature);
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public static bool CheckInfoEx(string name, int id)
    {
        try
        {
            var sd = new m1.M1(name, id, 4);
            var currentState = (M1.SystemStatus)sd.V();
            return (currentState == M1.SystemStatus.Valid ||
                    currentState == M1.SystemStatus.JustManage);
        }
        catch
        {
            return false;
        }
        finally
        {
            Cleanup();
        }
    }
}
