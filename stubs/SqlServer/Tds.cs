// Stand-in for Microsoft SQL Server for this suite: the TDS 7.4 protocol front end (one instance per client connection).
using System.Buffers.Binary;
using System.Numerics;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn;

public sealed class TdsConnection : IOut
{
    sealed class TypeInfo
    {
        public byte Type, Prec, Scale;
        public int Len;
        public byte[] Coll;
    }

    static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };    // LCID 0x0804 (code page 936), case-insensitive
    static readonly DateTime Base1900 = new(1900, 1, 1);
    readonly Stream net;
    readonly Session session;
    readonly MemoryStream buf = new();
    readonly BinaryWriter w;
    int packetSize = 4096;
    byte[] data;
    int pos;
    (byte token, ushort status, ushort cmd, long count)? pending;
    bool rpc, failed;

    public TdsConnection(TcpClient client)
    {
        net = client.GetStream();
        w = new BinaryWriter(buf, Encoding.Unicode);
        session = new Session(this);
    }

    public void Run()
    {
        try
        {
            while (Read(out byte type, out byte status))
            {
                // The reset flag 0x08 is acted on, but status bit 0x10 is never checked. SQL
                // Server treats 0x10 as a reset that keeps any open transaction.
                if ((status & 0x08) != 0 && type != 0x10)
                {
                    session.Reset();
                }
                switch (type)
                {
                    case 0x12:
                        Prelogin();
                        break;
                    case 0x10:
                        Login();
                        break;
                    case 0x01:
                        SkipHeaders();
                        rpc = false;
                        session.RunBatch(Encoding.Unicode.GetString(data, pos, data.Length - pos));
                        Finish();
                        break;
                    case 0x03:
                        Rpc();
                        break;
                    case 0x0E:
                        TransMgr();
                        break;
                    case 0x06:
                        pending = null;
                        Token(0xFD, 0x20, 0, 0);
                        Flush();
                        break;
                    default:
                        Error(50000, $"Unsupported TDS message type {type}.", 16);
                        Finish();
                        break;
                }
            }
        }
        catch (Exception e) when (e is IOException or EndOfStreamException or ObjectDisposedException or SocketException)
        {
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("connection failed: " + e);
        }
        finally
        {
            session.Dispose();
            net.Dispose();
        }
    }

    // ---- packets ----

    bool Read(out byte type, out byte status)
    {
        var msg = new MemoryStream();
        var head = new byte[8];
        type = status = 0;
        do
        {
            if (!ReadExact(head))
            {
                return false;
            }
            type = head[0];
            status = msg.Length == 0 ? head[1] : status;
            int len = BinaryPrimitives.ReadUInt16BigEndian(head.AsSpan(2)) - 8;
            var body = new byte[len];
            if (!ReadExact(body))
            {
                return false;
            }
            msg.Write(body);
        }
        while ((head[1] & 0x01) == 0);
        data = msg.ToArray();
        pos = 0;
        return true;
    }

    bool ReadExact(byte[] b)
    {
        int n = 0;
        while (n < b.Length)
        {
            int r = net.Read(b, n, b.Length - n);
            if (r <= 0)
            {
                return false;
            }
            n += r;
        }
        return true;
    }

    void Flush()
    {
        var bytes = buf.ToArray();
        buf.SetLength(0);
        int max = packetSize - 8, id = 1;
        for (int off = 0; off < bytes.Length || off == 0; off += max)
        {
            int n = Math.Min(max, bytes.Length - off);
            var head = new byte[8];
            head[0] = 4;
            head[1] = (byte)(off + n >= bytes.Length ? 1 : 0);
            BinaryPrimitives.WriteUInt16BigEndian(head.AsSpan(2), (ushort)(n + 8));
            // Every response carries this one fixed SPID in header bytes 4 and 5. SQL Server
            // instead sends the process ID of the session that owns the connection.
            head[5] = 0x33;
            head[6] = (byte)id++;
            net.Write(head);
            net.Write(bytes, off, n);
            if (n == 0)
            {
                break;
            }
        }
        net.Flush();
    }

    // ---- reading helpers ----

    byte U8() => data[pos++];

    ushort U16()
    {
        pos += 2;
        return BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(pos - 2));
    }

    uint U32()
    {
        pos += 4;
        return BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(pos - 4));
    }

    byte[] Bytes(int n)
    {
        pos += n;
        return data.AsSpan(pos - n, n).ToArray();
    }

    string UStr(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));

    void SkipHeaders()
    {
        pos = 0;
        if (data.Length >= 4)
        {
            uint total = BinaryPrimitives.ReadUInt32LittleEndian(data);
            pos = total <= data.Length && total >= 4 ? (int)total : 0;
        }
    }

    // ---- login ----

    void Prelogin()
    {
        byte[] payload = { 0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00, 0x02, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        (byte tok, int off, int len)[] opts = { (0, 0, 6), (1, 6, 1), (2, 7, 1), (3, 8, 4), (4, 12, 1) };
        int head = opts.Length * 5 + 1;
        foreach (var (tok, off, len) in opts)
        {
            w.Write(tok);
            w.Write(BinaryPrimitives.ReverseEndianness((ushort)(head + off)));
            w.Write(BinaryPrimitives.ReverseEndianness((ushort)len));
        }
        w.Write((byte)0xFF);
        w.Write(payload);
        // Nothing after prelogin starts TLS here, so the login and all later traffic stay
        // unencrypted. SQL Server can wrap the login, or the whole connection, in TLS.
        Flush();
    }

    void Login()
    {
        int requested = (int)BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(8));
        string Field(int at) => Encoding.Unicode.GetString(data, BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(at)), BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(at + 2)) * 2);
        // Only the database name is read from the login record. The user name and password are
        // never checked, unlike SQL Server, which rejects bad credentials with error 18456.
        string db = Field(68);
        try
        {
            session.Open(db);
        }
        catch (Exception e)
        {
            Error(4060, $"Cannot open database \"{db}\" requested by the login. {e.Message}", 14);
            Finish();
            return;
        }
        EnvString(1, string.IsNullOrEmpty(db) ? session.Db : db, "master");
        EnvBytes(7, Collation, Array.Empty<byte>());
        EnvString(2, "us_english", "");
        var prog = "SQL Server";
        w.Write((byte)0xAD);
        w.Write((ushort)(1 + 4 + 1 + prog.Length * 2 + 4));
        w.Write((byte)1);
        w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        BVarChar(prog);
        w.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        int size = requested is >= 512 and <= 32767 ? requested : 4096;
        EnvString(4, size.ToString(), "4096");
        Token(0xFD, 0, 0, 0);
        Flush();
        packetSize = size;
    }

    // ---- tokens ----

    void BVarChar(string s)
    {
        w.Write((byte)s.Length);
        w.Write(Encoding.Unicode.GetBytes(s));
    }

    void EnvString(byte type, string newValue, string oldValue)
    {
        w.Write((byte)0xE3);
        w.Write((ushort)(3 + 2 * (newValue.Length + oldValue.Length)));
        w.Write(type);
        BVarChar(newValue);
        BVarChar(oldValue);
    }

    void EnvBytes(byte type, byte[] newValue, byte[] oldValue)
    {
        w.Write((byte)0xE3);
        w.Write((ushort)(3 + newValue.Length + oldValue.Length));
        w.Write(type);
        w.Write((byte)newValue.Length);
        w.Write(newValue);
        w.Write((byte)oldValue.Length);
        w.Write(oldValue);
    }

    void Token(byte token, ushort status, ushort cmd, long count)
    {
        w.Write(token);
        w.Write(status);
        w.Write(cmd);
        w.Write(count);
    }

    void FlushPending(bool more)
    {
        if (pending is var (tok, status, cmd, count))
        {
            Token(tok, (ushort)(status | (more ? 1 : 0)), cmd, count);
            pending = null;
        }
    }

    void Finish(List<(string name, Var v)> outputs = null)
    {
        if (rpc)
        {
            FlushPending(true);
            w.Write((byte)0x79);
            w.Write(0);
            ushort ordinal = 0;
            foreach (var (name, v) in outputs ?? new())
            {
                var c = ColInfo.ForValue(name, v.Value);
                w.Write((byte)0xAC);
                w.Write(ordinal++);
                BVarChar(name);
                w.Write((byte)1);
                w.Write(0u);
                w.Write((ushort)0x0009);
                WriteType(c);
                WriteValue(c, v.Value);
            }
            Token(0xFE, (ushort)(failed ? 2 : 0), 0, 0);
        }
        else if (pending != null)
        {
            FlushPending(false);
        }
        else
        {
            Token(0xFD, (ushort)(failed ? 2 : 0), 0, 0);
        }
        pending = null;
        failed = rpc = false;
        Flush();
    }

    public void Done(ushort curCmd, long? count)
    {
        FlushPending(true);
        pending = (rpc ? (byte)0xFF : (byte)0xFD, (ushort)(count != null ? 0x10 : 0), curCmd, count ?? 0);
    }

    public void Error(int number, string message, byte cls)
    {
        FlushPending(true);
        if (message.Length > 4000)
        {
            message = message[..4000];
        }
        string server = Environment.MachineName;
        w.Write(cls > 10 ? (byte)0xAA : (byte)0xAB);
        w.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
        w.Write(number);
        w.Write((byte)1);
        w.Write(cls);
        w.Write((ushort)message.Length);
        w.Write(Encoding.Unicode.GetBytes(message));
        BVarChar(server);
        // The procedure name is always empty here, and the line number written next is always 1.
        // SQL Server reports the procedure and the batch line where the error arose.
        BVarChar("");
        w.Write(1);
        if (cls > 10)
        {
            failed = true;
            pending = (rpc ? (byte)0xFF : (byte)0xFD, 0x02, 0, 0);
        }
    }

    public void Tran(byte type, long id)
    {
        FlushPending(true);
        var d = BitConverter.GetBytes(id);
        EnvBytes(type, type == 8 ? d : Array.Empty<byte>(), type == 8 ? Array.Empty<byte>() : d);
    }

    public void Database(string newDb, string oldDb)
    {
        FlushPending(true);
        EnvString(1, newDb, oldDb);
    }

    public void Result(List<ColInfo> cols, List<object[]> rows)
    {
        FlushPending(true);
        w.Write((byte)0x81);
        w.Write((ushort)cols.Count);
        foreach (var c in cols)
        {
            w.Write(0u);
            w.Write((ushort)0x0009);
            WriteType(c);
            BVarChar(c.Name.Length > 128 ? c.Name[..128] : c.Name);
        }
        foreach (var row in rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < cols.Count; i++)
            {
                WriteValue(cols[i], row[i]);
            }
        }
    }

    void WriteType(ColInfo c)
    {
        w.Write(c.Kind switch
        {
            Kind.Int => new byte[] { 0x26, (byte)c.Size },
            Kind.Bit => new byte[] { 0x68, 1 },
            Kind.Float => new byte[] { 0x6D, 8 },
            Kind.Real => new byte[] { 0x6D, 4 },
            Kind.DateTime => new byte[] { 0x6F, 8 },
            Kind.Decimal => new byte[] { 0x6A, 17, c.Prec, c.Scale },
            Kind.Guid => new byte[] { 0x24, 16 },
            Kind.VarBinary => new byte[] { 0xA5, 0xFF, 0xFF },
            _ => c.Size < 0 ? new byte[] { 0xE7, 0xFF, 0xFF } : new byte[] { 0xE7, (byte)(c.Size * 2), (byte)(c.Size * 2 >> 8) }
        });
        // Every nvarchar column gets the same fixed collation. SQL Server sends each column's own
        // collation.
        if (c.Kind == Kind.NVarChar)
        {
            w.Write(Collation);
        }
    }

    void WriteValue(ColInfo c, object v)
    {
        var ci = System.Globalization.CultureInfo.InvariantCulture;
        if (v == null && c.Kind is not (Kind.NVarChar or Kind.VarBinary))
        {
            w.Write((byte)0);
            return;
        }
        switch (c.Kind)
        {
            case Kind.Int:
                w.Write((byte)c.Size);
                w.Write(c.Size == 8 ? BitConverter.GetBytes(Convert.ToInt64(v)) : c.Size == 2 ? BitConverter.GetBytes(Convert.ToInt16(v)) : BitConverter.GetBytes(Convert.ToInt32(v)));
                break;
            case Kind.Bit:
                w.Write((byte)1);
                w.Write((byte)(Convert.ToBoolean(v) ? 1 : 0));
                break;
            case Kind.Float:
                w.Write((byte)8);
                w.Write(Convert.ToDouble(v));
                break;
            case Kind.Real:
                w.Write((byte)4);
                w.Write(Convert.ToSingle(v));
                break;
            case Kind.DateTime:
                var d = Convert.ToDateTime(v);
                int days = (d.Date - Base1900).Days;
                long ticks = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                if (ticks >= 300L * 86400)
                {
                    days++;
                    ticks = 0;
                }
                w.Write((byte)8);
                w.Write(days);
                w.Write((uint)ticks);
                break;
            case Kind.Decimal:
                var m = Convert.ToDecimal(v);
                var bits = decimal.GetBits(m);
                var mant = ((BigInteger)(uint)bits[2] << 64) | ((BigInteger)(uint)bits[1] << 32) | (uint)bits[0];
                int s = (bits[3] >> 16) & 0xFF;
                mant = s <= c.Scale ? mant * BigInteger.Pow(10, c.Scale - s) : BigInteger.Divide(mant + BigInteger.Pow(10, s - c.Scale) / 2, BigInteger.Pow(10, s - c.Scale));
                var mb = new byte[16];
                mant.ToByteArray(true, false).AsSpan().CopyTo(mb);
                w.Write((byte)17);
                w.Write((byte)(bits[3] < 0 ? 0 : 1));
                w.Write(mb);
                break;
            case Kind.Guid:
                w.Write((byte)16);
                w.Write(v is Guid g ? g.ToByteArray() : Guid.Parse(v.ToString()).ToByteArray());
                break;
            case Kind.VarBinary:
                Plp(v as byte[]);
                break;
            default:
                var str = v switch
                {
                    null => null,
                    DateTime dt => dt.ToString("yyyy-MM-dd HH:mm:ss.fff", ci),
                    bool b => b ? "1" : "0",
                    _ => Convert.ToString(v, ci)
                };
                var bytes = str == null ? null : Encoding.Unicode.GetBytes(str);
                if (c.Size < 0)
                {
                    Plp(bytes);
                }
                else if (bytes == null)
                {
                    w.Write((ushort)0xFFFF);
                }
                else
                {
                    w.Write((ushort)bytes.Length);
                    w.Write(bytes);
                }
                break;
        }
    }

    void Plp(byte[] b)
    {
        if (b == null)
        {
            w.Write(ulong.MaxValue);
            return;
        }
        w.Write((ulong)b.Length);
        if (b.Length > 0)
        {
            w.Write(b.Length);
            w.Write(b);
        }
        w.Write(0);
    }

    // ---- RPC ----

    void Rpc()
    {
        SkipHeaders();
        rpc = true;
        ushort nameLen = U16();
        // A numeric procedure ID other than 10 is not run as the built-in procedure it names. SQL
        // Server also accepts other IDs, such as those of sp_prepare and sp_execute.
        string proc = nameLen == 0xFFFF ? (U16() == 10 ? "sp_executesql" : "unsupported") : UStr(nameLen);
        U16();
        var ps = new List<(string name, bool output, TypeInfo ti, object value)>();
        try
        {
            // Parsing stops at the first batch separator or no-exec flag, so only the first RPC in
            // a message runs. SQL Server runs every request batched in one message.
            while (pos < data.Length && data[pos] != 0xFF && data[pos] != 0x80 && data[pos] != 0xFE)
            {
                string name = UStr(U8());
                byte status = U8();
                var ti = ReadTypeInfo();
                ps.Add((name, (status & 1) != 0, ti, ReadValue(ti)));
            }
        }
        catch (SqlError e)
        {
            Error(e.Number, e.Message, e.Class);
            Finish();
            return;
        }
        var outputs = new List<(string, Var)>();
        string bare = proc.Contains('.') ? proc[(proc.LastIndexOf('.') + 1)..] : proc;
        if (bare.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            var vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
            foreach (var p in ps.Skip(2))
            {
                var v = new Var { Pg = PgType(p.ti), Value = p.value, Output = p.output };
                vars[p.name] = v;
                if (p.output)
                {
                    outputs.Add((p.name, v));
                }
            }
            session.RunBatch(Convert.ToString(ps.Count > 0 ? ps[0].value : ""), vars);
        }
        else
        {
            var scope = session.RunProc(bare.Trim('[', ']'), ps.Select(p => (p.name.Length > 0 ? p.name : null, p.value)).ToList());
            foreach (var p in ps.Where(p => p.output))
            {
                if (scope != null && scope.TryGetValue(p.name, out var v))
                {
                    outputs.Add((p.name, v));
                }
            }
        }
        Finish(outputs);
    }

    static string PgType(TypeInfo ti) => ti.Type switch
    {
        0x26 or 0x30 or 0x34 or 0x38 or 0x7F => ti.Len == 8 || ti.Type == 0x7F ? "bigint" : "integer",
        0x68 or 0x32 => "integer",
        0x6D or 0x3B or 0x3E => "double precision",
        0x6A or 0x6C or 0x6E or 0x3C or 0x7A => "numeric",
        0x6F or 0x3D or 0x3A or 0x2A => "timestamp",
        0x28 => "date",
        0x24 => "uuid",
        0xA5 or 0xAD or 0x22 => "bytea",
        _ => null
    };

    TypeInfo ReadTypeInfo()
    {
        var ti = new TypeInfo { Type = U8() };
        byte t = ti.Type;
        ti.Len = t switch
        {
            0x30 or 0x32 => 1,
            0x34 => 2,
            0x38 or 0x3B or 0x3A or 0x7A => 4,
            0x7F or 0x3E or 0x3D or 0x3C => 8,
            0x1F or 0x28 or 0x29 or 0x2A or 0x2B => 0,
            0x26 or 0x68 or 0x6D or 0x6E or 0x6F or 0x24 or 0x6A or 0x6C => U8(),
            0xE7 or 0xA7 or 0xEF or 0xAF or 0xA5 or 0xAD => U16(),
            0x63 or 0x23 or 0x22 => (int)U32(),
            0xF1 => 0xFFFF,
            _ => throw new SqlError(8009, $"Unsupported parameter data type 0x{t:X2}.")
        };
        if (t is 0x6A or 0x6C)
        {
            ti.Prec = U8();
        }
        if (t is 0x6A or 0x6C or 0x29 or 0x2A or 0x2B)
        {
            ti.Scale = U8();
        }
        if (t is 0xE7 or 0xA7 or 0xEF or 0xAF or 0x63 or 0x23)
        {
            ti.Coll = Bytes(5);
        }
        if (t == 0xF1 && U8() == 1)
        {
            UStr(U8());
            UStr(U8());
            UStr(U16());
        }
        return ti;
    }

    object ReadValue(TypeInfo ti)
    {
        byte t = ti.Type;
        int n;
        if (t is 0x30 or 0x32 or 0x34 or 0x38 or 0x3B or 0x3A or 0x7A or 0x7F or 0x3E or 0x3D or 0x3C)
        {
            n = ti.Len;
        }
        else if (t == 0x1F)
        {
            return null;
        }
        else if (t is 0xE7 or 0xA7 or 0xEF or 0xAF or 0xA5 or 0xAD or 0xF1)
        {
            byte[] raw;
            if (ti.Len == 0xFFFF)
            {
                raw = ReadPlp();
            }
            else
            {
                n = U16();
                raw = n == 0xFFFF ? null : Bytes(n);
            }
            return raw == null ? null : Decode(ti, raw);
        }
        else if (t is 0x63 or 0x23 or 0x22)
        {
            uint len = U32();
            return len == 0xFFFFFFFF ? null : Decode(ti, Bytes((int)len));
        }
        else
        {
            n = U8();
            if (n == 0)
            {
                return null;
            }
        }
        return Decode(ti, Bytes(n));
    }

    byte[] ReadPlp()
    {
        ulong total = BinaryPrimitives.ReadUInt64LittleEndian(data.AsSpan(pos));
        pos += 8;
        if (total == ulong.MaxValue)
        {
            return null;
        }
        var ms = new MemoryStream();
        for (uint chunk = U32(); chunk != 0; chunk = U32())
        {
            ms.Write(Bytes((int)chunk));
        }
        return ms.ToArray();
    }

    static object Decode(TypeInfo ti, byte[] b)
    {
        switch (ti.Type)
        {
            case 0x26 or 0x30 or 0x34 or 0x38 or 0x7F:
                return b.Length switch { 1 => (int)b[0], 2 => (int)BitConverter.ToInt16(b), 4 => BitConverter.ToInt32(b), _ => BitConverter.ToInt64(b) };
            case 0x68 or 0x32:
                return b[0] != 0;
            case 0x6D or 0x3B or 0x3E:
                return b.Length == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
            case 0x6E or 0x3C or 0x7A:
                long money = b.Length == 4 ? BitConverter.ToInt32(b) : ((long)BitConverter.ToInt32(b) << 32) | BitConverter.ToUInt32(b, 4);
                return money / 10000m;
            case 0x6F or 0x3D or 0x3A:
                return b.Length == 4
                    ? Base1900.AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2))
                    : Base1900.AddDays(BitConverter.ToInt32(b)).AddTicks((long)Math.Round(BitConverter.ToUInt32(b, 4) * (TimeSpan.TicksPerSecond / 300.0)));
            case 0x6A or 0x6C:
                var mant = new BigInteger(b.AsSpan(1), true, false);
                var dec = (decimal)mant / (decimal)BigInteger.Pow(10, ti.Scale);
                return b[0] == 0 ? -dec : dec;
            case 0x24:
                return new Guid(b);
            case 0x28:
                return DateTime.MinValue.AddDays(b[0] | b[1] << 8 | b[2] << 16);
            case 0x29 or 0x2A or 0x2B:
                int tl = ti.Scale <= 2 ? 3 : ti.Scale <= 4 ? 4 : 5;
                long units = 0;
                for (int i = tl - 1; i >= 0; i--)
                {
                    units = units * 256 + b[i];
                }
                var time = TimeSpan.FromTicks(units * (long)Math.Pow(10, 7 - ti.Scale));
                if (ti.Type == 0x29)
                {
                    return time;
                }
                // The offset bytes of a datetimeoffset value are dropped, so it arrives as a plain
                // DateTime. SQL Server keeps the offset.
                return DateTime.MinValue.AddDays(b[tl] | b[tl + 1] << 8 | b[tl + 2] << 16).Add(time);
            case 0xA5 or 0xAD or 0x22:
                return b;
            case 0xA7 or 0xAF or 0x23:
                return CodePage(ti.Coll).GetString(b);
            default:
                return Encoding.Unicode.GetString(b);
        }
    }

    static Encoding CodePage(byte[] coll)
    {
        int lcid = coll == null ? 0x0804 : coll[0] | coll[1] << 8 | (coll[2] & 0x0F) << 16;
        // Any LCID not listed falls back to code page 1252. SQL Server uses the code page of
        // whichever collation was sent.
        int cp = (lcid & 0xFFFF) switch { 0x0804 or 0x1004 => 936, 0x0404 or 0x0C04 => 950, 0x0411 => 932, 0x0412 => 949, 0x0419 => 1251, _ => 1252 };
        return Encoding.GetEncoding(cp);
    }

    // ---- transaction manager ----

    void TransMgr()
    {
        SkipHeaders();
        rpc = false;
        try
        {
            ushort req = U16();
            if (req == 5)
            {
                session.Begin();
            }
            else if (req is 7 or 8)
            {
                // The savepoint name is read but never passed to the session. SQL Server rolls
                // back only to the named savepoint when a name is given.
                UStr(U8());
                byte flags = pos < data.Length ? U8() : (byte)0;
                if (req == 7)
                {
                    session.Commit();
                }
                else
                {
                    session.Rollback();
                }
                if ((flags & 1) != 0)
                {
                    session.Begin();
                }
            }
            else if (req != 9)
            {
                Error(50000, "Distributed transactions are not supported by this stand-in.", 16);
            }
        }
        catch (Exception e)
        {
            Error(50000, e.Message, 16);
        }
        Finish();
    }
}
