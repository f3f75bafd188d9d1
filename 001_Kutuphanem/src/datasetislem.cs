/*
 * Loads query results into DataSets from SQL Server through the shared connections
 * mytype.SqlBaglanti_S and mytype.SqlBaglanti_S2, or through OLE DB via mytype.olebaglanti. Each
 * method opens its connection only when its state text is "Closed" and leaves it open afterwards.
 * The command-based method is the only one that closes it, and only on its error paths. The refill
 * methods clear the target table first because Fill appends rows to an existing table. Most
 * methods swallow fill errors, so a caller may get a DataSet with missing or empty tables and no
 * sign of failure.
 */
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using SqlDbType = System.Data.SqlDbType;


namespace Kutuphanem
{
    public class datasetislem
    {
        public static void datasetdoldur_sql_d_source_met(DataSet dtset, string sqlcumle)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed") { mytype.SqlBaglanti_S.Open(); }

            SqlDataAdapter adpt1 = new SqlDataAdapter(sqlcumle, mytype.SqlBaglanti_S);

            // Clearing fails when the DataSet has no table yet; the empty catch lets a first call
            // go straight on to Fill, which then creates the table.
            try { dtset.Tables[0].Clear(); }
            catch { }
            adpt1.Fill(dtset);
            adpt1 = null;

        }
        public static void data_set_doldur_sql_d_source_met_Command_Nesne(DataSet dtset, SqlCommand komut, bool hataengelle)
        {
            if (dtset == null) { dtset = new DataSet(); }

            if (mytype.SqlBaglanti_S.State.ToString() == "Closed") { mytype.SqlBaglanti_S.Open(); }

            // Whatever connection the command carried is replaced by the shared one.
            komut.Connection = mytype.SqlBaglanti_S;
            SqlDataAdapter adpt1 = new SqlDataAdapter(komut);
            
            adpt1.SelectCommand.CommandTimeout = 0;
            try
            {
                adpt1.Fill(dtset);
            }
            catch (System.Exception hata)
            {
                // With hataengelle true the error is dropped silently; with false it is rethrown
                // to the caller.
                if (hataengelle == true)
                {

                }
                else
                {
                    throw hata;
                }
                adpt1 = null;

                // Closing the shared connection here means the next call in this class reopens it
                // through the "Closed" check.
                try { mytype.SqlBaglanti_S.Close(); } catch { }
            }
            finally
            {
                // Dispose runs after every fill; if it throws, the catch also closes the shared
                // connection.
                try { adpt1.Dispose(); }
                catch
                {
                    adpt1 = null;
                    mytype.SqlBaglanti_S.Close();
                }
                adpt1 = null;
            }


        }

        public static void dataset_tablo_doldur_sql_d_source_met(DataSet dtset, string sqlcumle, string Tabloadi)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed") { mytype.SqlBaglanti_S.Open(); }
            SqlDataAdapter adpt1 = new SqlDataAdapter(sqlcumle, mytype.SqlBaglanti_S);

            // Only the named table is cleared, so other tables in the same DataSet keep their
            // rows; a name that does not exist throws and is ignored.
            try { dtset.Tables[Tabloadi].Clear(); } //eğerki tablo harici gönderilmişse!
            catch { }
            try
            {
                adpt1.Fill(dtset, Tabloadi);
                adpt1 = null;
            }
            catch
            {
                adpt1 = null;
            }

        }
        public static void datasetdoldur_ole_d_source_met(DataSet dtset, string olequerycumle)
        {
            if (mytype.olebaglanti.State.ToString() == "Closed") { mytype.olebaglanti.Open(); }

            OleDbDataAdapter adpt2 = new OleDbDataAdapter(olequerycumle, mytype.olebaglanti);

            try { dtset.Tables[0].Clear(); }
            catch { }
            adpt2.Fill(dtset);
            adpt2 = null;
        }

        /// <summary>
        /// Fills two named tables in one new DataSet; a failure in either query is ignored, so the
        /// result can lack one or both tables.
        /// </summary>
        public static DataSet dataset_tablo_doldur_sql_d_source_met_tablo2(string sorgutablo1, string sorgutablo2, string tablo1isim, string tablo2isim)
        {
            DataSet dtset = new DataSet();

            #region TABLO1 FİLL
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed") { mytype.SqlBaglanti_S.Open(); }
            SqlDataAdapter adpt1 = new SqlDataAdapter(sorgutablo1, mytype.SqlBaglanti_S);

            try
            {
                adpt1.Fill(dtset, tablo1isim);
            }
            catch { adpt1 = null; }
            finally { adpt1 = null; }
            #endregion

            #region TABLO2 FİLL
            SqlDataAdapter adpt2 = new SqlDataAdapter(sorgutablo2, mytype.SqlBaglanti_S);

            try
            {
                adpt2.Fill(dtset, tablo2isim);
            }
            catch { adpt2 = null; }
            finally { adpt2 = null; }
            #endregion
            return dtset;
        }
        /// <summary>
        /// Same two-table load, but on the second connection mytype.SqlBaglanti_S2.
        /// </summary>
        public static DataSet dataset_tablo_doldur_sql_d_source_met_tablo2_SqlBaglanti2(string sorgutablo1, string sorgutablo2, string tablo1isim, string tablo2isim)
        {
            DataSet dtset = new DataSet();

            #region TABLO1 FİLL
            if (mytype.SqlBaglanti_S2.State.ToString() == "Closed") { mytype.SqlBaglanti_S2.Open(); }
            SqlDataAdapter adpt1 = new SqlDataAdapter(sorgutablo1, mytype.SqlBaglanti_S2);

            try
            {
                adpt1.Fill(dtset, tablo1isim);
            }
            catch { adpt1 = null; }
            finally { adpt1 = null; }
            #endregion

            #region TABLO2 FİLL
            SqlDataAdapter adpt22 = new SqlDataAdapter(sorgutablo2, mytype.SqlBaglanti_S2);

            try
            {
                adpt22.Fill(dtset, tablo2isim);
            }
            catch { adpt22 = null; }
            finally { adpt22 = null; }
            #endregion
            return dtset;
        }


    }
}
