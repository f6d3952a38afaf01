/*
 * Sends a plain-text mail to one address, with the number as both subject and body. SmtpClient
 * created without arguments takes its host and sender from configuration.
 */
using System.Net.Mail;

namespace Pellato.Helper
{
    /// <summary>
    /// 邮件帮助类：SMTP 服务器与发件人取自程序配置的 system.net/mailSettings
    /// </summary>
    public static class EMailHelper
    {
        /// <summary>
        /// 发送一封带编号的纯文本邮件
        /// </summary>
        /// <param name="number">编号</param>
        /// <param name="address">收件地址</param>
        public static void SendMailUseLumiSmtp(int number, string address)
        {
            using (var client = new SmtpClient())
            using (var message = new MailMessage())
            {
                // A null, empty or malformed address throws here and reaches the caller, as do
                // failures in Send.
                message.To.Add(address);
                message.Subject = number.ToString();
                message.Body = number.ToString();
                client.Send(message);
            }
        }
    }
}
