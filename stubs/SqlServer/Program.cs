// Stand-in for Microsoft SQL Server: a TDS 7.4 listener on 127.0.0.1:1433 for Mono's managed SqlClient
// (pre-login without encryption, login, SQL batches, RPC sp_executesql and stored procedures). Each
// statement is handed on to MariaDB through TSql (TSql.cs); every login is accepted.
//   SqlServer <MariaDB connection string>                 listen
//   SqlServer <MariaDB connection string> <script.sql>    run a T-SQL script (batches split on GO) and exit
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

/// <summary>
/// Runs a T-SQL script on MariaDB when it is given one; otherwise it serves each TDS client on its
/// own background thread through Session, whose replies Tokens builds.
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        if (args.Length > 1)
        {
            using var db = new MySqlConnection(args[0]);
            db.Open();
            TSql.Prepare(db);
            var sql = new TSql(db, new Tokens());
            foreach (string batch in Regex.Split(File.ReadAllText(args[1]), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                if (!sql.Run(batch, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), false))
                    return 1;
            return 0;
        }
        var listener = new TcpListener(IPAddress.Loopback, 1433);
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:1433");
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => new Session(client, args[0]).Run()) { IsBackground = true }.Start();
        }
    }
}

// One client connection: reads TDS messages, answers each with one reply message.
class Session(TcpClient client, string mariaDb)
{
    readonly Stream net = client.GetStream();
    MySqlConnection db;

    public void Run()
    {
        try
        {
            while (Read(out byte type, out byte[] data))
            {
                var w = new Tokens();
                try
                {
                    Answer(type, data, w);
                }
                catch (Exception e) when (e is not IOException)
                {
                    Console.WriteLine("error: " + e.Message);
                    w = new Tokens();
                    w.Error(0, e.Message);
                }
                w.Send(net);
            }
        }
        catch (Exception) { } // the client went away
        finally { db?.Dispose(); client.Close(); }
    }

