using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace BRAVIRIA.Tests
{
    /// <summary>
    /// The crew-portal stand-in on a port of this machine, fresh from its data file; the app is
    /// pointed at that port before any test starts it.
    /// </summary>
    public sealed class RunningPortal : IDisposable
    {
        static readonly int port = FreePort();
        readonly WebApplication app;

        public PortalStore Store { get; }

        [ModuleInitializer]
        internal static void PointAppAtPortal() =>
            Environment.SetEnvironmentVariable("BRAVIRIA_SERVICE_URL", $"http://127.0.0.1:{port}");

        public RunningPortal()
        {
            app = CrewPortal.Build(new[] { "--urls", $"http://127.0.0.1:{port}" });
            app.StartAsync().GetAwaiter().GetResult();
            Store = app.Services.GetRequiredService<PortalStore>();
        }

        public PortalUser User(string userName) => Store.Users.Single(u => u.UserName == userName);

        public void Dispose() => app.DisposeAsync().AsTask().GetAwaiter().GetResult();

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var freePort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return freePort;
        }
    }
}
