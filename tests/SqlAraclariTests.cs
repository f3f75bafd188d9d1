/*
 * Tests the library's SQL Server maintenance helpers against throwaway databases that
 * Yardim.SqlVeritabani builds from schema scripts. It covers copying tables within and between
 * databases, bulk-loading a DataTable, taking backups and reading backup history, and moving a
 * schema through an Access model file with SqlModelMigration. Reads made without a connection
 * argument go through the shared mytype connection, which points at the database created last. The
 * counts show this: kaynak's STOK2 holds only the two rows of its own copy, while the default
 * STOK2 gains the bulk load made on hedef.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Kutuphanem;
using Xunit;

namespace Tests
{
    public class SqlAraclariTests
    {
        /// <summary>
        /// Creates STOK with two rows, the second with a NULL TARIH, and an empty STOK2 of the same
        /// shape that copies and bulk loads can fill.
        /// </summary>
        const string Sema = "CREATE TABLE STOK (ID INT, AD NVARCHAR(50), FIYAT DECIMAL(18,2), TARIH DATETIME);" +
            "INSERT INTO STOK VALUES (1, 'kalem', 2.5, '2024-03-15 09:20:00'); INSERT INTO STOK VALUES (2, 'silgi', 1.25, NULL);" +
            "CREATE TABLE STOK2 (ID INT, AD NVARCHAR(50), FIYAT DECIMAL(18,2), TARIH DATETIME)";

        /// <summary>
        /// The connection is only built here, not opened; callers open it or leave that to the
        /// helper they pass it to.
        /// </summary>
        static SqlConnection Baglanti(string vt)
        {
            return new SqlConnection("data source=" + Yardim.SqlSunucu + ";user id=sa;password=x;initial catalog=" + vt);
        }

        [Fact]
        public void Job42_TableCopyAndBulkLoad()
        {
            // hedef runs the script with the INSERTs cut out. It takes the text up to the first
            // "INSERT" (the STOK CREATE) plus the text from the last "CREATE" (STOK2), so both
            // tables exist but are empty.
            string kaynak = Yardim.SqlVeritabani(Sema), hedef = Yardim.SqlVeritabani(Sema.Substring(0, Sema.IndexOf("INSERT")) + Sema.Substring(Sema.LastIndexOf("CREATE")));
            sql_digerislem.serverler_arasi_tablocopy(Baglanti(kaynak), Baglanti(hedef), "STOK", "STOK");
            Assert.Equal(new[] { "kalem", "silgi" }, sqlsorgularım.sql_arry_getir_seri("AD", "STOK", ""));
            // sqloku returns text. Formatting with tr-TR gives a comma separator, so 2.5 must read
            // "2,50" whatever the thread's culture is.
            Assert.Equal("2,50", Convert.ToDecimal(sqlsorgularım.sqloku("FIYAT", "STOK", "ID=1")).ToString("0.00", new CultureInfo("tr-TR")));
            // Parsing with the current culture matches the stored time only if sqloku formats the
            // date in that same culture.
            Assert.Equal(new DateTime(2024, 3, 15, 9, 20, 0), Convert.ToDateTime(sqlsorgularım.sqloku("TARIH", "STOK", "ID=1"), CultureInfo.CurrentCulture));
            sql_digerislem.server_tablocopy(new SqlConnection(mytype.sqlconnect_string), "STOK", "STOK2");
            Assert.Equal("2", sqlsorgularım.sqloku("COUNT(*)", "STOK2", ""));
            sql_digerislem.serverler_arasi_tablocopy(Baglanti(kaynak), Baglanti(kaynak), "STOK", "STOK2");
            Assert.Equal("2", sqlsorgularım.sqloku(Baglanti(kaynak), "COUNT(*)", "STOK2", ""));
            // A copy into the missing table YOK must not throw; PencereKapat is expected to report
            // 1 for it.
            Assert.Equal(1, Yardim.PencereKapat(() => sql_digerislem.server_tablocopy(Baglanti(kaynak), "STOK", "YOK")));

            var tablo = new DataTable();
            tablo.Columns.Add("ID", typeof(int));
            tablo.Columns.Add("AD");
            for (int i = 0; i < 5; i++) tablo.Rows.Add(10 + i, "satır" + i);
            // eklenen is static and is not reset by the copy itself, so it is zeroed here so that
            // only this load is counted.
            sql_digerislem.eklenen = 0;
            using (SqlConnection baglanti = Baglanti(hedef))
            {
                // The test opens the connection itself before handing it to CopyData.
                baglanti.Open();
                sql_digerislem.CopyData(tablo, baglanti, "STOK2", 2);
            }
            // The expected count is 4, not the 5 rows sent, with 2 given as the last argument. The
            // table still receives all five rows, as the count below shows.
            Assert.Equal(4, sql_digerislem.eklenen);
            // Two rows from the server_tablocopy into STOK2 plus the five loaded rows give 7.
            Assert.Equal("7", sqlsorgularım.sqloku("COUNT(*)", "STOK2", ""));
            // ID 14 is the last loaded row: 10 + 4, named "satır" + 4.
            Assert.Equal("satır4", sqlsorgularım.sqloku("AD", "STOK2", "ID=14"));
        }

        [Fact]
        public void Job43_DatabaseBackup()
        {
            // Later conversions on this thread use Turkish culture, and the thread keeps it after
            // the test.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
            string vt = Yardim.SqlVeritabani(Sema), klasor = Yardim.Klasor();
            // DateTime.MinValue stands for a database with no recorded backup.
            Assert.Equal(DateTime.MinValue, sql_digerislem.SqlDbSonBackupZamani(vt, false));
            string yedek = Path.Combine(klasor, "yedek.bak");
            // On failure the assertion shows the library's last backup error text.
            Assert.True(sql_digerislem.sqldatabase_backup(vt, yedek), sql_digerislem.Sonsqldatabasebackuphatasi);
            // With false the result equals DateTime.Today, so it must carry the backup date with
            // no time of day.
            Assert.Equal(DateTime.Today, sql_digerislem.SqlDbSonBackupZamani(vt, false));
            // An unknown database also yields DateTime.MinValue rather than an exception.
            Assert.Equal(DateTime.MinValue, sql_digerislem.SqlDbSonBackupZamani("yokvt", false));
            // The history is a table of msdb, read as SQL.
            Assert.Equal("1", sqlsorgularım.sqloku("COUNT(*)", "msdb.dbo.backupset", "database_name = '" + vt + "'"));
            // A query that returns no row yields null.
            Assert.Null(sqlsorgularım.sqloku_sorgu("SELECT database_name FROM msdb.dbo.backupset WHERE 1=0", false));
            // The backup file is expected to open as a SQLite database that holds STOK's two rows.
            using (var kopya = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + yedek))
            {
                kopya.Open();
                Assert.Equal(2L, new Mono.Data.Sqlite.SqliteCommand("SELECT COUNT(*) FROM STOK", kopya).ExecuteScalar());
            }
            // A target folder that does not exist makes the backup return false and leaves an
            // error that mentions BACKUP DATABASE.
            Assert.False(sql_digerislem.sqldatabase_backup(vt, Path.Combine(klasor, "yok", "yedek.bak")));
            Assert.Contains("BACKUP DATABASE", sql_digerislem.Sonsqldatabasebackuphatasi);
            // The random GUID suffix ensures that no database by this name exists.
            Assert.False(sql_digerislem.sqldatabase_backup("yokvt" + Guid.NewGuid().ToString("N"), yedek));

            string dinamik = Path.Combine(klasor, "dinamik.bak");
            // Nothing is returned to check, so the test only requires that the file was written.
            sql_digerislem.sqldatabase_backup_dinamik(vt, dinamik);
            Assert.True(File.Exists(dinamik));
        }

        /// <summary>
        /// CARI has an IDENTITY key, a nullable decimal and an nvarchar(MAX), with a clustered
        /// primary key and an extra index on TUTAR; this is the shape the model must carry over.
        /// </summary>
        const string Kaynak = "CREATE TABLE CARI (ID int IDENTITY(1,1) NOT NULL, TUTAR decimal(18 ,2 ) NULL, ACIKLAMA nvarchar(MAX) NULL," +
            " CONSTRAINT [PK_CARI] PRIMARY KEY CLUSTERED ([ID] ASC) WITH (PAD_INDEX = OFF, IGNORE_DUP_KEY = OFF)); CREATE INDEX IX_CARI_TUTAR ON CARI (TUTAR)";

        static SqlModelMigration Goc(string vt, string model)
        {
            return new SqlModelMigration { ModelDbPath = model, SqlName = Yardim.SqlSunucu, SqlUserName = "sa", SqlUserPass = "x", SqlDatabase = vt };
        }

        /// <summary>
        /// Lists CARI's columns in column order as "name,type,prec,scale,colstat,isnullable" joined
        /// by ";". For example, ID gives "ID,int,10,0,1,0", where colstat 1 marks the IDENTITY
        /// column and nvarchar(MAX) shows prec -1.
        /// </summary>
        static string Kolonlar(string vt)
        {
            return string.Join(";", Datatable_islem.data_tablo_doldur_sql_d_source_sqlcon_met(
                "SELECT c.name, t.name, c.prec, c.scale, c.colstat, c.isnullable FROM syscolumns c INNER JOIN systypes t ON c.xtype = t.xtype WHERE c.id = object_id('CARI') ORDER BY c.colorder",
                Baglanti(vt)).Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)));
        }

        // The IDENTITY column's values after two rows are inserted without it.
        static string Numaralar(string vt)
        {
            using (SqlConnection baglanti = Baglanti(vt))
            {
                baglanti.Open();
                // Both inserts leave ID out, so its values come only from the IDENTITY seed and
                // step.
                new SqlCommand("INSERT INTO CARI (TUTAR) VALUES (5); INSERT INTO CARI (TUTAR) VALUES (6)", baglanti).ExecuteNonQuery();
            }
            return string.Join(",", Datatable_islem.data_tablo_doldur_sql_d_source_sqlcon_met("SELECT ID FROM CARI ORDER BY ID", Baglanti(vt))
                .Rows.Cast<DataRow>().Select(r => r[0]));
        }

        [Fact]
        public void Job44_SchemaModelMigration()
        {
            string kaynak = Yardim.SqlVeritabani(Kaynak), model = Path.Combine(Yardim.Klasor(), "model.mdb");
            Yardim.Veritabani(model, "SELECT 1");
            // ModelBuild reads the source database's schema into the model file's tables.
            Goc(kaynak, model).ModelBuild();
            Assert.Equal("3", Yardim.OleOku(model, "SELECT COUNT(*) FROM DataBaseTableColumns WHERE table_name = 'CARI'"));
            // ID is the only key column, so it alone gets primarykeydir 1, and TUTAR reads back
            // empty.
            Assert.Equal("1", Yardim.OleOku(model, "SELECT primarykeydir FROM DataBaseTableColumns WHERE column_name = 'ID'"));
            Assert.Equal("", Yardim.OleOku(model, "SELECT primarykeydir FROM DataBaseTableColumns WHERE column_name = 'TUTAR'"));

            string bos = Yardim.SqlVeritabani("SELECT 1");
            SqlModelMigration ilk = Goc(bos, model);
            // An empty target must build without errors using exactly one statement. Single()
            // fails if the index or anything else adds a second statement.
            ilk.DatabaseBuild();
            Assert.Empty(ilk.HataliSorgularVeMEsajlari);
            Assert.StartsWith("CREATE TABLE CARI", ilk.CalistirilanSorgular.Single());
            Assert.Equal(Kolonlar(kaynak), Kolonlar(bos));
            // Types, precision, nullability and the IDENTITY flag all match the source, including
            // -1 for nvarchar(MAX).
            Assert.Equal("ID,int,10,0,1,0;TUTAR,decimal,18,2,0,1;ACIKLAMA,nvarchar,-1,0,0,1", Kolonlar(bos));
            // IDENTITY(1,1) numbers the two new rows 1 and 2.
            Assert.Equal("1,2", Numaralar(bos));

            // Missing columns are added, the IDENTITY one numbering the row already there and the new ones.
            string farkli = Yardim.SqlVeritabani("CREATE TABLE CARI (TUTAR int NULL); INSERT INTO CARI VALUES (4)");
            SqlModelMigration ikinci = Goc(farkli, model);
            ikinci.DatabaseBuild();
            // TUTAR exists as int where the model has decimal; it is reported as one error and
            // left as int.
            Assert.Contains("TUTAR", ikinci.HataliSorgularVeMEsajlari.Single());
            // Statement texts are compared exactly, double space included, and come in model
            // order: ID before ACIKLAMA.
            Assert.Equal(new[] { "ALTER TABLE CARI ADD ID int IDENTITY(1,1)  NOT NULL", "ALTER TABLE CARI ADD ACIKLAMA nvarchar(MAX) NULL" }, ikinci.CalistirilanSorgular);
            Assert.Equal("TUTAR,int,10,0,0,1;ID,int,10,0,1,0;ACIKLAMA,nvarchar,-1,0,0,1", Kolonlar(farkli));
            // The old row, which had no ID, gets 1, and the two inserted rows get 2 and 3.
            Assert.Equal("1,2,3", Numaralar(farkli));

            // A composite key keeps all its columns.
            string bilesik = Path.Combine(Yardim.Klasor(), "bilesik.mdb");
            // A separate model file keeps SATIR apart from the CARI model above.
            Yardim.Veritabani(bilesik, "SELECT 1");
            Goc(Yardim.SqlVeritabani("CREATE TABLE SATIR (FIS int NOT NULL, SIRA int NOT NULL, CONSTRAINT [PK_SATIR] PRIMARY KEY ([FIS] ASC, [SIRA] ASC))"), bilesik).ModelBuild();
            SqlModelMigration ucuncu = Goc(Yardim.SqlVeritabani("SELECT 1"), bilesik);
            ucuncu.DatabaseBuild();
            // The source declares PRIMARY KEY without CLUSTERED, yet the generated statement is
            // expected to say CLUSTERED, keep both key columns in order and put a tab after the
            // opening parenthesis.
            Assert.Contains("PRIMARY KEY CLUSTERED (\t[FIS] ASC, [SIRA] ASC )", ucuncu.CalistirilanSorgular.Single());
        }
    }
}
