// Logs in through Protocol's LoginManager against the stand-in server, then sends one web-plate report through BEProtocol.
using System;
using BEProtocol.Managers;
using EvbeZo.DataModels;
using Protocol.Caches;
using Protocol.Managers;
using Protocol.Models;

namespace Example
{
    class Program
    {
        /// <summary>
        /// Arguments: user name, password, [http port (8080)], [report port (9998)]
        /// </summary>
        static int Main(string[] args)
        {
            Protocol.Consts.HttpServerIp = "http://127.0.0.1:" + (args.Length > 2 ? args[2] : "8080") + "/";
            Pellato.Data.Commons.Helper.GetMachineInfo.IpServiceUrl = Protocol.Consts.HttpServerIp;
            BEProtocol.Consts.ServerIp = "127.0.0.1";
            BEProtocol.Consts.Port = args.Length > 3 ? int.Parse(args[3]) : 9998;

            ResultModel login = null;
            new LoginManager().Excute(new object[] { args[0], args[1], false }, r => login = (ResultModel)r);
            if (!login.IsSucceed)
            {
                Console.WriteLine("login failed: " + login.Message);
                return 1;
            }
            Console.WriteLine("logged in: {0} (id {1}, {2}), rights: {3}", CachesClass.LoginInfo.Name, CachesClass.LoginInfo.UserId,
                CachesClass.LoginInfo.UserType, string.Join(", ", CachesClass.LoginInfo.rightsList.ConvertAll(r => r.Name)));

            new WebPlateInfoManager().Excute(new object[] { new BEWebPlateInfo { Web_serial_number = Guid.NewGuid().ToString("N"), Plate = "钢铁", Module = "价格", Web_title = "首页", Operate_Type = 1 } });
            Console.WriteLine("web-plate report sent");
            // The report's connection keeps a foreground reading thread alive.
            System.Threading.Thread.Sleep(500);
            Environment.Exit(0);
            return 0;
        }
    }
}
