// Stand-in server: requests over HTTP (one request frame in the POST body, one response frame back) and over TCP, and
// TCP behaviour reports.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Communication.Packets.Base;
using Communication.Packets.Customs;
using Communication.Packets.User;
using Communication.Protocol;
using Communication.Sockets;
using Communication.Utils;

namespace DataServer
{
    public partial class Server
    {
        readonly Store store;
        public Store Store { get { return store; } }
        readonly string reportLog;
        HttpListener http;
        TcpListener requests;

        public Server(string dataFile, string reportLog)
        {
            store = Store.Load(dataFile);
            this.reportLog = reportLog;
        }

        public void Start(int httpPort, int reportPort, int tcpPort)
        {
            http = new HttpListener();
            http.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", httpPort));
            http.Start();
            new Thread(ServeHttp) { IsBackground = true }.Start();
            StartReports(reportPort);
            requests = Listen(tcpPort, Reply);
        }

        public void Stop()
        {
            http.Stop();
            reports.Stop();
            requests.Stop();
        }

        void ServeHttp()
        {
            while (http.IsListening)
            {
                HttpListenerContext context;
                try { context = http.GetContext(); }
                catch (Exception) { return; }
                try
                {
                    byte[] answer;
                    if (context.Request.HttpMethod == "POST")
                    {
                        var body = new MemoryStream();
                        context.Request.InputStream.CopyTo(body);
                        answer = Answer(body.ToArray());
                    }
                    else
                    {
                        // A plain GET asks for the caller's address.
                        answer = System.Text.Encoding.ASCII.GetBytes(context.Request.RemoteEndPoint.Address.ToString());
                    }
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("request failed: " + ex.Message);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        /// <summary>
        /// Reads the request frame with its own packet class and answers with the matching response's frame.
        /// </summary>
        public byte[] Answer(byte[] frame)
        {
            DCPacket response = Respond(new DCPacket(frame).Command, frame);
            return response == null ? new byte[0] : response.ToBinary();
        }

        /// <summary>
        /// Answers a request frame that came over TCP as the TCP agents expect: the response's data, cut into frames
        /// that carry the request's identifier and command. An unknown command gets nothing back.
        /// </summary>
        void Reply(TCPConnection connection, byte[] frame)
        {
            var request = new DCPacket(frame);
            DCPacket response = Respond(request.Command, frame);
            if (response == null) return;
            CacheManager.Add(request, response.Data);
            new DCProtocolTransferManager().Start(connection, request);
        }

        DCPacket Respond(DCProtocolCommand command, byte[] frame)
        {
            DCPacket response;
            lock (store)
            {
                response = Handle(command, frame);
            }
            Console.WriteLine("{0}{1}", command, response == null ? ": unknown command" : "");
            return response;
        }

        DCPacket Handle(DCProtocolCommand command, byte[] frame)
        {
            switch (command)
            {
                case DCProtocolCommand.NewLogin: return NewLogin(frame);
                case DCProtocolCommand.NewRegister: return NewRegister(frame);
                case DCProtocolCommand.GetCheckCode:
                case DCProtocolCommand.GetResetPwdCheckCode: return GetCheckCode(frame);
                case DCProtocolCommand.ChangePassword: return ChangePassword(frame);
                case DCProtocolCommand.SaveUserInfo: return SaveUserInfo(frame);
                case DCProtocolCommand.ClearUserDeviceCode: return ClearUserDeviceCode(frame);
                case DCProtocolCommand.CommitFeedback: return CommitFeedback(frame);
                case DCProtocolCommand.FeedbackUploadImg: return FeedbackUploadImg(frame);
                case DCProtocolCommand.GetHotSearchList: return new DCPacketGetHotSearchResponse(DCResultCode.Success, store.HotWords);
                case DCProtocolCommand.SearchIndexes: return SearchIndexes(frame);
                case DCProtocolCommand.SearchNewIndexes: return SearchNewIndexes(frame);
                case DCProtocolCommand.GetIndexLocation: return GetIndexLocation(frame);
                case DCProtocolCommand.GetCategoryTree: return GetCategoryTree(frame);
                case DCProtocolCommand.GetNewDirectory: return GetNewDirectory();
                case DCProtocolCommand.NewExtractIndexes: return NewExtractIndexes(frame);
                case DCProtocolCommand.GetExtractNum: return GetExtractNum(frame);
                case DCProtocolCommand.GetSpecial: return GetSpecial(frame);
                case DCProtocolCommand.BackupTemplate: return BackupTemplate(frame);
                case DCProtocolCommand.RetrieveTemplate: return RetrieveTemplate(frame);
                case DCProtocolCommand.NewCustomTime: return new DCPacketGetCustomsTimeResponse(DCResultCode.OperationSucceed, store.Customs.Version);
                case DCProtocolCommand.GetCustomsScode: return new DCPacketGetCustomsScodeResponse(store.Customs.Scodes);
                case DCProtocolCommand.GetCustomsClass: return new DCPacketGetCustomsClassResponse(store.Customs.Classes);
                case DCProtocolCommand.GetCustomsBaseDic: return new DCPacketGetCustomsBaseDicResponse(store.Customs.Countries, store.Customs.Offices, store.Customs.Provinces, store.Customs.Trades);
                case DCProtocolCommand.GetCustomsDic: return new DCPacketGetCustomsDicResponse(store.Customs.Scodes, store.Customs.Countries, store.Customs.Offices, store.Customs.Provinces, store.Customs.Trades, store.Customs.Classes);
                case DCProtocolCommand.GetCustomLastFileDate: return new DCPacketGetLastFileDateResponse(DCResultCode.Success, store.Customs.Rows.Max(r => r.Month));
                case DCProtocolCommand.SearchCustoms: return SearchCustoms(frame);
                default: return null;
            }
        }

        User FindUser(ulong userId)
        {
            return store.Users.FirstOrDefault(u => u.UserId == userId);
        }
    }
}
