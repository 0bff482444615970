// SQL Server stand-in (not SQL Server): SQL Server can't be had on these machines, so this small
// server listens on 127.0.0.1 and speaks just the part of Microsoft's TDS protocol that Mono's
// System.Data.SqlClient uses for the site's calls (no TLS, SQL batches, sp_executesql RPCs, INT,
// DATETIME and NVARCHAR values). Every statement runs on a SQLite database file through
// Microsoft.Data.Sqlite; rows, row counts and errors come from that database.
// Usage: SqlServerStandIn PORT DATABASE_FILE SCHEMA_FILE (the schema is run when the file is new).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Data.Sqlite;

class Program
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    static readonly DateTime Epoch = new DateTime(1900, 1, 1); // TDS DATETIME counts days from here
    const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff"; // GETDATE() and DATETIME parameters alike, so they compare as text
    static string database;

    static void Main(string[] args)
    {
        database = "Data Source=" + args[1];
        if (!File.Exists(args[1]))
            using (var sql = Open())
            {
                var cmd = sql.CreateCommand();
                // SQLite numbers its rows itself where SQL Server has IDENTITY columns
                cmd.CommandText = File.ReadAllText(args[2]).Replace("int IDENTITY(1,1)", "INTEGER");
                cmd.ExecuteNonQuery();
            }
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("SQL Server stand-in on 127.0.0.1," + args[0] + ", database " + args[1]);
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    static SqliteConnection Open()
    {
        var sql = new SqliteConnection(database);
        sql.Open();
        // GETDATE gives the local time as text in DateFormat, where SQL Server returns a datetime
        // value, so dates stored through it are text and compare as strings.
        sql.CreateFunction("GETDATE", () => DateTime.Now.ToString(DateFormat));
        return sql;
    }

    static void Serve(TcpClient client)
    {
        using (client)
        using (var sql = Open())
        {
            var stream = client.GetStream();
            try
            {
                while (true)
                {
                    var data = new MemoryStream();
                    int type = Read(stream, data);
                    var msg = data.ToArray();
                    var reply = new MemoryStream();
                    var w = new BinaryWriter(reply);
                    if (type == 0x12) // PRELOGIN: VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS
                        w.Write(new byte[] { 0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF,
                            15, 0, 0, 0, 0, 0, 2, 0, 0 });
                    else if (type == 0x10) // LOGIN7: collation, LOGINACK, DONE
                    {
                        Token(w, 0xE3, t => { t.Write((byte)7); t.Write((byte)5); t.Write(Collation); t.Write((byte)0); });
                        Token(w, 0xAD, t =>
                        {
                            t.Write((byte)1); t.Write(new byte[] { 0x74, 0, 0, 4 });
                            BVarChar(t, "SqlServerStandIn"); t.Write(new byte[] { 15, 0, 0, 0 });
                        });
                        Done(w, 0, 0, 0);
                    }
                    else if (type == 0x01) // SQL batch: ALL_HEADERS, then the statement
                    {
                        int p = BitConverter.ToInt32(msg, 0);
                        Run(sql, Encoding.Unicode.GetString(msg, p, msg.Length - p), new List<SqliteParameter>(), w);
                    }
                    else if (type == 0x03) // RPC sp_executesql: @stmt, @params, then the values
                        Rpc(sql, msg, w);
                    else
                        continue;
                    Send(stream, reply.ToArray());
                }
            }
            catch (Exception e)
            {
                if (!(e is IOException)) Console.Error.WriteLine(e.Message);
            }
        }
    }

    static int Read(Stream s, MemoryStream data)
    {
        var head = new byte[8];
        do
        {
            Fill(s, head);
            var body = new byte[(head[2] << 8 | head[3]) - 8];
            Fill(s, body);
            data.Write(body, 0, body.Length);
        } while ((head[1] & 1) == 0);
        return head[0];
    }

    static void Fill(Stream s, byte[] buffer)
    {
        for (int n = 0, r; n < buffer.Length; n += r)
            if ((r = s.Read(buffer, n, buffer.Length - n)) == 0) throw new EndOfStreamException();
    }

    static void Send(Stream s, byte[] reply)
    {
        const int size = 4096 - 8;
        for (int at = 0, id = 1; at == 0 || at < reply.Length; at += size, id++)
        {
            int n = Math.Min(size, reply.Length - at);
            var head = new byte[] { 4, (byte)(at + n >= reply.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id, 0 };
            s.Write(head, 0, 8);
            s.Write(reply, at, n);
        }
    }

    static void Rpc(SqliteConnection sql, byte[] m, BinaryWriter w)
    {
        int p = BitConverter.ToInt32(m, 0) + 6; // ALL_HEADERS, 0xFFFF, procedure id, option flags
        string statement = null;
        var parameters = new List<SqliteParameter>();
        for (int i = 0; p < m.Length; i++)
        {
            string name = Encoding.Unicode.GetString(m, p + 1, m[p] * 2);
            p += 1 + m[p] * 2 + 1;
            byte type = m[p++];
            object value = DBNull.Value;
            if (type == 0xE7)
            {
                p += 7;
                int n = BitConverter.ToUInt16(m, p);
                p += 2;
                if (n != 0xFFFF) { value = Encoding.Unicode.GetString(m, p, n); p += n; }
            }
            else if (type == 0x6F || type == 0x26)
            {
                int n = m[p + 1];
                p += 2;
                if (n == 8 && type == 0x6F)
                    value = Epoch.AddDays(BitConverter.ToInt32(m, p))
                        .AddMilliseconds(Math.Round(BitConverter.ToUInt32(m, p + 4) / 0.3))
                        .ToString(DateFormat);
                else if (n > 0)
                    value = n == 8 ? BitConverter.ToInt64(m, p) : n == 4 ? BitConverter.ToInt32(m, p) : n == 2 ? BitConverter.ToInt16(m, p) : m[p];
                p += n;
            }
            else
                throw new NotSupportedException("TDS type 0x" + type.ToString("X2"));
            if (i == 0) statement = (string)value;
            else if (i > 1) parameters.Add(new SqliteParameter(name, value));
        }
        Run(sql, statement, parameters, w);
    }

    static void Run(SqliteConnection sql, string statement, List<SqliteParameter> parameters, BinaryWriter w)
    {
        var result = new MemoryStream();
        var r = new BinaryWriter(result);
        try
        {
            var cmd = sql.CreateCommand();
            cmd.CommandText = statement;
            cmd.Parameters.AddRange(parameters);
            using (var reader = cmd.ExecuteReader())
            {
                if (reader.FieldCount == 0)
                {
                    Done(r, 0x10, 0xC3, reader.RecordsAffected);
                    return;
                }
                // COLMETADATA: INT, DATETIME or NVARCHAR, from the declared type, else the first value's type
                var types = new byte[reader.FieldCount];
                r.Write((byte)0x81);
                r.Write((ushort)types.Length);
                for (int i = 0; i < types.Length; i++)
                {
                    string declared = reader.GetDataTypeName(i).ToUpperInvariant();
                    types[i] = (byte)(declared.Contains("INT") ? 0x26 : declared.Contains("DATE") ? 0x6F : 0xE7);
                    r.Write(0); r.Write((ushort)9); r.Write(types[i]);
                    if (types[i] == 0xE7) { r.Write((ushort)8000); r.Write(Collation); }
                    else r.Write((byte)(types[i] == 0x26 ? 4 : 8));
                    BVarChar(r, reader.GetName(i));
                }
                int rows = 0;
                for (; reader.Read(); rows++)
                {
                    r.Write((byte)0xD1);
                    for (int i = 0; i < types.Length; i++)
                    {
                        object v = reader.GetValue(i);
                        if (v is DBNull)
                            r.Write(types[i] == 0xE7 ? new byte[] { 0xFF, 0xFF } : new byte[] { 0 });
                        else if (types[i] == 0x26) { r.Write((byte)4); r.Write(Convert.ToInt32(v)); }
                        else if (types[i] == 0x6F)
                        {
                            var d = Convert.ToDateTime(v, CultureInfo.InvariantCulture);
                            r.Write((byte)8);
                            r.Write((d.Date - Epoch).Days);
                            r.Write((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
                        }
                        else
                        {
                            var text = Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                            r.Write((ushort)text.Length); r.Write(text);
                        }
                    }
                }
                Done(r, 0x10, 0xC1, rows);
            }
        }
        catch (Exception e) when (e is SqliteException || e is FormatException || e is InvalidCastException || e is OverflowException)
        {
            result.SetLength(0);
            Token(r, 0xAA, t =>
            {
                // Every error goes out as number 50000, state 1 and class 16 with the SQLite
                // message, where SQL Server sends each error's own number and severity.
                t.Write(50000); t.Write((byte)1); t.Write((byte)16);
                t.Write((ushort)e.Message.Length); t.Write(Encoding.Unicode.GetBytes(e.Message));
                BVarChar(t, "SqlServerStandIn"); BVarChar(t, ""); t.Write(1);
            });
            Done(r, 0x02, 0, 0);
        }
        finally
        {
            w.Write(result.ToArray());
        }
    }

    static void Token(BinaryWriter w, byte token, Action<BinaryWriter> body)
    {
        var data = new MemoryStream();
        body(new BinaryWriter(data));
        w.Write(token); w.Write((ushort)data.Length); w.Write(data.ToArray());
    }

    static void BVarChar(BinaryWriter w, string text)
    {
        w.Write((byte)text.Length); w.Write(Encoding.Unicode.GetBytes(text));
    }

    static void Done(BinaryWriter w, ushort status, ushort command, long rows)
    {
        w.Write((byte)0xFD); w.Write(status); w.Write(command); w.Write(rows);
    }
}
