// Stands in for Microsoft SQL Server, which can't be had here: a small server that speaks SQL Server's wire
// protocol (TDS 7.4, as Mono's System.Data.SqlClient uses it) on 127.0.0.1 and hands each stored-procedure
// call and each transaction to PostgreSQL through Npgsql. Usage: dotnet SqlServer.dll PORT NPGSQL-CONNECTION.
//
// Calling convention: the call sp_X(@a, @b) runs the PostgreSQL function sp_x(a => ..., b => ...) (names in
// lower case). The values go as untyped text, so PostgreSQL converts them to the function's parameter types.
// - A function returning void gives nothing; one returning a single integer gives the return status (@RetVal).
// - Each refcursor it returns (a refcursor column, or SETOF refcursor) gives one result set.
// - An output parameter is an INOUT parameter of the function: the column of its name fills it (first row).
// - Otherwise its rows are the result set.
// Errors go back as ERROR tokens and the connection stays usable. BEGIN/COMMIT/ROLLBACK requests map to a
// PostgreSQL transaction on the connection; outside one, each call runs in a transaction of its own.
// Plain SQL batches are not served: the program sends none.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Threading;
using Npgsql;
using NpgsqlTypes;

namespace SqlServer
{
    /// <summary>
    /// One client connection: reads its TDS requests and answers them from PostgreSQL.
    /// </summary>
    public class TdsSession
    {
        /// <summary>
        /// A TDS data type: its code and, as the code needs, length, precision and scale.
        /// </summary>
        private class TdsType
        {
            public byte Code;
            public int Length;
            public byte Precision;
            public byte Scale;
        }

        /// <summary>SQL_Latin1_General_CP1_CI_AS, the collation of every string.</summary>
        private static readonly byte[] COLLATION = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private const int PACKET_SIZE = 4096;
        private static string s_strPgConnection;

        private readonly Stream m_stream;
        private readonly MemoryStream m_reply = new MemoryStream();
        private readonly BinaryWriter m_w;
        private NpgsqlConnection m_pg;
        private NpgsqlTransaction m_transaction;
        private long m_lTransactionId;

