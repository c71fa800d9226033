// Stand-in for SQL Server: one client connection, from pre-login to its last request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using Microsoft.Data.Sqlite;

namespace SqlServer
{
    internal sealed class Session
    {
        private readonly TcpClient client;
        private readonly List<string> folders;
        private readonly TdsStream tds;
        private SqliteConnection db;

        public Session(TcpClient client, List<string> folders)
        {
            this.client = client;
            this.folders = folders;
            tds = new TdsStream(client.GetStream());
        }

        public void Run()
        {
            try
            {
                byte[] request;
                while ((request = tds.Read(out byte type)) != null)
                {
                    TokenWriter answer = new TokenWriter();
                    switch (type)
                    {
                        case 0x12: tds.Write(PreLogin()); continue;
                        case 0x10: Login(request, answer); break;
                        case 0x01: Batch(request, answer); break;
                        case 0x03: Rpc(request, answer); break;
                        case 0x06: answer.Done(0xFD, 0x20, 0); break; // attention: the answer was sent whole already
                        default:
                            answer.Error(50000, 16, $"request type 0x{type:X2} is not supported");
                            answer.Done(0xFD, 0x02, 0);
                            break;
                    }
                    tds.Write(answer.ToArray());
                }
            }
            catch (Exception e)
            {
                if (!(e is IOException))
                    Console.Error.WriteLine("connection closed: " + e.Message);
            }
            finally
            {
                db?.Dispose();
                client.Dispose();
            }
        }

        /// <summary>The pre-login answer: version, encryption not supported, no instance, no MARS.</summary>
        private static byte[] PreLogin()
        {
            byte[][] options = { new byte[] { 16, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            List<byte> head = new List<byte>(), body = new List<byte>();
            int offset = options.Length * 5 + 1;
            for (int token = 0; token < options.Length; token++)
            {
                int at = offset + body.Count;
                head.AddRange(new[] { (byte)token, (byte)(at >> 8), (byte)at, (byte)0, (byte)options[token].Length });
                body.AddRange(options[token]);
            }
            head.Add(0xFF);
            return head.Concat(body).ToArray();
        }

        /// <summary>LOGIN7: any user, password or integrated-security token is accepted; the database picks the script.</summary>
        private void Login(byte[] request, TokenWriter answer)
        {
            RequestReader r = new RequestReader(request, 68);
            int at = r.UShort(), length = r.UShort();
            string database = new RequestReader(request, at).Chars(length);
            string script = folders.Where(Directory.Exists)
                .SelectMany(f => Directory.GetFiles(f, "*.sql"))
                .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), database, StringComparison.OrdinalIgnoreCase));
            if (script == null)
            {
                answer.Error(4060, 11, $"Cannot open database \"{database}\" requested by the login: there is no {database}.sql. The login failed.");
                answer.Done(0xFD, 0x02, 0);
                return;
            }
            // Each connection loads its own copy, so connections never see each other's changes,
            // unlike SQL Server, where they share one database.
            db = new SqliteConnection("Data Source=:memory:");
            db.Open();
            using (SqliteCommand load = db.CreateCommand())
            {
                // If SQLite rejects the script, the exception reaches Run, which closes the
                // connection without the login error token SQL Server would send.
                load.CommandText = File.ReadAllText(script);
                load.ExecuteNonQuery();
            }
            int packetSize = BitConverter.ToInt32(request, 8);
            answer.EnvChange(1, database, "master");
            answer.EnvChangeCollation();
            answer.EnvChange(4, packetSize.ToString(), tds.PacketSize.ToString());
            answer.LoginAck("SQL Server stand-in (SQLite)");
            answer.Done(0xFD, 0x00, 0);
            tds.PacketSize = packetSize;
        }

        private void Batch(byte[] request, TokenWriter answer)
        {
            RequestReader r = new RequestReader(request);
            r.SkipHeaders();
            Execute(r.Chars((request.Length - r.Position) / 2), new Dictionary<string, object>(), answer, false);
        }

