/*
 * Starts one DataServer.Server for the whole StandIn collection, loading data.json from the test
 * output folder and logging reports to a temp file. It then points Protocol.Consts.HttpServerIp
 * and GetMachineInfo.IpServiceUrl at the server's HTTP port. Tests share this server and these
 * static settings, and xUnit does not run tests in the same collection in parallel.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Pellato.Data.Commons.Helper;
using Protocol.Caches;
using Protocol.Managers;
using Protocol.Models;
using Xunit;

namespace Tests.Protocol
{
    /// <summary>
    /// Starts the stand-in server on free ports and points Protocol's settings at it.
    /// </summary>
    public class StandInFixture : IDisposable
    {
        public DataServer.Server Server;
        public int ReportPort;
        public string ReportLog = Path.GetTempFileName();

        public StandInFixture()
        {
            int httpPort = FreePort();
            ReportPort = FreePort();
            Server = new DataServer.Server(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json"), ReportLog);
            // Passes three ports, for HTTP, for reports and a third, each chosen by FreePort.
            Server.Start(httpPort, ReportPort, FreePort());
            global::Protocol.Consts.HttpServerIp = "http://127.0.0.1:" + httpPort + "/";
            GetMachineInfo.IpServiceUrl = global::Protocol.Consts.HttpServerIp;
        }

        public static int FreePort()
        {
            // Binding to port 0 lets the operating system choose an unused port, which is read
            // back and released for the caller.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Logs in through LoginManager from a fresh cache, as the client does at start.
        /// </summary>
        public static ResultModel Login(string userName, string password)
        {
            // Clearing LoginInfo first makes LoginManager log in afresh instead of reusing an
            // earlier account's session.
            CachesClass.LoginInfo = null;
            ResultModel result = null;
            new LoginManager().Excute(new object[] { userName, password, false }, r => result = (ResultModel)r);
            return result;
        }

        public void Dispose()
        {
            // Runs once, after the last test of the collection.
            Server.Stop();
        }
    }

    [CollectionDefinition("StandIn")]
    public class StandInCollection : ICollectionFixture<StandInFixture>
    {
    }
}
