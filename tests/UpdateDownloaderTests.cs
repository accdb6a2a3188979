/*
 * Checks that a download from a loopback port with nothing listening leaves the downloader marked
 * as failed.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

public class UpdateDownloaderTests
{
    [Fact]
    public void RefusedConnectionIsReportedAsAFailure()
    {
        // Port 0 lets the system pick a free port; stopping the listener leaves it closed.
        TcpListener unused = new TcpListener(IPAddress.Loopback, 0);
        unused.Start();
        int port = ((IPEndPoint)unused.LocalEndpoint).Port;
        unused.Stop();
        string file = Path.GetTempFileName();
        UpdateDownloader downloader = new UpdateDownloader("http://127.0.0.1:" + port + "/", file);
        downloader.Download();
        downloader.Close();
        File.Delete(file);
        Assert.True(downloader.HasFailed);
    }
}
