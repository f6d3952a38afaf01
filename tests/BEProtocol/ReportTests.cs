using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BEProtocol.Managers;
using EvbeZo.DataModels;
using Tests.Protocol;
using Xunit;

namespace Tests.BEProtocol
{
    /// <summary>
    /// Each manager's report reaches the stand-in's report port and is recorded with the logged-in user.
    /// </summary>
    [Collection("StandIn")]
    public class ReportTests
    {
        readonly StandInFixture standIn;

        public ReportTests(StandInFixture standIn)
        {
            this.standIn = standIn;
            // Consts is static and shared by every test in the collection, so each test sets the
            // port again; the last two tests change it.
            global::BEProtocol.Consts.ServerIp = "127.0.0.1";
            global::BEProtocol.Consts.Port = standIn.ReportPort;
            // Logging in fixes the user written into each log line; 1001 in the assertions is
            // alice's UserId.
            StandInFixture.Login("alice", "alice-pw");
        }

        /// <summary>
        /// Sends through the manager and waits for the recorded line that holds the marker.
        /// </summary>
        string Report(BEProtocolManagerBase manager, string marker, params object[] parameters)
        {
            manager.Excute(parameters);
            // 100 tries spaced 50 ms apart wait about five seconds; if the marker never shows up,
            // null is returned and the StartsWith that follows fails.
            for (int i = 0; i < 100; i++)
            {
                lock (standIn.ReportLog)
                {
                    // The whole log is read each time and the first matching line wins, so a
                    // marker reused by another test could return that test's line.
                    string line = File.ReadAllLines(standIn.ReportLog).FirstOrDefault(l => l.Contains(marker));
                    if (line != null) return line;
                }
                Thread.Sleep(50);
            }
            return null;
        }

        [Fact]
        public void ClientOperate()
        {
            string line = Report(new ClientOperateManager(), "op-7", new BEClientOperateInfo { Client_serial_number = "op-7", Button_click_type = "export", PlateID = "P1" });
            Assert.StartsWith("SendBEClientOperInfo user=1001 type=User ", line);
            Assert.Contains("\"Button_click_type\":\"export\"", line);
        }

        [Fact]
        public void Error()
        {
            string line = Report(new ErrorInfoManage(), "err-9", new BEErrorInfo { Error_detail = "err-9", Error_time = 5 });
            Assert.StartsWith("SendBEErrorInfo user=1001 type=User ", line);
            Assert.Contains("\"Error_time\":5", line);
        }

        [Fact]
        public void IndexOperateWithDetails()
        {
            var details = new List<BEIndexOperateDetail> { new BEIndexOperateDetail { Index_code = "S0001" }, new BEIndexOperateDetail { Index_code = "S0002" } };
            string line = Report(new IndexOperateManager(), "idx-3", new BEIndexOperateInfo { Index_serial_number = "idx-3", Export_format = "xls" }, details);
            Assert.StartsWith("SendBEIndexInfo user=1001 type=User ", line);
            Assert.Contains("\"Index_code\":\"S0001\"", line);
            Assert.Contains("\"Index_code\":\"S0002\"", line);
            // The second report has no info object and only a detail list, so the marker is the
            // detail's Index_code; the logged JSON then holds an explicit null for
            // BEIndexOperateInfo.
            line = Report(new IndexOperateManager(), "S0003", null, new List<BEIndexOperateDetail> { new BEIndexOperateDetail { Index_code = "S0003", Note2 = "n" } });
            Assert.Contains("\"BEIndexOperateInfo\":null", line);
            Assert.Contains("\"Note2\":\"n\"", line);
        }

        [Fact]
        public void IndexUpdate()
        {
            string line = Report(new IndexUpdateManager(), "tag-42", "tag-42");
            Assert.StartsWith("SendBEIndexUpdate user=1001 type=User ", line);
        }

        [Fact]
        public void UserLogin()
        {
            string line = Report(new UserLoginManager(), "login-1", new BEUserLoginInfo { Login_serial_number = "login-1", Machine_code = "M1", Login_status = 1 });
            Assert.StartsWith("SendBELoginInfo user=1001 type=User ", line);
            Assert.Contains("\"Machine_code\":\"M1\"", line);
        }

        [Fact]
        public void UserSearch()
        {
            string line = Report(new UserSearchManager(), "search-2", new BEUserSearchInfo { Search_serial_number = "search-2", Search_keyword = "螺纹钢" });
            Assert.StartsWith("SendBESearchInfo user=1001 type=User ", line);
            Assert.Contains("螺纹钢", line);
        }

        [Fact]
        public void WebPlate()
        {
            string line = Report(new WebPlateInfoManager(), "web-5", new BEWebPlateInfo { Web_serial_number = "web-5", Plate = "钢铁", Module = "价格", Web_title = "首页" });
            Assert.StartsWith("SendWebInfo user=1001 type=User ", line);
            Assert.Contains("\"Web_title\":\"首页\"", line);
        }

        [Fact]
        public void EachReportClosesItsConnection()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            global::BEProtocol.Consts.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new WebPlateInfoManager().Excute(new object[] { new BEWebPlateInfo { Web_serial_number = "closed-1" } });
            using (var collector = listener.AcceptTcpClient())
            {
                // CopyTo reads until the sender closes its side, so the test only finishes if the
                // manager closes the connection; ReceiveTimeout bounds the wait by making a
                // stalled read throw after five seconds.
                collector.ReceiveTimeout = 5000;
                var received = new MemoryStream();
                collector.GetStream().CopyTo(received);
                // The raw bytes received are parsed with the request packet's byte[] constructor,
                // which shows that one whole packet was sent.
                Assert.Equal("closed-1", new global::EvbeZo.Packets.UserBahavior.BEWebPlateInfoRequest(received.ToArray()).BEWebPlateInfo.Web_serial_number);
            }
            listener.Stop();
        }

        [Fact]
        public void NothingListening()
        {
            // Record.Exception gives null when the action throws nothing.
            global::BEProtocol.Consts.Port = StandInFixture.FreePort();
            // ClientPeer neither throws on a refused connection nor on the send that follows: the report is dropped.
            Assert.Null(Record.Exception(() => new WebPlateInfoManager().Excute(new object[] { new BEWebPlateInfo { Web_serial_number = "lost-1" } })));
        }
    }
}
