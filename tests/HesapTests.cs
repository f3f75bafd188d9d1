/*
 * Checks the calculation and conversion helpers under a Turkish culture: rounding to a multiple,
 * index-addressable combinations, keyed string encryption, hashes and byte conversions, DataTable
 * sums and builders, pivot tables, Entity Framework and SQL connection strings, and image-to-byte
 * round trips. The constructor sets the culture before each test. Several expected values depend
 * on it, such as 9.5 coming from "1,5". Each test builds its own data and shares no state with the
 * others.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.EntityClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Kutuphanem;
using Kutuphanem.Matematiksel;
using Xunit;

namespace Tests
{
    public class HesapTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test runs under tr-TR, where the
        /// comma is the decimal separator.
        /// </summary>
        public HesapTests() { Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR"); }

        [Fact]
        public void Job7_RoundingToAMultiple()
        {
            // The third argument picks the mode. Mode 0 rounds to the nearest multiple: 17 is 3.4
            // fives, so 15; 17.5 is 3.5 and goes up to 20. Mode 1 rounds down (18 to 15) and mode
            // 2 rounds up (16 to 20).
            Assert.Equal(15, matematik_islem.sayiyi_katina_tam_böl(17, 5, 0));
            Assert.Equal(20, matematik_islem.sayiyi_katina_tam_böl(17.5, 5, 0));
            Assert.Equal(15, matematik_islem.sayiyi_katina_tam_böl(18, 5, 1));
            Assert.Equal(20, matematik_islem.sayiyi_katina_tam_böl(16, 5, 2));
            // Non-integer multiples work too: 2.4 is 4.8 halves, the nearest whole count is 5,
            // giving 2.5.
            Assert.Equal(2.5, matematik_islem.sayiyi_katina_tam_böl(2.4, 0.5, 0));
        }

        [Fact]
        public void Job8_Combinations()
        {
            // Combinations come in lexicographic order of positions, so index 4 is b,d and index 5
            // is c,d.
            var c = new Combination<string>(new[] { "a", "b", "c", "d" }, 2);
            string[] hepsi = c.Cast<string[]>().Select(s => string.Join("", s)).ToArray();
            Assert.Equal(new[] { "ab", "ac", "ad", "bc", "bd", "cd" }, hepsi);
            Assert.Equal(6, c.Cast<string[]>().Count());
            Assert.Equal(new[] { "b", "d" }, c[4]);
            Assert.Equal(new[] { "c", "d" }, c.GetCombination(5));
            // Four items taken two at a time give 6 combinations, so valid indexes are 0 to 5 and
            // index 6 throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => c.GetCombination(6));
            // Four items taken three at a time give 4 combinations.
            Assert.Equal(4, new Combination<int>(new[] { 1, 2, 3, 4 }, 3).Cast<int[]>().Count());
        }

        [Fact]
        public void Job9_TripleDesEncryption()
        {
            var motor = new _CryptoEngine("gizli anahtar");
            string sifreli = motor.Encrypt("Şifre 123", true);
            Assert.NotEqual("Şifre 123", sifreli);
            Assert.Equal("Şifre 123", motor.Decrypt(sifreli, true, false));
            var duz = new _CryptoEngine("0123456789abcdef");
            Assert.Equal("metin", duz.Decrypt(duz.Encrypt("metin", false), false, false));
            // A different key gives a different ciphertext for the same text and flag.
            Assert.NotEqual(sifreli, duz.Encrypt("Şifre 123", true));
            // A wrong key, or input that is not Base64, yields an empty string instead of an
            // exception. With the third argument true, the same failure also shows one box.
            Assert.Equal("", new _CryptoEngine("baska anahtar").Decrypt(sifreli, true, false));
            Assert.Equal("", motor.Decrypt("base64 değil", true, false));
            Assert.Equal(1, Yardim.PencereKapat(() => motor.Decrypt("base64 değil", true, true)));
        }

        [Fact]
        public void Job10_HashesAndBytes()
        {
            // Lowercase hex of the MD5 digest; this is the standard digest of "abc".
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", sifreleme.HashString("abc"));
            // string_to_md5string writes dash-separated uppercase byte pairs, and its bytes differ
            // from the digest above.
            Assert.Equal("CE-14-73-CF-80-C6-B3-FD-A8-E3-DF-C0-06-AD-C3-15", sifreleme.string_to_md5string("abc"));
            // Strings become two bytes per character, low byte first, so "a" is 97, 0. A
            // non-string such as 5 gives an empty array.
            Assert.Equal(new byte[] { 97, 0, 98, 0 }, sifreleme.degeri_byte_donustur("ab"));
            Assert.Empty(sifreleme.degeri_byte_donustur(5));
            // byte_to_string reads one byte per character, so it does not undo the conversion
            // above. null stays null.
            Assert.Equal("ab", sifreleme.byte_to_string(new byte[] { 97, 98 }));
            Assert.Null(sifreleme.byte_to_string(null));
        }

        /// <summary>
        /// Yas is nullable, so the builders must turn a missing value into DBNull and still type
        /// the column as int.
        /// </summary>
        class Kisi
        {
            public string Ad { get; set; }
            public int? Yas { get; set; }
        }

        [Fact]
        public void Job15_DataTableArithmeticAndBuilding()
        {
            var t = new DataTable();
            t.Columns.Add("a");
            t.Columns.Add("b");
            t.Columns.Add("fark", typeof(double));
            t.Rows.Add("2", "3");
            t.Rows.Add("4", "5");
            t.Rows.Add("x", "1,5");
            // Text cells are parsed as numbers and unparsable ones are skipped. Column a sums 2 +
            // 4 = 6 with "x" ignored; column b sums 3 + 5 + 1.5 = 9.5, reading "1,5" under tr-TR.
            Assert.Equal(6, Datatable_islem.datatable_sutun_alttopla(t, 0));
            Assert.Equal(9.5, Datatable_islem.datatable_sutun_alttopla(t, 1));
            // Row products are summed: 2*3 + 4*5 = 26. The "x" row adds nothing.
            Assert.Equal(26, Datatable_islem.datatable_iki_sutun_carp_alttopla(t, 0, 1));
            // Writes into column 2 the percentage change from column a to column b: (3-2)/2*100 =
            // 50 and (5-4)/4*100 = 25. The row with "x" stays DBNull.
            Datatable_islem.datatable_iki_sutun_fark_(t, 0, 1, 2);
            Assert.Equal(50.0, t.Rows[0][2]);
            Assert.Equal(25.0, t.Rows[1][2]);
            Assert.Equal(DBNull.Value, t.Rows[2][2]);

            var kisiler = new List<Kisi> { new Kisi { Ad = "Ali", Yas = 30 }, new Kisi { Ad = "Ayşe" } };
            DataTable d1 = Datatable_islem.ConvertToDatatable(kisiler);
            Assert.Equal(typeof(int), d1.Columns["Yas"].DataType);
            Assert.Equal(DBNull.Value, d1.Rows[1]["Yas"]);
            // LINQToDataTable takes column names and types from the item's properties. null input
            // gives a table with no columns, and passing an existing table appends to it, giving 1
            // + 2 = 3 rows.
            DataTable d2 = EntityGerecleri.LINQToDataTable(kisiler.Where(k => k.Yas != null));
            Assert.Equal(new object[] { "Ali", 30 }, d2.Rows[0].ItemArray);
            Assert.Empty(EntityGerecleri.LINQToDataTable<Kisi>(null).Columns);
            EntityGerecleri.LINQToDataTable(kisiler, d2);
            Assert.Equal(3, d2.Rows.Count);
        }

        [Fact]
        public void Job16_PivotTables()
        {
            var satis = new DataTable();
            satis.Columns.Add("Ay");
            satis.Columns.Add("Urun");
            satis.Columns.Add("Tutar");
            satis.Rows.Add("Ocak", "Kalem", "10");
            satis.Rows.Add("Ocak", "Kalem", null);
            satis.Rows.Add("Ocak", "Kalem", "5");
            satis.Rows.Add("Şubat", "Silgi", "3");
            // Arguments are the source table, the field whose values become columns, the field
            // whose values become rows, the value field, the filler for empty cells, and whether
            // to sum. Columns follow first appearance and come after the row field.
            DataTable p = piyot_tablo_islemleri.piyot_tablo_1(satis, "Ay", "Urun", "Tutar", "-", true);
            Assert.Equal(new[] { "Urun", "Ocak", "Şubat" }, p.Columns.Cast<DataColumn>().Select(k => k.ColumnName));
            // With summing on, Kalem in Ocak is 10 + 5 = 15 and the null value is skipped.
            // Combinations with no data get the "-" filler.
            Assert.Equal(new object[] { "Kalem", "15", "-" }, p.Rows[0].ItemArray);
            Assert.Equal(new object[] { "Silgi", "-", "3" }, p.Rows[1].ItemArray);
            // Without summing the last value for the pair is kept, so the later "5" replaces "10".
            Assert.Equal("5", piyot_tablo_islemleri.piyot_tablo_1(satis, "Ay", "Urun", "Tutar", "", false).Rows[0]["Ocak"]);
            // An empty row field name makes the call throw a plain Exception.
            Assert.Throws<Exception>(() => piyot_tablo_islemleri.piyot_tablo_1(satis, "Ay", "", "Tutar", "", false));

            var kisi = new DataTable();
            kisi.Columns.Add("Ad");
            kisi.Columns.Add("Yas");
            kisi.Rows.Add("Ali", "30");
            kisi.Rows.Add("Veli", "40");
            // piyot_tablo2 turns the table around: each other column becomes a row headed by its
            // name, with one column per key value. With Ocak repeated under Ay, the call throws.
            DataTable d = piyot_tablo_islemleri.piyot_tablo2(kisi, "Ad");
            Assert.Equal(new object[] { "Yas", "30", "40" }, d.Rows[0].ItemArray);
            Assert.Throws<Exception>(() => piyot_tablo_islemleri.piyot_tablo2(satis, "Ay"));

            var grid = new DataGridView();
            grid.Columns.Add("a", "A");
            grid.Columns.Add("b", "B");
            grid.Columns.Add("c", "C");
            for (int i = 0; i < 4; i++) grid.Rows.Add(i, i * 10, "x");
            // Grid cells are copied as text, one DataTable column per grid column.
            DataTable g = piyot_tablo_islemleri.datagridi_tabloya_don(grid);
            Assert.Equal(3, g.Columns.Count);
            // The grid still allows a new row here, yet only the four data rows are copied. This
            // is the same count as with the new row turned off.
            Assert.Equal(4, g.Rows.Count);
            Assert.Equal(new object[] { "3", "30", "x" }, g.Rows[3].ItemArray);
            grid.AllowUserToAddRows = false;
            Assert.Equal(4, piyot_tablo_islemleri.datagridi_tabloya_don(grid).Rows.Count);
        }

        [Fact]
        public void Job17_EntityAndSqlConnectionStrings()
        {
            // Arguments are the model name, database, server, integrated security, user and
            // password. The metadata points at the model's csdl, ssdl and msl resources.
            EntityConnection baglanti = EntityGerecleri.EntityconnectionNesnesiAyarla("Model1", "deneme", "127.0.0.1,14330", false, "sa", "x");
            var kurucu = new EntityConnectionStringBuilder(baglanti.ConnectionString);
            Assert.Equal("System.Data.SqlClient", kurucu.Provider);
            Assert.Contains("res://*/Model1.ssdl", kurucu.Metadata);
            Assert.Contains("User ID=sa", kurucu.ProviderConnectionString);
            var dizi = new EntityConnectionStringBuilder(EntityGerecleri.EntityconnectionStringAyarla("Model1", "deneme", "sunucu", true, "", "", "7"));
            Assert.Equal("res://*/Model1.csdl|res://*/Model1.ssdl|res://*/Model1.msl", dizi.Metadata);
            var sql = new System.Data.SqlClient.SqlConnectionStringBuilder(dizi.ProviderConnectionString);
            Assert.True(sql.IntegratedSecurity);
            Assert.True(sql.MultipleActiveResultSets);
            // The timeout text is parsed. "yedi" is not a number, so the connection string keeps
            // SqlClient's default of 15 seconds. Multiple active result sets are turned on.
            Assert.Equal(7, sql.ConnectTimeout);
            Assert.Equal(15, new System.Data.SqlClient.SqlConnectionStringBuilder(new EntityConnectionStringBuilder(
                EntityGerecleri.EntityconnectionStringAyarla("M", "d", "s", false, "u", "p", "yedi")).ProviderConnectionString).ConnectTimeout);
            var duz = new System.Data.SqlClient.SqlConnectionStringBuilder(EntityGerecleri.SqlconnectionStringAyarla("deneme", "sunucu", false, "sa", "x"));
            Assert.Equal(new object[] { "sunucu", "deneme", "sa", "x", false }, new object[] { duz.DataSource, duz.InitialCatalog, duz.UserID, duz.Password, duz.IntegratedSecurity });
        }

        [Fact]
        public void Job18_ImagesAndBytes()
        {
            string dosya = Path.Combine(Yardim.Klasor(), "resim.png");
            using (var bmp = new Bitmap(3, 2)) { bmp.SetPixel(0, 0, Color.Blue); bmp.Save(dosya, ImageFormat.Png); }
            // The file's bytes are kept as they are, so the image read back still reports PNG.
            byte[] dosyadan = EntityGerecleri.ConvertImageToByteArray(dosya);
            Image geri = EntityGerecleri.ByteToImage(dosyadan);
            Assert.Equal(new Size(3, 2), geri.Size);
            Assert.Equal(ImageFormat.Png, geri.RawFormat);
            // The Image overload re-encodes the bitmap, and the blue corner pixel survives the
            // round trip.
            Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)EntityGerecleri.ByteToImage(EntityGerecleri.ConvertImageToByteArray(geri))).GetPixel(0, 0).ToArgb());
            byte[] kutudan = EntityGerecleri.ConvertImageToByteArray(new PictureBox { Image = new Bitmap(4, 4) });
            Assert.Equal(new Size(4, 4), EntityGerecleri.ByteToImage(kutudan).Size);
            // null gives null; any other object, even a string, still yields a non-empty array.
            Assert.Null(EntityGerecleri.ConvertImageToByteArray((object)null));
            Assert.NotEmpty(EntityGerecleri.ConvertImageToByteArray((object)"nesne"));
        }
    }
}
