/*
 * Tests the query helpers (sqlsorgularım, Datatable_islem, datasetislem) and the WinForms fill
 * helpers, plus their instance forms, against a fresh database built from Sema. Calls without a
 * connection go through the static mytype connection string and SqlBaglanti_S, so each test relies
 * on Yardim.SqlVeritabani pointing them at its new database. Besides return values, the tests
 * check how failures surface: as null, "", false or an empty result; as a thrown SqlException; or
 * as windows counted by Yardim.PencereKapat. They also check the state each helper leaves a
 * connection in, since later transactions need it open and failed reads must close it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Kutuphanem;
using Xunit;

namespace Tests
{
    public class SqlTests
    {
        /// <summary>
        /// Row 1 has NOTU NULL and AKTIF 1, row 2 has NOTU 'yok' and AKTIF 0, and RESIM starts NULL
        /// in both. Rows inserted later without ID are expected to get 3, 4 and so on.
        /// </summary>
        const string Sema = "CREATE TABLE STOK (ID INTEGER PRIMARY KEY, AD NVARCHAR(50), ADET INT, FIYAT DECIMAL(18,2), AKTIF INT, TARIH DATETIME, NOTU NVARCHAR(50), RESIM IMAGE);" +
            "INSERT INTO STOK (ID, AD, ADET, FIYAT, AKTIF, TARIH) VALUES (1, 'kalem', 10, 2.5, 1, '2024-03-15 09:20:00');" +
            "INSERT INTO STOK (ID, AD, ADET, FIYAT, AKTIF, TARIH, NOTU) VALUES (2, 'silgi', 5, 1.25, 0, '2024-03-16 00:00:00', 'yok')";

        /// <summary>
        /// Each call makes a new, unopened connection from whatever sqlconnect_string currently
        /// holds.
        /// </summary>
        static SqlConnection Yeni() { return new SqlConnection(mytype.sqlconnect_string); }

        // The instance grid helper works on its own mytype, connected by baglan().
        static datagridislem_d Izgara()
        {
            var d = new datagridislem_d();
            d.degerler.Sqladi = Yardim.SqlSunucu;
            d.degerler.Sqlkuladi = "sa";
            d.degerler.Sqlkulsifre = "x";
            // The instance connection reuses the database name of the shared connection, so it
            // reaches the database the running test created.
            d.degerler.SqlVeritaban = mytype.SqlBaglanti_S.Database;
            d.degerler.baglan();
            return d;
        }

        [Fact]
        public void Job34_ConnectionSetup()
        {
            string vt = Yardim.SqlVeritabani(Sema);
            var tip = new mytype { Sqladi = Yardim.SqlSunucu, Sqlkuladi = "sa", Sqlkulsifre = "x", SqlVeritaban = vt };
            // baglan is expected to leave the instance's own SqlBaglanti open on vt.
            tip.baglan();
            Assert.Equal(ConnectionState.Open, tip.SqlBaglanti.State);
            Assert.Equal(vt, tip.SqlBaglanti.Database);
            // AcikBaglantibaglan returns a connection that is already open; the using block
            // disposes it.
            using (SqlConnection acik = mytype.AcikBaglantibaglan(Yardim.SqlSunucu, "sa", "x", vt))
                Assert.Equal(ConnectionState.Open, acik.State);

            // The fifth argument is the timeout as text and ends up as "Connect Timeout=7".
            mytype.sqlbaglantiayarla(Yardim.SqlSunucu, "sa", "x", vt, "7");
            Assert.Contains("Connect Timeout=7", mytype.sqlconnect_string);
            Assert.Equal("kalem", sqlsorgularım.sqloku("AD", "STOK", "ID=1"));
            // A timeout that is not a number must throw ArgumentException.
            Assert.Throws<ArgumentException>(() => mytype.sqlbaglantiayarla(Yardim.SqlSunucu, "sa", "x", vt, "yedi"));
            // Windows authentication puts Trusted_Connection in the string and leaves user id out
            // entirely.
            mytype.sqlbaglantiayarlaWindowsUser(Yardim.SqlSunucu, vt, "5");
            Assert.Contains("Trusted_Connection=True", mytype.sqlconnect_string);
            Assert.DoesNotContain("user id", mytype.sqlconnect_string);
            // SqlBaglanti_S must be kept in step with sqlconnect_string after each setup call.
            Assert.Equal(mytype.sqlconnect_string, mytype.SqlBaglanti_S.ConnectionString);
            string onceki = mytype.sqlconnect_string;
            // The one-string overload is expected to leave sqlconnect_string as it was, and the
            // read after it still reaches vt.
            mytype.sqlbaglantiayarla("data source=" + Yardim.SqlSunucu + ";user id=sa;password=x;initial catalog=" + vt);
            Assert.Equal(onceki, mytype.sqlconnect_string);
            Assert.Equal("silgi", sqlsorgularım.sqloku("AD", "STOK", "ID=2"));
            mytype.sqlbaglantiayarla_Test("data source=" + Yardim.SqlSunucu + ";user id=sa;password=x;initial catalog=" + vt);
            Assert.Equal("2", sqlsorgularım.sqloku("COUNT(*)", "STOK", ""));
            // The second connection has its own string and connection; with no timeout given, it
            // gets 15.
            mytype.sqlbaglantiayarlaServer2(Yardim.SqlSunucu, "sa", "x", vt);
            Assert.Equal("2", sqlsorgularım.sqloku(mytype.SqlBaglanti_S2, "COUNT(*)", "STOK", ""));
            Assert.Contains("Connect Timeout=15", mytype.sqlconnect_stringsql2);
        }

        [Fact]
        public void Job35_RecordChecks()
        {
            Yardim.SqlVeritabani(Sema);
            // kayıtkont answers whether any row matches: ADET > 7 finds kalem, and ADET > 70 finds
            // nothing.
            Assert.True(sqlsorgularım.kayıtkont("AD", "STOK", "ADET > 7"));
            Assert.False(sqlsorgularım.kayıtkont("AD", "STOK", "ADET > 70"));
            // The command carries no connection of its own, so the helper supplies it.
            Assert.True(sqlsorgularım.kayıtkont_komut_nesne(new SqlCommand("SELECT AD FROM STOK WHERE AD = @ad") { Parameters = { new SqlParameter("@ad", "silgi") } }, false));
            // A missing table gives false rather than an exception when the flag is false.
            Assert.False(sqlsorgularım.kayıtkont_komut_nesne(new SqlCommand("SELECT AD FROM YOK"), false));
            using (SqlConnection baglanti = Yeni())
            {
                // BeginTransaction below needs an open connection, so this helper is expected to
                // open it and leave it open.
                Assert.True(sqlsorgularım.kayıtkont_sqlbalanti("AD", "STOK", "", baglanti));
                SqlTransaction islem = baglanti.BeginTransaction();
                new SqlCommand("INSERT INTO STOK (ID, AD) VALUES (3, 'defter')", baglanti, islem).ExecuteNonQuery();
                // Passing the transaction lets the check see the uncommitted row 3.
                Assert.True(sqlsorgularım.kayıtkont_connnes_trans("AD", "STOK", "ID = 3", baglanti, islem));
                islem.Rollback();
                // After the rollback, row 3 is gone for a check on the same connection.
                Assert.False(sqlsorgularım.kayıtkont_sqlbalanti("AD", "STOK", "ID = 3", baglanti));
            }
        }

        [Fact]
        public void Job36_SingleValuesAndNulls()
        {
            Yardim.SqlVeritabani(Sema);
            Assert.Equal("10", sqlsorgularım.sqloku("ADET", "STOK", "ID=1"));
            // sqloku turns NULL into "", and a missing column in the line below gives "" as well.
            Assert.Equal("", sqlsorgularım.sqloku("NOTU", "STOK", "ID=1"));
            Assert.Equal("", sqlsorgularım.sqloku("YOK", "STOK", ""));
            // hata_dondermeyen returns the raw value: 2.5 formatted in tr-TR is "2,50", while a
            // NULL stays null and does not become "".
            Assert.Equal("2,50", Convert.ToDecimal(sqlsorgularım.sqloku_hata_dondermeyen("FIYAT", "STOK", "ID=1")).ToString("0.00", new System.Globalization.CultureInfo("tr-TR")));
            Assert.Null(sqlsorgularım.sqloku_hata_dondermeyen("NOTU", "STOK", "ID=1"));
            Assert.Equal("yok", sqlsorgularım.sqloku_sorgu("SELECT NOTU FROM STOK WHERE ID = 2", false));
            Assert.Null(sqlsorgularım.sqloku_sorgu("SELECT X FROM YOK", false));
            // The same failing query with true is expected to raise one window.
            Assert.Equal(1, Yardim.PencereKapat(() => sqlsorgularım.sqloku_sorgu("SELECT X FROM YOK", true)));
            // No row: the reader goes with the connection, as after a value.
            Assert.Null(sqlsorgularım.sqloku_sorgu("SELECT AD FROM STOK WHERE ID = 9", false));
            // The shared connection must be closed again after the read that found no row.
            Assert.Equal(ConnectionState.Closed, mytype.SqlBaglanti_S.State);
            var komut = new SqlCommand("SELECT TARIH FROM STOK WHERE ID = @id");
            komut.Parameters.AddWithValue("@id", 2);
            // The parameterised command gets the shared connection; row 2's TARIH is midnight on
            // 2024-03-16.
            Assert.Equal(new DateTime(2024, 3, 16), Convert.ToDateTime(sqlsorgularım.sqloku_komut_nesne(komut, false)));
            Assert.Null(sqlsorgularım.sqloku_komut_nesne(new SqlCommand("SELECT NOTU FROM STOK WHERE ID = 1"), false));
            using (SqlConnection baglanti = Yeni())
            {
                Assert.Equal("kalem", sqlsorgularım.sqloku(baglanti, "AD", "STOK", "ID=1"));
                Assert.Equal("silgi", sqlsorgularım.sqloku_sorgu_connnesne("SELECT AD FROM STOK WHERE ID = 2", baglanti, false));
                // The connection that was passed in is closed after a value is found, and again
                // after no row.
                Assert.Equal(ConnectionState.Closed, baglanti.State);
                Assert.Null(sqlsorgularım.sqloku_sorgu_connnesne("SELECT AD FROM STOK WHERE ID = 9", baglanti, false));
                Assert.Equal(ConnectionState.Closed, baglanti.State);
                // The test opens the connection itself because it needs a transaction on it.
                baglanti.Open();
                SqlTransaction islem = baglanti.BeginTransaction();
                new SqlCommand("UPDATE STOK SET ADET = 99 WHERE ID = 1", baglanti, islem).ExecuteNonQuery();
                // Inside the transaction the uncommitted 99 is visible.
                Assert.Equal("99", sqlsorgularım.sqloku_sorgu_connnes_trans("SELECT ADET FROM STOK WHERE ID = 1", baglanti, islem));
                // The commit makes 99 visible to the instance readers below.
                islem.Commit();
            }
            var dinamik = new sqlsorgularım_dinamik { sqlbaglanti = Yeni() };
            Assert.Equal("99", dinamik.sqloku_sorgu("SELECT ADET FROM STOK WHERE ID = 1", false));
            Assert.Equal("5", dinamik.sqloku_sorgu_connnesne("SELECT ADET FROM STOK WHERE ID = 2", Yeni(), false));
            Assert.Null(dinamik.sqloku_sorgu_connnesne("SELECT X FROM YOK", Yeni(), false));
            SqlConnection bos = Yeni();
            // A connection given to the instance helper is closed after a read that finds no row.
            Assert.Null(dinamik.sqloku_sorgu_connnesne("SELECT ADET FROM STOK WHERE ID = 9", bos, false));
            Assert.Equal(ConnectionState.Closed, bos.State);
            // Without MARS a reader left open would refuse the second read.
            var tekil = new sqlsorgularım_dinamik { sqlbaglanti = new SqlConnection(mytype.sqlconnect_string.Replace("MultipleActiveResultSets=True", "MultipleActiveResultSets=False")) };
            Assert.Equal("99", tekil.sqloku_sorgu("SELECT ADET FROM STOK WHERE ID = 1", false));
            // The second read on the same instance connection must succeed after the first.
            Assert.Equal("5", tekil.sqloku_sorgu("SELECT ADET FROM STOK WHERE ID = 2", false));
        }

        [Fact]
        public void Job37_Arrays()
        {
            Yardim.SqlVeritabani(Sema);
            // parelel reads several columns of one row into an array of the given length 2: AD,
            // then ADET as text.
            Assert.Equal(new[] { "silgi", "5" }, sqlsorgularım.sql_arry_getir_parelel("AD, ADET", "STOK", "ID=2", 2, false));
            // seri reads one column down all matching rows, in the order the rows come back.
            Assert.Equal(new[] { "kalem", "silgi" }, sqlsorgularım.sql_arry_getir_seri("AD", "STOK", ""));
            Assert.Equal(new[] { "silgi" }, sqlsorgularım.sql_arry_getir_seri("AD", "STOK", "ADET < 6"));
            using (SqlConnection baglanti = Yeni())
                Assert.Equal(new[] { "10", "5" }, sqlsorgularım.sql_arry_getir_seri_sqlbaglanti(baglanti, "ADET", "STOK", ""));
            var dinamik = new sqlsorgularım_dinamik { sqlbaglanti = Yeni() };
            Assert.Equal(new[] { "kalem" }, dinamik.sql_arry_getir_seri("AD", "STOK", "ID=1"));
            // A missing table gives an empty array instead of an exception.
            Assert.Empty(dinamik.sql_arry_getir_seri("AD", "YOK", ""));
            Assert.Equal(new[] { "kalem", "silgi" }, dinamik.sql_arry_getir_seri_sqlbaglanti(Yeni(), "AD", "STOK", ""));
        }

        [Fact]
        public void Job38_CommandsAndTransactions()
        {
            Yardim.SqlVeritabani(Sema);
            // sqlinsert takes the table, the column list and the values text, which is written as
            // SQL literals.
            sqlsorgularım.sqlinsert("STOK", "ID, AD, ADET", "3, 'defter', 7", false);
            Assert.Equal("defter", sqlsorgularım.sqloku("AD", "STOK", "ID=3"));
            // DurumGetir returns true when the statement runs and false when it fails.
            Assert.True(sqlsorgularım.sqlKomutCalistir_DurumGetir("UPDATE STOK SET ADET = ADET + 1 WHERE ID = 3", false));
            Assert.False(sqlsorgularım.sqlKomutCalistir_DurumGetir("UPDATE YOK SET A = 1", false));
            sqlsorgularım.sqlkomutcalistir("UPDATE STOK SET ADET = ADET + 1 WHERE ID = 3");
            sqlsorgularım.sqlkomutcalistir_hata_kont("UPDATE STOK SET ADET = ADET + 1 WHERE ID = 3", false);
            // Three increments take row 3 from 7 to 10.
            Assert.Equal("10", sqlsorgularım.sqloku("ADET", "STOK", "ID=3"));
            var komut = new SqlCommand("UPDATE STOK SET NOTU = @not WHERE ID = 3");
            komut.Parameters.AddWithValue("@not", "çizgili");
            sqlsorgularım.sqlkomutcalistir_komut_nesne(komut, false);
            Assert.Equal("çizgili", sqlsorgularım.sqloku("NOTU", "STOK", "ID=3"));
            Assert.True(sqlsorgularım.sqlkomutcalistir_komut_nesne_islem_durumu(new SqlCommand("DELETE FROM STOK WHERE ID = 3"), false));
            Assert.False(sqlsorgularım.sqlkomutcalistir_komut_nesne_islem_durumu(new SqlCommand("DELETE FROM YOK"), false));
            var ekle = new SqlCommand("INSERT INTO STOK (AD) VALUES (@ad)");
            ekle.Parameters.AddWithValue("@ad", "cetvel");
            // ScopeIdentiy returns the new row's ID as text ("3"), or "" when the insert fails.
            Assert.Equal("3", sqlsorgularım.sqlkomutcalistir_komut_nesne_ScopeIdentiy(ekle, false));
            Assert.Equal("", sqlsorgularım.sqlkomutcalistir_komut_nesne_ScopeIdentiy(new SqlCommand("INSERT INTO YOK VALUES (1)"), false));
            var ekle2 = new SqlCommand("INSERT INTO STOK (AD) VALUES ('pergel')");
            // The next generated ID after 3 is 4.
            Assert.Equal("4", sqlsorgularım.sqlkomutcalistir_komut_nesne_ScopeIdentiyNonTry(ekle2));
            // An IDENTITY column as users write it numbers the rows inserted without it.
            sqlsorgularım.sqlkomutcalistir("CREATE TABLE FIS (ID INT IDENTITY(1,1) PRIMARY KEY, AD NVARCHAR(20))");
            Assert.Equal("1", sqlsorgularım.sqlkomutcalistir_komut_nesne_ScopeIdentiy(new SqlCommand("INSERT INTO FIS (AD) VALUES ('a')"), false));
            Assert.Equal("2", sqlsorgularım.sqlkomutcalistir_komut_nesne_ScopeIdentiyNonTry(new SqlCommand("INSERT INTO FIS (AD) VALUES ('b')")));
            // The returned "2" matches the ID stored for 'b'.
            Assert.Equal("2", sqlsorgularım.sqloku("ID", "FIS", "AD = 'b'"));
            // Deleting ID > 2 removes cetvel and pergel and leaves the original two rows.
            sqlsorgularım.sqldelete("STOK", "ID > 2", false);
            Assert.Equal("2", sqlsorgularım.sqloku("COUNT(*)", "STOK", ""));

            using (SqlConnection baglanti = Yeni())
            {
                // BeginTransaction below needs the connection open, so this helper is expected to
                // leave it open.
                sqlsorgularım.sqlkomutcalistir_sqlbaglanti("UPDATE STOK SET ADET = 1", baglanti);
                SqlTransaction geri = baglanti.BeginTransaction();
                sqlsorgularım.sqlkomutcalistir_sqlbaglanti_sqltransc("DELETE FROM STOK", baglanti, geri);
                // The rollback undoes the DELETE, so both rows survive.
                geri.Rollback();
                SqlTransaction onay = baglanti.BeginTransaction();
                sqlsorgularım.sqlkomutcalistir_sqlbaglanti_sqltransc("UPDATE STOK SET ADET = 2 WHERE ID = 1", baglanti, onay);
                onay.Commit();
                // A failing statement reaches the caller, who rolls the whole transaction back.
                SqlTransaction yarim = baglanti.BeginTransaction();
                // ADET = 3 stays pending in yarim until the rollback below.
                sqlsorgularım.sqlkomutcalistir_sqlbaglanti_sqltransc("UPDATE STOK SET ADET = 3 WHERE ID = 1", baglanti, yarim);
                // The error on YOK must reach the caller as a SqlException, and one window is
                // expected too.
                Assert.Equal(1, Yardim.PencereKapat(() => Assert.ThrowsAny<SqlException>(() => sqlsorgularım.sqlkomutcalistir_sqlbaglanti_sqltransc("UPDATE YOK SET A = 1", baglanti, yarim))));
                yarim.Rollback();
            }
            // Row 1 keeps the committed 2, since the pending 3 was rolled back, and row 2 keeps
            // the 1 set for every row earlier.
            Assert.Equal(new[] { "2", "1" }, sqlsorgularım.sql_arry_getir_seri("ADET", "STOK", ""));
            // An empty condition deletes every row.
            sqlsorgularım.sqldelete("STOK", "", false);
            Assert.Equal("0", sqlsorgularım.sqloku("COUNT(*)", "STOK", ""));
        }

        [Fact]
        public void Job39_ImagesAndFiles()
        {
            Yardim.SqlVeritabani(Sema);
            string klasor = Yardim.Klasor(), dosya = Path.Combine(klasor, "resim.png");
            // A 4×3 PNG is written so that its exact bytes can be compared after the round trip.
            using (var bmp = new Bitmap(4, 3)) { bmp.SetPixel(1, 1, Color.Red); bmp.Save(dosya, ImageFormat.Png); }
            byte[] bayt = File.ReadAllBytes(dosya);
            sqlsorgularım.sql_resim_insert("STOK", "ID, AD", "3, 'resimli'", "RESIM", dosya);
            // Reading back returns the stored bytes unchanged.
            Assert.Equal(bayt, sqlsorgularım.sql_resim_oku("RESIM", "STOK", "ID=3"));
            sqlsorgularım.sql_resim_update("STOK", "RESIM", "ID=1", dosya);
            Assert.Equal(new Size(4, 3), sqlsorgularım.sql_resim_OkuImage("RESIM", "STOK", "ID=1", false).Size);
            // A NULL RESIM gives null, not an empty image.
            Assert.Null(sqlsorgularım.sql_resim_OkuImage("RESIM", "STOK", "ID=2", false));
            // Writes row 3's image to geri.png in the folder; the file must match the original
            // bytes.
            sqlsorgularım.sql_DosyaDatasiOkuDosyayayaz(klasor, "geri.png", "RESIM", "STOK", "ID=3", false);
            Assert.Equal(bayt, File.ReadAllBytes(Path.Combine(klasor, "geri.png")));

            var kutu = new PictureBox { Image = new Bitmap(5, 2) };
            // Stores the picture box image (5×2) as row 4; then row 2 is updated from a 6×2 image.
            sqlsorgularım.sql_resim_insertPictureboxtan("STOK", "ID, AD", "4, 'kutudan'", "RESIM", kutu);
            kutu.Image = new Bitmap(6, 2);
            sqlsorgularım.sql_resim_UpdatePictureboxtan("STOK", "RESIM", kutu, "ID=2");
            var okunan = new PictureBox();
            picturebox_islemleri.sql_den_pictureboxa_oku(okunan, "RESIM", "STOK", "ID=4");
            Assert.Equal(new Size(5, 2), okunan.Image.Size);
            var grid = new DataGridView();
            grid.Columns.Add(new DataGridViewImageColumn());
            grid.Rows.Add();
            // Loads row 2's image into cell (0, 0) of the grid.
            datagridislem.datagrid_resimkolonuna_resimekle_sqlden(grid, 0, 0, "RESIM", "STOK", "ID=2");
            Assert.Equal(new Size(6, 2), ((Image)grid.Rows[0].Cells[0].Value).Size);
            // The instance helper overwrites the same cell with row 1's 4×3 image.
            Izgara().datagrid_resimkolonuna_resimekle_sqlden(grid, 0, 0, "RESIM", "STOK", "ID=1");
            Assert.Equal(new Size(4, 3), ((Image)grid.Rows[0].Cells[0].Value).Size);
        }

        [Fact]
        public void Job40_TablesAndDatasets()
        {
            Yardim.SqlVeritabani(Sema);
            const string Sorgu = "SELECT ID, AD FROM STOK";
            using (SqlConnection baglanti = Yeni())
            {
                DataTable t1 = Datatable_islem.data_tablo_doldur_sql_d_source_sqlcon_met(Sorgu, baglanti);
                // The table this helper returns is named "datatablo".
                Assert.Equal("datatablo", t1.TableName);
                Assert.Equal(2, t1.Rows.Count);
                // BeginTransaction needs an open connection, so the fill is expected to leave it
                // open.
                SqlTransaction islem = baglanti.BeginTransaction();
                new SqlCommand("DELETE FROM STOK WHERE ID = 2", baglanti, islem).ExecuteNonQuery();
                var t2 = new DataTable();
                // The transactional fill sees the uncommitted delete, so only one row comes back.
                Datatable_islem.data_tablo_doldur_sql_d_source_sqlcon_transaction(t2, Sorgu, baglanti, islem);
                Assert.Single(t2.Rows);
                islem.Rollback();
            }
            Assert.Equal(2, Datatable_islem.data_tablo_doldur_sql_d_source_met(Sorgu).Rows.Count);
            // A missing table gives an empty DataTable rather than an exception.
            Assert.Empty(Datatable_islem.data_tablo_doldur_sql_d_source_met("SELECT * FROM YOK").Rows);
            var tablo = new DataTable();
            Datatable_islem.data_tablo_doldur_sql_d_source_met(tablo, Sorgu);
            Datatable_islem.data_tablo_doldur_sql_d_source_met(tablo, Sorgu);
            // Filling the same table twice still gives 2 rows, not 4.
            Assert.Equal(2, tablo.Rows.Count);
            Datatable_islem.data_tablo_doldur_sql_d_source_met(tablo, "SELECT ID, AD FROM STOK WHERE ID = 1", false);
            Assert.Single(tablo.Rows);
            // A failed query with false leaves the table empty, and with true it throws.
            Datatable_islem.data_tablo_doldur_sql_d_source_met(tablo, "SELECT * FROM YOK", false);
            Assert.Empty(tablo.Rows);
            Assert.Throws<SqlException>(() => Datatable_islem.data_tablo_doldur_sql_d_source_met(tablo, "SELECT * FROM YOK", true));
            var netsis = new DataTable();
            // The Netsis variant is expected to return row 1's NULL NOTU as "".
            Datatable_islem.data_tablo_doldur_sql_d_source_met_NetsisTurkceSorunu(netsis, "SELECT AD, NOTU FROM STOK");
            Assert.Equal(new object[] { "kalem", "" }, netsis.Rows[0].ItemArray);
            var elle = new DataTable();
            elle.Columns.Add("a");
            // With one target column and 1 as the count, only AD is copied: row 1 is silgi.
            Datatable_islem.data_table_doldur_sql_manual_liste(elle, "SELECT AD, ADET FROM STOK", 1);
            Assert.Equal("silgi", elle.Rows[1][0]);
            var komutlu = new DataTable();
            Datatable_islem.data_tablo_doldur_sql_d_source_met_Command_Nesne(komutlu, new SqlCommand(Sorgu), true);
            Assert.Equal(2, komutlu.Rows.Count);
            // In this overload true keeps the error quiet and false throws, unlike the flag of the
            // plain query overload above.
            Datatable_islem.data_tablo_doldur_sql_d_source_met_Command_Nesne(komutlu, new SqlCommand("SELECT * FROM YOK"), true);
            Assert.Throws<SqlException>(() => Datatable_islem.data_tablo_doldur_sql_d_source_met_Command_Nesne(komutlu, new SqlCommand("SELECT * FROM YOK"), false));
            var baglantili = new DataTable();
            Datatable_islem.data_tablo_doldur_sql_d_source_met_Command_Nesne(baglantili, new SqlCommand(Sorgu), Yeni(), true);
            Assert.Equal(2, baglantili.Rows.Count);
            // An expression column is typed from all its values: a whole first group does not make the sums int.
            sqlsorgularım.sqlkomutcalistir("UPDATE STOK SET FIYAT = 3 WHERE ID = 1");
            DataTable toplam = Datatable_islem.data_tablo_doldur_sql_d_source_met("SELECT AD, SUM(FIYAT) AS TOPLAM FROM STOK GROUP BY AD ORDER BY AD");
            // Ordered by AD: kalem sums to 3.0 and silgi to 1.25, both as double.
            Assert.Equal(new object[] { 3.0, 1.25 }, new[] { toplam.Rows[0]["TOPLAM"], toplam.Rows[1]["TOPLAM"] });
            Assert.Throws<SqlException>(() => Datatable_islem.data_tablo_doldur_sql_d_source_met_Command_Nesne(baglantili, new SqlCommand("SELECT * FROM YOK"), Yeni(), false));

            var dinamik = new Datatable_islem_dinamik { sqlbaglanti = Yeni() };
            Assert.Equal(2, dinamik.data_tablo_doldur_sql_d_source_sqlcon_met(Sorgu, Yeni()).Rows.Count);
            var dt = new DataTable();
            dinamik.data_tablo_doldur_sql_d_source_met(dt, Sorgu);
            dinamik.data_tablo_doldur_sql_d_source_met(dt, Sorgu);
            // The instance fill, run twice, also ends with 2 rows.
            Assert.Equal(2, dt.Rows.Count);

            var set = new DataSet();
            datasetislem.datasetdoldur_sql_d_source_met(set, Sorgu);
            datasetislem.datasetdoldur_sql_d_source_met(set, Sorgu);
            // Filling the DataSet twice leaves its first table at 2 rows.
            Assert.Equal(2, set.Tables[0].Rows.Count);
            var set2 = new DataSet();
            datasetislem.data_set_doldur_sql_d_source_met_Command_Nesne(set2, new SqlCommand(Sorgu), true);
            Assert.Equal(2, set2.Tables[0].Rows.Count);
            Assert.Throws<SqlException>(() => datasetislem.data_set_doldur_sql_d_source_met_Command_Nesne(new DataSet(), new SqlCommand("SELECT * FROM YOK"), false));
            // Adds the result under the given table name "Kalemler".
            datasetislem.dataset_tablo_doldur_sql_d_source_met(set2, "SELECT AD FROM STOK WHERE ID = 1", "Kalemler");
            Assert.Single(set2.Tables["Kalemler"].Rows);
            DataSet iki = datasetislem.dataset_tablo_doldur_sql_d_source_met_tablo2(Sorgu, "SELECT * FROM YOK", "A", "B");
            Assert.Equal(2, iki.Tables["A"].Rows.Count);
            // The failing second query leaves no table B, while A is still filled.
            Assert.Null(iki.Tables["B"]);
            // Points the second connection at the current database so that the _SqlBaglanti2
            // variant reads STOK.
            mytype.sqlbaglantiayarlaServer2(Yardim.SqlSunucu, "sa", "x", mytype.SqlBaglanti_S.Database);
            DataSet ikinci = datasetislem.dataset_tablo_doldur_sql_d_source_met_tablo2_SqlBaglanti2("SELECT AD FROM STOK", "SELECT ADET FROM STOK", "A", "B");
            Assert.Equal("silgi", ikinci.Tables["A"].Rows[1][0]);
            // ADET comes back typed as int 5, not as text.
            Assert.Equal(5, ikinci.Tables["B"].Rows[1][0]);
        }

        [Fact]
        public void Job41_ControlsFromSql()
        {
            Yardim.SqlVeritabani(Sema);
            datagridislem_d d = Izgara();
            var grid = new DataGridView();
            datagridislem.datagriddoldur_sql_d_source_met(grid, "SELECT AD, ADET FROM STOK");
            // The grid's DataSource is expected to be a DataTable.
            Assert.Equal(2, ((DataTable)grid.DataSource).Rows.Count);
            var grid2 = new DataGridView();
            d.datagriddoldur_sql_d_source_met(grid2, "SELECT AD FROM STOK WHERE ID = 2");
            Assert.Single(((DataTable)grid2.DataSource).Rows);
            using (SqlConnection baglanti = Yeni())
            {
                datagridislem.datagriddoldur_sql_d_source_sqlconn_met(grid, "SELECT AD FROM STOK WHERE ID = 1", baglanti);
                Assert.Single(((DataTable)grid.DataSource).Rows);
                d.datagriddoldur_sql_d_source_sqlconn_met(grid2, "SELECT AD FROM STOK", baglanti);
                Assert.Equal(2, ((DataTable)grid2.DataSource).Rows.Count);
            }
            // With the new-row line turned off, Rows.Count counts only data rows.
            var elle = new DataGridView { AllowUserToAddRows = false };
            elle.Columns.Add("a", "a");
            elle.Columns.Add("b", "b");
            datagridislem.datagriddoldur2_sql_manual_liste_met(elle, "SELECT AD, ADET FROM STOK", 2);
            // The manual fill keeps ADET as int 5, not text.
            Assert.Equal(5, elle.Rows[1].Cells[1].Value);
            d.datagriddoldur2_sql_manual_liste_met(elle, "SELECT AD, ADET FROM STOK WHERE ID = 1", 2);
            // Filling again replaces the earlier rows instead of appending to them.
            Assert.Single(elle.Rows);
            var komut = new SqlCommand("SELECT AD, ADET FROM STOK WHERE ADET > @a");
            komut.Parameters.AddWithValue("@a", 6);
            // Only kalem has ADET > 6.
            datagridislem.datagriddoldur2_sql_manual_liste_metKomutNesne(elle, komut, 2);
            Assert.Equal("kalem", elle.Rows[0].Cells[0].Value);
            datagridislem.datagriddoldur2_sql_manual_liste_SqlconnectionMet(Yeni(), elle, "SELECT AD, ADET FROM STOK", 2);
            Assert.Equal(2, elle.Rows.Count);

            var kolon = new DataGridViewComboBoxColumn();
            datagridislem.datagrid_combokolon_sqldoldur_(kolon, "SELECT AD FROM STOK");
            Assert.Equal(new object[] { "kalem", "silgi" }, kolon.Items.Cast<object>());
            var kolon2 = new DataGridViewComboBoxColumn();
            datagridislem.datagrid_combokolon_sqldoldur_connnesne(kolon2, "SELECT AD FROM STOK WHERE ID = 2", Yeni());
            Assert.Equal(new object[] { "silgi" }, kolon2.Items.Cast<object>());
            // The instance helper replaces the column's items: kalem takes the place of silgi.
            d.datagrid_combokolon_sqldoldur_(kolon2, "SELECT AD FROM STOK WHERE ID = 1");
            Assert.Equal(new object[] { "kalem" }, kolon2.Items.Cast<object>());
            d.datagrid_combokolon_sqldoldur_connnesne(kolon2, "SELECT AD FROM STOK WHERE ID = 2", Yeni());
            Assert.Equal(new object[] { "silgi" }, kolon2.Items.Cast<object>());

            var liste = new ListView();
            listviewislem.listview_doldur_sql_d_source_met(liste, "SELECT AD, ADET FROM STOK");
            // The list view puts each further column in a SubItem as text.
            Assert.Equal("5", liste.Items[1].SubItems[1].Text);
            var agac = new TreeView();
            treeviewislem.treeview_sql_doldur(agac, "SELECT AD FROM STOK");
            // Adds the query's values as children of top-level node 1 (silgi).
            treeviewislem.treeview_sql_doldur_katman1_index(agac, "SELECT NOTU FROM STOK WHERE ID = 2", 1);
            Assert.Equal("yok", agac.Nodes[1].Nodes[0].Text);
            var combo = new ComboBox();
            comboboxislem.combobox_sql_doldur(combo, "SELECT AD FROM STOK");
            comboboxislem.combobox_sql_doldur_sqlconnection(combo, "SELECT AD FROM STOK WHERE ID = 1", Yeni());
            // combobox_sql_doldur_sqlconnection appends to the items already there: kalem and
            // silgi, then kalem again.
            Assert.Equal(new object[] { "kalem", "silgi", "kalem" }, combo.Items.Cast<object>());
            var isimler = new CheckedListBox();
            checkboxlistislem.checklistbox_sqldoldur_isim(isimler, "SELECT AD FROM STOK");
            Assert.Equal(2, isimler.Items.Count);
            var durumlu = new CheckedListBox();
            checkboxlistislem.checklistbox_sqldoldur_birtablo_isim_durum(durumlu, "AD", "AKTIF", "STOK", "");
            // Items are checked from AKTIF, so only kalem (AKTIF 1) is checked.
            Assert.Equal(new object[] { "kalem" }, durumlu.CheckedItems.Cast<object>());
            var sorgulu = new CheckedListBox();
            checkboxlistislem.checklistbox_sqldoldur_sorgu_isim_durum(sorgulu, "SELECT AD, AKTIF FROM STOK WHERE ID = 2");
            Assert.Single(sorgulu.Items);
            Assert.Empty(sorgulu.CheckedItems);

            // NOTU is NULL in the first row: the combo box takes it as empty; the columns' error closes the
            // reader and with it the connection.
            SqlConnection b1 = Yeni(), b2 = Yeni();
            var notlar = new ComboBox();
            // No window is expected, and the combo box takes row 1's NULL as "".
            Assert.Equal(0, Yardim.PencereKapat(() => comboboxislem.combobox_sql_doldur_sqlconnection(notlar, "SELECT NOTU FROM STOK", b1)));
            Assert.Equal(new object[] { "", "yok" }, notlar.Items.Cast<object>());
            // The combo column meets the same NULL with one window.
            Assert.Equal(1, Yardim.PencereKapat(() => datagridislem.datagrid_combokolon_sqldoldur_connnesne(kolon2, "SELECT NOTU FROM STOK", b2)));
            Assert.Equal(new[] { ConnectionState.Closed, ConnectionState.Closed }, new[] { b1.State, b2.State });
            // On the shared connection too: a row that cannot be read closes the reader and the connection.
            Assert.Equal(1, Yardim.PencereKapat(() => treeviewislem.treeview_sql_doldur(new TreeView(), "SELECT NOTU FROM STOK")));
            Assert.Equal(ConnectionState.Closed, mytype.SqlBaglanti_S.State);
            // An int column through combobox_sql_doldur is also expected to raise one window and
            // leave the shared connection closed.
            Assert.Equal(1, Yardim.PencereKapat(() => comboboxislem.combobox_sql_doldur(new ComboBox(), "SELECT ADET FROM STOK")));
            Assert.Equal(ConnectionState.Closed, mytype.SqlBaglanti_S.State);
        }
    }
}
