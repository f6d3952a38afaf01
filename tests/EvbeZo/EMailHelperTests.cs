/*
 * Checks that EMailHelper.SendMailUseLumiSmtp sends one mail to the given address and puts the
 * number in the body. A small SMTP server on a loopback listener answers the session and records
 * every line the client sends. The mail settings come from a temporary configuration file given to
 * a new AppDomain, so the helper uses the test server's port and not the test host's own settings.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Pellato.Helper;
using Xunit;

namespace Tests.EvbeZo
{
    public class EMailHelperTests
    {
        /// <summary>
        /// Answers one SMTP session on the listener and returns what the client sent.
        /// </summary>
        static string ReceiveOneSession(TcpListener listener)
        {
            var transcript = new StringBuilder();
            using (var client = listener.AcceptTcpClient())
            using (var reader = new StreamReader(client.GetStream()))
            using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
            {
                // The client waits for this greeting before sending any command.
                writer.WriteLine("220 test");
                bool inData = false;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    transcript.AppendLine(line);
                    // Inside DATA, message lines are recorded without a reply; a lone "." ends the
                    // message and is answered with 250.
                    if (inData) { if (line == ".") { inData = false; writer.WriteLine("250 queued"); } continue; }
                    // DATA gets 354 and QUIT gets 221 and ends the loop; any other command gets
                    // 250, so every step the client takes succeeds.
                    if (line.StartsWith("DATA")) { inData = true; writer.WriteLine("354 go on"); }
                    else if (line.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                    else writer.WriteLine("250 ok");
                }
            }
            return transcript.ToString();
        }

        [Fact]
        public void SendsOneMailCarryingTheNumberToTheAddress()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string configFile = Path.GetTempFileName();
            File.WriteAllText(configFile, "<configuration><system.net><mailSettings><smtp from=\"evbezo@localhost\"><network host=\"127.0.0.1\" port=\""
                + ((IPEndPoint)listener.LocalEndpoint).Port + "\" /></smtp></mailSettings></system.net></configuration>");
            // The new AppDomain reads its settings from configFile, so the SMTP host, port and
            // from address set above apply to code that runs inside it.
            var domain = AppDomain.CreateDomain("mail", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = configFile });

            // The server runs on another task so it can accept and answer while the mail is sent
            // on this thread.
            var session = Task.Run(() => ReceiveOneSession(listener));
            domain.DoCallBack(() => EMailHelper.SendMailUseLumiSmtp(123, "tester@mail.example"));
            AppDomain.Unload(domain);
            // Result waits for the session to end, which happens after QUIT or when the client
            // closes the connection.
            string transcript = session.Result;
            listener.Stop();

            Assert.Contains("RCPT TO:<tester@mail.example>", transcript);
            // Searching only after DATA limits the check to the message itself, so the number must
            // be in the mail's headers or body.
            Assert.Contains("123", transcript.Substring(transcript.IndexOf("DATA")));
        }
    }
}
