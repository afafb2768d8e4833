// Stand-in for Microsoft SQL Server: speaks enough TDS 7.4 on 127.0.0.1 for Mono's SqlClient and hands the work to PostgreSQL (Npgsql).
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

// TDS type: T = type byte, Len = length byte/short from TYPE_INFO (-1/0xFFFF = max), Prec/Scale for numbers and times.
record struct Typ(byte T, int Len, byte Prec = 0, byte Scale = 0);

class Par { public string Nazwa; public byte Status; public Typ Typ; public object Wart; public NpgsqlDbType Pg; }

class Wynik { public List<string> Nazwy = new(); public List<Typ> Typy = new(); public List<object[]> Wiersze = new(); }

// Little-endian token writer.
class W : MemoryStream
{
    public void B(int x) => WriteByte((byte)x);
    public void U16(int x) { B(x); B(x >> 8); }
    public void I32(long x) { U16((int)x); U16((int)(x >> 16)); }
    public void I64(long x) { I32(x); I32(x >> 32); }
    public void Tekst(string s) => Write(Encoding.Unicode.GetBytes(s));
    public void BV(string s) { B(s.Length); Tekst(s); }
    public void UV(string s) { U16(s.Length); Tekst(s); }
}

static class Program
{
    public static string sPg;
    static void Main(string[] args)
    {
        AppContext.SetSwitch("Npgsql.DisableDateTimeInfinityConversions", true);
        // Only loopback clients are served, on port 14330 by default, where SQL Server's default
        // port is 1433.
        int port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SQLSTANDIN_PORT") ?? "14330");
        sPg = Environment.GetEnvironmentVariable("SQLSTANDIN_PG") ?? "Host=127.0.0.1;Username=iserwis;Password=iserwis";
        var l = new TcpListener(IPAddress.Loopback, port);
        l.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}");
        while (true)
        {
            var k = l.AcceptTcpClient();
            k.NoDelay = true;
            new Thread(() => new Sesja(k).Obsluz()) { IsBackground = true }.Start();
        }
    }
}

class Sesja(TcpClient k)
{
    static readonly CultureInfo CI = CultureInfo.InvariantCulture;
    static readonly byte[] Kolacja = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // Latin1_General CI_AS
    static readonly DateTime Baza1900 = new(1900, 1, 1);
    readonly NetworkStream s = k.GetStream();
    int iPakiet = 4096;
    NpgsqlConnection pg;
    string sPolaczenie;
    byte[] d; // current request
    int p;    // read position in d

    public void Obsluz()
    {
        try
        {
            while (true)
            {
                var (typ, dane) = Czytaj();
                if (dane == null) break;
                d = dane; p = 0;
                var w = new W();
                switch (typ)
                {
                    case 0x12: Prelogin(w); break;
                    case 0x10: if (!Login(w)) { Wyslij(w); return; } break;
                    case 0x01: Batch(w); break;
                    case 0x03: Rpc(w); break;
                    // Requests are handled one at a time, so an attention is read only after the
                    // previous reply has gone out; it is acknowledged but, unlike in SQL Server,
                    // cancels nothing.
                    case 0x06: Done(w, 0xFD, 0x20, 0, 0); break;
                    default: Done(w, 0xFD, 0, 0, 0); break;
                }
                Wyslij(w);
            }
        }
        catch (Exception ex) when (ex is IOException or EndOfStreamException or ObjectDisposedException) { }
        catch (Exception ex) { Console.WriteLine(ex); }
        finally { pg?.Dispose(); k.Close(); }
    }

    // One message: packets reassembled until EOM.
    (int, byte[]) Czytaj()
    {
        var ms = new MemoryStream();
        var h = new byte[8];
        while (true)
        {
            if (s.ReadAtLeast(h, 8, false) < 8) return (0, null);
            var b = new byte[(h[2] << 8 | h[3]) - 8];
            s.ReadExactly(b);
            ms.Write(b);
            if ((h[1] & 1) != 0) return (h[0], ms.ToArray());
        }
    }

