// Stand-in for SQL Server, not part of the product. It listens on localhost:1433 (IPv4 and IPv6
// loopback), speaks TDS 7.4 as far as System.Data.SqlClient uses it, and hands every statement on to
// PostgreSQL through Npgsql, logging in there with the TDS login's user, password and database.
// It translates only the T-SQL that the program and db/schema.sql use.
//   SqlServer                                   serve
//   SqlServer --apply FILE USER PASSWORD DB      run FILE's batches (split on GO) through the same path
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

static class Program
{
    public static string PgHost = Environment.GetEnvironmentVariable("STANDIN_PGHOST") ?? "localhost";

    static void Main(string[] args)
    {
        if (args.Length == 5 && args[0] == "--apply")
        {
            var session = new Session(null);
            session.Pg = new NpgsqlConnection(Session.PgConnect(args[2], args[3], args[4]));
            session.Pg.Open();
            foreach (var batch in Regex.Split(File.ReadAllText(args[1]), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (batch.Trim().Length == 0) continue;
                var sql = Translator.Translate(batch);
                if (Session.Guard(session.Pg, ref sql)) new NpgsqlCommand(sql, session.Pg).ExecuteNonQuery();
            }
            return;
        }
        foreach (var address in new[] { IPAddress.Loopback, IPAddress.IPv6Loopback })
        {
            var listener = new TcpListener(address, 1433);
            listener.Start();
            new Thread(() => { while (true) { var client = listener.AcceptTcpClient(); new Thread(() => new Session(client).Run()).Start(); } }).Start();
        }
        Console.WriteLine("SQL Server stand-in listening on localhost:1433");
    }
}

class Session
{
    const int PacketSize = 4096;
    readonly TcpClient client;
    readonly NetworkStream stream;
    public NpgsqlConnection Pg;

    public Session(TcpClient client)
    {
        this.client = client;
        if (client != null) { client.NoDelay = true; stream = client.GetStream(); }
    }

