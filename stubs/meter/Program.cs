// Stands in for a DLMS/COSEM electricity meter and the dial-up modem in front of it.
// Serial line (the pty end named on the command line): HDLC per IEC 62056-46, and the modem's
// AT commands (OK, ATD answers CONNECT) when the line carries AT text instead of HDLC, and the
// IEC 62056-47 wrapper after a dial-up (CSD) connection.
// TCP on 127.0.0.1: HDLC frames over the socket (first byte 7E) or the IEC 62056-47 wrapper
// (first bytes 00 01), optionally after a head-end's terminal selection (15 + 8 digits).
// Objects, addresses and keys come from the data file (meter.txt).
// Usage: dotnet Meter.dll <data file> <running copy> <serial device> <tcp port>
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

static class Program
{
    public static Meter M;

    static void Main(string[] a)
    {
        M = new Meter(a[0], a[1]);
        var l = new TcpListener(IPAddress.Loopback, int.Parse(a[3]));
        l.Start();
        new Thread(() => Serial(a[2])) { IsBackground = true }.Start();
        Console.WriteLine("meter listening on " + a[3] + " and " + a[2]);
        while (true)
        {
            var c = l.AcceptTcpClient();
            new Thread(() => Tcp(c)) { IsBackground = true }.Start();
        }
    }

    // The serial line: HDLC frames and AT commands share it.
    static void Serial(string dev)
    {
        while (true)
        {
            try
            {
                using var s = new FileStream(dev, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 0);
                var q = new Bytes(s);
                Action<byte[]> send = x => { s.Write(x, 0, x.Length); s.Flush(); };
                var line = new Line(q, send);
                int b;
                while ((b = q.Take(-1)) >= 0)
                {
                    if (b == 'A' || b == 'a' || b == '+')
                    {
                        string r = At(q, (char)b);
                        if (r != null) send(Encoding.ASCII.GetBytes("\r\n" + r + "\r\n"));
                    }
                    else line.Dispatch(b);
                }
            }
            catch (Exception e) { Console.WriteLine(e); }
            Thread.Sleep(1000);
        }
    }

    // A Hayes modem's command mode: "+++" and every AT command answer OK, a dial answers CONNECT.
    static string At(Bytes q, char first)
    {
        var sb = new StringBuilder().Append(first);
        if (first == '+')
        {
            // A second and third '+' within a second of each other are enough here, unlike a Hayes
            // modem, which also needs a silent guard time before and after "+++".
            for (int i = 0; i < 2; i++) { int c = q.Take(1000); if (c != '+') return null; }
            return "OK";
        }
        while (true)
        {
            int c = q.Take(1000);
            if (c < 0) return null;
            if (c == '\r' || c == '\n') break;
            sb.Append((char)c);
        }
        string cmd = sb.ToString().ToUpperInvariant();
        if (!cmd.StartsWith("AT")) return null;
        // A dial always connects at 9600 whatever the number, and any other text starting with AT
        // gets OK, whereas a real modem can answer NO CARRIER, BUSY or ERROR.
        return cmd.StartsWith("ATD") ? "CONNECT 9600" : "OK";
    }

    static void Tcp(TcpClient c)
    {
        using (c)
        try
        {
            var s = c.GetStream();
            var q = new Bytes(s);
            Action<byte[]> send = x => { try { s.Write(x, 0, x.Length); } catch (Exception) { } };
            var line = new Line(q, send);
            while (true)
            {
                int b = q.Take(-1);
                if (b < 0) return;
                if (b == 0x15)
                {
                    // Head-end selection (ModemMode 0): function code 15 and the 8-digit terminal code.
                    byte[] t = q.Read(8);
                    if (t == null || Encoding.ASCII.GetString(t) != M.Terminal) return;
                }
                else line.Dispatch(b);
            }
        }
        catch (Exception e) { Console.WriteLine(e); }
    }
}

// One line (the serial port or a TCP connection): HDLC frames (first byte 7E) or IEC 62056-47
// wrapper messages (first byte 00).
class Line
{
    readonly Bytes q;
    readonly Action<byte[]> send;
    readonly Hdlc link;
    Assoc w = new Assoc();

    public Line(Bytes q, Action<byte[]> send)
    {
        this.q = q;
        this.send = send;
        link = new Hdlc(send);
    }

