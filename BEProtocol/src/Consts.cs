/*
 * Holds the server host and port that each manager here connects to.
 */
namespace BEProtocol
{
    public class Consts
    {
        public static string ServerIp = "203.0.113.10";
        public static int Port = 9998;
    }
}
