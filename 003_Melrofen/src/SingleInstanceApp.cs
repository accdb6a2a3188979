using System.Net;
using System.Net.Sockets;

/// <summary>
/// Tells whether another instance already runs: the first instance listens on the loopback address
/// at the program's own port, which MiscFuncs.StartClientServer opens, and a later one connects to
/// it. The instance that listens never counts itself.
/// </summary>
internal static class SingleInstanceApp
{
    public const int Port = 27419;

    public static bool IsInstanceRunning()
    {
        if (MiscFuncs.InstanceListener != null)
        {
            return false;
        }
        using (TcpClient client = new TcpClient())
        {
            try
            {
                client.Connect(IPAddress.Loopback, Port);
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
