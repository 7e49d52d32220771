// Stand-in for SQL Server on this machine: a small TDS 7.4 server on 127.0.0.1:3300 over SQLite catalogs,
// spoken to by Mono's own System.Data.SqlClient (PRELOGIN, LOGIN7, SQL batches, RPC, transaction manager requests).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Listens on the loopback port, gives each connection a Session on its own thread, and each
    /// Session reads TDS messages, runs their SQL through Catalogs and writes replies with Tds.
    /// Unlike SQL Server, it offers no encryption, checks no password and sends every column as
    /// nvarchar.
    /// </summary>
    public class Server
    {
        public const int Port = 3300;
        readonly Catalogs catalogs;
        readonly List<TcpClient> clients = new List<TcpClient>();
        TcpListener listener;
        Thread acceptThread;
        volatile bool running;

        public Server(string dataDir) { catalogs = new Catalogs(dataDir); }

        public void Start()
        {
            if (running) return;
            listener = new TcpListener(IPAddress.Loopback, Port);
            ReuseAddress(listener.Server);
            listener.Start();
            running = true;
            System.Data.SqlClient.SqlConnection.ClearAllPools(); // forget connections and failures cached while no server answered
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "sqlserver-accept" };
            acceptThread.Start();
        }

        [DllImport("libc", SetLastError = true)]
        static extern int setsockopt(IntPtr fd, int level, int name, ref int value, int length);

        /// <summary>
        /// SO_REUSEADDR only, so a restarted server binds again over connections in TIME_WAIT. Mono's ReuseAddress also sets
        /// SO_REUSEPORT on Linux, which would let a second server share the port unnoticed, so Linux gets setsockopt directly.
        /// </summary>
        static void ReuseAddress(Socket s)
        {
            int one = 1;
            try { if (Directory.Exists("/proc/self") && setsockopt(s.Handle, 1 /* SOL_SOCKET */, 2 /* SO_REUSEADDR */, ref one, 4) == 0) return; }
            catch { }
            s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        }

        public void Stop()
        {
            if (!running) return;
            running = false;
            try { listener.Stop(); } catch { }
            lock (clients) { foreach (var c in clients) Close(c); clients.Clear(); }
            acceptThread?.Join(2000);
            // Pooled client connections in this process now lead to closed sockets; drop them so the next Open connects anew.
            System.Data.SqlClient.SqlConnection.ClearAllPools();
        }

        /// <summary>Shuts the socket down first, which wakes the session thread blocked reading it.</summary>
        static void Close(TcpClient c)
        {
            try { c.Client.Shutdown(SocketShutdown.Both); } catch { }
            try { c.Close(); } catch { }
        }

        void AcceptLoop()
        {
            while (running)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); } catch { if (running) continue; break; }
                if (!running) { client.Close(); break; }
                client.NoDelay = true;
                lock (clients) clients.Add(client);
                new Thread(() =>
                {
                    try { using (var s = new Session(catalogs, client.GetStream())) s.Run(); }
                    catch { }
                    finally { lock (clients) clients.Remove(client); Close(client); }
                }) { IsBackground = true, Name = "sqlserver-session" }.Start();
            }
        }
    }

    /// <summary>Builds a TDS token stream.</summary>
    class Tds
    {
        public readonly MemoryStream Buf = new MemoryStream();
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
        int lastDone = -1;

        public Tds U8(int v) { Buf.WriteByte((byte)v); return this; }
        public Tds U16(int v) { U8(v); return U8(v >> 8); }
        public Tds U32(long v) { U16((int)(v & 0xFFFF)); return U16((int)(v >> 16)); }
        public Tds U64(long v) { U32(v & 0xFFFFFFFF); return U32(v >> 32); }
        public Tds Raw(byte[] b) { Buf.Write(b, 0, b.Length); return this; }
        public Tds BVar(string s) { s = s ?? ""; U8(s.Length); return Raw(Encoding.Unicode.GetBytes(s)); }
        public Tds UsVar(string s) { s = s ?? ""; U16(s.Length); return Raw(Encoding.Unicode.GetBytes(s)); }

        static byte[] Token(Action<Tds> body) { var t = new Tds(); body(t); return t.Buf.ToArray(); }
        Tds Sized(int token, Action<Tds> body) { var b = Token(body); U8(token); U16(b.Length); return Raw(b); }

        public Tds EnvChange(int type, string nv, string ov) => Sized(0xE3, t => t.U8(type).BVar(nv).BVar(ov));
        public Tds EnvChange(int type, byte[] nv, byte[] ov) => Sized(0xE3, t => t.U8(type).U8(nv.Length).Raw(nv).U8(ov.Length).Raw(ov));
        public Tds LoginAck() => Sized(0xAD, t => t.U8(1).Raw(new byte[] { 0x74, 0, 0, 4 }).BVar("Microsoft SQL Server").Raw(new byte[] { 12, 0, 0x07, 0xD0 }));
        public Tds Error(int number, int state, int cls, string msg, string proc = "") =>
            Sized(0xAA, t => t.U32(number).U8(state).U8(cls).UsVar(msg).BVar("localhost").BVar(proc).U32(1));
        public Tds ReturnStatus(int v) { U8(0x79); return U32(v); }

        /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF); status 0x01 MORE, 0x02 ERROR, 0x10 COUNT, 0x20 ATTN.</summary>
        public Tds Done(int token, int status, int curCmd, long count)
        {
            U8(token); lastDone = (int)Buf.Position; U16(status); U16(curCmd); return U64(count);
        }
        /// <summary>Clears DONE_MORE on the last DONE written, ending the response.</summary>
        public void EndMore()
        {
            if (lastDone < 0) return;
            var b = Buf.GetBuffer(); b[lastDone] &= 0xFE;
        }

        public Tds ColMetadata(IList<string> names)
        {
            U8(0x81); U16(names.Count);
            // Every column is described as nullable nvarchar(4000), whatever its SQLite type,
            // whereas SQL Server sends each column's own type, so the client sees every value as a
            // string.
            foreach (var n in names) { U32(0); U16(0x0009); U8(0xE7); U16(8000); Raw(Collation); BVar(n); } // nullable, updateable-unknown
            return this;
        }
        public Tds Row(IList<string> values)
        {
            U8(0xD1);
            foreach (var v in values)
            {
                if (v == null) { U16(0xFFFF); continue; }
                // Values longer than 4000 characters are cut, where SQL Server returns longer
                // values whole.
                var b = Encoding.Unicode.GetBytes(v.Length > 4000 ? v.Substring(0, 4000) : v);
                U16(b.Length); Raw(b);
            }
            return this;
        }
    }

    /// <summary>One client connection: reads TDS messages and answers them.</summary>
    class Session : IDisposable
    {
        readonly Catalogs catalogs;
        readonly Stream stream;
        int packetSize = 4096;
        byte packetId;
        SqliteConnection db;
        long tranId;
        bool inTran;

        public Session(Catalogs catalogs, Stream stream) { this.catalogs = catalogs; this.stream = stream; }

        public void Dispose() { try { db?.Dispose(); } catch { } }

        public void Run()
        {
            while (true)
            {
                int type, status;
                var msg = ReadMessage(out type, out status);
                if (msg == null) return;
                var tds = new Tds();
                if ((status & 0x18) != 0 && db != null) // RESETCONNECTION: pooled connection reused
                {
                    if (inTran) Rollback();
                    tds.EnvChange(18, new byte[0], new byte[0]);
                }
                try
                {
                    switch (type)
                    {
                        case 0x12: Send(PreLoginResponse()); continue;
                        case 0x10: if (!Login(msg, tds)) { Send(tds); return; } break;
                        case 0x01: Batch(msg, tds); break;
                        case 0x03: Rpc(msg, tds); break;
                        case 0x0E: TransactionRequest(msg, tds); break;
                        case 0x06: tds.Done(0xFD, 0x20, 0, 0); break;
                        default: throw new NotSupportedException("TDS packet type 0x" + type.ToString("X2"));
                    }
                }
                catch (Exception e) when (type != 0x10)
                {
                    tds = new Tds();
                    tds.Error(4002, 1, 16, "The incoming tabular data stream (TDS) protocol stream is incorrect. " + e.Message).Done(0xFD, 0x02, 0, 0);
                }
                tds.EndMore();
                Send(tds);
            }
        }

        // ---- transport ----
        bool ReadFull(byte[] b, int n)
        {
            for (int got = 0; got < n;)
            {
                int r = stream.Read(b, got, n - got);
                if (r <= 0) return false;
                got += r;
            }
            return true;
        }

        byte[] ReadMessage(out int type, out int status)
        {
            type = status = 0;
            var ms = new MemoryStream();
            var head = new byte[8];
            bool first = true;
            while (true)
            {
                try { if (!ReadFull(head, 8)) return null; } catch { return null; }
                if (first) { type = head[0]; status = head[1]; first = false; }
                int len = (head[2] << 8) | head[3];
                if (len < 8) return null;
                var body = new byte[len - 8];
                try { if (!ReadFull(body, body.Length)) return null; } catch { return null; }
                ms.Write(body, 0, body.Length);
                if ((head[1] & 0x01) != 0) return ms.ToArray();
            }
        }

        void Send(Tds tds)
        {
            var data = tds.Buf.ToArray();
            int max = packetSize - 8, off = 0;
            do
            {
                int n = Math.Min(max, data.Length - off);
                var p = new byte[n + 8];
                p[0] = 0x04; p[1] = (byte)(off + n >= data.Length ? 1 : 0);
                p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[4] = 0; p[5] = 0x33; p[6] = ++packetId; p[7] = 0;
                Buffer.BlockCopy(data, off, p, 8, n);
                stream.Write(p, 0, p.Length);
                off += n;
            } while (off < data.Length);
            stream.Flush();
        }

        static Tds PreLoginResponse()
        {
            // VERSION, ENCRYPTION (0x02 not supported), INSTOPT, THREADID, MARS; then the data.
            var t = new Tds();
            int off = 5 * 5 + 1;
            void Opt(int token, int len) { t.U8(token).U8(off >> 8).U8(off).U8(len >> 8).U8(len); off += len; }
            Opt(0, 6); Opt(1, 1); Opt(2, 1); Opt(3, 0); Opt(4, 1); t.U8(0xFF);
            // Answers encryption as not supported, so a client that requires encryption cannot
            // connect; SQL Server can encrypt.
            t.Raw(new byte[] { 12, 0, 0x07, 0xD0, 0, 0 }).U8(0x02).U8(0).U8(0);
            return t;
        }

        // ---- LOGIN7 ----
        static string LoginString(byte[] m, int at)
        {
            int ib = m[at] | (m[at + 1] << 8), cch = m[at + 2] | (m[at + 3] << 8);
            return ib + cch * 2 <= m.Length ? Encoding.Unicode.GetString(m, ib, cch * 2) : "";
        }

        bool Login(byte[] m, Tds tds)
        {
            // The password in LOGIN7 is never read, so any user name logs in, unlike SQL Server,
            // which checks the login.
            string user = LoginString(m, 40), database = LoginString(m, 68);
            int requested = BitConverter.ToInt32(m, 8);
            string name = catalogs.Resolve(database);
            if (name == null)
            {
                tds.Error(4060, 1, 11, $"Cannot open database \"{database}\" requested by the login. The login failed.")
                   .Error(18456, 1, 14, $"Login failed for user '{user}'.").Done(0xFD, 0x02, 0, 0);
                return false;
            }
            db = catalogs.Open(name);
            int size = requested >= 512 && requested <= 32767 ? requested : 4096;
            tds.EnvChange(1, name, "master").EnvChange(7, Tds.Collation, new byte[0]).LoginAck()
               .EnvChange(4, size.ToString(), packetSize.ToString()).Done(0xFD, 0, 0, 0);
            packetSize = size;
            return true;
        }

        // ---- requests ----
        static int SkipAllHeaders(byte[] m) => m.Length >= 4 ? BitConverter.ToInt32(m, 0) : 0;

        void Batch(byte[] m, Tds tds)
        {
            int at = SkipAllHeaders(m);
            string sql = Encoding.Unicode.GetString(m, at, m.Length - at);
            Execute(sql, null, tds, false);
        }

        void Rpc(byte[] m, Tds tds)
        {
            var r = new Reader(m, SkipAllHeaders(m));
            while (r.More)
            {
                int nameLen = r.U16();
                string proc = nameLen == 0xFFFF ? ProcIdName(r.U16()) : r.Str(nameLen);
                r.U16(); // option flags
                var prms = new List<KeyValuePair<string, object>>();
                while (r.More && r.Peek != 0x80 && r.Peek != 0xFF && r.Peek != 0xFE)
                {
                    string pname = r.Str(r.U8());
                    r.U8(); // status flags
                    prms.Add(new KeyValuePair<string, object>(pname, r.Value()));
                }
                if (r.More) r.U8(); // batch separator
                CallProcedure(proc, prms, tds);
            }
        }

        static string ProcIdName(int id) => id == 10 ? "sp_executesql" : "sp_" + id;

        void CallProcedure(string proc, List<KeyValuePair<string, object>> prms, Tds tds)
        {
            string bare = proc.Substring(proc.LastIndexOf('.') + 1).Trim('[', ']');
            string body;
            if (bare.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) && prms.Count > 0)
            {
                body = Convert.ToString(prms[0].Value);
                prms = prms.GetRange(Math.Min(2, prms.Count), prms.Count - Math.Min(2, prms.Count));
            }
            else if ((body = catalogs.Procedure(db, bare)) == null)
            {
                tds.Error(2812, 62, 16, $"Could not find stored procedure '{proc}'.").Done(0xFE, 0x02, 0, 0);
                return;
            }
            if (Execute(body, prms, tds, true)) tds.ReturnStatus(0).Done(0xFE, 0, 0, 0);
            else tds.Done(0xFE, 0x02, 0, 0);
        }

        /// <summary>Runs SQL on the catalog and writes its result sets; false after an error.</summary>
        bool Execute(string sql, List<KeyValuePair<string, object>> prms, Tds tds, bool inProc)
        {
            int done = inProc ? 0xFF : 0xFD;
            try
            {
                foreach (var rs in Catalogs.Run(db, sql, prms))
                {
                    if (rs.Columns == null) { tds.Done(done, 0x11, 0xC3, rs.Affected); continue; }
                    tds.ColMetadata(rs.Columns);
                    foreach (var row in rs.Rows) tds.Row(row);
                    tds.Done(done, 0x11, 0xC1, rs.Rows.Count);
                }
                if (!inProc) tds.Done(0xFD, 0, 0, 0);
                return true;
            }
            catch (Exception e)
            {
                // Every failure is reported as error 50000 with SQLite's message, not with the
                // number SQL Server would give.
                tds.Error(50000, 1, 16, e.Message);
                if (!inProc) tds.Done(0xFD, 0x02, 0, 0);
                return false;
            }
        }

        void TransactionRequest(byte[] m, Tds tds)
        {
            var r = new Reader(m, SkipAllHeaders(m));
            int request = r.U16();
            var none = new byte[0];
            try
            {
                switch (request)
                {
                    case 5: // TM_BEGIN_XACT
                        if (!inTran) { Catalogs.Exec(db, "BEGIN"); inTran = true; tranId++; }
                        tds.EnvChange(8, BitConverter.GetBytes(tranId), none);
                        break;
                    case 7: // TM_COMMIT_XACT
                        if (inTran) { Catalogs.Exec(db, "COMMIT"); inTran = false; }
                        tds.EnvChange(9, none, BitConverter.GetBytes(tranId));
                        break;
                    case 8: // TM_ROLLBACK_XACT
                        Rollback();
                        tds.EnvChange(10, none, BitConverter.GetBytes(tranId));
                        break;
                    // No savepoint is made, unlike SQL Server, so a later rollback cannot return
                    // to it.
                    case 9: break; // TM_SAVE_XACT: ignored
                    default:
                        tds.Error(50000, 1, 16, "This transaction request is not supported.").Done(0xFD, 0x02, 0, 0);
                        return;
                }
                tds.Done(0xFD, 0, 0, 0);
            }
            catch (Exception e)
            {
                tds.Error(3902, 1, 16, e.Message).Done(0xFD, 0x02, 0, 0);
            }
        }

        void Rollback()
        {
            if (!inTran) return;
            inTran = false;
            try { Catalogs.Exec(db, "ROLLBACK"); } catch { }
        }
    }

    /// <summary>Reads RPC parameter values (TYPE_INFO + data) from a request.</summary>
    class Reader
    {
        readonly byte[] m;
        int p;
        public Reader(byte[] m, int at) { this.m = m; p = at; }
        public bool More => p < m.Length;
        public int Peek => m[p];
        public int U8() => m[p++];
        public int U16() { int v = m[p] | (m[p + 1] << 8); p += 2; return v; }
        public byte[] Bytes(int n) { var b = new byte[n]; Buffer.BlockCopy(m, p, b, 0, n); p += n; return b; }
        public string Str(int chars) { var s = Encoding.Unicode.GetString(m, p, chars * 2); p += chars * 2; return s; }

        /// <summary>The types SqlClient sends for the app's values: nvarchar for its strings, float for the sale's InvId.</summary>
        public object Value()
        {
            int type = U8();
            switch (type)
            {
                case 0xE7: // nvarchar
                {
                    U16(); p += 5; // max length, collation
                    int n = U16();
                    return n == 0xFFFF ? null : Encoding.Unicode.GetString(Bytes(n));
                }
                case 0x6D: // floatN
                {
                    U8(); int n = U8();
                    return n == 0 ? null : (object)BitConverter.ToDouble(Bytes(n), 0);
                }
                // Only nvarchar and floatN parameters are read; any other type throws, and Run
                // answers it with error 4002, where SQL Server accepts every parameter type.
                default: throw new NotSupportedException("TDS type 0x" + type.ToString("X2"));
            }
        }
    }
}
