// Stand-in for SQL Server: the TDS packets, the tokens of an answer and the values of a request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServer
{
    /// <summary>Reads requests and writes answers as TDS packets (an 8-byte header before each part).</summary>
    internal sealed class TdsStream
    {
        private readonly Stream stream;

        /// <summary>The size of an answer's packets, header included.</summary>
        public int PacketSize { get; set; } = 4096;

        public TdsStream(Stream stream) { this.stream = stream; }

        /// <summary>Reads one request, joining its packets; null when the client has gone.</summary>
        public byte[] Read(out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadExactly(header))
                    return null;
                type = header[0];
                byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadExactly(body))
                    return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                    return message.ToArray();
            }
        }

        private bool ReadExactly(byte[] buffer)
        {
            for (int read = 0, n; read < buffer.Length; read += n)
                if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0)
                    return false;
            return true;
        }

        /// <summary>Sends an answer (packet type 4), split at the packet size.</summary>
        public void Write(byte[] data)
        {
            int chunk = PacketSize - 8;
            byte id = 1;
            for (int offset = 0; offset == 0 || offset < data.Length; offset += chunk)
            {
                int length = Math.Min(chunk, data.Length - offset);
                bool last = offset + length >= data.Length;
                byte[] packet = new byte[8 + length];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((length + 8) >> 8);
                packet[3] = (byte)(length + 8);
                // Bytes 4 and 5, the session id, stay zero, whereas SQL Server puts the
                // connection's id there.
                packet[6] = id++;
                Array.Copy(data, offset, packet, 8, length);
                stream.Write(packet, 0, packet.Length);
            }
            stream.Flush();
        }
    }

    /// <summary>The kinds of column the answers use.</summary>
    internal enum ColumnKind { Int, BigInt, Float, Decimal, Bit, DateTime, Text, Binary }

    /// <summary>Writes the tokens of an answer (little-endian, as TDS has them).</summary>
    internal sealed class TokenWriter
    {
        // SQL_Latin1_General_CP1_CI_AS: LCID 0x0409, case-insensitive, sort id 52
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly DateTime Epoch = new DateTime(1900, 1, 1);

        private MemoryStream buffer = new MemoryStream();
        private BinaryWriter w;

        public TokenWriter() { w = new BinaryWriter(buffer, Encoding.Unicode); }

        public byte[] ToArray() => buffer.ToArray();

        /// <summary>Drops what was written.</summary>
        public void Clear()
        {
            buffer = new MemoryStream();
            w = new BinaryWriter(buffer, Encoding.Unicode);
        }

        private void BVarChar(string s)
        {
            w.Write((byte)s.Length);
            w.Write(Encoding.Unicode.GetBytes(s));
        }

        /// <summary>A token whose 2-byte length precedes its body.</summary>
        private void Sized(byte token, Action<TokenWriter> body)
        {
            TokenWriter inner = new TokenWriter();
            body(inner);
            byte[] bytes = inner.ToArray();
            w.Write(token);
            w.Write((ushort)bytes.Length);
            w.Write(bytes);
        }

        public void EnvChange(byte type, string newValue, string oldValue) =>
            Sized(0xE3, t => { t.w.Write(type); t.BVarChar(newValue); t.BVarChar(oldValue); });

        public void EnvChangeCollation() =>
            Sized(0xE3, t => { t.w.Write((byte)7); t.w.Write((byte)Collation.Length); t.w.Write(Collation); t.w.Write((byte)0); });

        public void LoginAck(string program) => Sized(0xAD, t =>
        {
            t.w.Write((byte)1);                            // T-SQL
            // TDS 7.4 is acknowledged whatever version the client asked for, whereas SQL Server
            // answers with the version it agrees to.
            t.w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4, high byte first
            t.BVarChar(program);
            t.w.Write(new byte[] { 16, 0, 0, 0 });
        });

        public void Error(int number, byte severity, string message) => Sized(0xAA, t =>
        {
            t.w.Write(number);
            t.w.Write((byte)1);
            t.w.Write(severity);
            t.w.Write((ushort)message.Length);
            t.w.Write(Encoding.Unicode.GetBytes(message));
            // The server name is fixed, the procedure name is empty and the line number is always
            // 1, where SQL Server reports the real ones.
            t.BVarChar("SqlServer");
            t.BVarChar("");
            t.w.Write(1);
        });

        /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF): status 1 more, 2 error, 0x10 count, 0x20 attention.</summary>
        public void Done(byte token, ushort status, long rowCount)
        {
            w.Write(token);
            w.Write(status);
            // The current-command field has one fixed value for every statement, while SQL Server
            // gives the code of the statement that finished.
            w.Write((ushort)0xC1);
            w.Write(rowCount);
        }

        public void ColumnMetadata(IList<string> names, IList<ColumnKind> kinds, IList<byte> scales)
        {
            w.Write((byte)0x81);
            w.Write((ushort)names.Count);
            for (int i = 0; i < names.Count; i++)
            {
                w.Write(0);             // user type
                // Every column carries only the nullable flag, without the updatable, identity or
                // other flags SQL Server sets from the table.
                w.Write((ushort)0x0001); // nullable
                switch (kinds[i])
                {
                    case ColumnKind.Int: w.Write(new byte[] { 0x26, 4 }); break;
                    case ColumnKind.BigInt: w.Write(new byte[] { 0x26, 8 }); break;
                    case ColumnKind.Float: w.Write(new byte[] { 0x6D, 8 }); break;
                    // Decimal columns always declare precision 38, where SQL Server reports each
                    // column's own precision.
                    case ColumnKind.Decimal: w.Write(new byte[] { 0x6A, 17, 38, scales[i] }); break;
                    case ColumnKind.Bit: w.Write(new byte[] { 0x68, 1 }); break;
                    case ColumnKind.DateTime: w.Write(new byte[] { 0x6F, 8 }); break;
                    // Text is always nvarchar(max) with one collation, and binary is always
                    // varbinary(max), where SQL Server reports each column's declared type and
                    // length.
                    case ColumnKind.Text: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); break;
                    case ColumnKind.Binary: w.Write((byte)0xA5); w.Write((ushort)0xFFFF); break;
                }
                BVarChar(names[i]);
            }
        }

        public void Row(object[] values, IList<ColumnKind> kinds, IList<byte> scales)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < values.Length; i++)
            {
                object v = values[i];
                if (v == null || v is DBNull)
                {
                    if (kinds[i] == ColumnKind.Text || kinds[i] == ColumnKind.Binary)
                        w.Write(ulong.MaxValue);
                    else
                        w.Write((byte)0);
                    continue;
                }
                switch (kinds[i])
                {
                    case ColumnKind.Int: w.Write((byte)4); w.Write(Convert.ToInt32(v)); break;
                    case ColumnKind.BigInt: w.Write((byte)8); w.Write(Convert.ToInt64(v)); break;
                    case ColumnKind.Float: w.Write((byte)8); w.Write(Convert.ToDouble(v)); break;
                    case ColumnKind.Bit: w.Write((byte)1); w.Write((byte)(Convert.ToBoolean(v) ? 1 : 0)); break;
                    case ColumnKind.Decimal:
                        BigInteger scaled = new BigInteger(Math.Round(Convert.ToDecimal(v) * (decimal)Math.Pow(10, scales[i])));
                        byte[] magnitude = new byte[16];
                        BigInteger.Abs(scaled).ToByteArray(true).CopyTo(magnitude, 0);
                        w.Write((byte)17);
                        w.Write((byte)(scaled.Sign < 0 ? 0 : 1));
                        w.Write(magnitude);
                        break;
                    case ColumnKind.DateTime:
                        DateTime d = v is DateTime dt ? dt : DateTime.Parse(v.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                        w.Write((byte)8);
                        w.Write((d.Date - Epoch).Days);
                        w.Write((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
                        break;
                    default:
                        byte[] bytes = v as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                        w.Write((ulong)bytes.Length);
                        if (bytes.Length > 0)
                        {
                            w.Write(bytes.Length);
                            w.Write(bytes);
                        }
                        w.Write(0);
                        break;
                }
            }
        }
    }

    /// <summary>Reads the fields and typed values of a request.</summary>
    internal sealed class RequestReader
    {
        private readonly byte[] data;
        public int Position;

        public RequestReader(byte[] data, int position = 0)
        {
            this.data = data;
            Position = position;
        }

        public bool AtEnd => Position >= data.Length;
        public byte Peek() => data[Position];
        public byte Byte() => data[Position++];
        public ushort UShort() { Position += 2; return BitConverter.ToUInt16(data, Position - 2); }
        public int Int() { Position += 4; return BitConverter.ToInt32(data, Position - 4); }
        public byte[] Bytes(int count) { byte[] b = new byte[count]; Array.Copy(data, Position, b, 0, count); Position += count; return b; }
        public string Chars(int count) => Encoding.Unicode.GetString(Bytes(count * 2));

        /// <summary>Skips ALL_HEADERS, which begins each batch and RPC request.</summary>
        public void SkipHeaders() => Position += BitConverter.ToInt32(data, Position);

        /// <summary>A value with its TYPE_INFO, as a client sends a parameter.</summary>
        public object Value()
        {
            byte type = Byte();
            switch (type)
            {
                case 0x26: // INTN
                case 0x68: // BITN
                case 0x6D: // FLTN
                case 0x6F: // DATETIMN
                case 0x24: // GUID
                    Byte();
                    byte length = Byte();
                    if (length == 0)
                        return null;
                    byte[] b = Bytes(length);
                    switch (type)
                    {
                        case 0x26: return length == 1 ? b[0] : length == 2 ? BitConverter.ToInt16(b, 0) : length == 4 ? BitConverter.ToInt32(b, 0) : (object)BitConverter.ToInt64(b, 0);
                        case 0x68: return b[0] != 0;
                        case 0x6D: return length == 4 ? BitConverter.ToSingle(b, 0) : (object)BitConverter.ToDouble(b, 0);
                        case 0x24: return new Guid(b).ToString();
                        default:
                            return length == 4
                                ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2))
                                : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) / 0.3));
                    }
                case 0x6A: // DECIMALN
                case 0x6C: // NUMERICN
                    Byte();
                    Byte();
                    byte scale = Byte();
                    byte size = Byte();
                    if (size == 0)
                        return null;
                    bool positive = Byte() == 1;
                    BigInteger mantissa = new BigInteger(Bytes(size - 1), true);
                    decimal value = (decimal)mantissa / (decimal)Math.Pow(10, scale);
                    return positive ? value : -value;
                case 0xE7: // NVARCHAR
                case 0xEF: // NCHAR
                case 0xA7: // BIGVARCHAR
                case 0xAF: // BIGCHAR
                case 0xA5: // BIGVARBINARY
                case 0xAD: // BIGBINARY
                    bool binary = type == 0xA5 || type == 0xAD;
                    ushort max = UShort();
                    if (!binary)
                        Position += 5; // collation
                    byte[] bytes = max == 0xFFFF ? PartiallyLengthPrefixed() : Sized();
                    if (bytes == null || binary)
                        return bytes;
                    // Single-byte strings are read as Latin-1 with their collation skipped, where
                    // SQL Server decodes them by the collation's code page.
                    return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(bytes) : Encoding.Latin1.GetString(bytes);
                default:
                    // Parameters of other types that SQL Server accepts, such as date, datetime2
                    // or money, throw here from within Rpc, outside Execute's catch, so Run logs
                    // the message and closes the connection.
                    throw new NotSupportedException($"parameter type 0x{type:X2} is not supported");
            }
        }

        private byte[] Sized()
        {
            ushort length = UShort();
            return length == 0xFFFF ? null : Bytes(length);
        }

        /// <summary>A (max) value: its whole length, then chunks until one of length 0.</summary>
        private byte[] PartiallyLengthPrefixed()
        {
            ulong total = BitConverter.ToUInt64(data, Position);
            Position += 8;
            if (total == ulong.MaxValue)
                return null;
            MemoryStream value = new MemoryStream();
            for (int chunk = Int(); chunk > 0; chunk = Int())
                value.Write(Bytes(chunk), 0, chunk);
            return value.ToArray();
        }
    }
}
