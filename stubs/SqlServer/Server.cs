// SQL Server stand-in: not SQL Server, a plain replacement so that this program and its tests run where
// SQL Server can't be had. It listens on 127.0.0.1, accepts one login, speaks the part of TDS that
// System.Data.SqlClient under Mono uses, and hands each batch to one in-memory SQLite database shared by
// all connections, after putting the few T-SQL forms that this program sends in SQLite's terms. It keeps
// the SYS.OBJECTS/SYS.SCHEMAS catalogue of procedures, views, functions and triggers without running them.
// Start: mono SqlServer.exe <port> <login> <password> [script to run at start]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

public class SqlServerStandIn
{
    const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
    static readonly Regex IfExists = new Regex(@"^\s*IF\s+EXISTS\s*(\((?>[^()]+|\((?<d>)|\)(?<-d>))*(?(d)(?!))\))\s*BEGIN\b(.*?)\bEND\s+ELSE\s+BEGIN\b(.*)\bEND\s*$", Options);
    static readonly Regex CreateObject = new Regex(@"^\s*CREATE\s+(PROCEDURE|PROC|VIEW|FUNCTION|TRIGGER)\s+(?:\[?\w+\]?\.)?\[?(\w+)\]?", Options);
    static readonly Regex DropObject = new Regex(@"^\s*DROP\s+(PROCEDURE|PROC|VIEW|FUNCTION|TRIGGER)\s+(?:\[?\w+\]?\.)?\[?(\w+)\]?\s*$", Options);
    static readonly Regex UpdateFrom = new Regex(@"\bUPDATE\s+(\w+)\s+SET\s+(.*?)\s+FROM\s+(\w+)\s+AS\s+\1\s+WHERE\b", Options);
    static readonly Regex Identity = new Regex(@"\bINT\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", Options);
    static readonly Regex StatementStart = new Regex(@"(?<=[^;(\s]\s*)\n(?=[ \t]*(SELECT|INSERT|UPDATE|DELETE|CREATE|DROP)\b)", Options);
    static readonly Dictionary<string, string> ObjectTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        { { "PROCEDURE", "P" }, { "PROC", "P" }, { "VIEW", "V" }, { "FUNCTION", "FN" }, { "TRIGGER", "TR" } };
    static readonly Encoding Unicode = Encoding.Unicode;

    readonly SqliteConnection db = new SqliteConnection("Data Source=:memory:");
    readonly string login, password;
    readonly TcpListener listener;

