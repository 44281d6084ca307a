// Stands in for SQL Server's wire format (TDS 7.4): reads request fields and RPC parameters, writes
// the response tokens (column metadata, rows, return values, errors, environment changes, DONE).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text;

namespace StandIn.SqlServer
{
    /// <summary>One parameter of a call: name without '@', CLR type of its TDS type, value (null = NULL).</summary>
    public sealed class Param
    {
        public string Name;
        public Type Type;
        public object Value;
        public bool Output;
    }

    /// <summary>A result set: column names and types, rows of values (null = NULL).</summary>
    public sealed class ResultSet
    {
        public readonly List<string> Names = new List<string>();
        public readonly List<Type> Types = new List<Type>();
        public readonly List<object[]> Rows = new List<object[]>();

        /// <summary>The least scale of the decimal columns (that of their column declaration).</summary>
        public int Scale;

        public ResultSet Column(string name, Type type)
        {
            Names.Add(name);
            Types.Add(type);
            return this;
        }
    }

    /// <summary>An error with SQL Server's number; the session sends it as an ERROR token.</summary>
    public sealed class SqlError : Exception
    {
        public readonly int Number;

        public SqlError(int number, string message) : base(message)
        {
            Number = number;
        }
    }

    sealed class TdsReader
    {
        static readonly DateTime Base1900 = new DateTime(1900, 1, 1);
        readonly byte[] b;
        public int Pos;

        public TdsReader(byte[] data, int pos)
        {
            b = data;
            Pos = pos;
        }

        public bool End => Pos >= b.Length;
        public int Length => b.Length;
        public byte Byte() => b[Pos++];
        public ushort UShort() { Pos += 2; return BitConverter.ToUInt16(b, Pos - 2); }
        public int Int() { Pos += 4; return BitConverter.ToInt32(b, Pos - 4); }
        public long Long() { Pos += 8; return BitConverter.ToInt64(b, Pos - 8); }

        public byte[] Bytes(int n)
        {
            var r = new byte[n];
            Buffer.BlockCopy(b, Pos, r, 0, n);
            Pos += n;
            return r;
        }

        public string Unicode(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
        public string BVarChar() => Unicode(Byte());
        public void SkipAllHeaders()
        {
            int length = Int();
            Pos += length - 4;
        }

        /// <summary>Reads one RPC parameter: name, status, TYPE_INFO and value.</summary>
        public Param Param()
        {
            var p = new Param { Name = BVarChar().TrimStart('@').Trim() };
            p.Output = (Byte() & 1) != 0;
            p.Value = TypeInfo(Byte(), out p.Type)();
            return p;
        }

        /// <summary>Reads a TYPE_INFO; the function returned reads one value of that type.</summary>
        public Func<object> TypeInfo(byte t, out Type type)
        {
            switch (t)
            {
                case 0x30: type = typeof(byte); return () => Byte();
                case 0x32: type = typeof(bool); return () => Byte() != 0;
                case 0x34: type = typeof(short); return () => (short)UShort();
                case 0x38: type = typeof(int); return () => Int();
                case 0x7F: type = typeof(long); return () => Long();
                case 0x3E: type = typeof(double); return () => BitConverter.Int64BitsToDouble(Long());
                case 0x3D: type = typeof(DateTime); return () => DateTimeValue(8);
                case 0x26: type = IntType(Byte()); return () => Sized(n => IntValue(n));
                case 0x68: Byte(); type = typeof(bool); return () => Sized(n => Byte() != 0);
                case 0x6D: type = Byte() == 4 ? typeof(float) : typeof(double); return () => Sized(n => n == 4 ? (object)BitConverter.ToSingle(Bytes(4), 0) : BitConverter.Int64BitsToDouble(Long()));
                case 0x6E: Byte(); type = typeof(decimal); return () => Sized(n => n == 4 ? Int() / 10000m : (((long)Int() << 32) | (uint)Int()) / 10000m);
                case 0x6F: Byte(); type = typeof(DateTime); return () => Sized(DateTimeValue);
                case 0x24: Byte(); type = typeof(Guid); return () => Sized(n => new Guid(Bytes(16)));
                case 0x6A:
                case 0x6C:
                    {
                        Byte(); Byte();
                        int scale = Byte();
                        type = typeof(decimal);
                        return () => Sized(n => { bool positive = Byte() == 1; return Decimal(Bytes(n - 1), positive, scale); });
                    }
                case 0x28: type = typeof(DateTime); return () => Sized(n => new DateTime(1, 1, 1).AddDays(Date3()));
                case 0x2A:
                    {
                        int scale = Byte();
                        type = typeof(DateTime);
                        return () => Sized(n => { long time = Time(n - 3, scale); return new DateTime(1, 1, 1).AddDays(Date3()).AddTicks(time); });
                    }
                case 0xE7:
                case 0xEF:
                case 0xA7:
                case 0xAF:
                    {
                        bool unicode = t == 0xE7 || t == 0xEF;
                        int max = UShort();
                        Pos += 5;
                        type = typeof(string);
                        return () =>
                        {
                            byte[] data = max == 0xFFFF ? Plp() : UShortBytes();
                            return data == null ? null : unicode ? Encoding.Unicode.GetString(data) : Encoding.GetEncoding(28591).GetString(data);
                        };
                    }
                case 0xA5:
                case 0xAD:
                    {
                        type = typeof(byte[]);
                        bool plp = UShort() == 0xFFFF;
                        return () => plp ? Plp() : UShortBytes();
                    }
                case 0xF1:
                    {
                        if (Byte() != 0) { BVarChar(); BVarChar(); Unicode(UShort()); }
                        type = typeof(string);
                        return () => Plp() is byte[] data ? Encoding.Unicode.GetString(data).TrimStart('\uFEFF') : null;
                    }
                default:
                    throw new NotSupportedException("TDS type 0x" + t.ToString("X2"));
            }
        }

        object Sized(Func<int, object> read)
        {
            int n = Byte();
            return n == 0 ? null : read(n);
        }

        static Type IntType(int size) => size == 1 ? typeof(byte) : size == 2 ? typeof(short) : size == 4 ? typeof(int) : typeof(long);

        object IntValue(int n) => n == 1 ? Byte() : n == 2 ? (short)UShort() : n == 4 ? Int() : (object)Long();

        object DateTimeValue(int n)
        {
            if (n == 4)
                return Base1900.AddDays(UShort()).AddMinutes(UShort());
            int days = Int();
            uint ticks = (uint)Int();
            return Base1900.AddDays(days).AddTicks((long)Math.Round(ticks * 10000000.0 / 300));
        }

        int Date3() => Byte() | (Byte() << 8) | (Byte() << 16);

        long Time(int n, int scale)
        {
            long v = 0;
            for (int i = 0; i < n; i++)
                v |= (long)Byte() << (8 * i);
            for (int i = scale; i < 7; i++)
                v *= 10;
            return v;
        }

        byte[] UShortBytes()
        {
            int n = UShort();
            return n == 0xFFFF ? null : Bytes(n);
        }

        byte[] Plp()
        {
            if (Long() == -1)
                return null;
            var s = new MemoryStream();
            for (int n = Int(); n != 0; n = Int())
                s.Write(Bytes(n), 0, n);
            return s.ToArray();
        }

        static decimal Decimal(byte[] magnitude, bool positive, int scale)
        {
            var v = new BigInteger(Append0(magnitude));
            decimal d = (decimal)v;
            for (int i = 0; i < scale; i++)
                d /= 10;
            return positive ? d : -d;
        }

        static byte[] Append0(byte[] a)
        {
            var r = new byte[a.Length + 1];
            Buffer.BlockCopy(a, 0, r, 0, a.Length);
            return r;
        }
    }