    public static string PgConnect(string user, string password, string database) =>
        new NpgsqlConnectionStringBuilder { Host = Program.PgHost, Username = user, Password = password, Database = database, Pooling = false }.ToString();

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, data) = ReadMessage();
                if (type < 0) break;
                var w = new TokenWriter();
                if (type == 0x12) { Send(PreLogin()); continue; }
                if (type == 0x10) { if (!Login(data, w)) { Send(w.ToArray()); break; } }
                else if (type == 0x01) Batch(data, w);
                else if (type == 0x03) Rpc(data, w);
                else if (type == 0x06) w.Done(0xFD, 0x20, 0, 0);
                else { w.Error(50000, 16, "Unsupported TDS packet type " + type); w.Done(0xFD, 0x02, 0, 0); }
                Send(w.ToArray());
            }
        }
        catch (Exception e) when (e is IOException || e is SocketException) { }
        catch (Exception e) { Console.WriteLine(e); }
        finally { Pg?.Dispose(); client.Close(); }
    }

    (int, byte[]) ReadMessage()
    {
        var body = new MemoryStream();
        var header = new byte[8];
        int type;
        while (true)
        {
            if (!ReadFull(header)) return (-1, null);
            type = header[0];
            var part = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadFull(part)) return (-1, null);
            body.Write(part);
            if ((header[1] & 0x01) != 0) return (type, body.ToArray());
        }
    }

    bool ReadFull(byte[] buffer)
    {
        for (int n = 0, r; n < buffer.Length; n += r)
            if ((r = stream.Read(buffer, n, buffer.Length - n)) == 0) return false;
        return true;
    }

    void Send(byte[] data)
    {
        byte id = 1;
        int offset = 0;
        do
        {
            int n = Math.Min(PacketSize - 8, data.Length - offset);
            bool last = offset + n == data.Length;
            var packet = new byte[n + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((n + 8) >> 8);
            packet[3] = (byte)(n + 8);
            packet[6] = id++;
            Array.Copy(data, offset, packet, 8, n);
            stream.Write(packet);
            offset += n;
        } while (offset < data.Length);
    }

    static byte[] PreLogin()
    {
        // VERSION, ENCRYPTION (not supported), INSTOPT, MARS (off), then the terminator.
        var options = new (byte token, byte[] value)[] {
            (0, new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (4, new byte[] { 0 }) };
        var result = new List<byte>();
        var values = new List<byte>();
        int offset = options.Length * 5 + 1;
        foreach (var (token, value) in options)
        {
            result.AddRange(new[] { token, (byte)((offset + values.Count) >> 8), (byte)(offset + values.Count), (byte)0, (byte)value.Length });
            values.AddRange(value);
        }
        result.Add(0xFF);
        result.AddRange(values);
        return result.ToArray();
    }

    bool Login(byte[] d, TokenWriter w)
    {
        string Field(int at, bool password = false)
        {
            int offset = BitConverter.ToUInt16(d, at), length = BitConverter.ToUInt16(d, at + 2) * 2;
            var bytes = d.Skip(offset).Take(length).ToArray();
            if (password)
                for (int i = 0; i < bytes.Length; i++) { int b = bytes[i] ^ 0xA5; bytes[i] = (byte)((b << 4 | b >> 4) & 0xFF); }
            return Encoding.Unicode.GetString(bytes);
        }
        string user = Field(40), database = Field(68);
        try
        {
            // An empty database name opens the PostgreSQL database named after the user, where SQL
            // Server would use the login's default database.
            Pg = new NpgsqlConnection(PgConnect(user, Field(44, true), database.Length > 0 ? database : user));
            Pg.Open();
        }
        catch (Exception e)
        {
            Console.WriteLine("login " + user + ": " + e.Message);
            w.Error(18456, 14, "Login failed for user '" + user + "'.");
            w.Done(0xFD, 0x02, 0, 0);
            return false;
        }
        var progName = Encoding.Unicode.GetBytes("Microsoft SQL Server");
        w.Byte(0xAD); w.UShort(1 + 4 + 1 + progName.Length + 4); w.Byte(1);
        w.Bytes(0x74, 0x00, 0x00, 0x04); w.Byte((byte)(progName.Length / 2)); w.Bytes(progName); w.Bytes(11, 0, 0x0C, 0x38);
        w.EnvChange(1, Pg.Database, "master");
        w.Byte(0xE3); w.UShort(1 + 1 + 5 + 1); w.Byte(7); w.Byte(5); w.Bytes(0x09, 0x04, 0xD0, 0x00, 0x34); w.Byte(0);
        // The packet size asked for at login is ignored and 4096 is always reported, where SQL
        // Server grants the client's requested size.
        w.EnvChange(4, PacketSize.ToString(), PacketSize.ToString());
        w.Done(0xFD, 0, 0, 0);
        return true;
    }

    static int SkipHeaders(byte[] d) => d.Length >= 4 ? BitConverter.ToInt32(d, 0) : 0;

    void Batch(byte[] d, TokenWriter w)
    {
        int start = SkipHeaders(d);
        Execute(Encoding.Unicode.GetString(d, start, d.Length - start), new List<NpgsqlParameter>(), false, w);
    }

    void Rpc(byte[] d, TokenWriter w)
    {
        var r = new Reader(d, SkipHeaders(d));
        int nameLength = r.UShort();
        string proc = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "?") : r.Unicode(nameLength);
        r.UShort();
        var values = new List<(string name, object value, NpgsqlDbType type)>();
        while (r.Position < d.Length) values.Add(r.Parameter());
        // Only sp_executesql runs. Any other procedure gets error 2812 here, where SQL Server
        // would run an existing procedure.
        if (proc.ToLowerInvariant() != "sp_executesql" || values.Count == 0)
        {
            w.Error(2812, 16, "Could not find stored procedure '" + proc + "'.");
            w.Done(0xFE, 0x02, 0, 0);
            return;
        }
        var parameters = values.Skip(2).Select(v => new NpgsqlParameter(v.name.TrimStart('@'), v.type) { Value = v.value ?? DBNull.Value }).ToList();
        Execute((string)values[0].value, parameters, true, w);
    }

    // "IF OBJECT_ID('name') IS [NOT] NULL statement": the statement runs only when the object is
    // missing (present). Returns whether sql is to be run.
    public static bool Guard(NpgsqlConnection pg, ref string sql)
    {
        var m = Regex.Match(sql, @"^\s*IF\s+OBJECT_ID\s*\(\s*'([^']*)'\s*\)\s+IS\s+(NOT\s+)?NULL\s+(.*)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        if (!m.Success) return true;
        var exists = new NpgsqlCommand("SELECT to_regclass(@name) IS NOT NULL", pg);
        exists.Parameters.AddWithValue("name", m.Groups[1].Value);
        sql = m.Groups[3].Value;
        return (bool)exists.ExecuteScalar() == m.Groups[2].Success;
    }

    void Execute(string tsql, List<NpgsqlParameter> parameters, bool rpc, TokenWriter w)
    {
        byte doneToken = rpc ? (byte)0xFF : (byte)0xFD;
        int mark = w.Length;
        try
        {
            var sql = Translator.Translate(tsql);
            ushort command = Translator.CommandCode(sql);
            (ushort status, ushort cmd, long count)? pending = null;
            if (Guard(Pg, ref sql))
            {
                var pgCommand = new NpgsqlCommand(sql, Pg);
                pgCommand.Parameters.AddRange(parameters.ToArray());
                using var reader = pgCommand.ExecuteReader();
                do
                {
                    if (pending != null) w.Done(doneToken, (ushort)(pending.Value.status | 0x01), pending.Value.cmd, pending.Value.count);
                    if (reader.FieldCount > 0)
                    {
                        var columns = w.ColumnMetadata(reader);
                        long rows = 0;
                        while (reader.Read()) { w.Row(reader, columns); rows++; }
                        pending = (0x10, 0xC1, rows);
                    }
                    else pending = command == 0 ? ((ushort)0, (ushort)0, 0L) : ((ushort)0x10, command, (long)reader.RecordsAffected);
                } while (reader.NextResult());
            }
            var last = pending ?? (0, 0, 0);
            w.Done(doneToken, last.status, last.cmd, last.count);
            if (rpc) { w.Byte(0x79); w.Int(0); w.Done(0xFE, 0, 0, 0); }
        }
        catch (Exception e) when (e is NpgsqlException || e is InvalidCastException || e is OverflowException || e is FormatException)
        {
            Console.WriteLine(e.Message + "\n  in: " + tsql);
            w.Truncate(mark);
            // Only a missing table maps to SQL Server's number 208. Every other caught failure is
            // 50000 at severity 16, whatever SQL Server would raise.
            w.Error(e is PostgresException p && p.SqlState == "42P01" ? 208 : 50000, 16, e is PostgresException pe ? pe.MessageText : e.Message);
            w.Done(rpc ? (byte)0xFE : (byte)0xFD, 0x02, 0, 0);
        }
    }
}

// Reads the values of an RPC request.
class Reader
{
    readonly byte[] d;
    public int Position;
    public Reader(byte[] d, int position) { this.d = d; Position = position; }
    public byte Byte() => d[Position++];
    public int UShort() { Position += 2; return BitConverter.ToUInt16(d, Position - 2); }
    public int Int() { Position += 4; return BitConverter.ToInt32(d, Position - 4); }
    public byte[] Take(int n) { Position += n; return d.Skip(Position - n).Take(n).ToArray(); }
    public string Unicode(int chars) => Encoding.Unicode.GetString(Take(chars * 2));

    public (string, object, NpgsqlDbType) Parameter()
    {
        string name = Unicode(Byte());
        Byte();
        byte type = Byte();
        switch (type)
        {
            case 0xE7: case 0xEF: case 0xA7: case 0xAF:
            {
                int max = UShort();
                Take(5);
                byte[] bytes;
                if (max == 0xFFFF)
                {
                    long total = BitConverter.ToInt64(Take(8));
                    if (total == -1) return (name, null, NpgsqlDbType.Unknown);
                    var plp = new MemoryStream();
                    for (int chunk; (chunk = Int()) > 0;) plp.Write(Take(chunk));
                    bytes = plp.ToArray();
                }
                else
                {
                    int length = UShort();
                    if (length == 0xFFFF) return (name, null, NpgsqlDbType.Unknown);
                    bytes = Take(length);
                }
                return (name, Text(type, bytes), NpgsqlDbType.Unknown);
            }
            case 0x63: case 0x23:
            {
                Int();
                Take(5);
                int length = Int();
                return (name, length < 0 ? null : Text(type, Take(length)), NpgsqlDbType.Unknown);
            }
            case 0x26: case 0x68: case 0x6D: case 0x6F:
            {
                Byte();
                var bytes = Take(Byte());
                var dbType = type == 0x68 ? NpgsqlDbType.Boolean : type == 0x6D ? NpgsqlDbType.Double : type == 0x6F ? NpgsqlDbType.Timestamp
                    : bytes.Length == 8 ? NpgsqlDbType.Bigint : NpgsqlDbType.Integer;
                if (bytes.Length == 0) return (name, null, dbType);
                object value = type == 0x68 ? bytes[0] != 0
                    : type == 0x6D ? (bytes.Length == 8 ? BitConverter.ToDouble(bytes) : BitConverter.ToSingle(bytes))
                    : type == 0x6F ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(bytes, 0)).AddTicks((long)Math.Round(BitConverter.ToUInt32(bytes, 4) * (TimeSpan.TicksPerSecond / 300.0)))
                    : bytes.Length switch { 1 => (int)bytes[0], 2 => (int)BitConverter.ToInt16(bytes), 4 => BitConverter.ToInt32(bytes), _ => (object)BitConverter.ToInt64(bytes) };
                return (name, value, dbType);
            }
            default:
                // Any other parameter type throws here. Rpc does not catch it, so Run logs it and
                // closes the connection, while SQL Server accepts such parameters.
                throw new FormatException("Unsupported parameter type 0x" + type.ToString("X2"));
        }
    }

    static string Text(byte type, byte[] bytes) => type == 0xE7 || type == 0xEF || type == 0x63 ? Encoding.Unicode.GetString(bytes) : Encoding.UTF8.GetString(bytes);
}