    void Answer(byte type, byte[] data, Tokens w)
    {
        switch (type)
        {
            case 0x12: // PRELOGIN: version 9.0, no encryption
                w.Bytes(0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 9, 0, 0, 0, 0, 0, 2);
                break;
            case 0x10: Login(data, w); break;
            case 0x01: // SQL batch after its ALL_HEADERS
                int headers = BitConverter.ToInt32(data);
                new TSql(db, w).Run(Encoding.Unicode.GetString(data, headers, data.Length - headers), new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), false);
                break;
            case 0x03: Rpc(new BinaryReader(new MemoryStream(data), Encoding.Unicode), w); break;
            case 0x0E: Transaction(data, w); break;
            case 0x06: w.Done(Tokens.DONE, 0x20, 0, 0); break; // attention: the request has already been answered
            default: w.Error(0, "Unsupported TDS message " + type); break;
        }
    }

    // Reads one message (its packets up to the one marked end of message).
    bool Read(out byte type, out byte[] data)
    {
        var body = new MemoryStream();
        var head = new byte[8];
        type = 0;
        do
        {
            if (!Fill(head)) { data = null; return false; }
            type = head[0];
            var part = new byte[(head[2] << 8 | head[3]) - 8];
            if (!Fill(part)) { data = null; return false; }
            body.Write(part);
        } while ((head[1] & 1) == 0);
        data = body.ToArray();
        return true;
    }

    bool Fill(byte[] buffer)
    {
        for (int n = 0, r; n < buffer.Length; n += r)
            if ((r = net.Read(buffer, n, buffer.Length - n)) == 0) return false;
        return true;
    }

    // LOGIN7: any user and password; the database is the login's Initial Catalog.
    void Login(byte[] data, Tokens w)
    {
        string database = Encoding.Unicode.GetString(data, BitConverter.ToUInt16(data, 68), 2 * BitConverter.ToUInt16(data, 70));
        try
        {
            db = new MySqlConnection(mariaDb + (database.Length > 0 ? ";Database=" + database : ""));
            db.Open();
            TSql.Prepare(db);
        }
        catch (MySqlException e)
        {
            w.Error(4060, "Cannot open database \"" + database + "\" requested by the login. " + e.Message);
            return;
        }
        if (database.Length > 0) w.EnvDatabase(database, "master");
        w.EnvCollation();
        w.LoginAck();
        w.Done(Tokens.DONE, 0, 0, 0);
    }

    // Transaction manager request after its ALL_HEADERS: begin (5), commit (7) or rollback (8).
    void Transaction(byte[] data, Tokens w)
    {
        int request = BitConverter.ToUInt16(data, BitConverter.ToInt32(data));
        string sql = request switch { 5 => "START TRANSACTION", 7 => "COMMIT", 8 => "ROLLBACK", _ => null };
        if (sql == null) { w.Error(0, "Unsupported transaction request " + request); return; }
        Console.WriteLine("transaction: " + sql);
        new MySqlCommand(sql, db).ExecuteNonQuery();
        w.EnvTransaction(request == 5 ? 8 : request == 7 ? 9 : 10);
        w.Done(Tokens.DONE, 0, 0, 0);
    }

    // RPC: sp_executesql (procedure id 10) or a stored procedure by name; parameters by name.
    void Rpc(BinaryReader r, Tokens w)
    {
        r.ReadBytes(r.ReadInt32() - 4); // ALL_HEADERS
        int nameLength = r.ReadUInt16();
        // Of the special procedure ids SQL Server knows (sp_cursor, sp_prepare, sp_execute and
        // others), only 10 is served here, and any other id gives the name "?".
        string proc = nameLength == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "?") : new string(r.ReadChars(nameLength));
        r.ReadUInt16(); // option flags
        var values = new List<(string Name, object Value)>();
        while (r.BaseStream.Position < r.BaseStream.Length)
        {
            string name = new string(r.ReadChars(r.ReadByte()));
            // The status byte is read and dropped, so an output parameter gets no RETURNVALUE
            // token back, unlike SQL Server, which sends one.
            r.ReadByte(); // status
            values.Add((name, ReadValue(r)));
        }
        var parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        foreach (var (name, value) in values.Skip(proc == "sp_executesql" ? 2 : 0))
            parameters[name] = value;
        var sql = new TSql(db, w);
        bool ok = proc == "sp_executesql"
            ? sql.Run((string)values[0].Value, parameters, true)
            : sql.Call(proc, values.Select(v => v.Name).ToList(), parameters);
        // On failure, only the error token and its DONE go out, with no RETURNSTATUS or DONEPROC,
        // whereas SQL Server still ends an RPC with DONEPROC.
        if (ok)
        {
            w.ReturnStatus(0);
            w.Done(Tokens.DONEPROC, 0, 0, 0);
        }
    }

    // One parameter value after its TYPE_INFO, for the types Mono's SqlClient sends.
    static object ReadValue(BinaryReader r)
    {
        byte type = r.ReadByte();
        switch (type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6F: // INTN, BITN, FLTN, DATETIMN
            {
                r.ReadByte();
                int n = r.ReadByte();
                if (n == 0) return DBNull.Value;
                byte[] b = r.ReadBytes(n);
                return type switch
                {
                    0x26 => n switch { 1 => b[0], 2 => BitConverter.ToInt16(b), 4 => BitConverter.ToInt32(b), _ => (object)BitConverter.ToInt64(b) },
                    0x68 => b[0] != 0,
                    0x6D => n == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b),
                    _ => Tokens.FromTdsDate(BitConverter.ToInt32(b, 0), BitConverter.ToInt32(b, 4)),
                };
            }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD: // (N)VARCHAR, (N)CHAR, VARBINARY, BINARY
            {
                bool max = r.ReadUInt16() == 0xFFFF, binary = type == 0xA5 || type == 0xAD;
                if (!binary) r.ReadBytes(5); // collation
                byte[] b;
                if (max) // PLP: total length, then chunks up to an empty one
                {
                    if (r.ReadUInt64() == ulong.MaxValue) return DBNull.Value;
                    var all = new MemoryStream();
                    for (int n; (n = r.ReadInt32()) > 0;) all.Write(r.ReadBytes(n));
                    b = all.ToArray();
                }
                else
                {
                    int n = r.ReadUInt16();
                    if (n == 0xFFFF) return DBNull.Value;
                    b = r.ReadBytes(n);
                }
                return binary ? b : type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b);
            }
            case 0x63: case 0x23: case 0x22: // NTEXT, TEXT, IMAGE
            {
                r.ReadInt32();
                if (type != 0x22) r.ReadBytes(5);
                int n = r.ReadInt32();
                if (n < 0) return DBNull.Value;
                byte[] b = r.ReadBytes(n);
                return type == 0x22 ? b : type == 0x63 ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b);
            }
            // Parameter types that SQL Server accepts, such as DECIMAL, UNIQUEIDENTIFIER, MONEY,
            // DATE or DATETIME2, end the request here with an error.
            default: throw new NotSupportedException("parameter type 0x" + type.ToString("x2"));
        }
    }
}

// A reply message: the tokens Mono's SqlClient reads, sent in packets of 4 KB.
class Tokens
{
    public const byte DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General_CI_AS
    static readonly DateTime Epoch = new(1900, 1, 1);
    readonly MemoryStream buf = new();
    readonly List<int> doneStatus = new();

    public void Bytes(params byte[] b) => buf.Write(b);
    void U16(int v) => Bytes((byte)v, (byte)(v >> 8));
    void I32(int v) => buf.Write(BitConverter.GetBytes(v));
    void I64(long v) => buf.Write(BitConverter.GetBytes(v));
    void BVarChar(string s) { buf.WriteByte((byte)s.Length); buf.Write(Encoding.Unicode.GetBytes(s)); }

    public void Done(byte token, int status, int command, long count)
    {
        buf.WriteByte(token);
        doneStatus.Add((int)buf.Position);
        U16(status); U16(command); I64(count);
    }