    public void Dispatch(int b)
    {
        if (b == 0x7E)
        {
            byte[] fr = q.Frame();
            if (fr != null) link.OnFrame(fr);
        }
        else if (b == 0x00)
        {
            // version 0001, source wPort, destination wPort, length, APDU
            byte[] h = q.Read(7);
            if (h == null || h[0] != 1) return;
            int src = h[1] << 8 | h[2], dst = h[3] << 8 | h[4], len = h[5] << 8 | h[6];
            byte[] apdu = q.Read(len);
            if (apdu == null || dst != 1) return;
            if (w.Client != src) w = new Assoc { Client = src };
            byte[] r = Program.M.Handle(w, apdu);
            if (r == null) return;
            var o = new List<byte> { 0, 1, (byte)(dst >> 8), (byte)dst, (byte)(src >> 8), (byte)src, (byte)(r.Length >> 8), (byte)r.Length };
            o.AddRange(r);
            send(o.ToArray());
        }
    }
}

// Bytes from a stream, read by a thread of their own so that a caller can wait with a timeout.
class Bytes
{
    readonly BlockingCollection<int> q = new BlockingCollection<int>();

    public Bytes(Stream s)
    {
        new Thread(() =>
        {
            var buf = new byte[4096];
            try
            {
                int n;
                while ((n = s.Read(buf, 0, buf.Length)) > 0)
                    for (int i = 0; i < n; i++) q.Add(buf[i]);
            }
            catch (Exception) { }
            q.Add(-1);
        }) { IsBackground = true }.Start();
    }

    public int Take(int ms)
    {
        int b;
        if (!q.TryTake(out b, ms)) return -1;
        if (b < 0) q.Add(-1);
        return b;
    }

    public byte[] Read(int n, int ms = 2000)
    {
        var r = new byte[n];
        for (int i = 0; i < n; i++)
        {
            int b = Take(ms);
            if (b < 0) return null;
            r[i] = (byte)b;
        }
        return r;
    }

    // The rest of an HDLC frame after its opening flag: format through FCS, checked, without flags.
    public byte[] Frame()
    {
        int f1;
        do f1 = Take(2000); while (f1 == 0x7E);
        if ((f1 & 0xF0) != 0xA0) return null;
        int f2 = Take(2000);
        if (f2 < 0) return null;
        int len = (f1 & 7) << 8 | f2;
        if (len < 7) return null;
        byte[] rest = Read(len - 2);
        if (rest == null || Take(2000) != 0x7E) return null;
        var fr = new byte[len];
        fr[0] = (byte)f1; fr[1] = (byte)f2;
        Array.Copy(rest, 0, fr, 2, rest.Length);
        return Hdlc.Crc(fr, 0, len - 2) == (fr[len - 2] | fr[len - 1] << 8) ? fr : null;
    }
}

// One HDLC link (IEC 62056-46), server side.
class Hdlc
{
    readonly Action<byte[]> send;
    bool connected;
    int vs, vr, maxTx = 128, maxRx = 128;
    byte[] me, peer, last;
    Assoc assoc;
    readonly MemoryStream rx = new MemoryStream();
    readonly Queue<byte[]> segs = new Queue<byte[]>();

    public Hdlc(Action<byte[]> send) { this.send = send; }

    public static int Crc(byte[] b, int off, int n)
    {
        int c = 0xFFFF;
        for (int i = off; i < off + n; i++)
        {
            c ^= b[i];
            for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? (c >> 1) ^ 0x8408 : c >> 1;
        }
        return ~c & 0xFFFF;
    }

    static int Addr(byte[] fr, ref int p)
    {
        int start = p;
        while (p < fr.Length && (fr[p++] & 1) == 0) { }
        return p - start;
    }

