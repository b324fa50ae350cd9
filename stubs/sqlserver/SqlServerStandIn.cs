// Stand-in for Microsoft SQL Server, the database behind DatabaseTool's SqlServer kind (the Database project).
// A TDS server on 127.0.0.1 at the port of sys.cfg's [Database] IP: PRELOGIN without encryption, LOGIN7
// checked against [Database] UserName/Password, SQL batches and sp_executesql RPC calls with parameters.
// Each batch runs on an in-memory SQLite database loaded from the program's database script at start,
// and the answer goes back as result sets (COLMETADATA/ROW/DONE), row counts and ERROR tokens.
// Usage: dotnet SqlServerStandIn.dll <sys.cfg> <database script>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;

class SqlServerStandIn
{
    static SqliteConnection db;
    static Dictionary<string, string> cfg = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    static void Main(string[] args)
    {
        string section = "";
        foreach (string line in File.ReadAllLines(args[0]))
        {
            string l = line.Trim();
            if (l.StartsWith("[")) section = l.Trim('[', ']');
            else if (section.Equals("Database", StringComparison.OrdinalIgnoreCase) && l.Contains('='))
                cfg[l.Substring(0, l.IndexOf('=')).Trim()] = l.Substring(l.IndexOf('=') + 1).Trim();
        }
        db = new SqliteConnection("Data Source=:memory:");
        db.Open();
        new SqliteCommand(File.ReadAllText(args[1]), db).ExecuteNonQuery();
        string[] ip = cfg["IP"].Split(',');
        var listener = new TcpListener(IPAddress.Loopback, ip.Length > 1 ? int.Parse(ip[1]) : 1433);
        listener.Start();
        Console.WriteLine("listening on " + listener.LocalEndpoint);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Task.Run(() => { try { using (client) Serve(client.GetStream()); } catch (IOException) { } });
        }
    }

    static void Serve(NetworkStream s)
    {
        byte[] m;
        int type;
        while ((m = ReadMessage(s, out type)) != null)
        {
            var o = new BinaryWriter(new MemoryStream());
            bool close = false;
            if (type == 0x12) Prelogin(o);
            else if (type == 0x10) close = !Login(o, m);
            else if (type == 0x01) Batch(o, Encoding.Unicode.GetString(m, Headers(m), m.Length - Headers(m)));
            else if (type == 0x03) Rpc(o, m);
            else if (type == 0x06) Done(o, 0xFD, 0x20, 0, 0);
            else { Error(o, 0, "Unsupported request type " + type); Done(o, 0xFD, 2, 0, 0); }
            Send(s, ((MemoryStream)o.BaseStream).ToArray());
            if (close) return;
        }
    }

    // A message is one or more packets; the last has the end-of-message bit in its status byte.
    static byte[] ReadMessage(Stream s, out int type)
    {
        var msg = new MemoryStream();
        byte[] h = new byte[8];
        type = 0;
        do
        {
            if (!ReadFull(s, h, 8)) return null;
            type = h[0];
            byte[] p = new byte[((h[2] << 8) | h[3]) - 8];
            if (!ReadFull(s, p, p.Length)) return null;
            msg.Write(p, 0, p.Length);
        } while ((h[1] & 1) == 0);
        return msg.ToArray();
    }

    static bool ReadFull(Stream s, byte[] b, int n)
    {
        for (int got = 0, r; got < n; got += r)
            if ((r = s.Read(b, got, n - got)) <= 0) return false;
        return true;
    }

    static void Send(Stream s, byte[] data)
    {
        byte id = 1;
        for (int at = 0; at < data.Length || at == 0; id++)
        {
            int n = Math.Min(4096 - 8, data.Length - at);
            bool last = at + n >= data.Length;
            // The session id in every packet header is fixed at 51 for every connection, whereas
            // SQL Server reports each session's own SPID.
            s.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 51, id, 0 }, 0, 8);
            s.Write(data, at, n);
            at += n;
            if (last) break;
        }
    }

    static void Prelogin(BinaryWriter o)
    {
        // Options VERSION, ENCRYPTION (2 = not supported), INSTOPT, MARS; offsets big-endian after the 21-byte list.
        o.Write(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF,
            15, 0, 0x07, 0xD0, 0, 0, 2, 0, 0 });
    }

    static bool Login(BinaryWriter o, byte[] m)
    {
        Func<int, string> str = at => Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, at), BitConverter.ToUInt16(m, at + 2) * 2);
        string user = str(40);
        byte[] pw = new byte[BitConverter.ToUInt16(m, 46) * 2];
        for (int i = 0; i < pw.Length; i++)
        {
            int b = m[BitConverter.ToUInt16(m, 44) + i] ^ 0xA5;
            pw[i] = (byte)((b << 4) | (b >> 4));
        }
        if (user != cfg["UserName"] || Encoding.Unicode.GetString(pw) != cfg["Password"])
        {
            Error(o, 18456, "Login failed for user '" + user + "'.", 14);
            Done(o, 0xFD, 2, 0, 0);
            return false;
        }
        // The database change always names [Database] DataBaseName, whatever database the LOGIN7
        // record asked for.
        EnvChange(o, 1, B(cfg["DataBaseName"]), B("master"));
        EnvChange(o, 7, new byte[] { 5, 0x09, 0x04, 0xD0, 0x00, 0x34 }, new byte[] { 0 });
        EnvChange(o, 2, B("us_english"), B(""));
        EnvChange(o, 4, B("4096"), B("4096"));
        var ack = new BinaryWriter(new MemoryStream());
        ack.Write((byte)1);
        ack.Write(BitConverter.GetBytes(BitConverter.ToUInt32(m, 4)).Reverse().ToArray());
        ack.Write(B("Microsoft SQL Server"));
        ack.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        Token(o, 0xAD, ack);
        Done(o, 0xFD, 0, 0, 0);
        return true;
    }

    // Batch and RPC requests start with ALL_HEADERS, whose first DWORD is its own length.
    static int Headers(byte[] m) => m.Length >= 4 && BitConverter.ToInt32(m, 0) <= m.Length ? BitConverter.ToInt32(m, 0) : 0;

    static void Batch(BinaryWriter o, string sql)
    {
        Log("batch: " + sql);
        // Session options SqlClient may set have no SQLite counterpart; they are accepted as they are.
        if (sql.TrimStart().StartsWith("SET ", StringComparison.OrdinalIgnoreCase)) Done(o, 0xFD, 0, 0, 0);
        else Run(o, sql, new List<SqliteParameter>(), false);
    }

    static void Rpc(BinaryWriter o, byte[] m)
    {
        var r = new BinaryReader(new MemoryStream(m, Headers(m), m.Length - Headers(m)));
        int len = r.ReadUInt16();
        string proc = len == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "?") : Encoding.Unicode.GetString(r.ReadBytes(len * 2));
        r.ReadUInt16();
        var values = new List<SqliteParameter>();
        try
        {
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                r.ReadByte();
                values.Add(new SqliteParameter(name, ReadValue(r)));
            }
        }
        catch (NotSupportedException e) { proc = e.Message; }
        Log("rpc " + proc + ": " + string.Join(", ", values.Select(v => v.ParameterName + "=" + v.Value)));
        // No stored procedures exist here: any name other than sp_executesql gets error 2812, as
        // though the procedure were missing on the server.
        if (proc != "sp_executesql" || values.Count == 0)
        {
            Error(o, 2812, "Could not find stored procedure '" + proc + "'.");
            Done(o, 0xFE, 2, 0, 0);
            return;
        }
        if (Run(o, (string)values[0].Value, values.Skip(2).ToList(), true))
        {
            o.Write((byte)0x79);
            o.Write(0);
            Done(o, 0xFE, 0, 0, 0);
        }
    }

    // Reads one RPC parameter value after its TYPE_INFO, for the types SqlClient sends for SqlParameters.
    static object ReadValue(BinaryReader r)
    {
        int t = r.ReadByte();
        switch (t)
        {
            case 0x26: case 0x68: case 0x6D: // INTN, BITN, FLOATN
            {
                r.ReadByte();
                int n = r.ReadByte();
                if (n == 0) return DBNull.Value;
                if (t == 0x68) return r.ReadByte() != 0;
                if (t == 0x6D) return n == 4 ? r.ReadSingle() : r.ReadDouble();
                return n == 1 ? r.ReadByte() : n == 2 ? r.ReadInt16() : n == 4 ? r.ReadInt32() : (object)r.ReadInt64();
            }
            case 0x6A: case 0x6C: // DECIMALN, NUMERICN
            {
                r.ReadByte(); r.ReadByte();
                int scale = r.ReadByte(), n = r.ReadByte();
                if (n == 0) return DBNull.Value;
                bool positive = r.ReadByte() == 1;
                byte[] mag = r.ReadBytes(n - 1).Concat(new byte[17 - n]).ToArray();
                decimal d = new decimal(BitConverter.ToInt32(mag, 0), BitConverter.ToInt32(mag, 4), BitConverter.ToInt32(mag, 8), !positive, (byte)scale);
                return d;
            }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD: // (N)VARCHAR, (N)CHAR, VARBINARY, BINARY
            {
                int max = r.ReadUInt16();
                if (t != 0xA5 && t != 0xAD) r.ReadBytes(5);
                byte[] b;
                if (max == 0xFFFF)
                {
                    if (r.ReadUInt64() == ulong.MaxValue) return DBNull.Value;
                    var all = new MemoryStream();
                    for (int n; (n = r.ReadInt32()) != 0; ) all.Write(r.ReadBytes(n), 0, n);
                    b = all.ToArray();
                }
                else
                {
                    int n = r.ReadUInt16();
                    if (n == 0xFFFF) return DBNull.Value;
                    b = r.ReadBytes(n);
                }
                return t == 0xA5 || t == 0xAD ? b : t == 0xE7 || t == 0xEF ? Encoding.Unicode.GetString(b) : (object)Encoding.Latin1.GetString(b);
            }
            case 0x6F: // DATETIMEN: days since 1900-01-01 and 1/300 s since midnight, stored as text
            {
                r.ReadByte();
                if (r.ReadByte() == 0) return DBNull.Value;
                DateTime day = new DateTime(1900, 1, 1).AddDays(r.ReadInt32());
                // DATETIMEN parameters reach SQLite as text in this format, not as date values.
                return day.AddMilliseconds(Math.Round(r.ReadUInt32() * 10 / 3.0)).ToString("yyyy-MM-dd HH:mm:ss.fff");
            }
            case 0x63: // NTEXT
            {
                r.ReadInt32(); r.ReadBytes(5);
                int n = r.ReadInt32();
                return n < 0 ? DBNull.Value : Encoding.Unicode.GetString(r.ReadBytes(n));
            }
        }
        throw new NotSupportedException("parameter type 0x" + t.ToString("X2"));
    }

    // Runs the SQL on SQLite and writes each result set with its DONE, then the row count, or an ERROR token.
    static bool Run(BinaryWriter o, string sql, List<SqliteParameter> values, bool rpc)
    {
        byte done = rpc ? (byte)0xFF : (byte)0xFD;
        var body = new BinaryWriter(new MemoryStream());
        int affected;
        try
        {
            // All connections share one in-memory database and run one at a time under this lock,
            // unlike SQL Server, which runs sessions concurrently.
            lock (db)
            {
                var cmd = new SqliteCommand(sql, db);
                cmd.Parameters.AddRange(values);
                using (SqliteDataReader r = cmd.ExecuteReader())
                {
                    do
                        if (r.FieldCount > 0) Done(body, done, 0x11, 0xC1, ResultSet(body, r));
                    while (r.NextResult());
                    affected = r.RecordsAffected;
                }
            }
        }
        catch (SqliteException e)
        {
            // Every SQLite failure is reported as error 50000 with SQLite's message, whereas SQL
            // Server gives each kind of error its own number and text.
            Error(o, 50000, e.Message);
            Done(o, rpc ? (byte)0xFE : (byte)0xFD, 2, 0, 0);
            return false;
        }
        o.Write(((MemoryStream)body.BaseStream).ToArray());
        if (affected >= 0) Done(o, done, (ushort)(rpc ? 0x11 : 0x10), 0xC3, affected);
        else if (!rpc) Done(o, done, 0, 0, 0);
        return true;
    }

    // Column types: integers as INTN, booleans (BIT) as BITN, reals as FLOATN, blobs as VARBINARY,
    // the rest as NVARCHAR.
    static int ResultSet(BinaryWriter o, SqliteDataReader r)
    {
        // Before the first Read the reader stands on the first row, so a column without a declared type
        // is named after its first value (INTEGER, REAL, TEXT, BLOB).
        string[] decls = Enumerable.Range(0, r.FieldCount).Select(i => r.GetDataTypeName(i).ToUpperInvariant()).ToArray();
        var rows = new List<object[]>();
        while (r.Read())
        {
            var row = new object[r.FieldCount];
            r.GetValues(row);
            rows.Add(row);
        }
        var types = new byte[r.FieldCount];
        var sizes = new int[r.FieldCount];
        o.Write((byte)0x81);
        o.Write((ushort)r.FieldCount);
        for (int i = 0; i < r.FieldCount; i++)
        {
            string decl = decls[i];
            // Only five column types are sent back, so a DATETIME, DECIMAL or NUMERIC column
            // arrives as NVARCHAR text, where SQL Server would send it in its own type.
            types[i] = decl.Contains("BIT") || decl.Contains("BOOL") ? (byte)0x68 : decl.Contains("INT") ? (byte)0x26
                : decl.Contains("REAL") || decl.Contains("FLOA") || decl.Contains("DOUB") ? (byte)0x6D
                : decl.Contains("BLOB") || decl.Contains("BINARY") ? (byte)0xA5 : (byte)0xE7;
            o.Write(0);
            o.Write((ushort)1);
            o.Write(types[i]);
            sizes[i] = types[i] == 0x26 && !decl.Contains("BIGINT") && rows.All(x => !(x[i] is long l) || l == (int)l) ? 4 : 8;
            if (types[i] == 0x26 || types[i] == 0x6D) o.Write((byte)sizes[i]);
            else if (types[i] == 0x68) o.Write((byte)1);
            else o.Write((ushort)8000);
            if (types[i] == 0xE7) o.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 });
            o.Write(B(r.GetName(i)));
        }
        foreach (object[] row in rows)
        {
            o.Write((byte)0xD1);
            for (int i = 0; i < row.Length; i++)
            {
                object v = row[i];
                bool isNull = v == DBNull.Value;
                if (types[i] == 0x26) { o.Write((byte)(isNull ? 0 : sizes[i])); if (!isNull && sizes[i] == 4) o.Write(Convert.ToInt32(v)); else if (!isNull) o.Write(Convert.ToInt64(v)); }
                else if (types[i] == 0x68) { o.Write((byte)(isNull ? 0 : 1)); if (!isNull) o.Write((byte)(Convert.ToInt64(v) != 0 ? 1 : 0)); }
                else if (types[i] == 0x6D) { o.Write((byte)(isNull ? 0 : 8)); if (!isNull) o.Write(Convert.ToDouble(v)); }
                else
                {
                    byte[] b = isNull ? null : v as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(v));
                    o.Write((ushort)(isNull ? 0xFFFF : b.Length));
                    if (!isNull) o.Write(b);
                }
            }
        }
        return rows.Count;
    }

    static void Log(string s) => Console.WriteLine(s.Length > 300 ? s.Substring(0, 300) + "..." : s);

    static byte[] B(string s) => new[] { (byte)s.Length }.Concat(Encoding.Unicode.GetBytes(s)).ToArray();

    static void Token(BinaryWriter o, byte token, BinaryWriter body)
    {
        byte[] b = ((MemoryStream)body.BaseStream).ToArray();
        o.Write(token);
        o.Write((ushort)b.Length);
        o.Write(b);
    }

    static void EnvChange(BinaryWriter o, byte type, byte[] now, byte[] old)
    {
        var e = new BinaryWriter(new MemoryStream());
        e.Write(type);
        e.Write(now);
        e.Write(old);
        Token(o, 0xE3, e);
    }

    static void Error(BinaryWriter o, int number, string message, byte severity = 16)
    {
        Log("error: " + message);
        var e = new BinaryWriter(new MemoryStream());
        e.Write(number);
        e.Write((byte)1);
        e.Write(severity);
        e.Write((ushort)message.Length);
        e.Write(Encoding.Unicode.GetBytes(message));
        e.Write(B("ESMCS"));
        e.Write(B(""));
        e.Write(1);
        Token(o, 0xAA, e);
    }

    static void Done(BinaryWriter o, byte token, ushort status, ushort command, long count)
    {
        o.Write(token);
        o.Write(status);
        o.Write(command);
        o.Write(count);
    }
}