    void Wyslij(W w)
    {
        if (w.Length == 0) return;
        var dane = w.ToArray();
        int max = iPakiet - 8;
        var o = new MemoryStream();
        byte nr = 1;
        for (int off = 0; off < dane.Length; off += max)
        {
            int n = Math.Min(max, dane.Length - off);
            o.Write(new byte[] { 4, (byte)(off + n >= dane.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, nr++, 0 });
            o.Write(dane, off, n);
        }
        o.WriteTo(s);
    }

    // ---- tokens ----
    static void Token(W w, int tok, Action<W> f)
    {
        var t = new W();
        f(t);
        w.B(tok); w.U16((int)t.Length); t.WriteTo(w);
    }

    static void Done(W w, int tok, int status, int cmd, long n) { w.B(tok); w.U16(status); w.U16(cmd); w.I64(n); }

    static void Env(W w, int typ, string nowy, string stary) => Token(w, 0xE3, t => { t.B(typ); t.BV(nowy); t.BV(stary); });

    static void Blad(W w, int nr, string m, string proc)
    {
        Console.WriteLine($"Error: {m}");
        Token(w, 0xAA, t => { t.I32(nr); t.B(1); t.B(16); t.UV(m.Length > 4000 ? m[..4000] : m); t.BV("SQLSTANDIN"); t.BV(proc); t.I32(1); });
    }

    /// <summary>
    /// Every PostgreSQL or other exception gets number 50000, and every error state 1 and severity
    /// 16, so tests of SqlException.Number for specific SQL Server errors do not match.
    /// </summary>
    static void Blad(W w, Exception ex, string proc) => Blad(w, 50000, ex is PostgresException pe ? pe.MessageText : ex.Message, proc);

    static void TypInfo(W w, Typ t)
    {
        w.B(t.T);
        switch (t.T)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6F: w.B(t.Len); break;
            case 0x6A: w.B(17); w.B(t.Prec); w.B(t.Scale); break;
            case 0xE7: w.U16(0xFFFF); w.Write(Kolacja); break;
            case 0xA5: w.U16(0xFFFF); break;
            case 0x2A: w.B(7); break;
        }
    }

