// Stand-in for the client's servers (web API and object storage), not the real services:
// ZenleLia.Stubs.exe <data folder> <address to listen on, e.g. http://127.0.0.1:8080/>
using System;
using System.Threading;

namespace ZenleLia.Stubs
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var server = new StubServer(args[0], args[1]);
            server.Start();
            Console.WriteLine("Stand-in listening on " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
