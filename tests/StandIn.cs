using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GlobalUtils;
using Xunit;
using YouTubeStandIn;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The stand-in for youtube.com, serving two files, reached through http_proxy as the program reaches it.
public class StandIn : IDisposable {
    public readonly string Folder = TempFolder();
    /// <summary>
    /// A fixed seed gives the same 300000 bytes on every run, so tests can compare downloads byte
    /// for byte.
    /// </summary>
    public readonly byte[] First = RandomBytes(300000, 1);
    public readonly byte[] Second = RandomBytes(123457, 2);
    private readonly StandInServer server;

    public StandIn() {
        File.WriteAllBytes(Path.Combine(Folder, "first.flv"), First);
        File.WriteAllBytes(Path.Combine(Folder, "second.flv"), Second);
        int port = FreePort();
        server = new StandInServer(Folder, port);
        server.Start();
        // http_proxy is process-wide state, shared by every test in the run.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port + "/");
        new FileDownloader(); // takes the proxy from http_proxy, as every download does
    }

    public static string TempFolder() {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(folder);
        return folder;
    }

    public static int FreePort() {
        // Port 0 lets the system pick a free port, which is read back before the listener is
        // released.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    // serves one page on loopback, which skips the proxy, and returns its address; a length above the page's cuts it short
    public static string ServeOnce(string page, long length = 0) {
        int port = FreePort();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        // Background, so a listener that is never requested does not keep the process alive.
        new Thread(delegate() {
            HttpListenerContext context = listener.GetContext();
            byte[] bytes = Encoding.UTF8.GetBytes(page);
            // Declares the larger of the two lengths; with "half" and 8, four bytes go out under a
            // declared eight and Abort drops the connection, otherwise the page is sent whole.
            context.Response.ContentLength64 = Math.Max(length, bytes.Length);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            if (length > bytes.Length) context.Response.Abort(); else context.Response.Close();
            listener.Close();
        }) { IsBackground = true }.Start();
        return "http://127.0.0.1:" + port + "/";
    }

    private static byte[] RandomBytes(int length, int seed) {
        byte[] bytes = new byte[length];
        new Random(seed).NextBytes(bytes);
        return bytes;
    }

    public void Dispose() {
        server.Stop();
    }
}

[CollectionDefinition("stand-in")]
public class StandInCollection : ICollectionFixture<StandIn> {
}