    static void Wartosc(W w, Typ t, object v)
    {
        bool nul = v == null || v is DBNull;
        if (t.T is 0xE7 or 0xA5) // PLP: total length, one chunk, terminator
        {
            if (nul) { w.I64(-1); return; }
            var b = v as byte[] ?? Encoding.Unicode.GetBytes(v as string ?? Convert.ToString(v, CI));
            w.I64(b.Length);
            if (b.Length > 0) { w.I32(b.Length); w.Write(b); }
            w.I32(0);
            return;
        }
        if (nul) { w.B(0); return; }
        switch (t.T)
        {
            case 0x26: w.B(t.Len); w.Write(BitConverter.GetBytes(Convert.ToInt64(v)), 0, t.Len); break;
            case 0x68: w.B(1); w.B(Convert.ToBoolean(v) ? 1 : 0); break;
            case 0x6D:
                w.B(t.Len);
                w.Write(t.Len == 4 ? BitConverter.GetBytes(Convert.ToSingle(v)) : BitConverter.GetBytes(Convert.ToDouble(v)));
                break;
            case 0x6A:
                {
                    decimal m = Math.Round(Convert.ToDecimal(v), Math.Min((int)t.Scale, 28));
                    var bb = new byte[16];
                    BigInteger.Parse(Math.Abs(m).ToString("F" + t.Scale, CI).Replace(".", "")).ToByteArray(true).CopyTo(bb, 0);
                    w.B(17); w.B(m >= 0 ? 1 : 0); w.Write(bb);
                    break;
                }
            case 0x6F:
                {
                    var dt = Convert.ToDateTime(v);
                    long tk = (long)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3);
                    int dni = (dt.Date - Baza1900).Days;
                    if (tk >= 25920000) { dni++; tk = 0; }
                    w.B(8); w.I32(dni); w.I32(tk);
                    break;
                }
            case 0x2A:
                {
                    var dt = Convert.ToDateTime(v);
                    w.B(8);
                    w.Write(BitConverter.GetBytes(dt.TimeOfDay.Ticks), 0, 5);
                    w.Write(BitConverter.GetBytes(dt.Date.Ticks / TimeSpan.TicksPerDay), 0, 3);
                    break;
                }
        }
    }

    static void Kolumny(W w, Wynik r, Dictionary<string, string> slowa)
    {
        w.B(0x81); w.U16(r.Nazwy.Count);
        for (int i = 0; i < r.Nazwy.Count; i++)
        {
            w.I32(0); w.U16(1); TypInfo(w, r.Typy[i]);
            w.BV(slowa != null && slowa.TryGetValue(r.Nazwy[i], out var sl) ? sl : r.Nazwy[i]);
        }
        foreach (var wiersz in r.Wiersze)
        {
            w.B(0xD1);
            for (int i = 0; i < wiersz.Length; i++) Wartosc(w, r.Typy[i], wiersz[i]);
        }
    }

    // ---- login ----
    void Prelogin(W w)
    {
        // The reply is fixed and ignores the client's options, including its encryption request,
        // so no TLS is negotiated as SQL Server can.
        byte[] id = { 0, 1, 2, 4 };
        byte[][] op = { new byte[] { 12, 0, 7, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
        int off = id.Length * 5 + 1;
        for (int i = 0; i < id.Length; i++) { w.B(id[i]); w.B(off >> 8); w.B(off); w.B(0); w.B(op[i].Length); off += op[i].Length; }
        w.B(0xFF);
        foreach (var o in op) w.Write(o);
    }

    /// <summary>
    /// User name and password in the login record are never read, so any credentials work, unlike
    /// SQL Server; an empty database name picks iserwis, not a default database.
    /// </summary>
    bool Login(W w)
    {
        int U(int o) => d[o] | d[o + 1] << 8;
        int pakiet = BitConverter.ToInt32(d, 8);
        string baza = Encoding.Unicode.GetString(d, U(68), U(70) * 2);
        if (baza == "") baza = "iserwis";
        try
        {
            sPolaczenie = Program.sPg + ";Database=" + baza;
            pg = new NpgsqlConnection(sPolaczenie);
            pg.Open();
        }
        catch (Exception ex)
        {
            Blad(w, 4060, $"Cannot open database \"{baza}\": {ex.Message}", "");
            Done(w, 0xFD, 2, 0, 0);
            return false;
        }
        if (pakiet < 512 || pakiet > 32767) pakiet = 4096;
        Env(w, 1, baza, "master");
        // The reported collation is CI_AS, but text comparisons run in PostgreSQL, which is
        // case-sensitive by default, so results can differ from SQL Server's.
        Token(w, 0xE3, t => { t.B(7); t.B(5); t.Write(Kolacja); t.B(0); });
        Token(w, 0xAD, t => { t.B(1); t.Write(new byte[] { 0x74, 0, 0, 4 }); t.BV("Microsoft SQL Server"); t.Write(new byte[] { 12, 0, 7, 0xD0 }); });
        Env(w, 4, pakiet.ToString(CI), "4096");
        Done(w, 0xFD, 0, 0, 0);
        Wyslij(w);
        w.SetLength(0);
        iPakiet = pakiet;
        return true;
    }

    // ---- execution on PostgreSQL ----
    (List<Wynik>, long) Uruchom(string sql, List<NpgsqlParameter> prm)
    {
        if (pg.State != System.Data.ConnectionState.Open) { pg.Dispose(); pg = new NpgsqlConnection(sPolaczenie); pg.Open(); }
        var lista = new List<Wynik>();
        long n = -1;
        try
        {
            using var c = new NpgsqlCommand(sql, pg);
            c.Parameters.AddRange(prm.ToArray());
            using var r = c.ExecuteReader();
            do
            {
                if (r.FieldCount == 0) continue;
                var wy = new Wynik();
                lista.Add(wy);
                while (r.Read())
                {
                    var a = new object[r.FieldCount];
                    for (int i = 0; i < a.Length; i++)
                    {
                        a[i] = r.IsDBNull(i) ? null : r.GetValue(i);
                        if (a[i] is DateOnly dd) a[i] = dd.ToDateTime(TimeOnly.MinValue);
                        if (a[i] is TimeOnly to) a[i] = to.ToTimeSpan();
                    }
                    wy.Wiersze.Add(a);
                }
                var sch = r.GetColumnSchema();
                for (int i = 0; i < r.FieldCount; i++)
                {
                    wy.Nazwy.Add(r.GetName(i));
                    wy.Typy.Add(TypKolumny(r.GetFieldType(i), wy.Wiersze.Select(x => x[i]), sch[i].NumericScale ?? 0));
                }
            } while (r.NextResult());
#pragma warning disable CS0618 // per-statement counts: NpgsqlDataReader.Statements
            foreach (var st in r.Statements)
                if (st.StatementType is StatementType.Insert or StatementType.Update or StatementType.Delete or StatementType.Merge)
                    n = Math.Max(n, 0) + st.RecordsAffected;
        }
        catch
        {
            // Any error rolls back the open transaction, while SQL Server by default keeps it open
            // after most statement errors.
            try { using var rb = new NpgsqlCommand("ROLLBACK", pg); rb.ExecuteNonQuery(); } catch { }
            throw;
        }
        return (lista, n);
    }

    /// <summary>
    /// Types follow the .NET type PostgreSQL returns, not a declared SQL Server type: all dates go
    /// out as datetime2, and others such as uuid or time as nvarchar(max).
    /// </summary>
    static Typ TypKolumny(Type c, IEnumerable<object> v, int skala)
    {
        if (c == typeof(int)) return new(0x26, 4);
        if (c == typeof(short)) return new(0x26, 2);
        if (c == typeof(long)) return new(0x26, 8);
        if (c == typeof(bool)) return new(0x68, 1);
        if (c == typeof(double)) return new(0x6D, 8);
        if (c == typeof(float)) return new(0x6D, 4);
        if (c == typeof(DateTime) || c == typeof(DateOnly)) return new(0x2A, 8);
        if (c == typeof(byte[])) return new(0xA5, -1);
        if (c == typeof(decimal))
        {
            int cyfry = 0; // integer digits: SqlClient reads at most 96 bits, so scale + digits stay within 28
            foreach (var x in v)
                if (x is decimal m) { skala = Math.Max(skala, m.Scale); if (Math.Truncate(m) != 0) cyfry = Math.Max(cyfry, Math.Abs(Math.Truncate(m)).ToString(CI).Length); }
            // Precision is always 38 and the scale comes from the returned values, not from a
            // declared column type as in SQL Server.
            return new(0x6A, 17, 38, (byte)Math.Max(0, Math.Min(skala, 28 - cyfry)));
        }
        return new(0xE7, -1);
    }

    static Dictionary<string, string> Slowa(string sql)
    {
        var s = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (Match m in Regex.Matches(sql, @"[\p{L}_][\p{L}\p{N}_$#]*")) s.TryAdd(m.Value, m.Value);
        return s;
    }

    // Text (batch or sp_executesql): result sets, then a DONE with the rows affected by INSERT/UPDATE/DELETE.
    void Wykonaj(W w, string sql, List<NpgsqlParameter> prm, bool rpc)
    {
        int koniec = rpc ? 0xFE : 0xFD;
        var t = new W(); // written out only when complete, so an error never follows half a result set
        try
        {
            var (wyniki, n) = Uruchom(sql, prm);
            var slowa = Slowa(sql);
            foreach (var r in wyniki) { Kolumny(t, r, slowa); Done(t, rpc ? 0xFF : 0xFD, 0x11, 0xC1, r.Wiersze.Count); }
            if (rpc) { t.B(0x79); t.I32(0); }
            // Counts of all data-changing statements are summed into this one DONE, where SQL
            // Server reports each statement in its own DONE.
            Done(t, koniec, n >= 0 ? 0x10 : 0, n >= 0 ? 0xC3 : 0, Math.Max(n, 0));
            t.WriteTo(w);
        }
        catch (Exception ex) { Blad(w, ex, ""); Done(w, koniec, 2, 0, 0); }
    }

    void Batch(W w)
    {
        p = BitConverter.ToInt32(d, 0); // skip ALL_HEADERS
        // The text goes to PostgreSQL unchanged, so T-SQL that SQL Server accepts but PostgreSQL
        // does not fails here.
        Wykonaj(w, Encoding.Unicode.GetString(d, p, d.Length - p), new(), false);
    }

    // ---- RPC ----
    int U16() { p += 2; return d[p - 2] | d[p - 1] << 8; }
    int I32() { p += 4; return BitConverter.ToInt32(d, p - 4); }
    byte[] Bajty(int n) { p += n; return d[(p - n)..p]; }

    byte[] Plp()
    {
        ulong tot = BitConverter.ToUInt64(d, p);
        p += 8;
        if (tot == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        for (int n; (n = I32()) != 0; p += n) ms.Write(d, p, n);
        return ms.ToArray();
    }

    Typ CzytajTyp()
    {
        byte t = d[p++];
        switch (t)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: return new(t, d[p++]);
            case 0x6A: case 0x6C: p += 3; return new(t, d[p - 3], d[p - 2], d[p - 1]);
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: { int n = U16(); p += 5; return new(t, n); }
            case 0xA5: case 0xAD: return new(t, U16());
            case 0x63: case 0x23: { int n = I32(); p += 5; return new(t, n); }
            case 0x22: return new(t, I32());
            case 0x28: return new(t, 3);
            case 0x29: case 0x2A: return new(t, 0, 0, d[p++]);
            default: throw new NotSupportedException($"Parameter type 0x{t:X2} is not supported by the SQL Server stand-in");
        }
    }

    long Liczba(int q, int n) { long x = 0; for (int i = n - 1; i >= 0; i--) x = x << 8 | d[q + i]; return x; }
    long Czas(int q, int n, int skala) => Liczba(q, n) * (long)Math.Pow(10, 7 - skala);

    (object, NpgsqlDbType) CzytajWart(Typ t)
    {
        if (t.T is 0xE7 or 0xEF or 0xA7 or 0xAF or 0xA5 or 0xAD or 0x63 or 0x23 or 0x22)
        {
            byte[] b = null;
            if (t.T is 0x63 or 0x23 or 0x22) { int n = I32(); if (n >= 0) b = Bajty(n); }
            else if (t.Len == 0xFFFF) b = Plp();
            else { int n = U16(); if (n != 0xFFFF) b = Bajty(n); }
            if (t.T is 0xA5 or 0xAD or 0x22) return (b, NpgsqlDbType.Bytea);
            return (b == null ? null : (t.T is 0xA7 or 0xAF or 0x23 ? Encoding.Latin1 : Encoding.Unicode).GetString(b), NpgsqlDbType.Text);
        }
        int len = d[p++], q = p;
        p += len;
        var typ = t.T switch
        {
            0x26 => t.Len == 8 ? NpgsqlDbType.Bigint : NpgsqlDbType.Integer,
            0x68 => NpgsqlDbType.Boolean,
            0x6A or 0x6C or 0x6E => NpgsqlDbType.Numeric,
            0x6D => NpgsqlDbType.Double,
            0x24 => NpgsqlDbType.Uuid,
            0x29 => NpgsqlDbType.Time,
            _ => NpgsqlDbType.Timestamp
        };
        if (len == 0) return (null, typ);
        object v = t.T switch
        {
            0x26 => len switch { 1 => (int)d[q], 2 => (int)BitConverter.ToInt16(d, q), 4 => BitConverter.ToInt32(d, q), _ => BitConverter.ToInt64(d, q) },
            0x68 => d[q] != 0,
            0x6D => len == 4 ? BitConverter.ToSingle(d, q) : BitConverter.ToDouble(d, q),
            0x6E => (len == 4 ? BitConverter.ToInt32(d, q) : (long)BitConverter.ToInt32(d, q) << 32 | BitConverter.ToUInt32(d, q + 4)) / 10000m,
            0x6A or 0x6C => Dziesietna(q, len, t.Scale),
            0x6F => len == 4 ? Baza1900.AddDays(Liczba(q, 2)).AddMinutes(Liczba(q + 2, 2))
                             : Baza1900.AddDays(BitConverter.ToInt32(d, q)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(d, q + 4) / 0.3)),
            0x24 => new Guid(d.AsSpan(q, 16)),
            0x28 => DateTime.MinValue.AddDays(Liczba(q, 3)),
            0x2A => DateTime.MinValue.AddDays(Liczba(q + len - 3, 3)).AddTicks(Czas(q, len - 3, t.Scale)),
            _ => TimeSpan.FromTicks(Czas(q, len, t.Scale))
        };
        return (v, typ);
    }

    decimal Dziesietna(int q, int len, int skala)
    {
        string s = new BigInteger(d.AsSpan(q + 1, len - 1), true).ToString().PadLeft(skala + 1, '0');
        if (skala > 0) s = s.Insert(s.Length - skala, ".");
        decimal v = decimal.Parse(s, CI);
        return d[q] == 1 ? v : -v;
    }

    static NpgsqlParameter Np(Par x) => new() { NpgsqlDbType = x.Pg, Value = x.Wart ?? DBNull.Value };

    static string Malpa(string n) => n.StartsWith('@') ? n : "@" + n;

    void Rpc(W w)
    {
        string proc = "", sql = null;
        var prm = new List<Par>();
        List<NpgsqlParameter> lista = null;
        try
        {
            p = BitConverter.ToInt32(d, 0); // skip ALL_HEADERS
            int n = U16();
            // Only id 10 is recognised; others, such as sp_prepare or sp_execute, are passed on as
            // a function named '#' plus the id instead of being run as in SQL Server.
            if (n == 0xFFFF) { int id = U16(); proc = id == 10 ? "sp_executesql" : "#" + id; }
            else proc = Encoding.Unicode.GetString(Bajty(n * 2));
            p += 2; // option flags
            while (p < d.Length && d[p] != 0xFF && d[p] != 0x80)
            {
                var x = new Par();
                x.Nazwa = Encoding.Unicode.GetString(Bajty(d[p++] * 2));
                x.Status = d[p++];
                x.Typ = CzytajTyp();
                (x.Wart, x.Pg) = CzytajWart(x.Typ);
                prm.Add(x);
            }
            // The declaration list in the second parameter is ignored; types come from the TDS
            // types of the values sent.
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) sql = Parametry((string)prm[0].Wart, prm.Skip(2), out lista);
        }
        catch (Exception ex) { Blad(w, ex, proc); Done(w, 0xFE, 2, 0, 0); return; }
        if (sql != null) Wykonaj(w, sql, lista, true);
        else Procedura(w, proc, prm);
    }

    // sp_executesql: @names outside literals and comments become $1, $2... in order of first use.
    static string Parametry(string sql, IEnumerable<Par> prm, out List<NpgsqlParameter> lista)
    {
        var wg = new Dictionary<string, Par>(StringComparer.OrdinalIgnoreCase);
        foreach (var x in prm) wg.TryAdd(Malpa(x.Nazwa), x);
        var poz = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        var l = new List<NpgsqlParameter>();
        sql = Regex.Replace(sql, @"'(?:[^']|'')*'|""[^""]*""|--[^\n]*|/\*.*?\*/|@[\p{L}\p{N}_@$#]+", m =>
        {
            if (m.Value[0] != '@' || !wg.TryGetValue(m.Value, out var x)) return m.Value;
            if (!poz.TryGetValue(m.Value, out int i)) { l.Add(Np(x)); poz[m.Value] = i = l.Count; }
            return "$" + i;
        }, RegexOptions.Singleline);
        lista = l;
        return sql;
    }

    // Stored procedure = PostgreSQL function called with named arguments; by-ref parameters come back from its first row
    // (by column name), and its rows are a result set only when there are no by-ref parameters.
    void Procedura(W wy, string proc, List<Par> prm)
    {
        string nazwa = Regex.Replace(proc.Replace("[", "").Replace("]", ""), @"^dbo\.", "", RegexOptions.IgnoreCase);
        var lista = new List<NpgsqlParameter>();
        var arg = new List<string>();
        foreach (var x in prm)
        {
            if ((x.Status & 1) != 0 && x.Wart == null) continue; // Output (sent as NULL): PostgreSQL OUT or INOUT ... DEFAULT
            lista.Add(Np(x));
            string nm = x.Nazwa.TrimStart('@');
            arg.Add(nm == "" ? "$" + lista.Count : $"{nm} => ${lista.Count}");
        }
        var w = new W(); // written out only when complete
        try
        {
            var (wyn, _) = Uruchom($"SELECT * FROM {nazwa}({string.Join(", ", arg)})", lista);
            var r = wyn.FirstOrDefault();
            int n = r?.Wiersze.Count ?? 0;
            bool wyj = prm.Any(x => (x.Status & 1) != 0);
            if (!wyj && r != null) { Kolumny(w, r, null); Done(w, 0xFF, 0x11, 0xE0, n); }
            // The return status is always 0, not the value the routine returns as in SQL Server.
            w.B(0x79); w.I32(0);
            for (int i = 0; i < prm.Count; i++)
            {
                var x = prm[i];
                if ((x.Status & 1) == 0) continue;
                object v = x.Wart;
                int k = r == null || n == 0 ? -1 : r.Nazwy.FindIndex(s => s.Equals(x.Nazwa.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
                if (k >= 0) v = r.Wiersze[0][k];
                var t = TypZwrotny(x.Typ);
                w.B(0xAC); w.U16(i); w.BV(Malpa(x.Nazwa)); w.B(1); w.I32(0); w.U16(1); TypInfo(w, t); Wartosc(w, t, v);
            }
            Done(w, 0xFE, wyj ? 0x10 : 0, 0xE0, wyj ? n : 0);
            w.WriteTo(wy);
        }
        catch (Exception ex) { Blad(wy, ex, nazwa); Done(wy, 0xFE, 2, 0, 0); }
    }

    /// <summary>
    /// Output parameters return in a normalised type, not their declared one: money as
    /// decimal(19,4), date as datetime2, binary as varbinary(max), and time, uuid and others as
    /// nvarchar(max).
    /// </summary>
    static Typ TypZwrotny(Typ t) => t.T switch
    {
        0x26 or 0x68 or 0x6D => t,
        0x6A or 0x6C => new(0x6A, 17, t.Prec, t.Scale),
        0x6E => new(0x6A, 17, 19, 4),
        0x6F => new(0x6F, 8),
        0x28 or 0x2A => new(0x2A, 8),
        0xA5 or 0xAD or 0x22 => new(0xA5, -1),
        _ => new(0xE7, -1)
    };
}
