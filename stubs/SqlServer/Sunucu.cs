// Stand-in for SQL Server, which is not on this machine: a TDS 7.4 listener on 127.0.0.1 that hands the
// SQL it is sent to SQLite (Mono.Data.Sqlite), one database file "<Initial Catalog>.db" per database in
// its data folder (made on first use). It speaks what Mono's SqlClient sends: PRELOGIN (no encryption;
// MARS sessions through SMP, as the library's connection strings ask), LOGIN7 (any user and password), SQL batches, RPC sp_executesql, transaction requests and
// attention. Results are computed from the data; column types follow the declared column types.
// Run as a program:  mono SqlServerStandIn.exe [port, default 14330; 0 = any free port] [data folder]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public sealed class Sunucu : IDisposable
    {
        readonly TcpListener dinleyici;
        public string VeriKlasoru { get; private set; }
        public int Port { get { return ((IPEndPoint)dinleyici.LocalEndpoint).Port; } }

        public Sunucu(string veriKlasoru, int port)
        {
            VeriKlasoru = Path.GetFullPath(veriKlasoru);
            Directory.CreateDirectory(VeriKlasoru);
            // Only the loopback address is served, so no other machine can connect, unlike SQL
            // Server.
            dinleyici = new TcpListener(IPAddress.Loopback, port);
            dinleyici.Start();
            new Thread(Kabul) { IsBackground = true }.Start();
        }

        void Kabul()
        {
            while (true)
            {
                TcpClient istemci;
                try { istemci = dinleyici.AcceptTcpClient(); }
                catch (Exception) { return; }
                new Thread(() => new Oturum(this, istemci).Calis()) { IsBackground = true }.Start();
            }
        }

        public void Dispose() { dinleyici.Stop(); }

        static void Main(string[] args)
        {
            var sunucu = new Sunucu(args.Length > 1 ? args[1] : "sqlserver-data", args.Length > 0 ? int.Parse(args[0]) : 14330);
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + sunucu.Port + ", data in " + sunucu.VeriKlasoru);
            Thread.Sleep(Timeout.Infinite);
        }
    }

    sealed partial class Oturum
    {
        readonly Sunucu sunucu;
        readonly TcpClient istemci;
        readonly NetworkStream ag;
        SqliteConnection vt;
        SqliteTransaction islem;
        string veritabani = "master";
        int paketBoyu = 4096;
        long islemNo;

        public Oturum(Sunucu sunucu, TcpClient istemci)
        {
            this.sunucu = sunucu;
            this.istemci = istemci;
            ag = istemci.GetStream();
        }

        // One message stream: the connection itself, or a MARS session (SMP, session id Sid) on it.
        sealed class Kanal
        {
            public int Sid = -1;
            public uint Gonderilen, Alinan;
            MemoryStream govde = new MemoryStream();
            Mesaj m;

            // A TDS packet; returns the message when it is the last one of it.
            public Mesaj Ekle(byte[] paket)
            {
                if (m == null) m = new Mesaj { Tur = paket[0], Durum = paket[1] };
                govde.Write(paket, 8, paket.Length - 8);
                if ((paket[1] & 0x01) == 0) return null;
                Mesaj tamam = m;
                tamam.Veri = govde.ToArray();
                m = null;
                govde = new MemoryStream();
                return tamam;
            }
        }

        readonly Dictionary<int, Kanal> kanallar = new Dictionary<int, Kanal>();

        public void Calis()
        {
            try
            {
                var tek = new Kanal();
                var ilk = new byte[1];
                while (Doldur(ilk))
                {
                    if (ilk[0] != 0x53)
                    {
                        var baslik = new byte[7];
                        if (!Doldur(baslik)) break;
                        var paket = new byte[baslik[1] << 8 | baslik[2]];
                        paket[0] = ilk[0];
                        Array.Copy(baslik, 0, paket, 1, 7);
                        if (!Doldur(paket, 8)) break;
                        Isle(tek.Ekle(paket), tek);
                        continue;
                    }
                    // SMP header: flags, session id, length, sequence number, window.
                    var smp = new byte[15];
                    if (!Doldur(smp)) break;
                    int bayrak = smp[0], sid = BitConverter.ToUInt16(smp, 1);
                    var yuk = new byte[BitConverter.ToInt32(smp, 3) - 16];
                    if (!Doldur(yuk)) break;
                    if ((bayrak & 0x01) != 0) kanallar[sid] = new Kanal { Sid = sid };
                    else if ((bayrak & 0x04) != 0) kanallar.Remove(sid);
                    else if ((bayrak & 0x08) != 0)
                    {
                        Kanal k = kanallar[sid];
                        k.Alinan++;
                        Smp(k, 0x02, new byte[0]);
                        Isle(k.Ekle(yuk), k);
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                if (vt != null) vt.Dispose();
                istemci.Close();
            }
        }

        void Isle(Mesaj m, Kanal kanal)
        {
            if (m == null) return;
            // A reset-connection flag only rolls back an open transaction; SQL Server also
            // restores the session's options, database and temporary objects.
            if ((m.Durum & 0x08) != 0 && islem != null) { islem.Rollback(); islem = null; }
            Tds yanit;
            switch (m.Tur)
            {
                case 0x12: yanit = Prelogin(); break;
                case 0x10: yanit = Login(m); break;
                case 0x01: m.BasliklariAtla(); yanit = Calistir(m.Ucs2((m.Veri.Length - m.Konum) / 2), new Dictionary<string, object>(), false); break;
                case 0x03: yanit = Rpc(m); break;
                case 0x0E: yanit = IslemIstegi(m); break;
                // Attention is answered at once and cancels nothing, since messages are handled
                // one at a time and the previous batch has already run to its end.
                case 0x06: yanit = new Tds().Done(0xFD, Tds.DoneAttn, 0, 0); break;
                case 0x07: yanit = TopluYukle(m); break;
                default: throw new NotSupportedException("TDS message type " + m.Tur);
            }
            foreach (byte[] paket in yanit.Paketler(paketBoyu))
                if (kanal.Sid < 0) ag.Write(paket, 0, paket.Length);
                else Smp(kanal, 0x08, paket);
            ag.Flush();
        }

        // An SMP frame to a MARS session: DATA carries one TDS packet, ACK widens the client's window.
        void Smp(Kanal k, int bayrak, byte[] yuk)
        {
            var baslik = new byte[16];
            baslik[0] = 0x53;
            baslik[1] = (byte)bayrak;
            BitConverter.GetBytes((ushort)k.Sid).CopyTo(baslik, 2);
            BitConverter.GetBytes(16 + yuk.Length).CopyTo(baslik, 4);
            BitConverter.GetBytes(bayrak == 0x08 ? ++k.Gonderilen : k.Gonderilen).CopyTo(baslik, 8);
            BitConverter.GetBytes(k.Alinan + 4).CopyTo(baslik, 12);
            ag.Write(baslik, 0, 16);
            ag.Write(yuk, 0, yuk.Length);
        }

        bool Doldur(byte[] b, int bas = 0)
        {
            for (int n = bas, r; n < b.Length; n += r)
                if ((r = ag.Read(b, n, b.Length - n)) <= 0) return false;
            return true;
        }

        // PRELOGIN answer: version, encryption not supported, no instance, MARS on.
        static Tds Prelogin()
        {
            return new Tds()
                .Byte(0).Byte(0).Byte(21).Byte(0).Byte(6)
                .Byte(1).Byte(0).Byte(27).Byte(0).Byte(1)
                .Byte(2).Byte(0).Byte(28).Byte(0).Byte(1)
                .Byte(4).Byte(0).Byte(29).Byte(0).Byte(1)
                .Byte(0xFF)
                .Byte(15).Byte(0).Byte(0x07).Byte(0xD0).Byte(0).Byte(0)
                .Byte(2).Byte(0).Byte(1);
        }

        Tds Login(Mesaj m)
        {
            // User name and password are never read or checked, unlike SQL Server's login.
            int paket = BitConverter.ToInt32(m.Veri, 8);
            if (paket >= 512 && paket <= 32767) paketBoyu = paket;
            int konum = BitConverter.ToUInt16(m.Veri, 68), uzunluk = BitConverter.ToUInt16(m.Veri, 70);
            if (uzunluk > 0) veritabani = Encoding.Unicode.GetString(m.Veri, konum, uzunluk * 2);
            // A database that has no file is made as an empty one, whereas SQL Server refuses a
            // login to a database it lacks.
            Ac(veritabani);
            var yanit = new Tds().EnvChange(1, veritabani, "master").EnvChange(7, Tds.Harmanlama, new byte[0]);
            var ack = new Tds().Byte(1).Byte(0x74).Byte(0).Byte(0).Byte(4).BVarChar("Microsoft SQL Server").Byte(15).Byte(0).Byte(0x07).Byte(0xD0).ToArray();
            yanit.Byte(0xAD).UShort(ack.Length).Bytes(ack);
            string boy = paketBoyu.ToString(CultureInfo.InvariantCulture);
            return yanit.EnvChange(4, boy, boy).Done(0xFD, 0, 0, 0);
        }

        void Ac(string ad)
        {
            if (vt != null) vt.Dispose();
            vt = new SqliteConnection("Data Source=" + Path.Combine(sunucu.VeriKlasoru, ad + ".db") + ";Default Timeout=30");
            vt.Open();
        }

        // RPC: sp_executesql (procedure id 10, or by name) with its statement, declarations and values.
        Tds Rpc(Mesaj m)
        {
            m.BasliklariAtla();
            int ad = m.UShort();
            string yordam = ad == 0xFFFF ? (m.UShort() == 10 ? "sp_executesql" : "?") : m.Ucs2(ad);
            m.UShort();
            var degerler = new List<KeyValuePair<string, object>>();
            while (!m.Bitti)
            {
                string isim = m.BVarChar();
                m.Byte();
                degerler.Add(new KeyValuePair<string, object>(isim, m.Deger(m.Tip())));
            }
            if (!yordam.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase) || degerler.Count == 0)
                return new Tds().Hata(2812, "Could not find stored procedure '" + yordam + "'.").Done(0xFE, Tds.DoneError, 0, 0);
            var parametreler = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 2; i < degerler.Count; i++) parametreler[degerler[i].Key] = degerler[i].Value;
            return Calistir((string)degerler[0].Value, parametreler, true);
        }

        // Transaction manager request: begin (5), commit (7), rollback (8).
        Tds IslemIstegi(Mesaj m)
        {
            m.BasliklariAtla();
            int istek = m.UShort();
            var yanit = new Tds();
            byte[] no = BitConverter.GetBytes(islemNo);
            if (istek == 5)
            {
                // The isolation level in the begin request is not read; the SQLite transaction
                // takes its default.
                islem = vt.BeginTransaction();
                no = BitConverter.GetBytes(++islemNo);
                yanit.EnvChange(8, no, new byte[0]);
            }
            else if (istek == 7 || istek == 8)
            {
                if (islem != null) { if (istek == 7) islem.Commit(); else islem.Rollback(); }
                islem = null;
                yanit.EnvChange(istek == 7 ? 9 : 10, new byte[0], no);
            }
            else return yanit.Hata(50000, "Transaction request " + istek + " is not kept by this stand-in.").Done(0xFD, Tds.DoneError, 0, 0);
            return yanit.Done(0xFD, 0, 0, 0);
        }

        // Runs a batch statement by statement: each one's result set and DONE, an error as ERROR and a
        // DONE with the error flag, after which the batch stops.
        Tds Calistir(string metin, Dictionary<string, object> parametreler, bool rpc)
        {
            var yanit = new Tds();
            int token = rpc ? 0xFF : 0xFD;
            List<string> deyimler = Bol(metin);
            bool hata = false;
            for (int i = 0; i < deyimler.Count && !hata; i++)
            {
                ushort devam = (ushort)(rpc || i < deyimler.Count - 1 ? Tds.DoneMore : 0);
                try
                {
                    var parca = new Tds();
                    Deyim(deyimler[i], parametreler, parca, token, devam);
                    yanit.Bytes(parca.ToArray());
                }
                catch (Exception ex)
                {
                    hata = true;
                    // Only a missing table keeps a SQL Server number (208, invalid object name);
                    // every other failure is 50000 with SQLite's own message.
                    yanit.Hata(ex.Message.Contains("no such table") ? 208 : 50000, ex.Message).Done(token, (ushort)(Tds.DoneError | (rpc ? Tds.DoneMore : 0)), 0, 0);
                }
            }
            if (deyimler.Count == 0 && !rpc) yanit.Done(0xFD, 0, 0, 0);
            if (rpc) yanit.Byte(0x79).Int(hata ? 1 : 0).Done(0xFE, 0, 0, 0);
            return yanit;
        }

        // Statements split at ';' outside quotes, brackets and comments.
        static List<string> Bol(string metin)
        {
            var liste = new List<string>();
            var simdiki = new StringBuilder();
            for (int i = 0; i < metin.Length; i++)
            {
                char c = metin[i];
                if (c == '\'' || c == '"' || c == '[')
                {
                    char son = c == '[' ? ']' : c;
                    int j = metin.IndexOf(son, i + 1);
                    if (j < 0) j = metin.Length - 1;
                    simdiki.Append(metin, i, j - i + 1);
                    i = j;
                }
                else if (c == '-' && i + 1 < metin.Length && metin[i + 1] == '-')
                {
                    int j = metin.IndexOf('\n', i);
                    i = j < 0 ? metin.Length : j;
                    simdiki.Append(' ');
                }
                else if (c == ';') { Ekle(liste, simdiki); }
                else simdiki.Append(c);
            }
            Ekle(liste, simdiki);
            return liste;
        }

        static void Ekle(List<string> liste, StringBuilder simdiki)
        {
            string s = simdiki.ToString().Trim();
            if (s.Length > 0) liste.Add(s);
            simdiki.Clear();
        }

        static readonly Regex Kimlik = new Regex(@"SCOPE_IDENTITY\s*\(\s*\)|@@IDENTITY", RegexOptions.IgnoreCase);
        static readonly Regex SorguMu = new Regex(@"^\s*\(?\s*(SELECT|WITH|PRAGMA|VALUES)\b", RegexOptions.IgnoreCase);

        void Deyim(string sql, Dictionary<string, object> parametreler, Tds yanit, int token, ushort devam)
        {
            if (OzelDeyim(ref sql, parametreler, yanit, token, devam)) return;
            using (var komut = vt.CreateCommand())
            {
                // SCOPE_IDENTITY() and @@IDENTITY both become SQLite's last inserted rowid, so an
                // insert made by a trigger can show through where SQL Server's SCOPE_IDENTITY
                // would not.
                komut.CommandText = Kimlik.Replace(sql, "last_insert_rowid()");
                if (islem != null) komut.Transaction = islem;
                foreach (var p in parametreler)
                    if (sql.IndexOf(p.Key, StringComparison.OrdinalIgnoreCase) >= 0)
                        komut.Parameters.Add(new SqliteParameter(p.Key, p.Value));
                if (!SorguMu.IsMatch(sql))
                {
                    int n = komut.ExecuteNonQuery();
                    yanit.Done(token, (ushort)(devam | (n >= 0 ? Tds.DoneCount : 0)), 0, Math.Max(n, 0));
                    return;
                }
                using (var okuyucu = komut.ExecuteReader())
                {
                    var satirlar = new List<object[]>();
                    while (okuyucu.Read())
                    {
                        var satir = new object[okuyucu.FieldCount];
                        for (int i = 0; i < satir.Length; i++) satir[i] = Oku(okuyucu, i);
                        satirlar.Add(satir);
                    }
                    var sutunlar = new List<Sutun>();
                    for (int i = 0; i < okuyucu.FieldCount; i++)
                        sutunlar.Add(TipBul(okuyucu.GetName(i), okuyucu.GetDataTypeName(i), satirlar, i));
                    SonucYaz(yanit, sutunlar, satirlar, token, devam);
                }
            }
        }

        static object Oku(SqliteDataReader okuyucu, int i)
        {
            try { return okuyucu.GetValue(i); }
            catch (FormatException) { return okuyucu.GetString(i); }
        }

        static void SonucYaz(Tds yanit, List<Sutun> sutunlar, List<object[]> satirlar, int token, ushort devam)
        {
            yanit.KolonBilgisi(sutunlar);
            foreach (object[] satir in satirlar)
            {
                yanit.Byte(0xD1);
                for (int i = 0; i < sutunlar.Count; i++) yanit.Deger(sutunlar[i], satir[i]);
            }
            yanit.Done(token, (ushort)(devam | Tds.DoneCount), 0xC1, satirlar.Count);
        }

        // The SQL Server type for a column: from its declared type, else from its values.
        static Sutun TipBul(string ad, string bildirilen, List<object[]> satirlar, int i)
        {
            var s = new Sutun { Ad = ad };
            string b = (bildirilen ?? "").ToUpperInvariant();
            Match olcu = Regex.Match(b, @"\(\s*(\d+)\s*(?:,\s*(\d+)\s*)?\)");
            // DATE, TIME, DATETIME2 and the like all go out as DATETIME, and every declared text
            // type as NVARCHAR, whereas SQL Server keeps each column's own type.
            if (b.Contains("BIGINT")) s.Tip = Tip.Int8;
            else if (b.Contains("TINYINT")) s.Tip = Tip.Int1;
            else if (b.Contains("SMALLINT")) s.Tip = Tip.Int2;
            else if (b.Contains("INT")) s.Tip = Tip.Int4;
            else if (b.StartsWith("BIT") || b.StartsWith("BOOL")) s.Tip = Tip.Bit;
            else if (b.Contains("DEC") || b.Contains("NUMERIC") || b.Contains("MONEY"))
            {
                s.Tip = Tip.Decimal;
                s.Duyarlik = (byte)(olcu.Success ? int.Parse(olcu.Groups[1].Value) : b.Contains("MONEY") ? 19 : 18);
                s.Olcek = (byte)(olcu.Success && olcu.Groups[2].Success ? int.Parse(olcu.Groups[2].Value) : b.Contains("MONEY") ? 4 : 0);
            }
            else if (b.Contains("FLOAT") || b.Contains("REAL") || b.Contains("DOUBLE")) s.Tip = Tip.Float;
            else if (b.Contains("DATE") || b.Contains("TIME")) s.Tip = Tip.DateTime;
            else if (b.Contains("BINARY") || b.Contains("IMAGE") || b.Contains("BLOB")) s.Tip = Tip.VarBinary;
            else if (b.Length > 0) s.Tip = Tip.NVarChar;
            else
            {
                // An expression: typed from all its values. Numbers take the widest kind among them (a real
                // makes it float, a decimal keeps the largest scale); anything else, the first value's type.
                object ornek = null;
                bool buyuk = false, gercek = false, ondalik = false, sayiDisi = false;
                foreach (object[] satir in satirlar)
                {
                    object v = satir[i];
                    if (v == null || v is DBNull) continue;
                    if (ornek == null) ornek = v;
                    if ((v is long || v is int) && (Convert.ToInt64(v) > int.MaxValue || Convert.ToInt64(v) < int.MinValue)) buyuk = true;
                    if (v is double || v is float) gercek = true;
                    else if (v is decimal)
                    {
                        ondalik = true;
                        s.Olcek = Math.Max(s.Olcek, (byte)((decimal.GetBits((decimal)v)[3] >> 16) & 0xFF));
                    }
                    else if (!(v is long || v is int || v is short || v is byte)) sayiDisi = true;
                }
                bool sayi = ornek != null && !sayiDisi;
                s.Tip = sayi && gercek ? Tip.Float
                    : sayi && ondalik ? Tip.Decimal
                    : sayi ? (buyuk ? Tip.Int8 : Tip.Int4)
                    : ornek is DateTime ? Tip.DateTime
                    : ornek is bool ? Tip.Bit
                    : ornek is byte[] ? Tip.VarBinary
                    : Tip.NVarChar;
            }
            return s;
        }
    }
}