// Builds a token stream of a response.
class TokenWriter
{
    readonly MemoryStream m = new MemoryStream();
    public int Length => (int)m.Length;
    public void Truncate(int length) => m.SetLength(length);
    public byte[] ToArray() => m.ToArray();
    public void Byte(byte b) => m.WriteByte(b);
    public void Bytes(params byte[] b) => m.Write(b);
    public void UShort(int v) => Bytes(BitConverter.GetBytes((ushort)v));
    public void Int(int v) => Bytes(BitConverter.GetBytes(v));
    void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    public void EnvChange(byte type, string newValue, string oldValue)
    {
        Byte(0xE3); UShort(1 + 2 + (newValue.Length + oldValue.Length) * 2); Byte(type); BVarChar(newValue); BVarChar(oldValue);
    }

    public void Done(byte token, ushort status, ushort command, long count)
    {
        Byte(token); UShort(status); UShort(command); Bytes(BitConverter.GetBytes(count));
    }

    public void Error(int number, byte severity, string message)
    {
        var text = Encoding.Unicode.GetBytes(message);
        var server = Encoding.Unicode.GetBytes("localhost");
        Byte(0xAA); UShort(4 + 1 + 1 + 2 + text.Length + 1 + server.Length + 1 + 4);
        Int(number); Byte(1); Byte(severity);
        UShort(message.Length); Bytes(text); Byte((byte)(server.Length / 2)); Bytes(server); Byte(0); Int(1);
    }

