// Stand-in for Android (Mono.Android) on this machine: the start. A console program that plays the phone:
// it starts the SQL Server stand-in when nothing listens on 127.0.0.1:3300, starts the app's MainLauncher
// activity, prints the screen, then takes one command a line from stdin and prints the screen after each:
//   show | type ID TEXT | click ID | select ID N | item ID N | check ID N | menu N | menu home | back
//   dialog TEXT | date YYYY-MM-DD | quit
// ID is a name of the app's Resource.Id; "list" is Android's list (android.R.id.list), "app:list" the app's own list.
// Settings (environment): EVSAVEL_DEVICE_ID, EVSAVEL_SIM_SERIAL, EVSAVEL_OFFLINE, EVSAVEL_PRINTER, EVSAVEL_PRINTER_OUT
// (Android.DeviceSettings) and EVSAVEL_SQL_DATA (the SQL Server stand-in's data folder, default ./sqldata).
using System;
using System.IO;
using System.Net.Sockets;

namespace DeviceStandIn
{
    static class Program
    {
        static int Main()
        {
            var server = StartSqlServer();
            try
            {
                var device = new Device();
                Console.WriteLine(device.Start());
                Report(device);
                string line;
                while (!device.Ended && (line = Console.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    if (line == "quit") break;
                    Console.WriteLine("> " + line);
                    Console.WriteLine(device.Run(line));
                    Report(device);
                }
                return 0;
            }
            finally { server?.Stop(); }
        }

        /// <summary>The whole exception of a crash goes to stderr; the screen shows its one-line summary.</summary>
        static Exception reported;
        static void Report(Device device)
        {
            if (device.LastCrash == null || device.LastCrash == reported) return;
            reported = device.LastCrash;
            Console.Error.WriteLine(reported);
        }

        static SqlServerStandIn.Server StartSqlServer()
        {
            using (var probe = new TcpClient())
                try { if (probe.ConnectAsync("127.0.0.1", SqlServerStandIn.Server.Port).Wait(1000) && probe.Connected) return null; }
                catch (Exception) { }
            var dir = Environment.GetEnvironmentVariable("EVSAVEL_SQL_DATA");
            var server = new SqlServerStandIn.Server(string.IsNullOrEmpty(dir) ? Path.Combine(Environment.CurrentDirectory, "sqldata") : dir);
            server.Start();
            return server;
        }
    }
}