    public void OnFrame(byte[] fr)
    {
        int p = 2, d = p, dl = Addr(fr, ref p), s = p, sl = Addr(fr, ref p);
        int ctrl = fr[p++];
        byte[] info = new byte[0];
        if (fr.Length > p + 2)
        {
            if (Crc(fr, 0, p) != (fr[p] | fr[p + 1] << 8)) return;
            info = fr[(p + 2)..(fr.Length - 2)];
        }
        // Server address: upper (logical device) and lower (physical) part, 7 bits a byte.
        int upper, lower = -1;
        if (dl == 1) upper = fr[d] >> 1;
        else if (dl == 2) { upper = fr[d] >> 1; lower = fr[d + 1] >> 1; }
        else if (dl == 4) { upper = (fr[d] >> 1) << 7 | fr[d + 1] >> 1; lower = (fr[d + 2] >> 1) << 7 | fr[d + 3] >> 1; }
        else return;
        if (upper != 1 || (lower >= 0 && lower != Program.M.Physical)) return;
        if (sl != 1) return;
        me = fr[d..(d + dl)];
        peer = fr[s..(s + sl)];
        int client = fr[s] >> 1;
        bool seg = (fr[0] & 0x08) != 0;

        if ((ctrl & 0xEF) == 0x83)
        {
            // SNRM: negotiate the information field lengths and start afresh.
            int tx = 128, rxl = 128;
            if (info.Length > 3 && info[0] == 0x81 && info[1] == 0x80)
                for (int i = 3; i + 1 < info.Length;)
                {
                    int id = info[i], n = info[i + 1], v = 0;
                    for (int k = 0; k < n; k++) v = v << 8 | info[i + 2 + k];
                    if (id == 5) tx = v;
                    if (id == 6) rxl = v;
                    i += 2 + n;
                }
            maxTx = Math.Min(rxl, Program.M.MaxInfo);
            maxRx = Math.Min(tx, Program.M.MaxInfo);
            connected = true;
            vs = vr = 0;
            rx.SetLength(0);
            segs.Clear();
            assoc = new Assoc { Client = client };
            var u = new List<byte> { 0x81, 0x80, 0 };
            foreach (var (id, v) in new[] { (5, maxTx), (6, maxRx) })
            {
                u.Add((byte)id);
                if (v > 255) u.AddRange(new byte[] { 2, (byte)(v >> 8), (byte)v });
                else u.AddRange(new byte[] { 1, (byte)v });
            }
            // Window sizes are always answered as 1 for both directions, because the SNRM parsing
            // above reads only the length parameters and ignores any window the client proposed.
            u.AddRange(new byte[] { 7, 4, 0, 0, 0, 1, 8, 4, 0, 0, 0, 1 });
            u[2] = (byte)(u.Count - 3);
            Send(0x73, u.ToArray(), false);
        }
        else if ((ctrl & 0xEF) == 0x43)
        {
            Send(connected ? (byte)0x73 : (byte)0x1F, new byte[0], false);
            connected = false;
            assoc = null;
        }
        else if (!connected)
        {
            Send(0x1F, new byte[0], false);
        }
        else if ((ctrl & 1) == 0)
        {
            int ns = ctrl >> 1 & 7;
            if (ns != vr)
            {
                if (last != null) send(last);
                return;
            }
            vr = (vr + 1) & 7;
            rx.Write(info, 0, info.Length);
            if (seg) { Send((byte)(vr << 5 | 0x11), new byte[0], false); return; }
            byte[] apdu = rx.ToArray();
            rx.SetLength(0);
            if (apdu.Length >= 3 && apdu[0] == 0xE6 && apdu[1] == 0xE6) apdu = apdu[3..];
            byte[] r = Program.M.Handle(assoc, apdu);
            if (r == null) { Send((byte)(vr << 5 | 0x11), new byte[0], false); return; }
            var all = new byte[r.Length + 3];
            all[0] = 0xE6; all[1] = 0xE7;
            Array.Copy(r, 0, all, 3, r.Length);
            segs.Clear();
            for (int i = 0; i < all.Length; i += maxTx) segs.Enqueue(all[i..Math.Min(all.Length, i + maxTx)]);
            NextSegment();
        }
        else if ((ctrl & 0x0F) == 0x01)
        {
            int nr = ctrl >> 5;
            if (nr != vs && last != null) send(last);
            else if (segs.Count > 0) NextSegment();
            else Send((byte)(vr << 5 | 0x11), new byte[0], false);
        }
    }

    void NextSegment()
    {
        byte[] part = segs.Dequeue();
        Send((byte)(vr << 5 | 0x10 | vs << 1), part, segs.Count > 0);
        vs = (vs + 1) & 7;
    }

    void Send(byte ctrl, byte[] info, bool seg)
    {
        var f = new List<byte> { 0, 0 };
        f.AddRange(peer);
        f.AddRange(me);
        f.Add(ctrl);
        int len = f.Count + (info.Length > 0 ? 2 + info.Length : 0) + 2;
        f[0] = (byte)(0xA0 | (seg ? 8 : 0) | (len >> 8 & 7));
        f[1] = (byte)len;
        if (info.Length > 0)
        {
            int h = Crc(f.ToArray(), 0, f.Count);
            f.Add((byte)h); f.Add((byte)(h >> 8));
            f.AddRange(info);
        }
        int c = Crc(f.ToArray(), 0, f.Count);
        f.Add((byte)c); f.Add((byte)(c >> 8));
        f.Insert(0, 0x7E);
        f.Add(0x7E);
        byte[] b = f.ToArray();
        if ((ctrl & 1) == 0) last = b;
        send(b);
    }
}
