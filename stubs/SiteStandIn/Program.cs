// Stand-in for the property websites, the update server and the other web hosts, used by runs and tests.
using System;
using System.Threading;

namespace SiteStandIn
{
    public static class Program
    {
        // SiteStandIn.exe PORT PAGES LOG: serves until killed; the certificate for https hosts is written to LOG.crt.
        public static void Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: SiteStandIn.exe PORT PAGES LOG");
                Environment.Exit(2);
            }
            var server = new StandInServer(int.Parse(args[0]), args[1], args[2]);
            server.Start();
            Console.WriteLine("site stand-in on 127.0.0.1:" + server.Port + ", pages " + args[1] + ", log " + args[2]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