    public void Error(int number, string message)
    {
        byte[] text = Encoding.Unicode.GetBytes(message);
        buf.WriteByte(0xAA);
        U16(4 + 1 + 1 + 2 + text.Length + 1 + 18 + 1 + 4);
        I32(number); Bytes(1, 16); // state, class
        U16(message.Length); buf.Write(text);
        BVarChar("127.0.0.1"); BVarChar(""); I32(1);
        Done(DONE, 0x02, 0, 0);
    }

    public void EnvDatabase(string name, string old)
    {
        buf.WriteByte(0xE3); U16(3 + 2 * (name.Length + old.Length)); buf.WriteByte(1); BVarChar(name); BVarChar(old);
    }

    // Begin (8) gives the transaction's descriptor as the new value; commit (9) and rollback (10) as the old one.
    public void EnvTransaction(int type)
    {
        buf.WriteByte(0xE3); U16(11); buf.WriteByte((byte)type);
        // The descriptor is always 1, where SQL Server gives each transaction its own.
        if (type == 8) { buf.WriteByte(8); I64(1); buf.WriteByte(0); } else { buf.WriteByte(0); buf.WriteByte(8); I64(1); }
    }

    public void EnvCollation()
    {
        buf.WriteByte(0xE3); U16(8); Bytes(7, 5); buf.Write(Collation); buf.WriteByte(0);
    }

    public void LoginAck()
    {
        const string name = "Microsoft SQL Server";
        buf.WriteByte(0xAD); U16(1 + 4 + 1 + 2 * name.Length + 4);
        Bytes(1, 0x74, 0, 0, 4); // SQL_TSQL, TDS 7.4
        BVarChar(name); Bytes(11, 0, 0, 0);
    }

    public void ReturnStatus(int value) { buf.WriteByte(0x79); I32(value); }

    // Column types: 'i' int, 'l' bigint, 'b' bit, 'f' float, 'd' datetime, 's' nvarchar(4000),
    // 't' nvarchar(max), 'x' varbinary(max).
    public void Columns(IList<(string Name, char Type)> columns)
    {
        buf.WriteByte(0x81); U16(columns.Count);
        foreach (var (name, type) in columns)
        {
            I32(0); U16(0x09); // user type; nullable, updatable
            switch (type)
            {
                case 'i': Bytes(0x26, 4); break;
                case 'l': Bytes(0x26, 8); break;
                case 'b': Bytes(0x68, 1); break;
                case 'f': Bytes(0x6D, 8); break;
                case 'd': Bytes(0x6F, 8); break;
                case 's': buf.WriteByte(0xE7); U16(8000); buf.Write(Collation); break;
                case 't': buf.WriteByte(0xE7); U16(0xFFFF); buf.Write(Collation); break;
                case 'x': buf.WriteByte(0xA5); U16(0xFFFF); break;
            }
            BVarChar(name);
        }
    }

    public void Row(IList<(string Name, char Type)> columns, object[] values)
    {
        buf.WriteByte(0xD1);
        for (int i = 0; i < values.Length; i++)
        {
            object v = values[i];
            char type = columns[i].Type;
            if (v is DBNull)
            {
                if (type == 's') U16(0xFFFF); else if (type is 't' or 'x') I64(-1); else buf.WriteByte(0);
                continue;
            }
            switch (type)
            {
                case 'i': buf.WriteByte(4); I32(Convert.ToInt32(v)); break;
                case 'l': buf.WriteByte(8); I64(Convert.ToInt64(v)); break;
                case 'b': Bytes(1, (byte)(Convert.ToBoolean(v) ? 1 : 0)); break;
                case 'f': buf.WriteByte(8); buf.Write(BitConverter.GetBytes(Convert.ToDouble(v))); break;
                case 'd':
                    var t = (DateTime)v;
                    buf.WriteByte(8); I32((t.Date - Epoch).Days); I32((int)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3));
                    break;
                case 's':
                    byte[] s = Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                    U16(s.Length); buf.Write(s);
                    break;
                default: // PLP: total length, one chunk, terminator
                    byte[] d = v as byte[] ?? Encoding.Unicode.GetBytes(v.ToString());
                    I64(d.Length);
                    if (d.Length > 0) { I32(d.Length); buf.Write(d); }
                    I32(0);
                    break;
            }
        }
    }

    public static DateTime FromTdsDate(int days, int ticks) => Epoch.AddDays(days).AddMilliseconds(Math.Round(ticks / 0.3));

    // Every DONE but the last says more follows.
    public void Send(Stream net)
    {
        byte[] b = buf.ToArray();
        for (int i = 0; i < doneStatus.Count; i++)
            if (i < doneStatus.Count - 1) b[doneStatus[i]] |= 1; else b[doneStatus[i]] &= 0xFE;
        int packet = 0, start = 0;
        do
        {
            // Packets hold at most 4096 bytes whatever packet size the LOGIN7 asks for, and no
            // packet-size ENVCHANGE is sent, unlike SQL Server.
            int n = Math.Min(b.Length - start, 4088);
            bool last = start + n == b.Length;
            // The header's SPID bytes stay zero, where SQL Server puts the session's id.
            net.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)++packet, 0 });
            net.Write(b, start, n);
            start += n;
        } while (start < b.Length);
        net.Flush();
    }
}
