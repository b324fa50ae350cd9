// Stands in for the meter's COSEM application layer (IEC 62056-5-3/-6-2): association with
// NLS, LLS, HLS mechanism 2 and HLS-GMAC (mechanism 5), GET/SET/ACTION on the objects of the
// data file, profile buffers with selective access, image transfer, block transfer.
// HLS mechanism 2 ("HLS_Old"): f(challenge) = AES-128-ECB(key, challenge padded with zero bytes
// to a multiple of 16); the server's challenge StoC is 16 bytes, so f(StoC) is 16 bytes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// A simulated meter that answers DLMS/COSEM APDUs from objects loaded from a text data file.
/// Meter.Handle takes one APDU per call, keeps each client's session in an Assoc, and after every
/// accepted change rewrites the whole data file as a running copy on the host's disk. Clocks run
/// from the host machine's clock plus a stored offset, and a verified firmware image is written to
/// a host file. Unlike a device, this stub's state lives in host files.
/// </summary>
class Assoc
{
    public int Client = -1;
    public bool Open, Authed, Ciphered;
    public int Mech, MaxPdu = 0xFFFF;
    public byte[] ClientST, StoC, CtoS;
    public byte[] Pending;          // GET reply being sent in blocks
    public uint Block;
    public MemoryStream Long;       // SET or ACTION value arriving in blocks
    public byte[] LongDesc;
    public uint LongBlock;
}

class Obj
{
    public int Cls;
    public byte[] Obis;
    public SortedDictionary<int, byte[]> Attr = new SortedDictionary<int, byte[]>();
    public List<byte[][]> Rows = new List<byte[][]>();
    /// <summary>
    /// In this stub a clock holds no time of its own, only a difference from the host clock.
    /// Reading it adds the offset to DateTime.Now, and setting or shifting it changes only the
    /// offset.
    /// </summary>
    public TimeSpan Offset;         // clock: meter time minus machine time
    public SortedDictionary<uint, byte[]> Image = new SortedDictionary<uint, byte[]>();
}

class Meter
{
    readonly string runFile;
    readonly List<string> settings = new List<string>();
    readonly Dictionary<string, Obj> objs = new Dictionary<string, Obj>();
    readonly List<Obj> order = new List<Obj>();
    readonly Dictionary<int, string[]> clients = new Dictionary<int, string[]>();
    public int Physical = 1, MaxInfo = 128, MaxPdu = 256;
    public string Terminal = "00000000";
    string password = "";
    byte[] hlsKey = new byte[16], ak = new byte[16], ek = new byte[16], st = new byte[8];
    uint serverFc = 0;
    static readonly byte[] FcObis = { 0, 0, 43, 1, 1, 255 }, AssocObis = { 0, 0, 40, 0, 0, 255 };

