// Stand-in for a PLC target (the hardware the toolkit programs) on the Ethernet link: a plain
// console program, not a rebuilt device. It listens for UDP on 127.0.0.1 at the port given on its
// command line and answers the toolkit's own Ethernet packets from its own state (see Target.cs).
//   mono TargetStandIn.exe <port> [--id <target id>] [--name <target name>] [--files <folder>]
using System;
using System.Net;

namespace TargetStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: TargetStandIn <port> [--id <target id>] [--name <target name>] [--files <folder>]");
                return 2;
            }
            Target target = new Target();
            for (int i = 1; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--id": target.UserTargetId = uint.Parse(args[i + 1]); break;
                    case "--name": target.Name = args[i + 1]; break;
                    case "--files": target.FilesFolder = args[i + 1]; break;
                }
            }
            using (TargetServer server = new TargetServer(target, new IPEndPoint(IPAddress.Loopback, port)))
            {
                server.Log = Console.WriteLine;
                Console.WriteLine("Target stand-in '{0}' (id {1}, serial {2:D8}) listening on {3}", target.Name, target.UserTargetId, target.SerialNumber, server.EndPoint);
                server.Run();
            }
            return 0;
        }
    }
}