    // SQL Server types: nvarchar(max), int (also for PostgreSQL's bigint of COUNT and SUM), bit,
    // float, datetime; anything else goes as text.
    public byte[] ColumnMetadata(NpgsqlDataReader reader)
    {
        var types = new byte[reader.FieldCount];
        Byte(0x81); UShort(types.Length);
        for (int i = 0; i < types.Length; i++)
        {
            var t = reader.GetFieldType(i);
            types[i] = t == typeof(int) || t == typeof(long) || t == typeof(short) ? (byte)0x26 : t == typeof(bool) ? (byte)0x68
                : t == typeof(double) || t == typeof(float) || t == typeof(decimal) ? (byte)0x6D : t == typeof(DateTime) ? (byte)0x6F : (byte)0xE7;
            Int(0); UShort(0x0001 | 0x0008); Byte(types[i]);
            if (types[i] == 0xE7) { UShort(0xFFFF); Bytes(0x09, 0x04, 0xD0, 0x00, 0x34); }
            else Byte(types[i] == 0x26 ? (byte)4 : types[i] == 0x68 ? (byte)1 : (byte)8);
            BVarChar(reader.GetName(i));
        }
        return types;
    }

    public void Row(NpgsqlDataReader reader, byte[] types)
    {
        Byte(0xD1);
        for (int i = 0; i < types.Length; i++)
        {
            bool isNull = reader.IsDBNull(i);
            switch (types[i])
            {
                case 0xE7:
                    if (isNull) { Bytes(BitConverter.GetBytes(-1L)); break; }
                    var text = Encoding.Unicode.GetBytes(Convert.ToString(reader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture));
                    Bytes(BitConverter.GetBytes((long)text.Length));
                    if (text.Length > 0) { Int(text.Length); Bytes(text); }
                    Int(0);
                    break;
                case 0x26:
                    // An integer outside the int range ends the batch with error 50000 here,
                    // whereas SQL Server sends bigint columns as 8-byte values.
                    if (isNull) Byte(0); else { Byte(4); Int(checked((int)Convert.ToInt64(reader.GetValue(i)))); }
                    break;
                case 0x68:
                    if (isNull) Byte(0); else { Byte(1); Byte(reader.GetBoolean(i) ? (byte)1 : (byte)0); }
                    break;
                case 0x6D:
                    if (isNull) Byte(0); else { Byte(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(reader.GetValue(i)))); }
                    break;
                default:
                    if (isNull) { Byte(0); break; }
                    long ticks = (long)Math.Round((reader.GetDateTime(i) - new DateTime(1900, 1, 1)).Ticks / (TimeSpan.TicksPerSecond / 300.0));
                    Byte(8); Int((int)(ticks / (300L * 86400))); Int((int)(ticks % (300L * 86400)));
                    break;
            }
        }
    }
}

