// Stand-in for SQL Server on this machine: runs the TDS server on 127.0.0.1:3300 until killed or stdin closes.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        [DllImport("libc", SetLastError = true)]
        static extern int readlink(string path, byte[] buf, int size);

        static int Main(string[] args)
        {
            string dir = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("EVSAVEL_SQL_DATA");
            if (string.IsNullOrEmpty(dir)) dir = "sqldata";
            var server = new Server(dir);
            try { server.Start(); }
            catch (Exception e) { Console.Error.WriteLine("sqlserver: cannot listen on 127.0.0.1:" + Server.Port + ": " + e.Message); return 1; }
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + Server.Port + ", catalogs in " + Path.GetFullPath(dir));
            if (StdinIsDevNull()) Thread.Sleep(Timeout.Infinite); // started in the background: run until killed
            try { while (Console.In.ReadLine() != null) { } } catch { }
            server.Stop();
            return 0;
        }

        static bool StdinIsDevNull()
        {
            try
            {
                var buf = new byte[256];
                int n = readlink("/proc/self/fd/0", buf, buf.Length);
                return n > 0 && System.Text.Encoding.UTF8.GetString(buf, 0, n) == "/dev/null";
            }
            catch { return false; }
        }
    }
}
