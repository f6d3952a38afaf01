/*
 * Console entry point whose Main has an empty body, so running it does nothing.
 */
using Communication.Sockets;
using Communication.Protocol;
namespace Communication
{
    class Program
    {
        static void Main(string[] args)
        {
            
        }
    }
}