    public Meter(string dataFile, string runFile)
    {
        this.runFile = runFile;
        foreach (string raw in File.ReadAllLines(dataFile))
        {
            string line = raw.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w[0].StartsWith("@"))
            {
                settings.Add(line);
                switch (w[0])
                {
                    case "@physical": Physical = int.Parse(w[1]); break;
                    case "@maxinfo": MaxInfo = int.Parse(w[1]); break;
                    case "@maxpdu": MaxPdu = int.Parse(w[1]); break;
                    case "@password": password = w.Length > 1 ? w[1] : ""; break;
                    case "@hlskey": hlsKey = Encoding.ASCII.GetBytes(w[1]); break;
                    case "@ak": ak = Convert.FromHexString(w[1]); break;
                    case "@ek": ek = Convert.FromHexString(w[1]); break;
                    case "@systemtitle": st = Convert.FromHexString(w[1]); break;
                    case "@terminal": Terminal = w[1]; break;
                    case "@client": clients[int.Parse(w[1])] = w.Skip(2).ToArray(); break;
                }
                continue;
            }
            byte[] obis = w[1].Split('.').Select(byte.Parse).ToArray();
            string key = Convert.ToHexString(obis);
            if (!objs.TryGetValue(key, out Obj o))
            {
                o = new Obj { Cls = int.Parse(w[0]), Obis = obis };
                objs[key] = o;
                order.Add(o);
            }
            if (w[2] == "row") o.Rows.Add(w.Skip(3).Select(Convert.FromHexString).ToArray());
            else if (o.Cls == 8 && w[2] == "2") o.Offset = (ToTime(Convert.FromHexString(w[3])[2..]) ?? DateTime.Now) - DateTime.Now;
            else o.Attr[int.Parse(w[2])] = Convert.FromHexString(w[3]);
        }
        // Writing the running copy here means the file exists and reflects the loaded data before
        // any client connects. Later Saves overwrite it whole. The constructor reads only
        // dataFile, so changes saved to runFile are not read back when a new Meter is built.
        Save();
    }

    // The running copy: the data file as the meter holds it now.
    void Save()
    {
        var sb = new StringBuilder("# running copy of the meter stand-in's data file\n");
        foreach (string s in settings) sb.Append(s).Append('\n');
        foreach (Obj o in order)
        {
            string head = o.Cls + " " + string.Join(".", o.Obis) + " ";
            // The clock line is produced from the current simulated time, not from stored bytes.
            // Each save therefore records the clock at the moment of saving.
            if (o.Cls == 8) sb.Append(head + "2 " + Convert.ToHexString(Clock(o)) + "\n");
            foreach (var a in o.Attr) sb.Append(head + a.Key + " " + Convert.ToHexString(a.Value) + "\n");
            foreach (var r in o.Rows) sb.Append(head + "row " + string.Join(" ", r.Select(Convert.ToHexString)) + "\n");
        }
        File.WriteAllText(runFile, sb.ToString());
    }

    // ---- A-XDR helpers ----
    static int Len(byte[] b, ref int p)
    {
        int n = b[p++];
        if (n < 0x80) return n;
        int v = 0;
        for (int k = n & 0x7F; k > 0; k--) v = v << 8 | b[p++];
        return v;
    }

    static byte[] LenBytes(int n) =>
        n < 0x80 ? new[] { (byte)n } : n < 0x100 ? new byte[] { 0x81, (byte)n } : new byte[] { 0x82, (byte)(n >> 8), (byte)n };

    // Position just after the Data element starting at p.
    static int Skip(byte[] b, int p)
    {
        byte t = b[p++];
        switch (t)
        {
            case 0: return p;
            case 1: case 2: { int n = Len(b, ref p); for (int i = 0; i < n; i++) p = Skip(b, p); return p; }
            case 3: case 13: case 15: case 17: case 22: return p + 1;
            case 16: case 18: return p + 2;
            case 5: case 6: case 23: case 27: return p + 4;
            case 20: case 21: case 24: return p + 8;
            case 25: return p + 12;
            case 26: return p + 5;
            case 4: { int n = Len(b, ref p); return p + (n + 7) / 8; }
            case 9: case 10: case 12: { int n = Len(b, ref p); return p + n; }
            default: throw new InvalidDataException("A-XDR tag " + t);
        }
    }

    static byte[] Cat(params byte[][] parts) => parts.SelectMany(x => x).ToArray();
    static byte[] U32(uint v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
    static uint ToU32(byte[] b, int p) => (uint)(b[p] << 24 | b[p + 1] << 16 | b[p + 2] << 8 | b[p + 3]);

    static DateTime? ToTime(byte[] b)
    {
        try
        {
            int y = b[0] << 8 | b[1];
            return new DateTime(y, b[2], b[3], b[5] == 0xFF ? 0 : b[5], b[6] == 0xFF ? 0 : b[6], b[7] == 0xFF ? 0 : b[7]);
        }
        catch (Exception) { return null; }
    }

    byte[] Clock(Obj o)
    {
        // The time comes from the host clock plus the offset, and hundredths are always sent as 0.
        // Deviation and status fall back to fixed bytes unless attributes 3 and 4 hold encodings
        // of exactly 3 and 2 bytes.
        DateTime t = DateTime.Now + o.Offset;
        byte[] dev = o.Attr.TryGetValue(3, out byte[] z) && z.Length == 3 ? z[1..] : new byte[] { 0x80, 0 };
        byte st = o.Attr.TryGetValue(4, out byte[] s) && s.Length == 2 ? s[1] : (byte)0;
        return new byte[] { 9, 12, (byte)(t.Year >> 8), (byte)t.Year, (byte)t.Month, (byte)t.Day,
            (byte)(t.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)t.DayOfWeek), (byte)t.Hour, (byte)t.Minute, (byte)t.Second, 0, dev[0], dev[1], st };
    }

    // ---- security ----
    byte[] Gcm(byte[] title, uint fc, byte[] aad, byte[] plain, out byte[] tag)
    {
        using var g = new AesGcm(ek, 12);
        var c = new byte[plain.Length];
        tag = new byte[12];
        g.Encrypt(Cat(title, U32(fc)), plain, c, tag, aad);
        return c;
    }

    // glo-xxx APDU: tag len 30 FC ciphertext auth-tag, from the server.
    byte[] Cipher(byte tag, byte[] plain)
    {
        uint fc = ++serverFc;
        byte[] c = Gcm(st, fc, Cat(new byte[] { 0x30 }, ak), plain, out byte[] t);
        byte[] body = Cat(new byte[] { 0x30 }, U32(fc), c, t);
        return Cat(new[] { tag }, LenBytes(body.Length), body);
    }

    // Deciphers a glo-xxx APDU from the client; null when the tag or the frame counter is wrong.
    byte[] Decipher(Assoc a, byte[] apdu, out bool counterError)
    {
        counterError = false;
        int p = 1, n = Len(apdu, ref p);
        if (n < 17 || apdu[p] != 0x30) return null;
        uint fc = ToU32(apdu, p + 1);
        byte[] c = apdu[(p + 5)..(p + n - 12)], tag = apdu[(p + n - 12)..(p + n)], plain = new byte[c.Length];
        try
        {
            using var g = new AesGcm(ek, 12);
            g.Decrypt(Cat(a.ClientST, U32(fc)), c, tag, plain, Cat(new byte[] { 0x30 }, ak));
        }
        catch (CryptographicException) { return null; }
        Obj f = Find(FcObis);
        uint seen = f != null && f.Attr.TryGetValue(2, out byte[] v) ? ToU32(v, 1) : 0;
        if (fc <= seen) { counterError = true; return null; }
        // The highest accepted client frame counter is stored in attribute 2 of the FcObis object
        // and written to the running copy. Without that object, seen stays 0 on every call, so any
        // counter above 0 passes, including a repeated one.
        if (f != null) { f.Attr[2] = Cat(new byte[] { 6 }, U32(fc)); Save(); }
        return plain;
    }

    byte[] Gmac(byte[] title, uint fc, byte[] challenge)
    {
        Gcm(title, fc, Cat(new byte[] { 0x10 }, ak, challenge), new byte[0], out byte[] t);
        return Cat(new byte[] { 0x10 }, U32(fc), t);
    }

    byte[] Ecb(byte[] challenge)
    {
        using var aes = Aes.Create();
        aes.Key = hlsKey;
        var b = new byte[(challenge.Length + 15) / 16 * 16];
        Array.Copy(challenge, b, challenge.Length);
        return aes.EncryptEcb(b, PaddingMode.None);
    }

    // ---- APDU dispatch ----
    public byte[] Handle(Assoc a, byte[] apdu)
    {
        lock (this)
        {
            try
            {
                switch (apdu[0])
                {
                    case 0x60: return Aarq(a, apdu);
                    case 0x62: a.Open = a.Authed = false; return new byte[] { 0x63, 3, 0x80, 1, 0 };
                    case 0xC0: case 0xC1: case 0xC3:
                        if (!a.Open || a.Ciphered) return new byte[] { 0xD8, 1, 1 };
                        return Service(a, apdu);
                    case 0xC8: case 0xC9: case 0xCB:
                        if (!a.Open || !a.Ciphered) return new byte[] { 0xD8, 1, 1 };
                        byte[] plain = Decipher(a, apdu, out bool ce);
                        if (plain == null) return new byte[] { 0xD8, 1, ce ? (byte)6 : (byte)5 };
                        byte[] r = Service(a, plain);
                        return r[0] == 0xD8 ? r : Cipher((byte)(r[0] + 8), r);
                    default: return new byte[] { 0xD8, 2, 2 };
                }
            }
            catch (Exception e)
            {
                // In this stub any exception, such as an APDU that indexes past its own end, is
                // printed to the host console. The client gets a fixed exception response and the
                // association stays as it was.
                Console.WriteLine(e);
                return new byte[] { 0xD8, 2, 3 };
            }
        }
    }

    byte[] Aarq(Assoc a, byte[] q)
    {
        a.Open = a.Authed = a.Ciphered = false;
        a.Pending = null;
        int p = 1, end = Len(q, ref p) + p, ctx = 0, mech = 0;
        byte[] auth = null, ui = null;
        a.ClientST = null;
        while (p < end)
        {
            byte t = q[p++];
            int n = Len(q, ref p);
            byte[] v = q[p..(p + n)];
            p += n;
            if (t == 0xA1) ctx = v[^1];
            else if (t == 0xA6) a.ClientST = v[2..];
            else if (t == 0x8B) mech = v[^1];
            else if (t == 0xAC) auth = v[2..];
            else if (t == 0xBE) ui = v[2..];
        }
        if (ctx != 1 && ctx != 3) return Aare(ctx, 1, 2, null, null);
        string m = mech == 0 ? "NLS" : mech == 1 ? "LLS" : mech == 2 ? "HLS_Old" : mech == 5 ? "HLS" : null;
        if (m == null) return Aare(ctx, 1, 11, null, null);
        if (!clients.TryGetValue(a.Client, out string[] allowed)) return Aare(ctx, 1, 1, null, null);
        if (!allowed.Contains(m)) return Aare(ctx, 1, mech == 0 ? 12 : 11, null, null);
        if ((ctx == 3) != (mech == 5) || (mech == 5 && (a.ClientST == null || a.ClientST.Length != 8)))
            return Aare(ctx, 1, 2, null, null);
        if (mech == 1 && (auth == null || Encoding.ASCII.GetString(auth) != password))
            return Aare(ctx, 1, 13, null, null);
        if (ui == null) return Aare(ctx, 1, 1, null, null);
        if (mech == 5)
        {
            var tmp = new Assoc { ClientST = a.ClientST };
            ui = ui[0] == 0x21 ? Decipher(tmp, ui, out bool _) : null;
            if (ui == null) return Aare(ctx, 1, 13, null, null);
        }
        // InitiateRequest: dedicated key, response-allowed, quality of service, version, conformance, max PDU.
        int i = 1;
        if (ui[0] != 1) return Aare(ctx, 1, 1, null, new byte[] { 0x0E, 1, 6, 0 });
        if (ui[i++] == 1) i += 1 + ui[i];
        if (ui[i++] == 1) i++;
        if (ui[i++] == 1) i++;
        if (ui[i++] < 6) return Aare(ctx, 1, 1, null, new byte[] { 0x0E, 1, 6, 1 });
        i += 4;
        byte[] conf = { (byte)(ui[i] & 0x00), (byte)(ui[i + 1] & 0x1E), (byte)(ui[i + 2] & 0x1D) };
        int maxPdu = ui[i + 3] << 8 | ui[i + 4];
        if (maxPdu < 12) return Aare(ctx, 1, 1, null, new byte[] { 0x0E, 1, 6, 3 });
        a.MaxPdu = maxPdu == 0 ? 0xFFFF : maxPdu;
        a.Mech = mech;
        a.Open = true;
        a.Ciphered = mech == 5;
        a.Authed = mech < 2;
        byte[] resp = Cat(new byte[] { 8, 0, 6, 0x5F, 0x1F, 4 }, conf, new[] { (byte)(MaxPdu >> 8), (byte)MaxPdu, (byte)0, (byte)7 });
        if (mech >= 2)
        {
            a.CtoS = auth;
            a.StoC = RandomNumberGenerator.GetBytes(16);
            if (mech == 5) resp = Cipher(0x28, resp);
            return Aare(ctx, 0, 14, a.StoC, resp, mech);
        }
        return Aare(ctx, 0, 0, null, resp);
    }

    byte[] Aare(int ctx, int result, int diag, byte[] stoc, byte[] ui, int mech = 0)
    {
        var r = new List<byte> { 0xA1, 9, 6, 7, 0x60, 0x85, 0x74, 5, 8, 1, (byte)ctx, 0xA2, 3, 2, 1, (byte)result,
            0xA3, 5, 0xA1, 3, 2, 1, (byte)diag };
        if (ctx == 3 && result == 0) r.AddRange(Cat(new byte[] { 0xA4, 10, 4, 8 }, st));
        if (stoc != null)
        {
            r.AddRange(new byte[] { 0x88, 2, 7, 0x80, 0x89, 7, 0x60, 0x85, 0x74, 5, 8, 2, (byte)mech, 0xAA, (byte)(stoc.Length + 2), 0x80, (byte)stoc.Length });
            r.AddRange(stoc);
        }
        if (ui != null) r.AddRange(Cat(new byte[] { 0xBE }, LenBytes(ui.Length + 2), new byte[] { 4 }, LenBytes(ui.Length), ui));
        return Cat(new byte[] { 0x61 }, LenBytes(r.Count), r.ToArray());
    }

    // ---- xDLMS services on a plain APDU ----
    byte[] Service(Assoc a, byte[] q)
    {
        byte iid = q[2];
        if (q[0] == 0xC0)
        {
            int limit = Math.Min(a.MaxPdu, MaxPdu);
            if (q[1] == 1)
            {
                var (dar, data) = Get(a, q, 3, out int _);
                if (dar != 0) return new byte[] { 0xC4, 1, iid, 1, dar };
                byte[] r = Cat(new byte[] { 0xC4, 1, iid, 0 }, data);
                if (r.Length + (a.Ciphered ? 22 : 0) <= limit) return r;
                a.Pending = data; a.Block = 0;
                return NextBlock(a, iid, limit);
            }
            if (q[1] == 2)
            {
                uint blk = ToU32(q, 3);
                if (a.Pending == null) return Cat(new byte[] { 0xC4, 2, iid, 1 }, U32(blk), new byte[] { 1, 16 });
                if (blk != a.Block) return Cat(new byte[] { 0xC4, 2, iid, 1 }, U32(blk), new byte[] { 1, 19 });
                return NextBlock(a, iid, limit);
            }
            if (q[1] == 3)
            {
                int n = q[3], p = 4;
                var res = new List<byte> { (byte)n };
                for (int k = 0; k < n; k++)
                {
                    var (dar, data) = Get(a, q, p, out p);
                    res.AddRange(dar == 0 ? Cat(new byte[] { 0 }, data) : new byte[] { 1, dar });
                }
                byte[] r = Cat(new byte[] { 0xC4, 3, iid }, res.ToArray());
                if (r.Length + (a.Ciphered ? 22 : 0) <= limit) return r;
                a.Pending = res.ToArray(); a.Block = 0;
                return NextBlock(a, iid, limit);
            }
        }
        if (q[0] == 0xC1)
        {
            if (q[1] == 1)
            {
                int p = Desc(q, 3, out int cls, out byte[] obis, out int attr);
                if (q[p++] != 0) p = Skip(q, p + 1);
                return new byte[] { 0xC5, 1, iid, Set(a, cls, obis, attr, q[p..]) };
            }
            if (q[1] == 2 || q[1] == 3)
            {
                int p = 3;
                if (q[1] == 2)
                {
                    a.LongDesc = q[3..12];
                    a.Long = new MemoryStream();
                    a.LongBlock = 0;
                    p = q[12] != 0 ? Skip(q, 14) : 13;
                }
                bool lastBlk = q[p] != 0;
                uint blk = ToU32(q, p + 1);
                p += 5;
                int n = Len(q, ref p);
                if (a.Long == null || blk != a.LongBlock + 1) return Cat(new byte[] { 0xC5, 3, iid, 19 }, U32(blk));
                a.Long.Write(q, p, n);
                a.LongBlock = blk;
                if (!lastBlk) return Cat(new byte[] { 0xC5, 2, iid }, U32(blk));
                Desc(a.LongDesc, 0, out int cls, out byte[] obis, out int attr);
                byte dar = Set(a, cls, obis, attr, a.Long.ToArray());
                a.Long = null;
                return Cat(new byte[] { 0xC5, 3, iid, dar }, U32(blk));
            }
            if (q[1] == 4)
            {
                int n = q[3], p = 4;
                var descs = new List<(int, byte[], int)>();
                for (int k = 0; k < n; k++)
                {
                    p = Desc(q, p, out int cls, out byte[] obis, out int attr);
                    if (q[p++] != 0) p = Skip(q, p + 1);
                    descs.Add((cls, obis, attr));
                }
                int m = q[p++];
                var res = new List<byte> { 0xC5, 5, iid, (byte)n };
                for (int k = 0; k < n && k < m; k++)
                {
                    int e = Skip(q, p);
                    res.Add(Set(a, descs[k].Item1, descs[k].Item2, descs[k].Item3, q[p..e]));
                    p = e;
                }
                return res.ToArray();
            }
        }
        if (q[0] == 0xC3)
        {
            if (q[1] == 1)
            {
                int cls = q[3] << 8 | q[4], method = q[11];
                byte[] obis = q[5..11];
                return Act(a, iid, cls, obis, method, q[12] != 0 ? q[13..] : null);
            }
            if (q[1] == 4 || q[1] == 6)
            {
                int p = 3;
                if (q[1] == 4) { a.LongDesc = q[3..12]; a.Long = new MemoryStream(); a.LongBlock = 0; p = 12; }
                bool lastBlk = q[p] != 0;
                uint blk = ToU32(q, p + 1);
                p += 5;
                int n = Len(q, ref p);
                if (a.Long == null || blk != a.LongBlock + 1) return new byte[] { 0xC7, 1, iid, 19 };
                a.Long.Write(q, p, n);
                a.LongBlock = blk;
                if (!lastBlk) return Cat(new byte[] { 0xC7, 4, iid }, U32(blk));
                byte[] d = a.LongDesc, data = a.Long.ToArray();
                a.Long = null;
                return Act(a, iid, d[0] << 8 | d[1], d[2..8], d[8], data);
            }
        }
        return new byte[] { 0xD8, 2, 2 };
    }

    byte[] NextBlock(Assoc a, byte iid, int limit)
    {
        int room = Math.Max(16, limit - 12 - (a.Ciphered ? 22 : 0));
        int off = (int)a.Block * room, n = Math.Min(room, a.Pending.Length - off);
        bool lastBlk = off + n >= a.Pending.Length;
        a.Block++;
        byte[] r = Cat(new byte[] { 0xC4, 2, iid, lastBlk ? (byte)1 : (byte)0 }, U32(a.Block), new byte[] { 0 }, LenBytes(n), a.Pending[off..(off + n)]);
        if (lastBlk) a.Pending = null;
        return r;
    }

    // Attribute descriptor: class(2) OBIS(6) attribute(1); returns the position after it.
    static int Desc(byte[] q, int p, out int cls, out byte[] obis, out int attr)
    {
        cls = q[p] << 8 | q[p + 1];
        obis = q[(p + 2)..(p + 8)];
        attr = q[p + 8];
        return p + 9;
    }

    Obj Find(byte[] obis) => objs.TryGetValue(Convert.ToHexString(obis), out Obj o) ? o : null;

    // GET of one descriptor (with optional access selection) at q[p]; next is the position after it.
    (byte, byte[]) Get(Assoc a, byte[] q, int p, out int next)
    {
        p = Desc(q, p, out int cls, out byte[] obis, out int attr);
        int sel = 0;
        byte[] par = null;
        if (q[p++] != 0)
        {
            sel = q[p++];
            int e = Skip(q, p);
            par = q[p..e];
            p = e;
        }
        next = p;
        if (!a.Authed) return (3, null);
        return Get(cls, obis, attr, sel, par);
    }

    (byte, byte[]) Get(int cls, byte[] obis, int attr, int sel, byte[] par)
    {
        Obj o = Find(obis);
        if (o == null) return (4, null);
        if (o.Cls != cls) return (9, null);
        if (attr == 1) return (0, Cat(new byte[] { 9, 6 }, obis));
        if (cls == 8 && attr == 2) return (0, Clock(o));
        if (cls == 7 && attr == 2) return Buffer(o, sel, par);
        if (cls == 7 && attr == 7) return (0, Cat(new byte[] { 6 }, U32((uint)o.Rows.Count)));
        if (o.Attr.TryGetValue(attr, out byte[] v)) return (0, v);
        if (cls == 7 && attr == 8) return (0, Cat(new byte[] { 6 }, U32((uint)o.Rows.Count)));
        return (4, null);
    }

    // capture_objects of a profile: (class, OBIS, attribute) per column.
    List<(int, byte[], int)> Columns(Obj o)
    {
        var cols = new List<(int, byte[], int)>();
        if (o.Attr.TryGetValue(3, out byte[] c)) cols.AddRange(Descriptors(c, 0, out int _));
        return cols;
    }

    // An array of structure{long-unsigned class, octet-string OBIS, integer attribute, long-unsigned index}.
    static List<(int, byte[], int)> Descriptors(byte[] b, int p, out int end)
    {
        var r = new List<(int, byte[], int)>();
        p++;
        int n = Len(b, ref p);
        for (int k = 0; k < n; k++)
        {
            int e = Skip(b, p);
            r.Add((b[p + 3] << 8 | b[p + 4], b[(p + 7)..(p + 13)], (sbyte)b[p + 14]));
            p = e;
        }
        end = p;
        return r;
    }

    (byte, byte[]) Buffer(Obj o, int sel, byte[] par)
    {
        var cols = Columns(o);
        IEnumerable<byte[][]> rows = o.Rows;
        var pick = Enumerable.Range(0, cols.Count).ToList();
        if (sel == 1)
        {
            // range_descriptor: restricting object, from value, to value, selected values.
            int p = 2;
            int e = Skip(par, p);
            byte[] r = par[p..e];
            int col = cols.FindIndex(c => c.Item1 == (r[3] << 8 | r[4]) && c.Item2.SequenceEqual(r[7..13]) && c.Item3 == (sbyte)r[14]);
            if (col < 0) return (250, null);
            int f = e;
            int t = Skip(par, f);
            byte[] from = par[f..t];
            e = Skip(par, t);
            byte[] to = par[t..e];
            var want = Descriptors(par, e, out int _);
            if (want.Count > 0)
                pick = want.Select(w => cols.FindIndex(c => c.Item1 == w.Item1 && c.Item2.SequenceEqual(w.Item2) && c.Item3 == w.Item3)).ToList();
            if (pick.Contains(-1)) return (250, null);
            rows = o.Rows.Where(x => Compare(x[col], from) >= 0 && Compare(x[col], to) <= 0);
        }
        else if (sel == 2)
        {
            // entry_descriptor: from_entry, to_entry (0 = last), from_selected_value, to_selected_value (0 = last).
            int fromE = (int)ToU32(par, 3), toE = (int)ToU32(par, 8), fromV = par[13] << 8 | par[14], toV = par[16] << 8 | par[17];
            if (toE == 0 || toE > o.Rows.Count) toE = o.Rows.Count;
            if (toV == 0 || toV > cols.Count) toV = cols.Count;
            rows = o.Rows.Skip(fromE - 1).Take(Math.Max(0, toE - fromE + 1));
            pick = Enumerable.Range(fromV - 1, Math.Max(0, toV - fromV + 1)).ToList();
        }
        else if (sel != 0) return (250, null);
        var list = rows.ToList();
        var b = new List<byte> { 1 };
        b.AddRange(LenBytes(list.Count));
        foreach (var x in list)
        {
            b.Add(2);
            b.AddRange(LenBytes(pick.Count));
            foreach (int c in pick) b.AddRange(c < x.Length ? x[c] : new byte[] { 0 });
        }
        return (0, b.ToArray());
    }

    // Orders two values of a column: date-times by time, others by their encoded bytes.
    static int Compare(byte[] x, byte[] y)
    {
        if (x.Length == 14 && y.Length == 14 && x[0] == 9 && y[0] == 9)
        {
            DateTime? a = ToTime(x[2..]), b = ToTime(y[2..]);
            if (a != null && b != null) return a.Value.CompareTo(b.Value);
        }
        for (int i = 1; i < Math.Min(x.Length, y.Length); i++)
            if (x[i] != y[i]) return x[i].CompareTo(y[i]);
        return x.Length.CompareTo(y.Length);
    }

    byte Set(Assoc a, int cls, byte[] obis, int attr, byte[] v)
    {
        if (!a.Authed) return 3;
        Obj o = Find(obis);
        if (o == null) return 4;
        if (o.Cls != cls) return 9;
        if (attr == 1 || (cls == 7 && (attr == 2 || attr == 7))) return 3;
        if (Skip(v, 0) != v.Length) return 12;
        if (cls == 8 && attr == 2)
        {
            DateTime? t = v.Length == 14 ? ToTime(v[2..]) : null;
            if (t == null) return 12;
            // Only the offset against the host clock moves, and the host's own clock is never
            // changed. A client that writes 1 hour ahead of host time gets reads 1 hour ahead from
            // then on.
            o.Offset = t.Value - DateTime.Now;
            Save();
            return 0;
        }
        if (!o.Attr.TryGetValue(attr, out byte[] old)) return 4;
        if (old[0] != 0 && old[0] != v[0]) return 12;
        o.Attr[attr] = v;
        Save();
        return 0;
    }

    byte[] Act(Assoc a, byte iid, int cls, byte[] obis, int method, byte[] par)
    {
        byte[] ret = null;
        byte res = Action(a, cls, obis, method, par, ref ret);
        if (res == 0) Save();
        byte[] r = new byte[] { 0xC7, 1, iid, res };
        return ret == null ? r : Cat(r, new byte[] { 1, 0 }, ret);
    }

    byte Action(Assoc a, int cls, byte[] obis, int method, byte[] par, ref byte[] ret)
    {
        if (cls == 15 && obis.SequenceEqual(AssocObis) && method == 1 && a.Mech >= 2 && par != null && par[0] == 9)
        {
            // reply_to_HLS_authentication: check f(StoC), answer f(CtoS).
            int p = 1, n = Len(par, ref p);
            byte[] f = par[p..(p + n)];
            bool ok = a.Mech == 2 ? f.SequenceEqual(Ecb(a.StoC))
                : f.Length == 17 && f.SequenceEqual(Gmac(a.ClientST, ToU32(f, 1), a.StoC));
            if (!ok) return 250;
            a.Authed = true;
            byte[] g = a.Mech == 2 ? Ecb(a.CtoS) : Gmac(st, ++serverFc, a.CtoS);
            ret = Cat(new byte[] { 9 }, LenBytes(g.Length), g);
            return 0;
        }
        if (!a.Authed) return 3;
        Obj o = Find(obis);
        if (o == null) return 4;
        if (o.Cls != cls) return 9;
        switch (cls * 100 + method)
        {
            case 301: case 401:   // register reset: the value becomes zero of its type
                if (o.Attr.TryGetValue(2, out byte[] v) && v.Length > 1 && v[0] != 9 && v[0] != 10) { o.Attr[2] = new byte[v.Length]; o.Attr[2][0] = v[0]; }
                return 0;
            case 806:                              // clock shift_time: long seconds
                if (par == null || par[0] != 16) return 12;
                // The shift is a signed 16-bit count of seconds taken from par[1..2], added to the
                // offset only. For example 0xFF 0xC4 is -60, which moves the simulated clock back
                // one minute.
                o.Offset += TimeSpan.FromSeconds((short)(par[1] << 8 | par[2]));
                return 0;
            case 701: o.Rows.Clear(); return 0;   // profile reset
            case 702:                              // capture
                // A capture in this stub records the current value of each capture object through
                // the same Get path a client uses. A column whose object or attribute cannot be
                // read is stored as null-data (a single 0 byte).
                o.Rows.Add(Columns(o).Select(c => Get(c.Item1, c.Item2, c.Item3, 0, null).Item2 ?? new byte[] { 0 }).ToArray());
                return 0;
            case 7001: case 7002:                  // remote disconnect / reconnect
                o.Attr[2] = new byte[] { 3, (byte)(method - 1) };
                o.Attr[3] = new byte[] { 0x16, (byte)(method - 1) };
                return 0;
            case 1801: case 1802: case 1803: case 1804:
                return Image(o, method, par);
        }
        return 11;
    }

    // Image transfer (class 18): initiate, block transfer, verify, activate.
    byte Image(Obj o, int method, byte[] par)
    {
        int status = o.Attr.TryGetValue(6, out byte[] s) ? s[1] : 0;
        uint size = o.Attr.TryGetValue(7, out byte[] info) && info.Length > 7 ? ToU32(info, 5) : 0;
        uint bs = ToU32(o.Attr[2], 1);
        uint blocks = (size + bs - 1) / bs;
        if (method == 1)
        {
            if (!o.Attr.TryGetValue(5, out byte[] en) || en[1] == 0) return 3;
            int p = 3, n = Len(par, ref p);
            byte[] id = par[p..(p + n)];
            size = ToU32(par, p + n + 1);
            o.Image.Clear();
            o.Attr[7] = Cat(new byte[] { 1, 1, 2, 3, 6 }, U32(size), new byte[] { 9 }, LenBytes(id.Length), id, new byte[] { 9, 0 });
            o.Attr[6] = new byte[] { 0x16, 1 };
        }
        else if (method == 2)
        {
            if (status != 1 && status != 4) return 250;
            uint blk = ToU32(par, 3);
            if (blk >= blocks) return 19;
            int p = 8, n = Len(par, ref p);
            o.Image[blk] = par[p..(p + n)];
            o.Attr[6] = new byte[] { 0x16, 1 };
        }
        else if (method == 3)
        {
            if (status < 1 || status > 4) return 250;
            byte[] img = o.Image.Values.SelectMany(x => x).ToArray();
            bool ok = o.Image.Count == blocks && img.Length == size;
            o.Attr[6] = new byte[] { 0x16, ok ? (byte)3 : (byte)4 };
            if (!ok) return 250;
            // A verified image ends up only as image.bin in the running copy's folder on the host,
            // overwriting any earlier one. Activation below changes only the status attribute and
            // applies nothing.
            File.WriteAllBytes(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(runFile)), "image.bin"), img);
            return 0;
        }
        else
        {
            if (status != 3) return 250;
            // Activation in this stub records a new status and returns. No image is loaded and no
            // object changes.
            o.Attr[6] = new byte[] { 0x16, 6 };
            return 0;
        }
        // transferred blocks status (one bit a block) and first block not transferred
        blocks = (ToU32(o.Attr[7], 5) + bs - 1) / bs;
        var bits = new byte[(blocks + 7) / 8];
        uint first = blocks;
        for (uint k = 0; k < blocks; k++)
            if (o.Image.ContainsKey(k)) bits[k / 8] |= (byte)(0x80 >> (int)(k % 8));
            else if (first == blocks) first = k;
        o.Attr[3] = Cat(new byte[] { 4 }, LenBytes((int)blocks), bits);
        o.Attr[4] = Cat(new byte[] { 6 }, U32(first));
        return 0;
    }
}
