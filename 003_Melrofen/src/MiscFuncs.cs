using System.Net;
using System.Net.Sockets;

internal static class MiscFuncs
{
    public static TcpListener InstanceListener;

    /// <summary>
    /// Marks this process as the running instance that later instances find, for as long as it
    /// runs: it listens on the loopback address only, at SingleInstanceApp.Port.
    /// </summary>
    public static void StartClientServer()
    {
        if (InstanceListener == null)
        {
            InstanceListener = new TcpListener(IPAddress.Loopback, SingleInstanceApp.Port);
            InstanceListener.Start();
        }
    }
}
