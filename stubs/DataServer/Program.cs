// Stand-in for the data server that Protocol's managers call and the collection server that BEProtocol reports to;
// neither can be had. Serves both on 127.0.0.1 from data.json beside it. See README, "Stand-in server".
using System;
using System.IO;
using System.Threading;

namespace DataServer
{
    class Program
    {
        /// <summary>
        /// Arguments: [http port (8080)] [report port (9998)] [report log (reports.log)] [tcp port (9999)]
        /// </summary>
        static void Main(string[] args)
        {
            int httpPort = args.Length > 0 ? int.Parse(args[0]) : 8080;
            int reportPort = args.Length > 1 ? int.Parse(args[1]) : 9998;
            string reportLog = args.Length > 2 ? args[2] : "reports.log";
            int tcpPort = args.Length > 3 ? int.Parse(args[3]) : 9999;
            string dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json");
            var server = new Server(dataFile, reportLog);
            server.Start(httpPort, reportPort, tcpPort);
            Console.WriteLine("Stand-in data server: http://127.0.0.1:{0}/ ; requests: tcp 127.0.0.1:{3} ; behaviour reports: tcp 127.0.0.1:{1} -> {2}", httpPort, reportPort, reportLog, tcpPort);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
