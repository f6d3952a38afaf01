/*
 * A console entry point with two jobs. For each IPv4 address of the local host, it fetches the
 * address text from a configured web service and sends a mail through EMailHelper. It then builds
 * a sample BEWebPlateInfoRequest and feeds its binary form straight into the receiving
 * constructor.
 */
using System;
using System.Net;
using EvbeZo.DataModels;
using EvbeZo.Packets.UserBahavior;
using EvbeZo.Protocol;
using Pellato.Helper;
using Communication.Protocol;

namespace EvbeZo
{
    class Program
    {
        static void Main(string[] args)
        {

            ////获取IP地址走这个接口
            #region 获取IP
            IPAddress[] IPs = Dns.GetHostAddresses(Dns.GetHostName());
            // The lookup and the mail run once per IPv4 address, so a host with two IPv4 addresses
            // does both twice; IPv6 addresses are skipped.
            foreach (IPAddress ip in IPs)
            {
                //过滤出Ipv4
                if (ip.AddressFamily.Equals(System.Net.Sockets.AddressFamily.InterNetwork))
                {
                    string realIP = GetIP();
                    EMailHelper.SendMailUseLumiSmtp(123,"tester@mail.example");
                }

            }
            #endregion


            BEWebPlateInfo beWebPlateInfo = new BEWebPlateInfo();
            beWebPlateInfo.Operate_Type = 1;
            beWebPlateInfo.Plate = "aa";
            beWebPlateInfo.User_id = 87338;
            beWebPlateInfo.Module = "bb";
            beWebPlateInfo.Web_title = "cc";
            // Builds a request with the public user type and user id 0 around the sample object.
            BEWebPlateInfoRequest request = new BEWebPlateInfoRequest(DCLanguage.CHS, beWebPlateInfo,DCUserType.Public,0);
            // Passing ToBinary's output to the byte-array constructor runs the decoding path on
            // exactly what the encoding path produced.
            BEWebPlateInfoRequest revpackage = new BEWebPlateInfoRequest(request.ToBinary());

        }

        ///获取IP地址方法
        static string GetIP()
        {
            // This empty result is what callers get when the request or the read fails.
            string result = "";
            try
            {
                // The service URL comes from the IPServiceUrl app setting; a missing or malformed
                // setting makes the Uri constructor throw, and the catch below handles it.
                Uri url = new Uri(System.Configuration.ConfigurationManager.AppSettings["IPServiceUrl"]);
                System.Net.WebRequest wr = System.Net.WebRequest.Create(url);
                System.IO.Stream s = wr.GetResponse().GetResponseStream();
                // The response body is decoded with the system default encoding and trimmed before
                // it is returned.
                System.IO.StreamReader sr = new System.IO.StreamReader(s, System.Text.Encoding.Default);        
                string all = sr.ReadToEnd(); //读取网站的数据
                result = all.Trim();
                sr.Close();
                s.Close();
            }
            catch (Exception ex)
            {
                // Failures are written to the console with a timestamp, and the method then
                // returns the empty string.
                Console.WriteLine(ex.Message + "---" + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"));
            }
            return result;
        }

    }
}