// The T-SQL that the program and its schema use, in PostgreSQL's words.
static class Translator
{
    static readonly Dictionary<string, string> Types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
        { "nvarchar", "varchar" }, { "ntext", "text" }, { "datetime", "timestamp" }, { "bit", "boolean" }, { "float", "double precision" } };

    public static ushort CommandCode(string sql)
    {
        var first = Regex.Match(sql, @"\w+").Value.ToUpperInvariant();
        return first switch { "INSERT" => 0xC3, "DELETE" => 0xC4, "UPDATE" => 0xC5, _ => 0 };
    }

    public static string Translate(string sql)
    {
        var sb = new StringBuilder();
        string previous = "";
        int depth = 0, orderDepth = -1;
        bool descending = false;
        void EndOrderItem() { sb.Append(descending ? " NULLS LAST" : " NULLS FIRST"); descending = false; }
        for (int i = 0; i < sql.Length;)
        {
            char c = sql[i];
            if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < sql.Length && sql[i + 1] == '\''))
            {
                int start = c == '\'' ? i : i + 1, end = start + 1;
                while (end < sql.Length && !(sql[end] == '\'' && (end + 1 >= sql.Length || sql[end + 1] != '\''))) end += sql[end] == '\'' ? 2 : 1;
                sb.Append(sql, start, Math.Min(end + 1, sql.Length) - start);
                i = end + 1;
                previous = "'";
            }
            else if (c == '[')
            {
                int end = sql.IndexOf(']', i);
                var name = sql.Substring(i + 1, end - i - 1);
                sb.Append('"').Append(Regex.Replace(name, "[A-Z]", x => x.Value.ToLowerInvariant()).Replace("\"", "\"\"")).Append('"');
                i = end + 1;
                previous = name;
            }
            else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
            {
                int end = sql.IndexOf('\n', i);
                i = end < 0 ? sql.Length : end;
            }
            else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
            {
                int end = i;
                while (end < sql.Length && (char.IsLetterOrDigit(sql[end]) || sql[end] == '_' || sql[end] == '@' || sql[end] == '#' || sql[end] == '$')) end++;
                var word = sql.Substring(i, end - i);
                var upper = word.ToUpperInvariant();
                i = end;
                if (previous == "DELETE" && upper != "FROM") sb.Append("FROM ");
                if (previous == "INSERT" && upper != "INTO") sb.Append("INTO ");
                var max = Regex.Match(sql.Substring(i), @"^\s*\(\s*max\s*\)", RegexOptions.IgnoreCase);
                if (upper == "NVARCHAR" && max.Success) { sb.Append("text"); i += max.Length; }
                else if (Types.TryGetValue(word, out var type) && previous != ".") sb.Append(type);
                else sb.Append(word);
                if (orderDepth == depth && (upper == "DESC" || upper == "ASC")) descending = upper == "DESC";
                if (upper == "BY" && previous == "ORDER") orderDepth = depth;
                previous = upper;
            }
            else
            {
                if (orderDepth == depth && (c == ',' || c == ')' || c == ';')) { EndOrderItem(); if (c != ',') orderDepth = -1; }
                if (c == '(') depth++;
                if (c == ')') depth--;
                if (!char.IsWhiteSpace(c)) previous = c.ToString();
                sb.Append(c);
                i++;
            }
        }
        if (orderDepth >= 0)
        {
            var trimmed = sb.ToString().TrimEnd();
            sb.Clear().Append(trimmed);
            EndOrderItem();
        }
        return sb.ToString();
    }
}
