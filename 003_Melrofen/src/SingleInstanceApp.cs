using System.Threading;

/// <summary>
/// Tells whether another instance already runs: the first instance holds a named mutex, which
/// MiscFuncs.StartClientServer takes. The instance that holds it never counts itself.
/// </summary>
internal static class SingleInstanceApp
{
    public const string MutexName = "Melrofen.TextDiff.Instance";

    public static bool IsInstanceRunning()
    {
        Mutex other;
        if (MiscFuncs.InstanceMutex != null || !Mutex.TryOpenExisting(MutexName, out other))
        {
            return false;
        }
        other.Close();
        return true;
    }
}
