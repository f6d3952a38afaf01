namespace Protocol
{
    /// <summary>
    /// Server settings read by every request when it is sent; runs and tests point them at the server they use.
    /// </summary>
    public class Consts
    {
        public static string ServerIp = "127.0.0.1";
        public static int Port = 9999;
        public static string HttpServerIp = "http://127.0.0.1:8080/";
        public static int TimeoutMilliseconds = 30000;
    }
}