        public static void Main(string[] args)
        {
            s_strPgConnection = args[1];
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + args[0]);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(new TdsSession(client.GetStream()).Run) { IsBackground = true }.Start();
            }
        }

        private TdsSession(Stream stream)
        {
            m_stream = stream;
            m_w = new BinaryWriter(m_reply, Encoding.Unicode);
        }

        private void Run()
        {
            try
            {
                while (true)
                {
                    byte type;
                    byte status;
                    byte[] message = ReadMessage(out type, out status);
                    m_reply.SetLength(0);
                    try
                    {
                        // A pooled connection taken up again starts afresh, as on SQL Server.
                        if ((status & 0x08) != 0 && m_transaction != null)
                        {
                            // Only the open transaction is undone; SQL Server's reset also clears
                            // session state such as SET options and temporary tables, which this
                            // does not track.
                            m_transaction.Rollback();
                            m_transaction = null;
                        }
                        switch (type)
                        {
                            case 0x12: PreLogin(); break;
                            case 0x10: Login(); break;
                            case 0x03: Rpc(message); break;
                            case 0x0E: TransactionRequest(message); break;
                            case 0x06: Done(0xFD, 0x0020, 0, 0); break;
                            default: throw new NotSupportedException("TDS message type 0x" + type.ToString("X2") + " is not served.");
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("error: " + e.Message);
                        m_reply.SetLength(0);
                        PostgresException pe = e as PostgresException;
                        // Beyond a failed login and a missing function, every error goes out as
                        // number 50000, where SQL Server sends each error's own number.
                        Error(type == 0x10 ? 18456 : pe != null && pe.SqlState == "42883" ? 2812 : 50000, pe != null ? pe.MessageText : e.Message);
                        Done(type == 0x03 ? (byte)0xFE : (byte)0xFD, 0x0002, 0, 0);
                    }
                    Send();
                }
            }
            catch (EndOfStreamException)
            {
            }
            catch (IOException)
            {
            }
            finally
            {
                m_stream.Dispose();
                if (m_pg != null)
                {
                    m_pg.Dispose();
                }
            }
        }

        #region packets
        private byte[] ReadMessage(out byte type, out byte status)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            m_stream.ReadExactly(header);
            type = header[0];
            status = header[1];
            while (true)
            {
                byte[] payload = new byte[((header[2] << 8) | header[3]) - 8];
                m_stream.ReadExactly(payload);
                message.Write(payload);
                if ((header[1] & 0x01) != 0)
                {
                    return message.ToArray();
                }
                m_stream.ReadExactly(header);
            }
        }

        private void Send()
        {
            byte[] data = m_reply.ToArray();
            int offset = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(PACKET_SIZE - 8, data.Length - offset);
                bool last = offset + n == data.Length;
                m_stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id++, 0 });
                m_stream.Write(data, offset, n);
                offset += n;
            }
            while (offset < data.Length);
            m_stream.Flush();
        }
        #endregion

        #region requests
        private void PreLogin()
        {
            // VERSION, ENCRYPTION not supported (no TLS), INSTOPT, THREADID, MARS off.
            byte[][] options = { new byte[] { 16, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                m_w.Write(new byte[] { (byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length });
                offset += options[i].Length;
            }
            m_w.Write((byte)0xFF);
            foreach (byte[] option in options)
            {
                m_w.Write(option);
            }
        }

        /// <summary>
        /// The login record is never read: user, password and database are ignored and every login
        /// succeeds, whereas SQL Server checks credentials and refuses a bad login.
        /// </summary>
        private void Login()
        {
            m_pg = new NpgsqlConnection(s_strPgConnection);
            m_pg.Open();
            EnvChange(7, COLLATION, new byte[0]);
            string strProgram = "SQL Server stand-in";
            m_w.Write((byte)0xAD);
            m_w.Write((ushort)(1 + 4 + 1 + strProgram.Length * 2 + 4));
            m_w.Write(new byte[] { 1, 0x74, 0x00, 0x00, 0x04 });
            BVarChar(strProgram);
            m_w.Write(new byte[] { 16, 0, 0, 0 });
            Done(0xFD, 0, 0, 0);
        }

        private void TransactionRequest(byte[] message)
        {
            BinaryReader r = Reader(message);
            byte[] descriptor = BitConverter.GetBytes(m_lTransactionId);
            // Only begin, commit and rollback are served; SQL Server also takes save-point and
            // distributed requests, and the isolation level and name sent with a begin are ignored
            // here.
            switch (r.ReadUInt16())
            {
                case 5:
                    m_transaction = m_pg.BeginTransaction();
                    EnvChange(8, BitConverter.GetBytes(++m_lTransactionId), new byte[0]);
                    break;
                case 7:
                    m_transaction.Commit();
                    m_transaction = null;
                    EnvChange(9, new byte[0], descriptor);
                    break;
                case 8:
                    m_transaction.Rollback();
                    m_transaction = null;
                    EnvChange(10, new byte[0], descriptor);
                    break;
                default:
                    throw new NotSupportedException("This transaction request is not served.");
            }
            Done(0xFD, 0, 0, 0);
        }

        private void Rpc(byte[] message)
        {
            BinaryReader r = Reader(message);
            string strProcedure = Encoding.Unicode.GetString(r.ReadBytes(r.ReadUInt16() * 2));
            string strFunction = strProcedure.Split('.').Last().Trim('[', ']').ToLowerInvariant();
            r.ReadUInt16();
            List<string> names = new List<string>();
            List<string> values = new List<string>();
            Dictionary<string, TdsType> outputs = new Dictionary<string, TdsType>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                string strName = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2)).TrimStart('@').ToLowerInvariant();
                byte status = r.ReadByte();
                bool bOutput = (status & 0x01) != 0;
                TdsType type = ReadTypeInfo(r);
                string strValue = ReadValue(r, type);
                if ((status & 0x02) != 0)
                {
                    // A parameter left at its default: the function's default.
                    continue;
                }
                names.Add(strName);
                values.Add(strValue);
                if (bOutput)
                {
                    outputs[strName] = type;
                }
            }
            Console.WriteLine(strProcedure + "(" + string.Join(", ", names) + ")");

            string strReturnType = null;
            bool bReturnsSet = false;
            using (NpgsqlCommand look = new NpgsqlCommand("SELECT prorettype::regtype::text, proretset FROM pg_proc WHERE proname = $1 AND pg_function_is_visible(oid)", m_pg, m_transaction))
            {
                look.Parameters.Add(new NpgsqlParameter { Value = strFunction });
                using (NpgsqlDataReader reader = look.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        strReturnType = reader.GetString(0);
                        bReturnsSet = reader.GetBoolean(1);
                    }
                }
            }
            if (strReturnType == null)
            {
                Error(2812, "Could not find stored procedure '" + strProcedure + "'.");
                Done(0xFE, 0x0002, 0, 0);
                return;
            }

            NpgsqlTransaction transaction = m_transaction ?? m_pg.BeginTransaction();
            int iReturnStatus = 0;
            Dictionary<string, object> outputValues = new Dictionary<string, object>();
            try
            {
                NpgsqlCommand cmd = new NpgsqlCommand("SELECT * FROM " + Quote(strFunction) + "(" +
                    string.Join(", ", names.Select((n, i) => Quote(n) + " => $" + (i + 1))) + ")", m_pg, transaction);
                foreach (string strValue in values)
                {
                    cmd.Parameters.Add(new NpgsqlParameter { Value = (object)strValue ?? DBNull.Value, NpgsqlDbType = NpgsqlDbType.Unknown });
                }
                List<string> cursors = new List<string>();
                if (strReturnType == "void")
                {
                    cmd.ExecuteNonQuery();
                }
                else
                {
                    using (NpgsqlDataReader reader = cmd.ExecuteReader())
                    {
                        IEnumerable<int> columns = Enumerable.Range(0, reader.FieldCount);
                        if (!bReturnsSet && strReturnType == "integer" && reader.FieldCount == 1 && reader.GetName(0) == strFunction)
                        {
                            reader.Read();
                            iReturnStatus = reader.IsDBNull(0) ? 0 : reader.GetInt32(0);
                        }
                        else if (columns.Any(i => reader.GetDataTypeName(i) == "refcursor" || outputs.ContainsKey(reader.GetName(i))))
                        {
                            while (reader.Read())
                            {
                                foreach (int i in columns)
                                {
                                    if (reader.GetDataTypeName(i) == "refcursor")
                                    {
                                        cursors.Add(reader.GetString(i));
                                    }
                                    else if (outputs.ContainsKey(reader.GetName(i)) && !outputValues.ContainsKey(reader.GetName(i)))
                                    {
                                        outputValues[reader.GetName(i)] = reader.GetValue(i);
                                    }
                                }
                            }
                        }
                        else
                        {
                            ResultSet(reader);
                        }
                    }
                }
                foreach (string strCursor in cursors)
                {
                    using (NpgsqlCommand fetch = new NpgsqlCommand("FETCH ALL FROM " + Quote(strCursor), m_pg, transaction))
                    using (NpgsqlDataReader reader = fetch.ExecuteReader())
                    {
                        ResultSet(reader);
                    }
                }
                if (transaction != m_transaction)
                {
                    transaction.Commit();
                }
            }
            finally
            {
                if (transaction != m_transaction)
                {
                    transaction.Dispose();
                }
            }

            m_w.Write((byte)0x79);
            m_w.Write(iReturnStatus);
            int iOrdinal = 0;
            foreach (string strName in names)
            {
                if (outputs.ContainsKey(strName))
                {
                    TdsType type = OutputType(outputs[strName]);
                    object value;
                    outputValues.TryGetValue(strName, out value);
                    m_w.Write((byte)0xAC);
                    m_w.Write((ushort)iOrdinal);
                    BVarChar("@" + strName);
                    m_w.Write((byte)0x01);
                    m_w.Write(0);
                    m_w.Write((ushort)0x0001);
                    WriteTypeInfo(type);
                    WriteValue(type, value);
                }
                iOrdinal++;
            }
            Done(0xFE, 0, 0xE0, 0);
        }
        #endregion

        #region tokens
        private void ResultSet(NpgsqlDataReader reader)
        {
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] row = new object[reader.FieldCount];
                for (int i = 0; i < row.Length; i++)
                {
                    try
                    {
                        row[i] = reader.GetValue(i);
                    }
                    catch (OverflowException)
                    {
                        // A numeric with more digits than a decimal holds (a float parameter stored as numeric, such
                        // as a neutral colour's a* of 5.55e-14) goes rounded, as SQL Server's decimal columns keep a
                        // fixed scale. Npgsql's GetDouble goes through a decimal too and throws the same, so the value
                        // is read from its binary form: digit count, weight, sign, scale, then base-10000 digits.
                        byte[] raw = new byte[reader.GetBytes(i, 0, null, 0, 0)];
                        reader.GetBytes(i, 0, raw, 0, raw.Length);
                        int iDigits = raw[0] << 8 | raw[1];
                        string strDigits = string.Concat(Enumerable.Range(0, iDigits).Select(k => (raw[8 + 2 * k] << 8 | raw[9 + 2 * k]).ToString("D4")));
                        int iExponent = 4 * ((short)(raw[2] << 8 | raw[3]) - iDigits + 1);
                        row[i] = decimal.Parse((raw[4] == 0x40 ? "-" : "") + strDigits + "E" + iExponent, NumberStyles.Float, CultureInfo.InvariantCulture);
                    }
                }
                rows.Add(row);
            }
            if (reader.FieldCount == 0)
            {
                return;
            }
            TdsType[] types = new TdsType[reader.FieldCount];
            m_w.Write((byte)0x81);
            m_w.Write((ushort)reader.FieldCount);
            for (int i = 0; i < types.Length; i++)
            {
                types[i] = ColumnType(reader.GetFieldType(i), rows.Select(row => row[i]));
                m_w.Write(0);
                m_w.Write((ushort)0x0001);
                WriteTypeInfo(types[i]);
                BVarChar(reader.GetName(i));
            }
            foreach (object[] row in rows)
            {
                m_w.Write((byte)0xD1);
                for (int i = 0; i < types.Length; i++)
                {
                    WriteValue(types[i], row[i]);
                }
            }
            Done(0xFF, 0x0011, 0xC1, rows.Count);
        }

        private void Done(byte token, ushort status, ushort command, long lRows)
        {
            m_w.Write(token);
            m_w.Write(status);
            m_w.Write(command);
            m_w.Write(lRows);
        }

        private void Error(int iNumber, string strMessage)
        {
            strMessage = strMessage.Length > 4000 ? strMessage.Substring(0, 4000) : strMessage;
            string strServer = "127.0.0.1";
            m_w.Write((byte)0xAA);
            m_w.Write((ushort)(4 + 1 + 1 + 2 + strMessage.Length * 2 + 1 + strServer.Length * 2 + 1 + 4));
            m_w.Write(iNumber);
            m_w.Write((byte)1);
            // Severity is always 16 and state 1, where SQL Server sends the error's own class and
            // state.
            m_w.Write((byte)16);
            m_w.Write((ushort)strMessage.Length);
            m_w.Write(Encoding.Unicode.GetBytes(strMessage));
            BVarChar(strServer);
            // The procedure name is left empty and the line number written after it is 0; SQL
            // Server reports the procedure and line where the error arose.
            BVarChar("");
            m_w.Write(0);
        }

        private void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            m_w.Write((byte)0xE3);
            m_w.Write((ushort)(3 + newValue.Length + oldValue.Length));
            m_w.Write(type);
            m_w.Write((byte)newValue.Length);
            m_w.Write(newValue);
            m_w.Write((byte)oldValue.Length);
            m_w.Write(oldValue);
        }

        private void BVarChar(string str)
        {
            m_w.Write((byte)str.Length);
            m_w.Write(Encoding.Unicode.GetBytes(str));
        }
        #endregion

        #region types
        /// <summary>
        /// The TDS type of a PostgreSQL column from its .NET type; decimals take the largest scale of
        /// their values, strings and bytes go as nvarchar(max) and varbinary(max).
        /// </summary>
        private static TdsType ColumnType(Type type, IEnumerable<object> values)
        {
            switch (Type.GetTypeCode(type))
            {
                // smallint goes as tinyint, which the code reads with GetByte (PostgreSQL has no tinyint).
                case TypeCode.Int16: return new TdsType { Code = 0x26, Length = 1 };
                case TypeCode.Int32: return new TdsType { Code = 0x26, Length = 4 };
                case TypeCode.Int64: return new TdsType { Code = 0x26, Length = 8 };
                case TypeCode.Boolean: return new TdsType { Code = 0x68, Length = 1 };
                case TypeCode.Single: return new TdsType { Code = 0x6D, Length = 4 };
                case TypeCode.Double: return new TdsType { Code = 0x6D, Length = 8 };
                case TypeCode.DateTime: return new TdsType { Code = 0x6F, Length = 8 };
                case TypeCode.Decimal:
                    // Precision is always 38 and the scale is the largest among the values sent,
                    // so an empty result gives scale 0; SQL Server describes a column with its
                    // declared precision and scale.
                    byte scale = (byte)values.OfType<decimal>().Select(d => (decimal.GetBits(d)[3] >> 16) & 0xFF).DefaultIfEmpty(0).Max();
                    return new TdsType { Code = 0x6C, Length = 17, Precision = 38, Scale = scale };
            }
            if (type == typeof(Guid))
            {
                return new TdsType { Code = 0x24, Length = 16 };
            }
            // SQL Server describes a string or binary column by its declared type and length; here
            // every one is nvarchar(max) or varbinary(max), whatever PostgreSQL holds.
            return new TdsType { Code = type == typeof(byte[]) ? (byte)0xA5 : (byte)0xE7, Length = 0xFFFF };
        }

        /// <summary>
        /// The type an output parameter comes back in: its own, with strings, bytes and money in
        /// the forms that WriteValue writes.
        /// </summary>
        private static TdsType OutputType(TdsType type)
        {
            switch (type.Code)
            {
                // SQL Server returns an output parameter in its declared type; here character and
                // text types come back as nvarchar(max), binary as varbinary(max), and money as
                // decimal(38, 4).
                case 0xE7: case 0xA7: case 0xAF: case 0xEF: case 0x23: case 0x63:
                    return new TdsType { Code = 0xE7, Length = 0xFFFF };
                case 0xA5: case 0xAD: case 0x22:
                    return new TdsType { Code = 0xA5, Length = 0xFFFF };
                case 0x6E: case 0x6A:
                    return new TdsType { Code = 0x6C, Length = 17, Precision = 38, Scale = type.Code == 0x6E ? (byte)4 : type.Scale };
            }
            return type;
        }

        private void WriteTypeInfo(TdsType type)
        {
            m_w.Write(type.Code);
            switch (type.Code)
            {
                case 0x6C:
                    m_w.Write(new byte[] { 17, type.Precision, type.Scale });
                    break;
                case 0xE7:
                    m_w.Write((ushort)0xFFFF);
                    m_w.Write(COLLATION);
                    break;
                case 0xA5:
                    m_w.Write((ushort)0xFFFF);
                    break;
                default:
                    m_w.Write((byte)type.Length);
                    break;
            }
        }

        private void WriteValue(TdsType type, object value)
        {
            bool bNull = value == null || value is DBNull;
            if (type.Code == 0xE7 || type.Code == 0xA5)
            {
                // PLP: total length, one chunk, terminator.
                if (bNull)
                {
                    m_w.Write(ulong.MaxValue);
                    return;
                }
                byte[] bytes = value as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                m_w.Write((long)bytes.Length);
                if (bytes.Length > 0)
                {
                    m_w.Write(bytes.Length);
                    m_w.Write(bytes);
                }
                m_w.Write(0);
                return;
            }
            if (bNull)
            {
                m_w.Write((byte)0);
                return;
            }
            m_w.Write((byte)type.Length);
            switch (type.Code)
            {
                case 0x26:
                    m_w.Write(BitConverter.GetBytes(Convert.ToInt64(value)), 0, type.Length);
                    break;
                case 0x68:
                    m_w.Write(Convert.ToBoolean(value));
                    break;
                case 0x6D:
                    if (type.Length == 4)
                    {
                        m_w.Write(Convert.ToSingle(value));
                    }
                    else
                    {
                        m_w.Write(Convert.ToDouble(value));
                    }
                    break;
                case 0x6F:
                    TimeSpan since = Convert.ToDateTime(value) - new DateTime(1900, 1, 1);
                    int iDays = (int)Math.Floor(since.TotalDays);
                    m_w.Write(iDays);
                    m_w.Write((uint)Math.Round((since - TimeSpan.FromDays(iDays)).TotalMilliseconds * 0.3));
                    break;
                case 0x24:
                    m_w.Write((value is Guid ? (Guid)value : Guid.Parse(value.ToString())).ToByteArray());
                    break;
                case 0x6C:
                    decimal d = Math.Round(Convert.ToDecimal(value), type.Scale);
                    BigInteger magnitude = BigInteger.Parse(Math.Abs(d).ToString("F" + type.Scale, CultureInfo.InvariantCulture).Replace(".", ""));
                    byte[] digits = new byte[16];
                    magnitude.ToByteArray(true).CopyTo(digits, 0);
                    m_w.Write((byte)(d < 0 ? 0 : 1));
                    m_w.Write(digits);
                    break;
                default:
                    throw new NotSupportedException("Output type 0x" + type.Code.ToString("X2") + " is not served.");
            }
        }

        private static TdsType ReadTypeInfo(BinaryReader r)
        {
            TdsType type = new TdsType { Code = r.ReadByte() };
            switch (type.Code)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: case 0x24:
                    type.Length = r.ReadByte();
                    break;
                case 0x6C: case 0x6A:
                    type.Length = r.ReadByte();
                    type.Precision = r.ReadByte();
                    type.Scale = r.ReadByte();
                    break;
                case 0xE7: case 0xA7: case 0xAF: case 0xEF:
                    type.Length = r.ReadUInt16();
                    r.ReadBytes(5);
                    break;
                case 0xA5: case 0xAD:
                    type.Length = r.ReadUInt16();
                    break;
                case 0x22:
                    type.Length = r.ReadInt32();
                    break;
                case 0x23: case 0x63:
                    type.Length = r.ReadInt32();
                    r.ReadBytes(5);
                    break;
                default:
                    throw new NotSupportedException("Parameter type 0x" + type.Code.ToString("X2") + " is not served.");
            }
            return type;
        }

        /// <summary>
        /// Reads a parameter's value as the text PostgreSQL reads for it (null for NULL).
        /// </summary>
        private static string ReadValue(BinaryReader r, TdsType type)
        {
            byte[] b;
            switch (type.Code)
            {
                case 0xE7: case 0xA7: case 0xAF: case 0xEF: case 0xA5: case 0xAD:
                    b = type.Length == 0xFFFF ? ReadPlp(r) : ReadBytes(r, r.ReadUInt16(), 0xFFFF);
                    break;
                case 0x22: case 0x23: case 0x63:
                    b = ReadBytes(r, r.ReadInt32(), -1);
                    break;
                default:
                    b = ReadBytes(r, r.ReadByte(), 0);
                    break;
            }
            if (b == null)
            {
                return null;
            }
            CultureInfo inv = CultureInfo.InvariantCulture;
            switch (type.Code)
            {
                case 0xE7: case 0xEF: case 0x63:
                    return Encoding.Unicode.GetString(b);
                case 0xA7: case 0xAF: case 0x23:
                    return Encoding.Latin1.GetString(b);
                case 0xA5: case 0xAD: case 0x22:
                    return "\\x" + Convert.ToHexString(b);
                case 0x26:
                    return (b.Length == 1 ? b[0] : b.Length == 2 ? BitConverter.ToInt16(b) : b.Length == 4 ? BitConverter.ToInt32(b) : BitConverter.ToInt64(b)).ToString(inv);
                case 0x68:
                    return b[0] != 0 ? "1" : "0";
                case 0x6D:
                    return b.Length == 4 ? BitConverter.ToSingle(b).ToString("R", inv) : BitConverter.ToDouble(b).ToString("R", inv);
                case 0x6F:
                    DateTime time = b.Length == 4 ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2))
                        : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b)).AddMilliseconds(BitConverter.ToUInt32(b, 4) / 0.3);
                    return time.ToString("yyyy-MM-dd HH:mm:ss.fff", inv);
                case 0x6E:
                    return ((b.Length == 4 ? BitConverter.ToInt32(b) : ((long)BitConverter.ToInt32(b) << 32) | BitConverter.ToUInt32(b, 4)) / 10000m).ToString(inv);
                case 0x24:
                    return new Guid(b).ToString();
                default:
                    string digits = new BigInteger(b.AsSpan(1), true).ToString(inv).PadLeft(type.Scale + 1, '0');
                    return (b[0] == 0 ? "-" : "") + (type.Scale == 0 ? digits : digits.Insert(digits.Length - type.Scale, "."));
            }
        }

        private static byte[] ReadBytes(BinaryReader r, int iLength, int iNull)
        {
            return iLength == iNull ? null : r.ReadBytes(iLength);
        }

        private static byte[] ReadPlp(BinaryReader r)
        {
            if (r.ReadUInt64() == ulong.MaxValue)
            {
                return null;
            }
            MemoryStream bytes = new MemoryStream();
            for (int iChunk = r.ReadInt32(); iChunk > 0; iChunk = r.ReadInt32())
            {
                bytes.Write(r.ReadBytes(iChunk));
            }
            return bytes.ToArray();
        }
        #endregion

        /// <summary>
        /// A reader over a request, past its ALL_HEADERS.
        /// </summary>
        private static BinaryReader Reader(byte[] message)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(message));
            r.ReadBytes(BitConverter.ToInt32(message, 0));
            return r;
        }

        private static string Quote(string strName)
        {
            return "\"" + strName.Replace("\"", "\"\"") + "\"";
        }
    }
}