    sealed class TdsWriter
    {
        static readonly DateTime Base1900 = new DateTime(1900, 1, 1);
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        public readonly MemoryStream S = new MemoryStream();

        public void Byte(int v) => S.WriteByte((byte)v);
        public void UShort(int v) { Byte(v); Byte(v >> 8); }
        public void Int(int v) { UShort(v); UShort(v >> 16); }
        public void Long(long v) { Int((int)v); Int((int)(v >> 32)); }
        public void Bytes(byte[] d) => S.Write(d, 0, d.Length);

        public void BVarChar(string s)
        {
            Byte(s.Length);
            Bytes(Encoding.Unicode.GetBytes(s));
        }

        public void Done(int token, int status, long count)
        {
            Byte(token);
            UShort(status);
            UShort(0);
            Long(count);
        }

        public void Error(int number, string message)
        {
            Byte(0xAA);
            UShort(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 1 + 4);
            Int(number);
            Byte(1);
            Byte(16);
            UShort(message.Length);
            Bytes(Encoding.Unicode.GetBytes(message));
            BVarChar("");
            BVarChar("");
            Int(1);
        }

        public void EnvChange(int type, string newValue, string oldValue)
        {
            Byte(0xE3);
            UShort(3 + 2 * (newValue.Length + oldValue.Length));
            Byte(type);
            BVarChar(newValue);
            BVarChar(oldValue);
        }

        public void EnvChange(int type, byte[] newValue, byte[] oldValue)
        {
            Byte(0xE3);
            UShort(3 + newValue.Length + oldValue.Length);
            Byte(type);
            Byte(newValue.Length);
            Bytes(newValue);
            Byte(oldValue.Length);
            Bytes(oldValue);
        }

        public void LoginAck()
        {
            const string name = "Microsoft SQL Server";
            Byte(0xAD);
            UShort(1 + 4 + 1 + 2 * name.Length + 4);
            Byte(1);
            Bytes(new byte[] { 0x74, 0, 0, 4 });
            BVarChar(name);
            Bytes(new byte[] { 16, 0, 0, 0 });
            EnvChange(7, Collation, new byte[0]);
        }