        /// <summary>sp_executesql (procedure id 10), or a procedure by name, which runs the view of that name.</summary>
        private void Rpc(byte[] request, TokenWriter answer)
        {
            RequestReader r = new RequestReader(request);
            r.SkipHeaders();
            ushort nameLength = r.UShort();
            string procedure = nameLength == 0xFFFF ? "#" + r.UShort() : r.Chars(nameLength);
            r.UShort(); // option flags
            List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
            while (!r.AtEnd && r.Peek() != 0xFF && r.Peek() != 0x80)
            {
                string name = r.Chars(r.Byte());
                r.Byte(); // status flags
                parameters.Add(new KeyValuePair<string, object>(name, r.Value()));
            }
            string sql;
            // Only procedure id 10 runs here; other special procedure ids, which SQL Server
            // answers, give error 2812.
            if (procedure == "#10" || procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                sql = (string)parameters[0].Value;
                // The declarations parameter is skipped, so values keep the types the client sent,
                // whereas SQL Server converts them to the declared types.
                parameters = parameters.Skip(2).ToList();
            }
            else if (procedure.StartsWith("#"))
            {
                answer.Error(2812, 16, $"procedure id {procedure.Substring(1)} is not supported");
                answer.Done(0xFE, 0x02, 0);
                return;
            }
            else
                sql = "SELECT * FROM \"" + procedure.Replace("\"", "\"\"") + "\"";
            Execute(sql, parameters.ToDictionary(p => p.Key, p => p.Value), answer, true);
        }

        /// <summary>Runs the SQL in SQLite and answers each result set, or SQLite's message as an error.</summary>
        private void Execute(string sql, Dictionary<string, object> parameters, TokenWriter answer, bool procedure)
        {
            byte done = procedure ? (byte)0xFF : (byte)0xFD, final = procedure ? (byte)0xFE : (byte)0xFD;
            try
            {
                using (SqliteCommand command = db.CreateCommand())
                {
                    command.CommandText = sql;
                    foreach (KeyValuePair<string, object> p in parameters)
                        command.Parameters.AddWithValue(p.Key, p.Value is decimal d ? (double)d : p.Value ?? DBNull.Value);
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        bool any = false;
                        do
                        {
                            if (reader.FieldCount == 0)
                                continue;
                            string[] names = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray();
                            string[] declared = Enumerable.Range(0, reader.FieldCount).Select(reader.GetDataTypeName).ToArray();
                            List<object[]> rows = new List<object[]>();
                            while (reader.Read())
                            {
                                object[] row = new object[reader.FieldCount];
                                reader.GetValues(row);
                                rows.Add(row);
                            }
                            // Column types are worked out for each result rather than fixed as on
                            // SQL Server: an INT column holding 3000000000 goes out as bigint, and
                            // the same column holding only small values goes out as int.
                            ColumnKind[] kinds = declared.Select((t, i) => Kind(t, rows.Select(row => row[i]).Where(v => !(v is DBNull)).ToList())).ToArray();
                            byte[] scales = kinds.Select((k, i) => k != ColumnKind.Decimal ? (byte)0
                                : (byte)rows.Where(row => !(row[i] is DBNull)).Select(row => (decimal.GetBits(Convert.ToDecimal(row[i]))[3] >> 16) & 0xFF).DefaultIfEmpty(0).Max()).ToArray();
                            answer.ColumnMetadata(names, kinds, scales);
                            foreach (object[] row in rows)
                                answer.Row(row, kinds, scales);
                            answer.Done(done, 0x11, rows.Count);
                            any = true;
                        }
                        while (reader.NextResult());
                        if (!any)
                            answer.Done(done, 0x11, Math.Max(reader.RecordsAffected, 0));
                    }
                }
                answer.Done(final, 0x00, 0);
            }
            catch (Exception e) when (e is SqliteException || e is FormatException || e is InvalidCastException || e is OverflowException || e is NotSupportedException)
            {
                // Result sets already written are dropped, so an error in a later statement hides
                // earlier results that SQL Server would already have sent.
                answer.Clear();
                answer.Error(50000, 16, e.Message);
                answer.Done(final, 0x02, 0);
            }
        }

        /// <summary>The column kind from SQLite's declared type (its affinity rules), or from the values where none is declared.</summary>
        private static ColumnKind Kind(string declared, List<object> values)
        {
            string t = (declared ?? "").ToUpperInvariant();
            if (t.Contains("BIT") || t.Contains("BOOL"))
                return ColumnKind.Bit;
            if (t.Contains("DATE") || t.Contains("TIME"))
                return ColumnKind.DateTime;
            if (t.Contains("INT"))
                return values.Select(Convert.ToInt64).Any(v => v < int.MinValue || v > int.MaxValue) ? ColumnKind.BigInt : ColumnKind.Int;
            if (t.Contains("CHAR") || t.Contains("CLOB") || t.Contains("TEXT"))
                return ColumnKind.Text;
            if (t.Contains("REAL") || t.Contains("FLOA") || t.Contains("DOUB"))
                return ColumnKind.Float;
            if (t.Contains("DEC") || t.Contains("NUM") || t.Contains("MONEY"))
                return ColumnKind.Decimal;
            object first = values.FirstOrDefault();
            return first is long ? Kind("INT", values) : first is double ? ColumnKind.Float : first is byte[] ? ColumnKind.Binary : ColumnKind.Text;
        }
    }
}
