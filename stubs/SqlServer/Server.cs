// Stands in for Microsoft SQL Server as System.Data.SqlClient reaches it over TCP: PRELOGIN without
// encryption, LOGIN7 with a SQL login and a catalog, SQL batches, RPC calls, transaction requests, bulk
// loads and attention, one thread per session.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandIn.SqlServer
{
    /// <summary>The stand-in: listens on 127.0.0.1 at a port (0 = a free one) and serves the catalogs of a data folder.</summary>
    public sealed class SqlServerStandIn : IDisposable
    {
        readonly TcpListener listener;
        readonly List<TcpClient> clients = new List<TcpClient>();
        internal readonly Store Store;
        internal readonly string User, Password;

        /// <param name="user">The SQL login accepted; null accepts any login name and password.</param>
        public SqlServerStandIn(int port, string dataFolder, string user = null, string password = null)
        {
            Store = new Store(dataFolder);
            User = user;
            Password = password;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port { get; }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (clients)
                        clients.Add(client);
                    new Thread(() =>
                    {
                        new Session(this, client).Run();
                        lock (clients)
                            clients.Remove(client);
                    }) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public void Dispose()
        {
            listener.Stop();
            Store.Dispose();
            lock (clients)
                foreach (TcpClient c in clients)
                    c.Close();
        }
    }

    sealed class Session
    {
        readonly SqlServerStandIn server;
        readonly TcpClient client;
        readonly Stream stream;
        int packetSize = 4096;
        Catalog db;
        string login, bulk;
        List<Action> transaction;
        byte packetId;

        public Session(SqlServerStandIn server, TcpClient client)
        {
            this.server = server;
            this.client = client;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte[] header = new byte[8];
                    var message = new MemoryStream();
                    int type, status, flags = 0;
                    do
                    {
                        if (!Fill(header))
                            return;
                        type = header[0];
                        status = header[1];
                        flags |= status;
                        var body = new byte[((header[2] << 8) | header[3]) - 8];
                        if (!Fill(body))
                            return;
                        message.Write(body, 0, body.Length);
                    }
                    while ((status & 1) == 0);
                    if ((flags & 0x08) != 0)
                        Rollback(null);
                    Handle(type, message.ToArray());
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                Rollback(null);
                client.Close();
            }
        }

        bool Fill(byte[] buffer)
        {
            for (int got = 0, n; got < buffer.Length; got += n)
                if ((n = stream.Read(buffer, got, buffer.Length - got)) == 0)
                    return false;
            return true;
        }

        void Send(TdsWriter w)
        {
            byte[] data = w.S.ToArray();
            int chunk = packetSize - 8, offset = 0;
            do
            {
                int n = Math.Min(chunk, data.Length - offset);
                bool last = offset + n >= data.Length;
                var packet = new byte[n + 8];
                packet[0] = 4;
                packet[1] = (byte)(last ? 1 : 0);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[5] = 51;
                packet[6] = ++packetId;
                Buffer.BlockCopy(data, offset, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
                offset += n;
            }
            while (offset < data.Length);
        }

        void Handle(int type, byte[] data)
        {
            var w = new TdsWriter();
            var r = new TdsReader(data, 0);
            try
            {
                Dispatch(type, r, w);
            }
            catch (Exception e) when (!(e is IOException))
            {
                w = new TdsWriter();
                w.Error(50000, e.Message);
                w.Done(0xFD, 2, 0);
            }
            if (w.S.Length > 0)
                Send(w);
        }

        void Dispatch(int type, TdsReader r, TdsWriter w)
        {
            switch (type)
            {
                case 0x12:
                    // PRELOGIN: version, encryption not supported, instance ok, no thread id, no MARS.
                    w.Bytes(new byte[] { 0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF,
                        16, 0, 0, 0, 0, 0, 2, 0, 0 });
                    break;
                case 0x10:
                    Login(r, w);
                    break;
                case 0x01:
                    r.SkipAllHeaders();
                    Execute(w, new Call(TextStatements.Normalise(r.Unicode((r.Length - r.Pos) / 2)), null), 0xFD);
                    break;
                case 0x03:
                    r.SkipAllHeaders();
                    Rpc(r, w);
                    break;
                case 0x07:
                    BulkLoad(r, w);
                    break;
                case 0x0E:
                    r.SkipAllHeaders();
                    TransactionRequest(r, w);
                    break;
                case 0x06:
                    w.Done(0xFD, 0x20, 0);
                    break;
            }
        }

        void Login(TdsReader r, TdsWriter w)
        {
            r.Pos = 8;
            packetSize = Math.Max(512, Math.Min(32767, r.Int()));
            string Field(int at, bool password = false)
            {
                r.Pos = at;
                int offset = r.UShort(), length = r.UShort();
                r.Pos = offset;
                byte[] b = r.Bytes(length * 2);
                if (password)
                    for (int i = 0; i < b.Length; i++)
                        b[i] = (byte)((((b[i] ^ 0xA5) & 0x0F) << 4) | (((b[i] ^ 0xA5) & 0xF0) >> 4));
                return Encoding.Unicode.GetString(b);
            }
            string user = Field(40), password = Field(44, true), database = Field(68);
            if (user.Length == 0 || server.User != null && (user != server.User || password != server.Password)
                && !server.Store.Find("master").Rows("sys_server_principals").Any(l => Equals(l.Get("Name"), user) && Equals(l.Get("Password"), password)))
            {
                w.Error(18456, "Login failed for user '" + user + "'.");
                w.Done(0xFD, 2, 0);
                return;
            }
            login = user;
            db = server.Store.Find(database.Length == 0 ? "VE4" : database);
            if (db == null)
            {
                w.Error(4060, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
                w.Done(0xFD, 2, 0);
                return;
            }
            w.EnvChange(1, db.Name, "master");
            w.LoginAck();
            w.EnvChange(4, packetSize.ToString(), "4096");
            w.Done(0xFD, 0, 0);
        }

        void Rpc(TdsReader r, TdsWriter w)
        {
            int nameLength = r.UShort();
            string name = nameLength == 0xFFFF ? "#" + r.UShort() : r.Unicode(nameLength);
            r.UShort();
            var parameters = new List<Param>();
            while (!r.End && r.Length - r.Pos > 0)
                parameters.Add(r.Param());
            if (name == "#10" || name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                // sp_executesql: statement, declaration, then the statement's own parameters.
                string text = TextStatements.Normalise((string)parameters[0].Value);
                parameters.RemoveRange(0, Math.Min(2, parameters.Count));
                Execute(w, new Call(text, parameters) { IsText = true }, 0xFE);
            }
            else
                Execute(w, new Call(name, parameters), 0xFE);
        }

        /// <summary>A bulk load: the column metadata and rows of the insert bulk statement before it.</summary>
        void BulkLoad(TdsReader r, TdsWriter w)
        {
            var columns = new List<(string Name, Type Type, Func<object> Read)>();
            var rows = new List<List<Param>>();
            for (int token = r.Byte(); token != 0xFD; token = r.Byte())
            {
                if (token == 0x81)
                    for (int n = r.UShort(); n > 0; n--)
                    {
                        r.Int();
                        r.UShort();
                        Func<object> read = r.TypeInfo(r.Byte(), out Type type);
                        columns.Add((r.BVarChar(), type, read));
                    }
                else if (token == 0xD1)
                    rows.Add(columns.Select(col => new Param { Name = col.Name, Type = col.Type, Value = col.Read() }).ToList());
                else
                    throw new NotSupportedException("Bulk load token 0x" + token.ToString("X2"));
            }
            Execute(w, new Call(bulk, null), 0xFD, call => Procedures.BulkInsert(call, rows));
        }

        void Execute(TdsWriter w, Call call, int doneToken, Action<Call> run = null)
        {
            call.Db = db;
            call.User = login;
            call.Master = server.Store.Find("master");
            call.Store = server.Store;
            lock (server.Store)
            {
                db.Undo = transaction;
                try
                {
                    if (run != null)
                        run(call);
                    else if (call.Params == null || call.IsText)
                        TextStatements.Run(call);
                    else
                        Procedures.Run(call);
                }
                catch (SqlError e)
                {
                    var before = new TdsWriter();
                    before.Error(e.Number, e.Message);
                    before.Done(doneToken, 2, 0);
                    w.Bytes(before.S.ToArray());
                    return;
                }
                finally
                {
                    db.Undo = null;
                }
                bulk = call.Bulk ?? bulk;
            }
            foreach (ResultSet rs in call.Results)
                if (rs.Names.Count > 0)
                    w.Result(rs, doneToken == 0xFE ? 0xFF : 0xFD);
            if (doneToken == 0xFE)
            {
                w.Byte(0x79);
                w.Int(call.Status);
                int ordinal = 0;
                foreach (Param p in call.Params)
                {
                    if (p.Output)
                        w.ReturnValue(ordinal, p);
                    ordinal++;
                }
            }
            w.Done(doneToken, call.RowCount >= 0 ? 0x10 : 0, Math.Max(0, call.RowCount));
        }

        void TransactionRequest(TdsReader r, TdsWriter w)
        {
            int request = r.UShort();
            byte[] descriptor = BitConverter.GetBytes((long)GetHashCode());
            if (request == 5)
            {
                transaction = new List<Action>();
                w.EnvChange(8, descriptor, new byte[0]);
            }
            else if (request == 7)
            {
                transaction = null;
                lock (server.Store)
                    db.Save();
                w.EnvChange(9, new byte[0], descriptor);
            }
            else if (request == 8)
                Rollback(w);
            w.Done(0xFD, 0, 0);
        }

        /// <summary>Undoes the open transaction's changes, newest first.</summary>
        void Rollback(TdsWriter w)
        {
            if (transaction == null)
                return;
            lock (server.Store)
            {
                for (int i = transaction.Count - 1; i >= 0; i--)
                    transaction[i]();
                transaction = null;
                db.Save();
            }
            w?.EnvChange(10, new byte[0], BitConverter.GetBytes((long)GetHashCode()));
        }
    }
}
