using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using OnlineVideos.Data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Gives the test run a personal folder of its own, and the blog stand-in on a free port.
    /// </summary>
    static class AppData
    {
        public static readonly string Blog = StartBlog();

        [ModuleInitializer]
        internal static void UseOwnHome()
        {
            string home = Path.Combine(Path.GetTempPath(), "worlddance-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("HOME", home);
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
        }

        static string StartBlog()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BlogServer.Program.Start(port);
            return "http://127.0.0.1:" + port;
        }

        /// <summary>
        /// An empty personal folder, as on a new install.
        /// </summary>
        public static void ClearPersonalFolder()
        {
            Constants.connection.CloseAsync().Wait();
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(Constants.DatabasePath)))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// A copy of the app's reference database in an otherwise empty personal folder.
        /// </summary>
        public static void InstallDatabase()
        {
            ClearPersonalFolder();
            File.Copy(Path.Combine(AppContext.BaseDirectory, "OnlineMoviesDb.sqlite"), Constants.DatabasePath);
        }
    }
}
