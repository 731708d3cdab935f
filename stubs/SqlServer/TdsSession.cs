// Stand-in for SQL Server: one client connection speaking TDS 7.4 without TLS
// (PRELOGIN, LOGIN7, SQL batches and RPC sp_executesql), answered from SQLite.
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public class TdsSession
    {
        private const int PacketSize = 4096;
        private const byte SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04, Attention = 0x06, Login7 = 0x10, PreLogin = 0x12;
        private const byte DoneToken = 0xFD, DoneProcToken = 0xFE, DoneInProcToken = 0xFF;
        private const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        private static readonly byte[] collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly DateTime baseDate = new DateTime(1900, 1, 1);

        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly SqliteConnection database;

        public TdsSession(TcpClient client, SqliteConnection database)
        {
            this.client = client;
            this.database = database;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte type;
                    byte[] message = ReadMessage(out type);
                    if (message == null) break;
                    // Other message types, such as transaction-manager requests, get no reply
                    // here, while SQL Server answers them.
                    switch (type)
                    {
                        case PreLogin: Send(PreLoginAnswer()); break;
                        case Login7: Send(LoginAnswer()); break;
                        case SqlBatch: Send(Execute(Encoding.Unicode.GetString(message, SkipHeaders(message), message.Length - SkipHeaders(message)), new Dictionary<string, object>(), DoneToken)); break;
                        case Rpc: Send(ExecuteRpc(message)); break;
                        case Attention: Send(Done(DoneToken, DoneAttention, 0, 0)); break;
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                client.Close();
            }
        }

        #region Packets

        private byte[] ReadMessage(out byte type)
        {
            type = 0;
            var message = new MemoryStream();
            var header = new byte[8];
            while (true)
            {
                if (!ReadExactly(header)) return null;
                type = header[0];
                var payload = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadExactly(payload)) return null;
                message.Write(payload, 0, payload.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        private bool ReadExactly(byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int count = stream.Read(buffer, read, buffer.Length - read);
                if (count == 0) return false;
                read += count;
            }
            return true;
        }

        private void Send(byte[] message)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int length = Math.Min(PacketSize - 8, message.Length - offset);
                bool last = offset + length == message.Length;
                var packet = new byte[length + 8];
                packet[0] = Reply;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                packet[6] = packetId++;
                Array.Copy(message, offset, packet, 8, length);
                stream.Write(packet, 0, packet.Length);
                offset += length;
            }
            while (offset < message.Length);
        }

        #endregion

        #region Login

        /// <summary>
        /// ENCRYPTION is answered as not supported, so clients that require encryption can't
        /// connect, unlike SQL Server, which offers TLS.
        /// </summary>
        private static byte[] PreLoginAnswer()
        {
            // options: VERSION, ENCRYPTION = NOT_SUP, INSTOPT, THREADID, MARS, then their data
            byte[][] data = { new byte[] { 16, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[0], new byte[] { 0x00 } };
            var w = new BinaryWriter(new MemoryStream());
            int offset = data.Length * 5 + 1;
            for (int i = 0; i < data.Length; i++)
            {
                w.Write((byte)i);
                w.Write(new[] { (byte)(offset >> 8), (byte)offset, (byte)(data[i].Length >> 8), (byte)data[i].Length });
                offset += data[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (byte[] option in data) w.Write(option);
            return ((MemoryStream)w.BaseStream).ToArray();
        }

        /// <summary>
        /// The LOGIN7 message is not read: any user and password are accepted, and the reply always
        /// names SvdsDB2, whatever database the client asked for.
        /// </summary>
        private static byte[] LoginAnswer()
        {
            var w = new BinaryWriter(new MemoryStream());
            WriteEnvChange(w, 1, BVarChar("SvdsDB2"), BVarChar("master"));
            WriteEnvChange(w, 7, new byte[] { 5 }.Concat(collation).ToArray(), new byte[] { 0 });
            // The packet size is fixed at 4096 instead of the size the client asks for.
            WriteEnvChange(w, 4, BVarChar(PacketSize.ToString()), BVarChar("4096"));

            byte[] name = BVarChar("Microsoft SQL Server");
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + name.Length + 4));
            w.Write((byte)1);
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            w.Write(name);
            w.Write(new byte[] { 16, 0, 0, 0 });
            w.Write(Done(DoneToken, 0, 0, 0));
            return ((MemoryStream)w.BaseStream).ToArray();
        }

        private static void WriteEnvChange(BinaryWriter w, byte type, byte[] newValue, byte[] oldValue)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + newValue.Length + oldValue.Length));
            w.Write(type);
            w.Write(newValue);
            w.Write(oldValue);
        }

        private static byte[] BVarChar(string text)
        {
            return new[] { (byte)text.Length }.Concat(Encoding.Unicode.GetBytes(text)).ToArray();
        }

        #endregion

        #region Requests

        // ALL_HEADERS: its first DWORD is its whole length
        private static int SkipHeaders(byte[] message)
        {
            return BitConverter.ToInt32(message, 0);
        }

        // sp_executesql: @stmt, @params, then the named values
        private byte[] ExecuteRpc(byte[] message)
        {
            // The procedure name or id is skipped, and every RPC is run as sp_executesql with its
            // first parameter as the SQL, whereas SQL Server runs the procedure named.
            var r = new BinaryReader(new MemoryStream(message, SkipHeaders(message), message.Length - SkipHeaders(message)));
            ushort nameLength = r.ReadUInt16();
            if (nameLength != 0xFFFF) r.ReadBytes(nameLength * 2); else r.ReadUInt16();
            r.ReadUInt16();

            var values = new List<KeyValuePair<string, object>>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                r.ReadByte();
                values.Add(new KeyValuePair<string, object>(name, ReadValue(r)));
            }

            var parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (var value in values.Skip(2)) parameters[value.Key] = value.Value;
            return Execute((string)values[0].Value, parameters, DoneProcToken);
        }

        private static object ReadValue(BinaryReader r)
        {
            byte type = r.ReadByte();
            switch (type)
            {
                // Only these parameter types are read and any other throws, though SQL Server
                // takes more, such as decimal, uniqueidentifier and datetime2.
                case 0x26: case 0x68: case 0x6F: case 0x6D: // INTN, BITN, DATETIMN, FLTN
                    r.ReadByte();
                    byte length = r.ReadByte();
                    if (length == 0) return DBNull.Value;
                    byte[] data = r.ReadBytes(length);
                    if (type == 0x6F) return SqlTranslator.FormatDateTime(ToDateTime(data));
                    if (type == 0x6D) return length == 4 ? BitConverter.ToSingle(data, 0) : BitConverter.ToDouble(data, 0);
                    return length == 1 ? data[0] : length == 2 ? BitConverter.ToInt16(data, 0) : length == 4 ? BitConverter.ToInt32(data, 0) : BitConverter.ToInt64(data, 0);
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD: // var/char, n-, binary
                    ushort maxLength = r.ReadUInt16();
                    if (type != 0xA5 && type != 0xAD) r.ReadBytes(5);
                    byte[] bytes = maxLength == 0xFFFF ? ReadPlp(r) : ReadLength(r, r.ReadUInt16(), 0xFFFF);
                    return Decode(type, bytes);
                case 0x23: case 0x63: case 0x22: // TEXT, NTEXT, IMAGE
                    r.ReadInt32();
                    if (type != 0x22) r.ReadBytes(5);
                    return Decode(type, ReadLength(r, r.ReadUInt32(), 0xFFFFFFFF));
                default:
                    throw new NotSupportedException(string.Format("Parameter type 0x{0:X2} is not supported.", type));
            }
        }

        private static byte[] ReadLength(BinaryReader r, uint length, uint nullLength)
        {
            return length == nullLength ? null : r.ReadBytes((int)length);
        }

        private static byte[] ReadPlp(BinaryReader r)
        {
            if (r.ReadUInt64() == ulong.MaxValue) return null;
            var data = new MemoryStream();
            for (uint chunk = r.ReadUInt32(); chunk != 0; chunk = r.ReadUInt32()) data.Write(r.ReadBytes((int)chunk), 0, (int)chunk);
            return data.ToArray();
        }

        private static object Decode(byte type, byte[] bytes)
        {
            if (bytes == null) return DBNull.Value;
            switch (type)
            {
                case 0xE7: case 0xEF: case 0x63: return Encoding.Unicode.GetString(bytes);
                // varchar text is decoded as Latin-1 whatever collation the client sent; SQL
                // Server uses the code page of the collation.
                case 0xA7: case 0xAF: case 0x23: return Encoding.Latin1.GetString(bytes);
                default: return bytes;
            }
        }

        private byte[] Execute(string sql, Dictionary<string, object> parameters, byte doneToken)
        {
            var w = new BinaryWriter(new MemoryStream());
            byte inner = doneToken == DoneToken ? DoneToken : DoneInProcToken;
            try
            {
                lock (database)
                {
                    sql = SqlTranslator.Translate(sql);
                    SqlTranslator.ConvertInsertedValues(database, sql, parameters);
                    using var command = database.CreateCommand();
                    command.CommandText = sql;
                    foreach (var parameter in parameters) command.Parameters.AddWithValue(parameter.Key, parameter.Value);

                    bool results = false;
                    using (var reader = command.ExecuteReader())
                    {
                        do
                        {
                            if (reader.FieldCount == 0) continue;
                            results = true;
                            int rows = WriteResult(w, reader);
                            w.Write(Done(inner, DoneMore | DoneCount, 0xC1, rows));
                        }
                        while (reader.NextResult());
                        if (!results) w.Write(Done(inner, DoneMore | DoneCount, 0xC3, Math.Max(reader.RecordsAffected, 0)));
                    }
                }
                w.Write(Done(doneToken, 0, 0, 0));
            }
            catch (Exception exception) when (exception is SqliteException || exception is FormatException || exception is InvalidOperationException)
            {
                Console.Error.WriteLine("{0}\n  in: {1}", exception.Message, sql);
                WriteError(w, exception.Message);
                w.Write(Done(doneToken, DoneError, 0, 0));
            }
            return ((MemoryStream)w.BaseStream).ToArray();
        }

        #endregion

        #region Results

        private static int WriteResult(BinaryWriter w, SqliteDataReader reader)
        {
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }

            var kinds = new char[reader.FieldCount];
            w.Write((byte)0x81);
            w.Write((ushort)reader.FieldCount);
            // Column types come from SQLite's declared type or the first non-null value, and text
            // and binary always go out as nvarchar(max) and varbinary(max), not the declared SQL
            // Server types.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                kinds[i] = ColumnKind(reader, i, rows);
                w.Write(0);
                w.Write((ushort)0x0001);
                switch (kinds[i])
                {
                    case 'b': w.Write(new byte[] { 0x68, 1 }); break;
                    case 'i': w.Write(new byte[] { 0x26, 4 }); break;
                    case 'l': w.Write(new byte[] { 0x26, 8 }); break;
                    case 'd': w.Write(new byte[] { 0x6F, 8 }); break;
                    case 'f': w.Write(new byte[] { 0x6D, 8 }); break;
                    case 'x': w.Write(new byte[] { 0xA5, 0xFF, 0xFF }); break;
                    default: w.Write(new byte[] { 0xE7, 0xFF, 0xFF }); w.Write(collation); break;
                }
                w.Write(BVarChar(reader.GetName(i)));
            }

            foreach (object[] row in rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < row.Length; i++) WriteValue(w, kinds[i], row[i]);
            }
            return rows.Count;
        }

        private static char ColumnKind(SqliteDataReader reader, int index, List<object[]> rows)
        {
            string declared = null;
            try { declared = reader.GetDataTypeName(index); } catch (InvalidOperationException) { }
            object sample = rows.Select(row => row[index]).FirstOrDefault(value => !(value is DBNull));
            char kind = declared != null && declared != "INTEGER" && declared != "TEXT" && declared != "BLOB" && declared != "REAL"
                ? SqlTranslator.Kind(declared)
                : sample is long ? 'i' : sample is double ? 'f' : sample is byte[] ? 'x' : declared == "INTEGER" ? 'i' : 's';
            if (kind == 'i' && ((declared ?? "").ToLowerInvariant().Contains("bigint")
                || rows.Any(row => row[index] is long value && (value > int.MaxValue || value < int.MinValue))))
            {
                kind = 'l';
            }
            return kind;
        }

        private static void WriteValue(BinaryWriter w, char kind, object value)
        {
            bool isNull = value is DBNull || value == null;
            switch (kind)
            {
                case 'b': case 'i': case 'l': case 'd': case 'f':
                    if (isNull) { w.Write((byte)0); return; }
                    byte[] data = kind == 'b' ? new[] { (byte)(Convert.ToInt64(SqlTranslator.ToColumnType(value, "bit")) != 0 ? 1 : 0) }
                                : kind == 'i' ? BitConverter.GetBytes(Convert.ToInt32(value))
                                : kind == 'l' ? BitConverter.GetBytes(Convert.ToInt64(value))
                                : kind == 'f' ? BitConverter.GetBytes(Convert.ToDouble(value))
                                : FromDateTime(DateTime.Parse(Convert.ToString(value), System.Globalization.CultureInfo.InvariantCulture));
                    w.Write((byte)data.Length);
                    w.Write(data);
                    return;
                default:
                    if (isNull) { w.Write(ulong.MaxValue); return; }
                    byte[] bytes = kind == 'x' ? (value as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(value)))
                                               : Encoding.Unicode.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                    w.Write((ulong)bytes.Length);
                    if (bytes.Length > 0)
                    {
                        w.Write(bytes.Length);
                        w.Write(bytes);
                    }
                    w.Write(0);
                    return;
            }
        }

        private static DateTime ToDateTime(byte[] data)
        {
            return baseDate.AddDays(BitConverter.ToInt32(data, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(data, 4) * 10 / 3.0));
        }

        private static byte[] FromDateTime(DateTime value)
        {
            int days = (value.Date - baseDate).Days;
            uint ticks = (uint)Math.Round(value.TimeOfDay.TotalMilliseconds * 3 / 10);
            return BitConverter.GetBytes(days).Concat(BitConverter.GetBytes(ticks)).ToArray();
        }

        private static byte[] Done(byte token, ushort status, ushort command, long rows)
        {
            var w = new BinaryWriter(new MemoryStream());
            w.Write(token);
            w.Write(status);
            w.Write(command);
            w.Write(rows);
            return ((MemoryStream)w.BaseStream).ToArray();
        }

        private static void WriteError(BinaryWriter w, string message)
        {
            byte[] text = Encoding.Unicode.GetBytes(message);
            byte[] server = BVarChar("SqlServer");
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + text.Length + server.Length + 1 + 4));
            // Every error has number 50000, state 1 and severity 16 with SQLite's message, unlike
            // SQL Server's specific error numbers.
            w.Write(50000);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)message.Length);
            w.Write(text);
            w.Write(server);
            w.Write((byte)0);
            w.Write(1);
        }

        #endregion
    }
}
