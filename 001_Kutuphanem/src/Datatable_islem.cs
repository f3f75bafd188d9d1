/*
 * Fills DataTable objects from SQL Server and OLE DB queries, and does small arithmetic over their
 * columns. The fill methods get their connection from one of three places: a connection passed in
 * by the caller, a new SqlConnection built from mytype.sqlconnect_string and closed again before
 * returning, or the shared mytype.SqlBaglanti_S and mytype.olebaglanti connections, which are
 * opened when found closed and then left open. Most fill methods clear the target table first and
 * then call the adapter's Fill, so a table handed in is reused rather than replaced. Several of
 * them swallow fill errors, so the caller gets back an empty or partly filled table with no sign
 * of the failure. Datatable_islem_dinamik does the same work through its own public sqlbaglanti
 * field, which must be set before any of its methods is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.SqlTypes;
using System.ComponentModel;

namespace Kutuphanem
{
     /// <summary>
     /// Static helpers only; the class keeps no state of its own, and the shared connections it
     /// uses live on mytype.
     /// </summary>
     public class Datatable_islem
    {
        #region datatable küçük komutlar


        /// <summary>
        /// Opens the caller's connection if it is closed and leaves it open afterwards, so closing
        /// it stays the caller's job; each call returns a new table named datatablo.
        /// </summary>
        public static System.Data.DataTable data_tablo_doldur_sql_d_source_sqlcon_met(string sqlcumle, System.Data.SqlClient.SqlConnection sqlconnesne)
        {
            System.Data.DataTable tablo = new System.Data.DataTable("datatablo");

            // The state is compared as text, and only Closed triggers Open; a connection in any
            // other state goes to the adapter as it is.
            if (sqlconnesne.State.ToString() == ConnectionState.Closed.ToString()) { sqlconnesne.Open(); }
            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(sqlcumle, sqlconnesne);
            try
            {
                tablo.Clear();
            }
            catch { }
            // Nothing catches errors here, so a failing query throws straight to the caller.
            da.Fill(tablo);
            da = null;
            return tablo;
        }


        /// <summary>
        /// Dynamically create a DataTable from the properties of a custom type, 
        /// and populate it with a list of this custom type. 
        /// Also known as Reverse Pivot.
        /// </summary>
        public static DataTable ConvertToDatatable<T>(List<T> data)
        {
            // Columns follow the properties that TypeDescriptor reports for the declared type T,
            // not the runtime type of each item, so a property that exists only on a subclass is
            // not copied.
            PropertyDescriptorCollection props =
               TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable();
            for (int i = 0; i < props.Count; i++)
            {
                PropertyDescriptor prop = props[i];
                // A Nullable<X> property becomes a column of type X, because DataColumn does not
                // take Nullable types; for example, an int? Age property gives an Int32 column
                // named Age.
                if (prop.PropertyType.IsGenericType && prop.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                    table.Columns.Add(prop.Name, prop.PropertyType.GetGenericArguments()[0]);
                else
                    table.Columns.Add(prop.Name, prop.PropertyType);
            }
            // One buffer array is reused for every item; Rows.Add copies its values into the new
            // row, so overwriting the buffer on the next pass leaves earlier rows unchanged.
            object[] values = new object[props.Count];
            // An empty list gives a table that has all the columns but no rows.
            foreach (T item in data)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = props[i].GetValue(item);
                }
                table.Rows.Add(values);
            }
            return table;
        }

        //### datatablo doldur

        public static DataTable data_tablo_doldur_sql_d_source_met(string sqlcumle)
        {
            //  mytype.sqlconnect_string acık gerektiriyor.
            DataTable tablo = new DataTable();
            // A new connection is made on every call from mytype.sqlconnect_string, which must
            // already be set; if Open fails, the exception leaves this method.
            System.Data.SqlClient.SqlConnection sqlbaglanti = new System.Data.SqlClient.SqlConnection(mytype.sqlconnect_string);
            sqlbaglanti.Open();
            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(sqlcumle, sqlbaglanti);
            // A timeout of zero lets the query run with no time limit, which suits long stored
            // procedures.
            da.SelectCommand.CommandTimeout = 0;
            try
            {
                // A failing query is swallowed here, and the table is still returned with no
                // indication of the error.
                da.Fill(tablo);
            }
            catch
            {
                da = null;
            }
            finally
            {
                try
                {
                    // Dispose sits in its own try because da may have been set to null in the
                    // catch above.
                    da.Dispose();
                }
                catch
                {
                    da = null;
                }
                da = null;
            }
            try
            {
                // This close runs whether or not the fill succeeded, so the per-call connection is
                // not kept open.
                sqlbaglanti.Close();
            }
            catch { sqlbaglanti = null; }
            return tablo;
        }

        /// <summary>
        /// mytype.sqlconnect_string acık gerektiriyor.
        /// </summary>
        /// <param name="datatablo"></param>
        /// <param name="sqlcumle"></param>
        /// <returns></returns>
        public static void data_tablo_doldur_sql_d_source_met(System.Data.DataTable tablo, string sqlcumle)
        {
            //  mytype.sqlconnect_string acık gerektiriyor.

            System.Data.SqlClient.SqlConnection sqlbaglanti = new System.Data.SqlClient.SqlConnection(mytype.sqlconnect_string);
            sqlbaglanti.Open();
            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(sqlcumle, sqlbaglanti);
            da.SelectCommand.CommandTimeout = 0;
            try
            {
                // Emptying the caller's table first keeps rows from an earlier fill out of the
                // result; the columns stay, and Fill adds any further columns the query returns.
                tablo.Clear();
            }
            catch { }
            try
            {
                try
                {
                    da.Fill(tablo);
                }
                catch
                {
                    da = null;
                }
            }
            finally
            {
                try
                {
                    da.Dispose();
                }
                catch { da = null; }
                da = null;
            }
            try
            {
                sqlbaglanti.Close();
            }
            catch { sqlbaglanti = null; }
        }


        /// <summary>
        /// mytype.sqlconnect_string acık gerektiriyor.
        /// </summary>
        /// <param name="datatablo"></param>
        /// <param name="sqlcumle"></param>
        /// <returns></returns>
        public static void data_tablo_doldur_sql_d_source_met(System.Data.DataTable tablo, string sqlcumle, bool hataengellemekapali)
        {
            //  mytype.sqlconnect_string acık gerektiriyor.

            System.Data.SqlClient.SqlConnection sqlbaglanti = new System.Data.SqlClient.SqlConnection(mytype.sqlconnect_string);
            // If Open fails, the error text goes to messageboxlarım.hata_mesaj and the method
            // returns with the table untouched.
            try
            {
                sqlbaglanti.Open();
            }
            catch (Exception ee)
            {
                messageboxlarım.hata_mesaj(ee.ToString(), "Hata oluştu!");
                return;
            }
            SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(sqlcumle, sqlbaglanti);
            da.SelectCommand.CommandTimeout = 0;

            // When hataengellemekapali is true, a fill error closes the connection and is passed
            // to the caller by the bare throw, which keeps the original stack trace; when it is
            // false, the error is swallowed, as in the two-argument overload.
            if (hataengellemekapali)
            {
                try
                {
                    tablo.Clear();
                }
                catch { }
                try { da.Fill(tablo); }
                catch { sqlbaglanti.Close(); throw; }
                try
                {
                    // Dispose is only reached here after a successful fill, since a failed one has
                    // already rethrown.
                    da.Dispose();
                }
                catch { }
            }
            else
            {
                try
                {
                    tablo.Clear();
                }
                catch { }
                try
                {
                    try
                    {
                        da.Fill(tablo);
                    }
                    catch
                    {
                        da = null;
                    }
                }
                finally
                {
                    try
                    {
                        da.Dispose();
                    }
                    catch { da = null; }
                    da = null;
                }
            }
            try
            {
                sqlbaglanti.Close();
            }
            catch { sqlbaglanti = null; }
        }


        public static void data_tablo_doldur_sql_d_source_met_NetsisTurkceSorunu(System.Data.DataTable tablo, string sqlcumle)
        {
            // Uses the shared mytype.SqlBaglanti_S connection, opening it when closed; it stays
            // open after a successful fill and is closed after a failed one.
            if (mytype.SqlBaglanti_S.State.ToString() == ConnectionState.Closed.ToString()) { mytype.SqlBaglanti_S.Open(); }
            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(sqlcumle, mytype.SqlBaglanti_S);
            da.SelectCommand.CommandTimeout = 0;
            try
            {
                tablo.Clear();
            }
            catch { }
            try
            {
                da.Fill(tablo); // storedproc calıstırıyor
            }

            catch   // hata oluştu
            {
                da = null;
                try { mytype.SqlBaglanti_S.Close(); }
                catch { }
            }
            finally
            {
                try
                {
                    da.Dispose();


                    // The loop sits after da.Dispose() in the same try, so it only runs while da
                    // is still set, which means after a successful fill. Each string cell is
                    // turned into bytes with code page 1252, and those bytes are read back with
                    // Encoding.Default, the system ANSI code page; the characters change whenever
                    // the two code pages differ.
                    for (int i = 0; i < tablo.Columns.Count; i++)
                    {
                        if (tablo.Columns[i].DataType == System.Type.GetType("System.String"))
                        {
                            for (int j = 0; j < tablo.Rows.Count; j++)
                            {
                                try
                                {
                                    // A cell that cannot be rewritten, such as one in a read-only
                                    // column, is skipped and the loop goes on to the next cell.
                                    tablo.Rows[j][i] = System.Text.Encoding.Default.GetString(System.Text.Encoding.GetEncoding(1252).GetBytes(tablo.Rows[j][i].ToString()));

                                }
                                catch { }
                            }
                        }
                    }
                }
                catch
                {
                    da = null;
                    mytype.SqlBaglanti_S.Close();
                }

                da = null;
            }
        }


        public static void data_table_doldur_ole_d_source_met(DataTable dttable, string olequerycumle)
        {
            // The shared OLE DB connection is opened when its state text is Closed and is left
            // open afterwards; fill errors are not caught and reach the caller.
            if (mytype.olebaglanti.State.ToString() == "Closed") { mytype.olebaglanti.Open(); }

            OleDbDataAdapter da = new OleDbDataAdapter(olequerycumle, mytype.olebaglanti);

            try
            {
                dttable.Clear();
            }
            catch { }
            da.Fill(dttable);

            da = null;

        }


        /// <summary>
        /// Unlike data_table_doldur_ole_d_source_met, this overload does not clear the table, so
        /// new rows are appended to the existing ones or, where a primary key is set, merged with
        /// them.
        /// </summary>
        public static void data_table_doldur_ole_d_Manual_met_command(DataTable dttable, string olequerycumle)
        {
            if (mytype.olebaglanti.State.ToString() == "Closed") { mytype.olebaglanti.Open(); }

            OleDbDataAdapter da = new OleDbDataAdapter(olequerycumle, mytype.olebaglanti);

            da.Fill(dttable); // hata verebilir

            da = null;

        }


        [Description("Datatable Sql Bağlantı ve Sorgusu ile ttransaction kullanarak doldurma")]
        public static void data_tablo_doldur_sql_d_source_sqlcon_transaction(DataTable tablo, string sqlcumle, SqlConnection sqlconnesne, SqlTransaction trans)
        {

            if (sqlconnesne.State.ToString() == ConnectionState.Closed.ToString()) { sqlconnesne.Open(); }
            SqlDataAdapter da = new SqlDataAdapter(sqlcumle, sqlconnesne);
            // The select command must be enlisted in trans, because SqlClient refuses to run a
            // command on a connection that has a pending transaction unless the command carries
            // it.
            da.SelectCommand.Transaction = trans;
            // A failure to clear is reported through messageboxlarım.hata_mesaj, and the fill
            // still goes ahead.
            try { tablo.Clear(); }
            catch (Exception ee) { messageboxlarım.hata_mesaj(ee.Message, "DataTable Fill SqlConnection and SqlTransaction class"); }

            da.Fill(tablo); // hata verebilir

            da = null;

        }


        /// <summary>
        /// DataTable'da Belirtilen sutun numarasını toplar
        /// </summary>
        /// <param name="datatablo"></param>
        /// <param name="sutun_index"></param>
        /// <returns></returns>
        public static double datatable_sutun_alttopla(DataTable datatablo, Int32 sutun_index)
        {
            double toplam = 0;
            for (int i = 0; i <= datatablo.Rows.Count; i++)
            {
                try { toplam = toplam + Convert.ToDouble(datatablo.Rows[i][sutun_index].ToString()); }
                catch { }
            }//for
            return toplam;
        }

        /// <summary>
        /// datatable'nın belirtilen sutun index'lerini çarpıp topluyor
        /// </summary>
        /// <param name="datatablo"></param>
        /// <param name="sutun_index1"></param>
        /// <param name="sutun_index2"></param>
        /// <returns></returns>
        public static double datatable_iki_sutun_carp_alttopla(DataTable datatablo, Int32 sutun_index1, Int32 sutun_index2)
        {
            // Each row adds the product of its two cells, and a row in which either cell fails to
            // parse adds nothing; for example, the rows (2, 3) and (4, 0.5) give 6 + 2 = 8.
            double toplam = 0;
            for (int i = 0; i < datatablo.Rows.Count; i++)
            {    //carpım alttoplam
                try { toplam = toplam + Convert.ToDouble(datatablo.Rows[i][sutun_index1].ToString()) * Convert.ToDouble(datatablo.Rows[i][sutun_index2].ToString()); }
                catch { }
            }//for
            return toplam;
        }

        /// <summary>
        /// Sql Dataadapter ile datatable doldurur. Manuel bağlantı açar Sp çalıştırabilir. Sadece Open-close connections color için
        /// mytype.SqlBaglanti_S Ile Bağlanır mytype.sqlconnect_string bağlantı unutulmaz!
        /// ------------Object Pooling Için Manual Açılmalı-------- 
        /// Manual gerektiriyor.
        /// Close için Fill işlemi dışında try catch ile kapalı ise gerektiğinde açılması yapılmalı. Aksi hlod catch'e düşülür.
        /// </summary>
        /// <param name="tablo">doldurulacak tablo</param>
        /// <param name="sqlcumle">sql cumlesi</param>
        /// <param name="kolonsayısı">datatablo kolon sayısı tabloya eklenen kolonlura aktarır</param>
        public static void data_table_doldur_sql_manual_liste(DataTable tablo, string sqlcumle, Int32 kolonsayısı)
        {

            // The query runs on the shared mytype.SqlBaglanti_S connection, which is opened if
            // closed and left open. The result lands in a new DataSet first and is then copied
            // into the caller's table by position.
            if (mytype.SqlBaglanti_S.State.ToString() == ConnectionState.Closed.ToString()) { mytype.SqlBaglanti_S.Open(); }
            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(sqlcumle, mytype.SqlBaglanti_S);
            System.Data.DataSet ds = new System.Data.DataSet();
            try
            {
                // Rows.Clear removes the old rows but keeps the caller's columns, which the copy
                // below writes into.
                tablo.Rows.Clear();
                ds.Tables[0].Clear();
            }
            catch { }

            try
            {
                da.Fill(ds); // storedproc calıstırıyor
                // Row i of the result becomes new row i of tablo, and only the first kolonsayısı
                // columns are copied, by position, so tablo must already have at least that many
                // columns with compatible types. For example, kolonsayısı 3 copies result columns
                // 0 to 2 into tablo columns 0 to 2.
                for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++) //satır ekleniyor
                {
                    tablo.Rows.Add();
                    for (int j = 0; j <= kolonsayısı - 1; j++) //kolonlar doldurlup toplamlar alınıyor
                    {
                        tablo.Rows[i][j] = ds.Tables[0].Rows[i].ItemArray[j];
                    }
                }

            }
            catch (Exception ee) { messageboxlarım.hata_mesaj(ee.Message, "Hata Table To Sql for met. mod Manual"); }

            ds = null;
            da = null;
        }






        /// <summary>
        /// Datatable da iki kolon seçilip aralarındaki yüzdelik farkı hesaplar.
        /// </summary>
        /// <param name="datatablo"></param>
        /// <param name="sutun_index1"></param>
        /// <param name="sutun_index2"></param>
        /// <param name="sonuc_yaz_sutun_index"></param>
        public static void datatable_iki_sutun_fark_(DataTable datatablo, Int32 sutun_index1, Int32 sutun_index2, Int32 sonuc_yaz_sutun_index)
        {
            // Each row gets col2 / col1 * 100 - 100 in the result column; for example, col1 80 and
            // col2 100 give 125 - 100 = 25. A zero in the first column gives infinity or NaN
            // rather than an exception, and that value is written; a cell that fails to parse
            // leaves the result cell unchanged.
            for (int i = 0; i < datatablo.Rows.Count; ++i)
            {
                try { datatablo.Rows[i][sonuc_yaz_sutun_index] = (Convert.ToDouble(datatablo.Rows[i][sutun_index2].ToString()) / Convert.ToDouble(datatablo.Rows[i][sutun_index1].ToString()) * 100) - 100; }
                catch { }
            }//for
        }
        #region ole datatablo doldur

        public static void data_table_doldur_ole_d_source_met_command(DataTable dttable, OleDbCommand selectcommand)
        {
            if (mytype.olebaglanti.State.ToString() == "Closed") { mytype.olebaglanti.Open(); }
            // The command's own Connection is replaced by the shared mytype.olebaglanti, whatever
            // it held before.
            selectcommand.Connection = mytype.olebaglanti;
            OleDbDataAdapter da = new OleDbDataAdapter(selectcommand);

            try
            {
                dttable.Clear();
            }
            catch { }
            da.Fill(dttable);

            da = null;

        }

        /// <summary>
        /// Same as the overload above, except the table is not cleared, so rows build up across
        /// calls.
        /// </summary>
        public static void data_table_doldur_ole_d_Manual_met_command(DataTable dttable, OleDbCommand selectcommand)
        {
            if (mytype.olebaglanti.State.ToString() == "Closed") { mytype.olebaglanti.Open(); }
            selectcommand.Connection = mytype.olebaglanti;
            OleDbDataAdapter da = new OleDbDataAdapter(selectcommand);
            da.Fill(dttable); // hata verebilir
            da = null;
        }
        #endregion


        #region Command-Datatablo doldurma methodları


        /// <summary>
        /// Binds the caller's command to the shared mytype.SqlBaglanti_S connection. When
        /// hataengelle is false, a fill error is thrown on to the caller after the finally block
        /// disposes the adapter; when it is true, the error is swallowed and the shared connection
        /// is closed.
        /// </summary>
        public static void data_tablo_doldur_sql_d_source_met_Command_Nesne(DataTable tablo, SqlCommand komut, bool hataengelle)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == ConnectionState.Closed.ToString()) { mytype.SqlBaglanti_S.Open(); }
            komut.Connection = mytype.SqlBaglanti_S;
            SqlDataAdapter da = new SqlDataAdapter(komut);
            try
            {
                tablo.Clear();
            }
            catch { }
            // The zero timeout is set on the caller's own command object, because the adapter uses
            // that object as its SelectCommand, so the change stays on komut after this call.
            da.SelectCommand.CommandTimeout = 0;
            try
            {
                da.Fill(tablo);
            }
            catch (Exception ee)
            {
                if (hataengelle != true)
                {
                    throw ee;
                }
                da = null;
                try { mytype.SqlBaglanti_S.Close(); }
                catch { }
            }
            finally
            {
                try
                {
                    da.Dispose();
                }
                catch
                {
                    da = null;
                    mytype.SqlBaglanti_S.Close();
                }

                da = null;
            }
        }


        public static void data_tablo_doldur_sql_d_source_met_Command_Nesne(DataTable tablo, SqlCommand komut, SqlConnection baglanti, bool hataengelle)
        {
            // The connection passed in is opened when closed and is never closed here, not even
            // after an error, so its lifetime stays with the caller.
            if (baglanti.State.ToString() == ConnectionState.Closed.ToString()) { baglanti.Open(); }
            komut.Connection = baglanti;
            SqlDataAdapter da = new SqlDataAdapter(komut);
            da.SelectCommand.CommandTimeout = 0;
            try
            {
                tablo.Clear();
            }
            catch { }
            try
            {
                da.Fill(tablo);
            }
            catch (Exception ee)
            {
                if (hataengelle != true)
                {
                    throw ee;
                }
                da = null;
            }
            finally
            {
                try
                {
                    da.Dispose();
                }
                catch
                {
                    da = null;
                }
                da = null;
            }
        }

        #endregion

        #endregion
    }



    /// <summary>
    /// Instance version of the SQL fill helpers that works through its own connection field instead
    /// of the shared mytype connections.
    /// </summary>
    public class Datatable_islem_dinamik
    {


        /// <summary>
        /// Both methods run their queries on this connection and open it when it is closed, so it
        /// must be assigned before any call.
        /// </summary>
        public SqlConnection sqlbaglanti;

        /// <summary>
        /// Returns a new table on each call; the query runs on the sqlbaglanti field, which stays
        /// open afterwards.
        /// </summary>
        public DataTable data_tablo_doldur_sql_d_source_sqlcon_met(string sqlcumle, SqlConnection sqlconnesne)
        {
            System.Data.DataTable tablo = new System.Data.DataTable();
            if (sqlbaglanti.State.ToString() == ConnectionState.Closed.ToString()) { sqlbaglanti.Open(); }
            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(sqlcumle, sqlbaglanti);
            try
            {
                tablo.Clear();
            }
            catch { }
            da.Fill(tablo);
            da = null;
            return tablo;
        }

        //### datatablo doldur


        /// <summary>
        /// sqlconnectionstring, com.connection bağlantı bilgileri Class contructor olacak şekilde ayarlanmalıdır.
        /// </summary>
        /// <param name="datatablo"></param>
        /// <param name="sqlcumle"></param>
        /// <returns></returns>
        public void data_tablo_doldur_sql_d_source_met(System.Data.DataTable tablo, string sqlcumle)
        {
            // The field connection stays open after a successful fill; after a failed fill it is
            // closed and the table keeps whatever rows it has.
            if (sqlbaglanti.State.ToString() == ConnectionState.Closed.ToString()) { sqlbaglanti.Open(); }
            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(sqlcumle, sqlbaglanti);
            da.SelectCommand.CommandTimeout = 0;
            try
            {
                tablo.Clear();
            }
            catch { }
            try
            {
                da.Fill(tablo);
            }
            catch
            {
                da = null;
                try { sqlbaglanti.Close(); }
                catch { }
            }
            finally
            {
                try
                {
                    da.Dispose();
                }
                catch
                {
                    da = null;
                    sqlbaglanti.Close();
                }
                da = null;
            }

        }


    }



}
