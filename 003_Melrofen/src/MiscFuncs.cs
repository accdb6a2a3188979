using System.Threading;

internal static class MiscFuncs
{
    public static Mutex InstanceMutex;

    /// <summary>
    /// Marks this process as the running instance that later instances find, for as long as it
    /// runs.
    /// </summary>
    public static void StartClientServer()
    {
        InstanceMutex = new Mutex(true, SingleInstanceApp.MutexName);
    }
}