        /// <summary>Column metadata, rows and the DONEINPROC (in a procedure) or DONE (in a batch) after them.</summary>
        public void Result(ResultSet r, int doneToken)
        {
            int n = r.Names.Count;
            var scales = Enumerable.Repeat(r.Scale, n).ToArray();
            for (int i = 0; i < n; i++)
                if (r.Types[i] == typeof(decimal))
                    foreach (var row in r.Rows)
                        if (row[i] != null)
                            scales[i] = Math.Max(scales[i], (decimal.GetBits(Convert.ToDecimal(row[i]))[3] >> 16) & 0xFF);
            Byte(0x81);
            UShort(n);
            for (int i = 0; i < n; i++)
            {
                Int(0);
                UShort(1);
                TypeInfo(r.Types[i], scales[i]);
                BVarChar(r.Names[i]);
            }
            foreach (var row in r.Rows)
            {
                Byte(0xD1);
                for (int i = 0; i < n; i++)
                    Value(r.Types[i], scales[i], row[i]);
            }
            Done(doneToken, 0x10 | 0x01, r.Rows.Count);
        }

        public void ReturnValue(int ordinal, Param p)
        {
            int scale = p.Value is decimal d ? (decimal.GetBits(d)[3] >> 16) & 0xFF : 0;
            Byte(0xAC);
            UShort(ordinal);
            BVarChar("@" + p.Name);
            Byte(1);
            Int(0);
            UShort(1);
            TypeInfo(p.Type, scale);
            Value(p.Type, scale, p.Value);
        }

        void TypeInfo(Type t, int scale)
        {
            if (t == typeof(byte) || t == typeof(short) || t == typeof(int) || t == typeof(long))
            {
                Byte(0x26);
                Byte(Size(t));
            }
            else if (t == typeof(bool)) { Byte(0x68); Byte(1); }
            else if (t == typeof(double) || t == typeof(float)) { Byte(0x6D); Byte(Size(t)); }
            else if (t == typeof(DateTime)) { Byte(0x6F); Byte(8); }
            else if (t == typeof(Guid)) { Byte(0x24); Byte(16); }
            else if (t == typeof(decimal)) { Byte(0x6A); Byte(17); Byte(38); Byte(scale); }
            else if (t == typeof(byte[])) { Byte(0xA5); UShort(0xFFFF); }
            else { Byte(0xE7); UShort(0xFFFF); Bytes(Collation); }
        }

        static int Size(Type t) => t == typeof(byte) || t == typeof(bool) ? 1 : t == typeof(short) ? 2 : t == typeof(int) || t == typeof(float) ? 4 : 8;

        void Value(Type t, int scale, object v)
        {
            bool plp = t == typeof(string) || t == typeof(byte[]) || !(t.IsValueType);
            if (v == null || v is DBNull)
            {
                if (plp)
                    Long(-1);
                else
                    Byte(0);
                return;
            }
            if (plp)
            {
                byte[] data = v as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                Long(data.Length);
                if (data.Length > 0)
                {
                    Int(data.Length);
                    Bytes(data);
                }
                Int(0);
                return;
            }
            v = Store.Convert(v, t);
            if (t == typeof(decimal))
            {
                int[] bits = decimal.GetBits((decimal)v);
                var mantissa = ((new BigInteger((uint)bits[2]) << 64) | (new BigInteger((uint)bits[1]) << 32) | (uint)bits[0])
                    * BigInteger.Pow(10, scale - ((bits[3] >> 16) & 0xFF));
                var data = new byte[16];
                byte[] m = mantissa.ToByteArray();
                Buffer.BlockCopy(m, 0, data, 0, Math.Min(16, m.Length));
                Byte(17);
                Byte(bits[3] < 0 ? 0 : 1);
                Bytes(data);
                return;
            }
            if (t == typeof(Guid)) { Byte(16); Bytes(((Guid)v).ToByteArray()); return; }
            if (t == typeof(DateTime))
            {
                var dt = (DateTime)v;
                int days = (dt.Date - Base1900).Days;
                long ticks = (long)Math.Round(dt.TimeOfDay.Ticks * 300.0 / 10000000);
                if (ticks == 300L * 86400)
                {
                    days++;
                    ticks = 0;
                }
                Byte(8);
                Int(days);
                Int((int)ticks);
                return;
            }
            Byte(Size(t));
            if (t == typeof(bool)) Byte((bool)v ? 1 : 0);
            else if (t == typeof(byte)) Byte((byte)v);
            else if (t == typeof(short)) UShort((short)v);
            else if (t == typeof(int)) Int((int)v);
            else if (t == typeof(long)) Long((long)v);
            else if (t == typeof(float)) Bytes(BitConverter.GetBytes((float)v));
            else Long(BitConverter.DoubleToInt64Bits((double)v));
        }

        /// <summary>Rounds to what a datetime column keeps (1/300 s), as SQL Server stores it.</summary>
        public static DateTime Round(DateTime dt)
        {
            long ticks = (long)Math.Round(dt.TimeOfDay.Ticks * 300.0 / 10000000);
            return dt.Date.AddTicks((long)Math.Round(ticks * 10000000.0 / 300));
        }
    }
}
