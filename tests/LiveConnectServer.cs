using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    /// <summary>Starts the LiveConnect stand-in (stubs/liveconnect/server.py) on a free port, trusted by Mono.</summary>
    public sealed class LiveConnectServer : IDisposable
    {
        public static readonly string RepoRoot = FindRoot();
        public readonly int Port = FreePort();
        public readonly string OutDir = Path.Combine(Path.GetTempPath(), "lc-out-" + Guid.NewGuid().ToString("N"));
        public string Url => "localhost:" + Port;
        readonly Process process;

        public LiveConnectServer()
        {
            Directory.CreateDirectory(OutDir);
            string stubs = Path.Combine(RepoRoot, "stubs", "liveconnect");
            process = Process.Start(new ProcessStartInfo("python3",
                $"\"{Path.Combine(stubs, "server.py")}\" --port {Port} --out \"{OutDir}\"") { UseShellExecute = false });
            // Up to 100 tries at 100 ms for a connection; after that the constructor goes on
            // whether or not the server has answered.
            for (int i = 0; i < 100 && !Listening(Port); i++) Thread.Sleep(100);
            Process.Start(new ProcessStartInfo("cert-sync", $"--quiet --user \"{Path.Combine(stubs, "cert.pem")}\"") { UseShellExecute = false }).WaitForExit();
        }

        public static int FreePort()
        {
            // Binding to port 0 lets the system choose a free port, which is read and then
            // released for the server to take.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static bool Listening(int port)
        {
            try { using (new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "TorlaTro.sln"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        public void Dispose()
        {
            // Kills only a process that is still running, then waits so that it is gone when
            // Dispose returns.
            if (!process.HasExited) process.Kill();
            process.WaitForExit();
        }
    }
}
