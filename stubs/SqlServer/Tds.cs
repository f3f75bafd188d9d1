// Stand-in for SQL Server (part of stubs/SqlServer): reading and writing TDS 7.4 messages, packets and
// the values of the types this stand-in sends and receives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    // One message read from the client: its type, the header status of its first packet and its payload.
    sealed class Mesaj
    {
        public byte Tur, Durum;
        public byte[] Veri;
        public int Konum;

        public byte Byte() { return Veri[Konum++]; }
        public ushort UShort() { Konum += 2; return BitConverter.ToUInt16(Veri, Konum - 2); }
        public int Int() { Konum += 4; return BitConverter.ToInt32(Veri, Konum - 4); }
        public long Long() { Konum += 8; return BitConverter.ToInt64(Veri, Konum - 8); }
        public byte[] Bytes(int n) { var b = new byte[n]; Array.Copy(Veri, Konum, b, 0, n); Konum += n; return b; }
        public string Ucs2(int karakter) { return Encoding.Unicode.GetString(Bytes(karakter * 2)); }
        public string BVarChar() { return Ucs2(Byte()); }
        public bool Bitti { get { return Konum >= Veri.Length; } }

        // ALL_HEADERS, which SQL batches, RPCs and transaction requests start with in TDS 7.2 and later.
        public void BasliklariAtla() { int uzunluk = BitConverter.ToInt32(Veri, Konum); Konum += uzunluk; }

        // TYPE_INFO of an RPC parameter or a bulk-load column.
        public TipBilgisi Tip()
        {
            var t = new TipBilgisi { Tur = Byte() };
            switch (t.Tur)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: t.Boy = Byte(); break;
                case 0x29: case 0x2A: case 0x2B: t.Olcek = Byte(); break;
                case 0x6A: case 0x6C: t.Boy = Byte(); t.Duyarlik = Byte(); t.Olcek = Byte(); break;
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: t.Boy = UShort(); Bytes(5); break;
                case 0xA5: case 0xAD: t.Boy = UShort(); break;
                case 0x23: case 0x63: t.Boy = Int(); Bytes(5); break;
                case 0x22: t.Boy = Int(); break;
            }
            return t;
        }

        // A value of the given type.
        public object Deger(TipBilgisi t)
        {
            byte tur = t.Tur;
            switch (tur)
            {
                case 0x30: return (long)Byte();
                case 0x32: return Byte() != 0;
                case 0x34: return (long)BitConverter.ToInt16(Bytes(2), 0);
                case 0x38: return (long)Int();
                case 0x7F: return Long();
                case 0x3E: return BitConverter.ToDouble(Bytes(8), 0);
                case 0x3D: return Tarih(Bytes(8));
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                    {
                        int n = Byte();
                        if (n == 0) return DBNull.Value;
                        byte[] b = Bytes(n);
                        if (tur == 0x68) return b[0] != 0;
                        if (tur == 0x6D) return n == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                        if (tur == 0x6F) return Tarih(b);
                        if (tur == 0x24) return new Guid(b).ToString();
                        if (tur == 0x6E) return n == 4 ? BitConverter.ToInt32(b, 0) / 10000m : ((long)BitConverter.ToInt32(b, 0) << 32 | BitConverter.ToUInt32(b, 4)) / 10000m;
                        return n == 1 ? b[0] : n == 2 ? BitConverter.ToInt16(b, 0) : n == 4 ? BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
                    }
                case 0x6A: case 0x6C:
                    {
                        int n = Byte();
                        if (n == 0) return DBNull.Value;
                        bool arti = Byte() == 1;
                        var sayi = new BigInteger(Concat(Bytes(n - 1), new byte[] { 0 }));
                        decimal d = (decimal)sayi / (decimal)BigInteger.Pow(10, t.Olcek);
                        return arti ? d : -d;
                    }
                case 0x28:
                    {
                        int n = Byte();
                        return n == 0 ? (object)DBNull.Value : new DateTime(1, 1, 1).AddDays(Gun(Bytes(3)));
                    }
                case 0x2A:
                    {
                        int n = Byte();
                        if (n == 0) return DBNull.Value;
                        byte[] b = Bytes(n);
                        var saat = new byte[8];
                        Array.Copy(b, saat, n - 3);
                        long birim = BitConverter.ToInt64(saat, 0);
                        for (int i = t.Olcek; i < 7; i++) birim *= 10;
                        return new DateTime(1, 1, 1).AddDays(Gun(new[] { b[n - 3], b[n - 2], b[n - 1] })).AddTicks(birim);
                    }
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                    {
                        byte[] b;
                        if (t.Boy == 0xFFFF) b = Plp();
                        else { int n = UShort(); b = n == 0xFFFF ? null : Bytes(n); }
                        if (b == null) return DBNull.Value;
                        if (tur == 0xA5 || tur == 0xAD) return b;
                        return (tur == 0xE7 || tur == 0xEF ? Encoding.Unicode : Tds.Turkce).GetString(b);
                    }
                case 0x22: case 0x23: case 0x63:
                    {
                        int n = Int();
                        if (n == -1) return DBNull.Value;
                        byte[] b = Bytes(n);
                        return tur == 0x22 ? (object)b : (tur == 0x63 ? Encoding.Unicode : Tds.Turkce).GetString(b);
                    }
                default:
                    // Type codes not handled above throw here. That includes time (0x29) and
                    // datetimeoffset (0x2B), whose TYPE_INFO Tip does read. SQL Server accepts
                    // these types.
                    throw new NotSupportedException("TDS type 0x" + tur.ToString("X2") + " is not kept by this stand-in.");
            }
        }

        byte[] Plp()
        {
            long toplam = Long();
            if (toplam == -1) return null;
            var akis = new MemoryStream();
            for (int n = Int(); n != 0; n = Int()) akis.Write(Bytes(n), 0, n);
            return akis.ToArray();
        }

        static int Gun(byte[] b) { return b[0] | b[1] << 8 | b[2] << 16; }
        static byte[] Concat(byte[] a, byte[] b) { var c = new byte[a.Length + b.Length]; a.CopyTo(c, 0); b.CopyTo(c, a.Length); return c; }

        public static DateTime Tarih(byte[] b)
        {
            if (b.Length == 4) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
            return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) / 0.3));
        }
    }

    sealed class TipBilgisi
    {
        public byte Tur, Duyarlik, Olcek;
        public int Boy;
    }

    // Column types this stand-in sends.
    enum Tip { Int1, Int2, Int4, Int8, Bit, Float, Decimal, DateTime, NVarChar, VarBinary }

    sealed class Sutun
    {
        public string Ad;
        public Tip Tip;
        public byte Duyarlik = 38, Olcek;
    }

    // A response being built: tokens appended, then sent in packets of the negotiated size.
    sealed class Tds
    {
        public static readonly Encoding Turkce = Encoding.GetEncoding(1254);
        // Turkish_CI_AS: LCID 0x041F (code page 1254), ignore case, kana and width.
        public static readonly byte[] Harmanlama = { 0x1F, 0x04, 0xD0, 0x00, 0x00 };
        public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;

        readonly MemoryStream akis = new MemoryStream();

        public Tds Byte(int b) { akis.WriteByte((byte)b); return this; }
        public Tds Bytes(byte[] b) { akis.Write(b, 0, b.Length); return this; }
        public Tds UShort(int v) { return Bytes(BitConverter.GetBytes((ushort)v)); }
        public Tds Int(int v) { return Bytes(BitConverter.GetBytes(v)); }
        public Tds Long(long v) { return Bytes(BitConverter.GetBytes(v)); }
        public Tds BVarChar(string s) { Byte(s.Length); return Bytes(Encoding.Unicode.GetBytes(s)); }
        public Tds UsVarChar(string s) { UShort(s.Length); return Bytes(Encoding.Unicode.GetBytes(s)); }

        public Tds EnvChange(int tur, byte[] yeni, byte[] eski)
        {
            Byte(0xE3).UShort(3 + yeni.Length + eski.Length).Byte(tur);
            return Byte(yeni.Length).Bytes(yeni).Byte(eski.Length).Bytes(eski);
        }

        public Tds EnvChange(int tur, string yeni, string eski)
        {
            byte[] y = Encoding.Unicode.GetBytes(yeni), e = Encoding.Unicode.GetBytes(eski);
            Byte(0xE3).UShort(3 + y.Length + e.Length).Byte(tur);
            return Byte(yeni.Length).Bytes(y).Byte(eski.Length).Bytes(e);
        }

        public Tds Done(int token, ushort durum, int komut, long satir)
        {
            return Byte(token).UShort(durum).UShort(komut).Long(satir);
        }

        public Tds Hata(int numara, string mesaj)
        {
            var govde = new Tds().Int(numara).Byte(1).Byte(16).UsVarChar(mesaj).BVarChar("127.0.0.1").BVarChar("").Int(1).ToArray();
            return Byte(0xAA).UShort(govde.Length).Bytes(govde);
        }

        public Tds KolonBilgisi(IList<Sutun> sutunlar)
        {
            Byte(0x81).UShort(sutunlar.Count);
            foreach (Sutun s in sutunlar)
            {
                // UserType 0 and the same flags word are written for every column, whatever its
                // type or source. SQL Server sets these per column.
                Int(0).UShort(0x0001 | 0x0008);
                switch (s.Tip)
                {
                    case Tip.Int1: Byte(0x26).Byte(1); break;
                    case Tip.Int2: Byte(0x26).Byte(2); break;
                    case Tip.Int4: Byte(0x26).Byte(4); break;
                    case Tip.Int8: Byte(0x26).Byte(8); break;
                    case Tip.Bit: Byte(0x68).Byte(1); break;
                    case Tip.Float: Byte(0x6D).Byte(8); break;
                    case Tip.Decimal: Byte(0x6A).Byte(17).Byte(s.Duyarlik).Byte(s.Olcek); break;
                    case Tip.DateTime: Byte(0x6F).Byte(8); break;
                    // Every string column is described as nvarchar(max) and every binary column as
                    // varbinary(max), so their values go out as PLP chunks. SQL Server gives the
                    // declared length for columns that are not max.
                    case Tip.NVarChar: Byte(0xE7).UShort(0xFFFF).Bytes(Harmanlama); break;
                    case Tip.VarBinary: Byte(0xA5).UShort(0xFFFF); break;
                }
                BVarChar(s.Ad);
            }
            return this;
        }

        public Tds Deger(Sutun s, object v)
        {
            bool bos = v == null || v is DBNull;
            switch (s.Tip)
            {
                case Tip.Int1: return bos ? Byte(0) : Byte(1).Byte(Convert.ToByte(v));
                case Tip.Int2: return bos ? Byte(0) : Byte(2).Bytes(BitConverter.GetBytes(Convert.ToInt16(v)));
                case Tip.Int4: return bos ? Byte(0) : Byte(4).Int(Convert.ToInt32(v));
                case Tip.Int8: return bos ? Byte(0) : Byte(8).Long(Convert.ToInt64(v));
                case Tip.Bit: return bos ? Byte(0) : Byte(1).Byte(Mantiksal(v) ? 1 : 0);
                case Tip.Float: return bos ? Byte(0) : Byte(8).Bytes(BitConverter.GetBytes(Convert.ToDouble(v)));
                case Tip.Decimal:
                    {
                        if (bos) return Byte(0);
                        decimal d = Math.Round(Convert.ToDecimal(v), s.Olcek);
                        var sayi = new BigInteger(Math.Abs(d) * (decimal)BigInteger.Pow(10, s.Olcek));
                        var b = new byte[16];
                        byte[] bb = sayi.ToByteArray();
                        Array.Copy(bb, b, Math.Min(bb.Length, 16));
                        return Byte(17).Byte(d < 0 ? 0 : 1).Bytes(b);
                    }
                case Tip.DateTime:
                    {
                        if (bos) return Byte(0);
                        DateTime t = v is DateTime ? (DateTime)v : DateTime.Parse(v.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                        int gun = (t.Date - new DateTime(1900, 1, 1)).Days;
                        return Byte(8).Int(gun).Int((int)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3));
                    }
                default:
                    {
                        if (bos) return Long(-1);
                        byte[] b = s.Tip == Tip.VarBinary ? (v as byte[] ?? Encoding.UTF8.GetBytes(v.ToString())) : Encoding.Unicode.GetBytes(v is byte[] ? Encoding.UTF8.GetString((byte[])v) : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture));
                        Long(b.Length);
                        if (b.Length > 0) Int(b.Length).Bytes(b);
                        return Int(0);
                    }
            }
        }

        static bool Mantiksal(object v)
        {
            string s = v as string;
            if (s != null) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            return Convert.ToBoolean(v);
        }

        public byte[] ToArray() { return akis.ToArray(); }
        public int Uzunluk { get { return (int)akis.Length; } }

        // The response as packets of type 4 (tabular result), the last one marked end of message.
        public IEnumerable<byte[]> Paketler(int paketBoyu)
        {
            byte[] veri = ToArray();
            int konum = 0, paket = 1;
            do
            {
                // Bytes 4-5 (SPID) and 7 (window) stay zero. SQL Server puts the session's SPID in
                // the header of each response packet.
                int n = Math.Min(paketBoyu - 8, veri.Length - konum);
                bool son = konum + n >= veri.Length;
                var p = new byte[n + 8];
                p[0] = 0x04;
                p[1] = (byte)(son ? 1 : 0);
                p[2] = (byte)((n + 8) >> 8);
                p[3] = (byte)(n + 8);
                p[6] = (byte)paket++;
                Array.Copy(veri, konum, p, 8, n);
                konum += n;
                yield return p;
            } while (konum < veri.Length);
        }
    }
}