    public static void Main(string[] args)
    {
        SqlServerStandIn server = new SqlServerStandIn(int.Parse(args[0]), args[1], args[2], args.Length > 3 ? File.ReadAllText(args[3]) : null);
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + server.Port);
        server.Accept();
    }

    public SqlServerStandIn(int port, string login, string password, string script)
    {
        this.login = login;
        this.password = password;
        db.Open();
        Run(@"ATTACH DATABASE ':memory:' AS sys; CREATE TABLE sys.schemas (schema_id INT, name TEXT); INSERT INTO sys.schemas VALUES (1, 'dbo');
              CREATE TABLE sys.objects (name TEXT COLLATE NOCASE, schema_id INT, type TEXT);" + script, new SqliteParameter[0], new BinaryWriter(Stream.Null));
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
    }

    public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

    /// <summary>Serves connections on background threads until the process ends.</summary>
    public void Start()
    {
        new Thread(Accept) { IsBackground = true }.Start();
    }

    void Accept()
    {
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    void Serve(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
            try
            {
                while (true)
                    Send(stream, Answer(stream));
            }
            catch (IOException)
            {
            }
    }

    /// <summary>Reads one message and returns the tokens that answer it.</summary>
    byte[] Answer(Stream stream)
    {
        int type;
        byte[] data = Read(stream, out type);
        MemoryStream reply = new MemoryStream();
        BinaryWriter w = new BinaryWriter(reply);
        if (type == 0x12)
            w.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 0x10, 0, 0x10, 0, 0, 0, 2 });
        else if (type == 0x10)
            Login(data, w);
        else if (type == 0x06)
            Done(w, 0x20, 0);
        else
        {
            int at = BitConverter.ToInt32(data, 0);
            List<SqliteParameter> parameters = new List<SqliteParameter>();
            lock (db)
                try
                {
                    string sql = type == 0x01 ? Unicode.GetString(data, at, data.Length - at) : ReadRpc(data, at + 6, parameters);
                    int count = Run(sql, parameters.ToArray(), w);
                    Done(w, count < 0 ? 0 : 0x10, Math.Max(count, 0));
                }
                catch (Exception e)
                {
                    Error(w, e is SqlError ? ((SqlError)e).Number : 50000, 16, e.Message);
                }
        }
        return reply.ToArray();
    }

    void Login(byte[] data, BinaryWriter w)
    {
        string user = Unicode.GetString(data, BitConverter.ToUInt16(data, 40), BitConverter.ToUInt16(data, 42) * 2);
        byte[] secret = new byte[BitConverter.ToUInt16(data, 46) * 2];
        for (int i = 0; i < secret.Length; i++)
        {
            int b = data[BitConverter.ToUInt16(data, 44) + i] ^ 0xA5;
            secret[i] = (byte)((b >> 4) | (b << 4));
        }
        if (user != login || Unicode.GetString(secret) != password)
        {
            Error(w, 18456, 14, string.Format("Login failed for user '{0}'.", user));
            return;
        }
        w.Write(new byte[] { 0xE3, 8, 0, 7, 5, 9, 4, 0xD0, 0, 0x34, 0 });
        Token(w, 0xAD, t =>
        {
            t.Write(new byte[] { 1, 0x74, 0, 0, 4 });
            BVarChar(t, "SQL Server stand-in");
            t.Write(new byte[] { 0x10, 0, 0x10, 0 });
        });
        Done(w, 0, 0);
    }

    /// <summary>Reads an sp_executesql call: returns @stmt and adds the named parameters after @params.</summary>
    static string ReadRpc(byte[] data, int at, List<SqliteParameter> parameters)
    {
        string sql = null;
        for (int index = 0; at < data.Length; index++)
        {
            string name = Unicode.GetString(data, at + 1, data[at] * 2);
            at += 1 + data[at] * 2 + 1;
            byte type = data[at++];
            object value = null;
            int length;
            if (type == 0xE7 || type == 0xA7)
            {
                length = BitConverter.ToUInt16(data, at + 7);
                at += 9;
                if (length == 0xFFFF)
                    length = 0;
                else
                    value = (type == 0xE7 ? Unicode : Encoding.GetEncoding(1252)).GetString(data, at, length);
            }
            else if (type == 0x63)
            {
                length = BitConverter.ToInt32(data, at + 9);
                at += 13;
                value = Unicode.GetString(data, at, length);
            }
            else if (type == 0x26 || type == 0x6F)
            {
                length = data[at + 1];
                at += 2;
                if (length == 8 && type == 0x6F)
                    value = new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(data, at)).AddMilliseconds(BitConverter.ToUInt32(data, at + 4) * 10 / 3.0);
                else if (length > 0)
                    value = length == 8 ? BitConverter.ToInt64(data, at) : BitConverter.ToInt32(data, at);
            }
            else
                throw new NotSupportedException("Parameter type 0x" + type.ToString("X2"));
            at += length;
            if (index == 0)
                sql = (string)value;
            else if (index > 1)
                parameters.Add(new SqliteParameter(name, value ?? DBNull.Value));
        }
        return sql;
    }

    /// <summary>Runs a batch, writing its result sets; returns the rows it changed, or -1.</summary>
    int Run(string sql, SqliteParameter[] parameters, BinaryWriter w)
    {
        Match m = IfExists.Match(sql);
        if (m.Success)
            return Run(Query("SELECT EXISTS " + m.Groups[1].Value, parameters)[0][0].Equals(1L) ? m.Groups[2].Value : m.Groups[3].Value, parameters, w);

        m = CreateObject.Match(sql);
        if (m.Success)
        {
            SqliteParameter name = new SqliteParameter("@name", m.Groups[2].Value);
            if (Query("SELECT 1 FROM sys.objects WHERE name = @name", name).Count > 0)
                throw new SqlError(2714, string.Format("There is already an object named '{0}' in the database.", name.Value));
            Query("INSERT INTO sys.objects VALUES (@name, 1, @type)", name, new SqliteParameter("@type", ObjectTypes[m.Groups[1].Value]));
            return -1;
        }

        m = DropObject.Match(sql);
        if (m.Success)
        {
            if (Query("DELETE FROM sys.objects WHERE name = @name; SELECT changes()", new SqliteParameter("@name", m.Groups[2].Value))[0][0].Equals(0L))
                throw new SqlError(3701, string.Format("Cannot drop the {0} '{1}', because it does not exist or you do not have permission.",
                                                       ObjectTypes[m.Groups[1].Value] == "P" ? "procedure" : m.Groups[1].Value.ToLower(), m.Groups[2].Value));
            return -1;
        }

        sql = Identity.Replace(sql.Replace("@@IDENTITY", "last_insert_rowid()"), "INTEGER");
        sql = UpdateFrom.Replace(sql, u => string.Format("UPDATE {0} AS {1} SET {2} WHERE", u.Groups[3], u.Groups[1],
                                                         Regex.Replace(u.Groups[2].Value, @"\b" + u.Groups[1].Value + @"\.", "")));
        using (SqliteCommand command = new SqliteCommand(StatementStart.Replace(sql, ";\n"), db))
        {
            command.Parameters.AddRange(parameters);
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                do
                    if (reader.FieldCount > 0)
                        Rows(w, reader);
                while (reader.NextResult());
                return reader.RecordsAffected;
            }
        }
    }

    List<object[]> Query(string sql, params SqliteParameter[] parameters)
    {
        using (SqliteCommand command = new SqliteCommand(sql, db))
        {
            command.Parameters.AddRange(parameters);
            using (SqliteDataReader reader = command.ExecuteReader())
                return ReadRows(reader);
        }
    }

    static List<object[]> ReadRows(SqliteDataReader reader)
    {
        List<object[]> rows = new List<object[]>();
        while (reader.Read())
        {
            object[] row = new object[reader.FieldCount];
            reader.GetValues(row);
            rows.Add(row);
        }
        return rows;
    }

    /// <summary>Writes one result set: integer columns as int, all others as nvarchar.</summary>
    static void Rows(BinaryWriter w, SqliteDataReader reader)
    {
        List<object[]> rows = ReadRows(reader);
        bool[] integer = Enumerable.Range(0, reader.FieldCount).Select(i => rows.All(r => r[i] is DBNull || r[i] is long || r[i] is int)).ToArray();
        w.Write((byte)0x81);
        w.Write((ushort)reader.FieldCount);
        for (int i = 0; i < reader.FieldCount; i++)
        {
            w.Write(0);
            w.Write((ushort)9);
            w.Write(integer[i] ? new byte[] { 0x26, 4 } : new byte[] { 0xE7, 0x40, 0x1F, 9, 4, 0xD0, 0, 0x34 });
            BVarChar(w, reader.GetName(i));
        }
        foreach (object[] row in rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < row.Length; i++)
            {
                if (integer[i])
                    w.Write(row[i] is DBNull ? new byte[] { 0 } : new byte[] { 4 }.Concat(BitConverter.GetBytes(Convert.ToInt32(row[i]))).ToArray());
                else if (row[i] is DBNull)
                    w.Write(ushort.MaxValue);
                else
                {
                    byte[] text = Unicode.GetBytes(Convert.ToString(row[i], System.Globalization.CultureInfo.InvariantCulture));
                    w.Write((ushort)text.Length);
                    w.Write(text);
                }
            }
        }
        Done(w, 0x11, rows.Count);
    }

    static void Done(BinaryWriter w, int status, long count)
    {
        w.Write((byte)0xFD);
        w.Write((ushort)status);
        w.Write((ushort)0);
        w.Write(count);
    }

    static void Error(BinaryWriter w, int number, byte severity, string message)
    {
        Token(w, 0xAA, t =>
        {
            t.Write(number);
            t.Write((byte)1);
            t.Write(severity);
            t.Write((ushort)message.Length);
            t.Write(Unicode.GetBytes(message));
            t.Write((short)0);
            t.Write(1);
        });
        Done(w, 2, 0);
    }

    static void Token(BinaryWriter w, byte type, Action<BinaryWriter> body)
    {
        MemoryStream content = new MemoryStream();
        body(new BinaryWriter(content));
        w.Write(type);
        w.Write((ushort)content.Length);
        w.Write(content.ToArray());
    }

    static void BVarChar(BinaryWriter w, string text)
    {
        w.Write((byte)text.Length);
        w.Write(Unicode.GetBytes(text));
    }

    /// <summary>Reads one message, joining its packets; throws an IOException when the client has gone.</summary>
    static byte[] Read(Stream stream, out int type)
    {
        MemoryStream data = new MemoryStream();
        byte[] header = new byte[8];
        do
        {
            Fill(stream, header);
            byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
            Fill(stream, body);
            data.Write(body, 0, body.Length);
        } while ((header[1] & 1) == 0);
        type = header[0];
        return data.ToArray();
    }

    static void Fill(Stream stream, byte[] buffer)
    {
        for (int at = 0, n; at < buffer.Length; at += n)
            if ((n = stream.Read(buffer, at, buffer.Length - at)) == 0)
                throw new EndOfStreamException();
    }

    static void Send(Stream stream, byte[] tokens)
    {
        for (int at = 0, packet = 1; at < tokens.Length; packet++)
        {
            int n = Math.Min(4088, tokens.Length - at);
            stream.Write(new byte[] { 4, (byte)(at + n == tokens.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)packet, 0 }, 0, 8);
            stream.Write(tokens, at, n);
            at += n;
        }
    }

    class SqlError : Exception
    {
        public readonly int Number;

        public SqlError(int number, string message) : base(message)
        {
            Number = number;
        }
    }
}
