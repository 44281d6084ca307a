// Stands in for the SQL Server service: starts the stand-in on the port and data folder given on the
// command line and runs until Ctrl+C.
using System;
using System.Threading;

namespace StandIn.SqlServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: SqlServer.exe <port> <data folder> [<login> <password>]");
                return 1;
            }
            using (var server = new SqlServerStandIn(port, args[1], args.Length > 3 ? args[2] : null, args.Length > 3 ? args[3] : null))
            {
                Console.WriteLine("SQL Server stand-in on 127.0.0.1," + server.Port + ", data in " + args[1]);
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
