/*
 * Finds a free loopback TCP port by having the OS assign one to a briefly started listener, then
 * releasing it for a test server to bind.
 */
using System.Net;
using System.Net.Sockets;

namespace CymeLor.Tests
{
    internal static class TestPorts
    {
        public static int Free()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
