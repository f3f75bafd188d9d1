/*
 * Static SQL Server helpers: table copies via SqlBulkCopy, full database backups to disk, and
 * reading a database's last backup date. Most use connections from mytype, either the shared
 * SqlBaglanti_S or a new one from sqlconnect_string. Two static fields carry state between calls.
 * eklenen holds the row count reported by the latest CopyData progress event, and
 * Sonsqldatabasebackuphatasi holds the message from the last failed sqldatabase_backup. Errors are
 * shown in message boxes or turned into return values rather than thrown, except where noted.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Kutuphanem
{
    public class sql_digerislem
    {
        public static string Sonsqldatabasebackuphatasi;
        public static int eklenen = 0;
        /// <summary>
        /// Streams every row of eski_tablo from the source server into yeni_tablo on the
        /// destination. Columns are matched by position because no column mappings are set. Both
        /// connections and the reader are closed afterwards, whether the copy succeeded or not.
        /// </summary>
        public static void serverler_arasi_tablocopy(System.Data.SqlClient.SqlConnection kaynakserver_connnesne, System.Data.SqlClient.SqlConnection hedefserver_connnesne, string eski_tablo, string yeni_tablo)
        {
            try
            {
                // Open throws if the connection is already open; swallowing that lets callers pass
                // either an open or a closed connection.
                kaynakserver_connnesne.Open();
            }
            catch
            {

            }


            SqlDataReader dr;
            SqlCommand komutuver = new SqlCommand("Select * from " + eski_tablo, kaynakserver_connnesne);
            // This runs outside the try blocks, so a failing SELECT reaches the caller and the
            // cleanup in finally does not run.
            dr = komutuver.ExecuteReader();


            try
            {
                try
                {

                    try
                    {
                        hedefserver_connnesne.Open();
                    }
                    catch
                    {

                    }

                    SqlBulkCopy bulk = new SqlBulkCopy(hedefserver_connnesne);

                    try
                    {
                        hedefserver_connnesne.Open();
                    }
                    catch
                    {

                    }

                    // Timeout in seconds, so the copy may run up to 15 minutes.
                    bulk.BulkCopyTimeout = 900;
                    bulk.DestinationTableName = yeni_tablo;
                    bulk.WriteToServer(dr);
                }
                catch (Exception ex)
                {
                    messageboxlarım.hata_mesaj(ex.Message, "Hata Sqlserver_BulkCopy");
                }
            }
            finally
            {
                try
                {
                    dr.Close();
                    kaynakserver_connnesne.Close();
                    hedefserver_connnesne.Close();
                }
                catch
                {
                }
            }

        }
        /// <summary>
        /// Copies a table into another table on the same connection. The reader is still open while
        /// SqlBulkCopy writes on that connection, so the connection needs MultipleActiveResultSets
        /// enabled.
        /// </summary>
        public static void server_tablocopy(SqlConnection connection, string eski_tablo, string yeni_tablo)
        {
            try
            {
                connection.Open();
            }
            catch
            {

            }


            SqlDataReader dr;
            SqlCommand komutuver = new SqlCommand("Select * from " + eski_tablo, connection);
            dr = komutuver.ExecuteReader();


            try
            {
                try
                {

                    SqlBulkCopy bulk = new SqlBulkCopy(connection);
                    // 0 removes the time limit on the copy.
                    bulk.BulkCopyTimeout = 0;
                    bulk.DestinationTableName = yeni_tablo;
                    bulk.WriteToServer(dr);
                }
                catch (Exception ex)
                {
                    messageboxlarım.hata_mesaj(ex.Message, "Hata Sqlserver_BulkCopy");
                }
            }
            finally
            {
                try
                {
                    dr.Close();
                    connection.Close();
                }
                catch
                {
                }
            }

        }
        /// <summary>
        /// Backs up databasename to the file Kayıtyeri on a new connection built from
        /// mytype.sqlconnect_string. NOINIT appends the backup set to an existing file instead of
        /// overwriting it. The backup name is, for example, "Kutuphane-Full Database Backup" for
        /// database Kutuphane. The default command timeout applies here, unlike sqldatabase_backup.
        /// </summary>
        public static void sqldatabase_backup_dinamik(string databasename, string Kayıtyeri)
        {
            SqlConnection baglanti = new SqlConnection(mytype.sqlconnect_string);
            if (baglanti.State.ToString() == "Closed")
            {
                baglanti.Open();
            }

            try
            {
                string sorgu = "BACKUP DATABASE @databasename TO  DISK = @Kayityeri WITH NOFORMAT, NOINIT,  NAME = @yedekadi,SKIP, NOREWIND, NOUNLOAD,  STATS = 10 ";
                SqlCommand komut = new SqlCommand();
                komut.Connection = baglanti;
                komut.CommandText = sorgu;
                // BACKUP DATABASE accepts a variable for the database name, so both name and path
                // go in as parameters. A null value becomes DBNull.
                komut.Parameters.AddWithValue("@databasename", (object)databasename ?? DBNull.Value);
                komut.Parameters.AddWithValue("@Kayityeri", (object)Kayıtyeri ?? DBNull.Value);
                komut.Parameters.AddWithValue("@yedekadi", databasename + "-Full Database Backup");
                komut.ExecuteNonQuery();
                baglanti.Close();
            }
            catch (Exception hata)
            {
                MessageBox.Show(hata.Message.ToString());
            }
        }
        /// <summary>
        /// Same backup on the shared connection, but with no command time limit and a result flag.
        /// On false the reason is in Sonsqldatabasebackuphatasi; the InnerException text is
        /// appended and is empty when there is none. The shared connection is left open.
        /// </summary>
        public static bool sqldatabase_backup(string databasename, string Kayıtyeri)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            SqlCommand komut = new SqlCommand();
            try
            {
                string sorgu = "BACKUP DATABASE @databasename TO  DISK = @Kayityeri WITH NOFORMAT, NOINIT,  NAME = @yedekadi,SKIP, NOREWIND, NOUNLOAD,  STATS = 10 ";

                komut.Connection = mytype.SqlBaglanti_S;
                komut.CommandTimeout = 0;
                komut.CommandText = sorgu;
                komut.Parameters.AddWithValue("@databasename", (object)databasename ?? DBNull.Value);
                komut.Parameters.AddWithValue("@Kayityeri", (object)Kayıtyeri ?? DBNull.Value);
                komut.Parameters.AddWithValue("@yedekadi", databasename + "-Full Database Backup");
                komut.ExecuteNonQuery();

                komut.Dispose();
                return true;
            }
            catch (Exception hata)
            {
                Sonsqldatabasebackuphatasi = hata.Message + "\n Hata Kaynağı" + hata.InnerException;
                komut = null;
                return false;
            }
        }
        /// <summary>
        /// Bulk-writes a DataTable into a destination table on destConnection, which must already
        /// be open. bir_aktarimda_kackayit_isle sets how often progress reaches eklenen; 0 turns
        /// notifications off, and a negative value makes SqlBulkCopy throw.
        /// </summary>
        public static void CopyData(DataTable sourceTable,
                           SqlConnection destConnection,
                           string sql_yazilacak_tabload, int bir_aktarimda_kackayit_isle)
        {

            using (SqlBulkCopy bulkCopy = new SqlBulkCopy(destConnection))
            {
                bulkCopy.BulkCopyTimeout = 0;
                // seting values
                bulkCopy.DestinationTableName = sql_yazilacak_tabload;
                bulkCopy.NotifyAfter = bir_aktarimda_kackayit_isle;
                // The handler is attached to this SqlBulkCopy only, which is disposed at the end
                // of the using block, so handlers do not build up across calls.
                bulkCopy.SqlRowsCopied += new SqlRowsCopiedEventHandler(s_SqlRowsCopied);

                // write
                bulkCopy.WriteToServer(sourceTable);


            }
        }
        /// <summary>
        /// RowsCopied is the running total, not a per-batch count. With 10500 rows and NotifyAfter
        /// 1000, eklenen moves 1000, 2000, ..., and ends at 10000 because no event fires for the
        /// last 500 rows. Above int.MaxValue the conversion throws OverflowException.
        /// </summary>
        public static void s_SqlRowsCopied(object sender,
           SqlRowsCopiedEventArgs e)
        {
            eklenen = Convert.ToInt32(e.RowsCopied); ;
        }
        /// <summary>
        /// Returns the date of the most recent backup of DatabaseName, or DateTime.MinValue when
        /// none can be read. The time of day is always midnight, because the query formats the date
        /// only.
        /// </summary>
        public static DateTime SqlDbSonBackupZamani(string DatabaseName, bool hata_goster)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            SqlCommand komut = new SqlCommand();
            komut.Connection = mytype.SqlBaglanti_S;
            // Style 103 formats the date as dd/mm/yyyy text, and '-' means the database exists but
            // has no backup record. An unknown name returns no row because of GROUP BY.
            komut.CommandText = "SELECT COALESCE(CONVERT(VARCHAR(12), MAX(bus.backup_finish_date), 103),'-') AS LastBackUpTime FROM sys.sysdatabases sdb LEFT OUTER JOIN msdb.dbo.backupset bus ON bus.database_name = sdb.name where sdb.name=@DatabaseName GROUP BY sdb.Name";
            komut.Parameters.AddWithValue("@DatabaseName", (object)DatabaseName ?? DBNull.Value);
            SqlDataReader dr = null;
            try
            {
                dr = komut.ExecuteReader();
                dr.Read();
                string cikti = dr.GetValue(0).ToString();
                // No row, or '-', makes this throw, so both end as MinValue. The text is parsed
                // with the current culture, so day-first dates read correctly only under a
                // day-first culture.
                return Convert.ToDateTime(cikti);
            }
            catch (Exception hata)
            {
                if (hata_goster)
                {
                    MessageBox.Show(hata.Message.ToString());
                }
                return DateTime.MinValue;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
        }




    }
}
