/*
 * Static helpers that move data between Windows Forms DataGridView controls and DataTables, SQL
 * Server and OLE DB queries, and combo-box columns, plus type-ahead row search, row colouring by
 * sign and row or column summing. The query loaders open a connection held in mytype
 * (SqlBaglanti_S or olebaglanti), or one passed in, when it is Closed. They then fill a DataSet or
 * DataTable through an adapter and either bind its first table as DataSource or copy a fixed
 * number of columns cell by cell into newly added grid rows. The two key-search methods keep the
 * typed text in the static fields yazı1 and yazı between calls, so each KeyDown event appends to
 * or trims the same buffer, and that buffer is shared by all grids in the process. Several summing
 * and colouring loops stop one row short of Rows.Count, and datagrid_sutun_alttopla writes its
 * column total into that last row.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;
using System.Data.OleDb;



namespace Kutuphanem
{
    public class datagridislem
    {
        /// <summary>
        /// Type-ahead buffer for datagrid_yazılanın_ustune_git_key. Being static, it keeps its text
        /// from one key press to the next and is shared by every grid that calls that method.
        /// </summary>
        public static string yazı;
        /// <summary>
        /// Type-ahead buffer for datagrid_yazılanın_ustune_git, kept separately from yazı so the
        /// two search methods do not disturb each other's text.
        /// </summary>
        public static string yazı1;
        public static bool isnumeric(string girdi)
        {
            try
            {
                double isdouble = Convert.ToDouble(girdi);//Convert,Parse,TryParse
                return true;
            }
            catch
            {
                return false;
            }


        }

        /// <summary>
        /// Builds a DataTable with one column per grid column, named by header text, and switches
        /// the listed column indexes to Double. It then copies every grid row cell by cell using
        /// the grid column index, which includes the new-row placeholder when the grid lets users
        /// add rows. A duplicate header text makes Columns.Add throw out of this overload, because
        /// here it is not wrapped in a try.
        /// </summary>
        public static System.Data.DataTable DatagridView_To_DataTable(DataGridView dgw, int[] doublesutunlar)
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();
            System.Data.DataRow dr;

            //**DataGridView kolon zorunlu
            foreach (DataGridViewColumn kl in dgw.Columns)
            {
                // Table columns are created in grid column order, so table column n lines up with
                // grid column n for the index-based copy below.
                dataTable.Columns.Add(kl.HeaderText.ToString());
            }

            // Retyping happens before any row is added because a DataColumn's DataType can only be
            // changed while the column holds no data. An index outside the table, for example 7 in
            // a 5-column grid, is ignored by the empty catch.
            foreach (int n in doublesutunlar)
            {
                try
                {
                    dataTable.Columns[n].DataType = Type.GetType("System.Double");
                }
                catch { }
            }

            for (int i = 0; i < dgw.Rows.Count; i++)
            {
                // NewRow gives a detached row with the table's schema; it only becomes part of the
                // table at Rows.Add below.
                dr = dataTable.NewRow();//**DataTable 'a yeni satır

                //***  DataGridView 'daki bütün kolonları dolaş.Aşağıdaki işlemler her satır için tüm kolonları kapsar
                foreach (DataGridViewColumn kol in dgw.Columns)
                {

                    try
                    {
                        // A value that cannot be converted to the column type, such as text in a
                        // Double column, throws and is skipped. That cell then stays DBNull in the
                        // row.
                        dr[kol.Index] = dgw.Rows[i].Cells[kol.Index].Value;
                    }
                    catch { }

                }

                // The row is added even when every cell failed, so the table has exactly as many
                // rows as the grid.
                dataTable.Rows.Add(dr);
            }
            return dataTable;
        }

        /// <summary>
        /// Same full copy without retyping, so the columns keep the DataColumn default type. A
        /// repeated header is handled by adding a random number to the name: two columns headed
        /// "Ad" become "Ad" and "Ad" followed by a value from Random.Next.
        /// </summary>
        public static System.Data.DataTable DatagridView_To_DataTable(DataGridView dgw)
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();
            System.Data.DataRow dr;

            //**DataGridView kolon zorunlu
            foreach (DataGridViewColumn kl in dgw.Columns)
            {
                try
                {
                    dataTable.Columns.Add(kl.HeaderText.ToString());
                }
                catch
                {
                    // A new Random is created for each collision. If the suffixed name also exists
                    // already, Columns.Add throws from inside this catch and the method fails.
                    Random rastgelesayı = new Random();
                    dataTable.Columns.Add(kl.HeaderText.ToString() + rastgelesayı.Next().ToString());
                }
            }



            for (int i = 0; i < dgw.Rows.Count; i++)
            {
                dr = dataTable.NewRow();//**DataTable 'a yeni satır

                //***  DataGridView 'daki bütün kolonları dolaş.Aşağıdaki işlemler her satır için tüm kolonları kapsar
                foreach (DataGridViewColumn kol in dgw.Columns)
                {

                    try
                    {
                        // Values are assigned by grid column index, which matches the table column
                        // created for it in the loop above.
                        dr[kol.Index] = dgw.Rows[i].Cells[kol.Index].Value;
                    }
                    catch { }

                }

                dataTable.Rows.Add(dr);
            }
            return dataTable;
        }

        /// <summary>
        /// Copies only the grid columns whose index appears in aktarilacaksutunlar. Table columns
        /// follow grid order, not array order: for {3, 1}, grid column 1 becomes table column 0 and
        /// grid column 3 becomes table column 1.
        /// </summary>
        public static System.Data.DataTable DatagridView_To_DataTable_BelliSutunlari(DataGridView dgw, int[] aktarilacaksutunlar)
        {

            System.Data.DataTable dataTable = new System.Data.DataTable();
            System.Data.DataRow dr;

            //**DataGridView kolon zorunlu
            foreach (DataGridViewColumn kl in dgw.Columns)
            {
                // Array.IndexOf returns -1 when the index is absent. A repeated index in the array
                // is still matched once per grid column, so it adds no extra table column.
                if (Array.IndexOf(aktarilacaksutunlar, kl.Index) != -1)
                {
                    try
                    {
                        dataTable.Columns.Add(kl.HeaderText.ToString());
                    }
                    catch
                    {
                        Random rastgelesayı = new Random();
                        dataTable.Columns.Add(kl.HeaderText.ToString() + rastgelesayı.Next().ToString());
                    }
                }
            }



            for (int i = 0; i < dgw.Rows.Count; i++)
            {
                dr = dataTable.NewRow();//**DataTable 'a yeni satır
                // Position in the narrower table row. It advances only after a successful
                // assignment, so a cell that throws leaves its slot to the next selected column's
                // value.
                int satırindex = 0;

                //***  DataGridView 'daki bütün kolonları dolaş.Aşağıdaki işlemler her satır için tüm kolonları kapsar
                foreach (DataGridViewColumn kol in dgw.Columns)
                {
                    if (Array.IndexOf(aktarilacaksutunlar, kol.Index) != -1)
                    {
                        try
                        {
                            dr[satırindex] = dgw.Rows[i].Cells[kol.Index].Value;//***kaza çıkmıyor ama yine de datatable sıradaki sütunu arttıması daha iyi olabilir böylece bir sonucu olmayan sütunlara geçiş gereksiz olmayacaktr
                            satırindex++;
                        }
                        catch { }
                    }

                }

                dataTable.Rows.Add(dr);
            }
            return dataTable;
        }

        /// <summary>
        /// sqldataadapter içine sqlcümle atılarak  datagrid e akatarılması
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="sqlcumle"></param>
        #region
        public static void datagriddoldur_sql_d_source_met(System.Windows.Forms.DataGridView datagrid, string sqlcumle)
        {
            // Runs sqlcumle on mytype.SqlBaglanti_S and binds the first result table as the grid's
            // DataSource. The connection is opened only when its state is exactly Closed, and it
            // stays open afterwards because Fill leaves an already open connection as it found it.
            // Open sits outside any try, so a connection failure propagates to the caller instead
            // of being reported.
            if (mytype.SqlBaglanti_S.State.ToString() == ConnectionState.Closed.ToString())
            {
                mytype.SqlBaglanti_S.Open();
            }
            SqlDataAdapter da = new SqlDataAdapter(sqlcumle, mytype.SqlBaglanti_S);
            // Ten minutes, in seconds, before the SELECT times out.
            da.SelectCommand.CommandTimeout = 600;
            DataSet ds = new DataSet();
            try
            {
                // On a grid that already has a DataSource, Rows.Clear throws and the empty catch
                // hides it; assigning the new DataSource below replaces the rows anyway. The new
                // DataSet has no tables yet, so Tables[0].Clear throws as well and is likewise
                // ignored.
                datagrid.Rows.Clear();
                ds.Tables[0].Clear();
            }
            catch { }


            try
            {
                // Fill creates a table for each result set. Only the first result set is shown in
                // the grid.
                da.Fill(ds);
                datagrid.DataSource = ds.Tables[0];
            }
            catch (Exception Hata)
            {
                 // The message and stack trace go to messageboxlarım.hata_mesaj, and the grid
                 // keeps whatever it showed before.
                 messageboxlarım.hata_mesaj(Hata.Message + " Detay: " + Hata.StackTrace, "Hata Dtgrid To Sql Datasource mod");
            }
            // Nulling the locals does not dispose the adapter. The filled table stays alive
            // through the grid's DataSource.
            ds = null;
            da = null;
        }
        #endregion

        /// <summary>
        /// datatable doldurma
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="sqlcumle"></param>
        /// <param name="sqlbag"></param>

        #region
        public static void datagriddoldur_sql_d_source_sqlconn_met(System.Windows.Forms.DataGridView datagrid, string sqlcumle, SqlConnection sqlbag)
        {
            // Same binding as datagriddoldur_sql_d_source_met, but the query runs on the caller's
            // connection, which is opened if Closed and left open.
            if (sqlbag.State.ToString() == ConnectionState.Closed.ToString())
            {
                sqlbag.Open();
            }
            SqlDataAdapter da = new SqlDataAdapter(sqlcumle, sqlbag);
            da.SelectCommand.CommandTimeout = 600;
            DataSet ds = new DataSet();
            try
            {
                datagrid.Rows.Clear();
                ds.Tables[0].Clear();
            }
            catch { }

            try
            {
                da.Fill(ds);
                datagrid.DataSource = ds.Tables[0];
            }
            catch (Exception Hata)
            {
                 messageboxlarım.hata_mesaj(Hata.Message + " Detay: " + Hata.StackTrace, "Hata Dtgrid To Sql Datasource mod");
            }
            ds = null;
            da = null;
        }
        #endregion

        /// <summary>
        /// Datagridview 'e sql sorgusundan dönen tabloya göre manuel veri aktarma - sqlconnection global tan bilgileri alıyor
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="sqlcumle"></param>
        #region

        public static void datagriddoldur2_sql_manual_liste_met(System.Windows.Forms.DataGridView datagrid, string sqlcumle, int kolonsayısı)
        {
            // Fills a DataTable from sqlcumle on mytype.SqlBaglanti_S and copies the first
            // kolonsayısı columns of each row into newly added grid rows, turning DBNull into
            // empty text. The grid needs predefined columns, at least kolonsayısı of them, and
            // must not be data-bound, because Rows.Add throws on a bound grid.
            if (mytype.SqlBaglanti_S.State.ToString() == ConnectionState.Closed.ToString())
            {
                mytype.SqlBaglanti_S.Open();
            }
                SqlDataAdapter da = new SqlDataAdapter(sqlcumle, mytype.SqlBaglanti_S);
                // A CommandTimeout of 0 means ADO.NET waits without any time limit, unlike the
                // 600-second limit in the other loaders.
                da.SelectCommand.CommandTimeout = 0;
                System.Data.DataTable _dt = new System.Data.DataTable();
            try
            {
                // Clearing first keeps table row i and grid row i aligned. If the clear throws,
                // the old rows remain and new values are written over them from index 0.
                datagrid.Rows.Clear();
            }
            catch { }

            try
            {
                da.Fill(_dt);
                // Rows.Add inserts above the new-row placeholder, so after a successful clear,
                // table row i becomes grid row i.
                for (int i = 0; i <= _dt.Rows.Count - 1; i++)
                {
                    datagrid.Rows.Add();
                    // A kolonsayısı larger than the table's or the grid's column count throws on
                    // the first row. The catch reports it and leaves the rows already added.
                    for (int a = 0; a <= kolonsayısı - 1; a++)
                    {
                        // DBNull is shown as "", so cells never display the DBNull text. Other
                        // values are stored with their original type.
                        if (_dt.Rows[i][a] == DBNull.Value)
                        {
                            datagrid.Rows[i].Cells[a].Value = "";
                        }
                        else
                        {
                            datagrid.Rows[i].Cells[a].Value = _dt.Rows[i][a];
                        }
                    }
                }
            }

            catch (Exception Hata)
            {
                 messageboxlarım.hata_mesaj(Hata.Message + " Detay: " + Hata.StackTrace, "Hata Dtgrid To Sql for met. mod");
            }
            _dt = null;
            da = null;
        }
        #endregion


        /// <summary>
        /// datatable doldurma
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="sqlcumle"></param>
        /// <param name="kolonsayısı"></param>
        #region
        public static void datagriddoldur2_datatable_manual_liste_met(System.Windows.Forms.DataGridView datagrid, System.Data.DataTable tablo, int kolonsayısı)
        {

            // Same cell-by-cell copy as the SQL manual loader, but from a table the caller already
            // has; the table is only read and is not released here.
            try
            {
                datagrid.Rows.Clear();
            }
            catch { }

            try
            {
                for (int i = 0; i <= tablo.Rows.Count - 1; i++)
                {
                    datagrid.Rows.Add();
                    for (int a = 0; a <= kolonsayısı - 1; a++)
                    {
                        // Values are read by ordinal a, so the first kolonsayısı columns of tablo
                        // map one to one onto grid columns 0 to kolonsayısı-1.
                        if (tablo.Rows[i][a] == DBNull.Value)
                        {
                            datagrid.Rows[i].Cells[a].Value = "";
                        }
                        else
                        {
                            datagrid.Rows[i].Cells[a].Value = tablo.Rows[i][a];
                        }
                    }
                }
            }
            catch (Exception Hata)
            {
                 messageboxlarım.hata_mesaj(Hata.Message + " Detay: " + Hata.StackTrace, "Hata Dtgrid To Datatable for met. mod");
            }
        }
        #endregion

        /// <summary>
        /// Datagridview 'e sql sorgusundan dönen tabloya göre manuel veri aktarma - sqlconnection global tan bilgileri alıyor
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="sqlkomutunesnesi"></param>
        #region
        public static void datagriddoldur2_sql_manual_liste_metKomutNesne(System.Windows.Forms.DataGridView datagrid, SqlCommand komut, int kolonsayısı)
        {
            // Attaches the caller's command, with its parameters, to mytype.SqlBaglanti_S,
            // replacing any connection it had, and copies the result into the grid like
            // datagriddoldur2_sql_manual_liste_met.
            if (mytype.SqlBaglanti_S.State.ToString() == ConnectionState.Closed.ToString())
            {
                mytype.SqlBaglanti_S.Open();
            }
            komut.Connection = mytype.SqlBaglanti_S;

            SqlDataAdapter da = new SqlDataAdapter(komut);
            // SelectCommand is komut itself, so this sets the caller's command timeout to 600
            // seconds.
            da.SelectCommand.CommandTimeout = 600;
            System.Data.DataTable _dt = new System.Data.DataTable();

            try
            {
                datagrid.Rows.Clear();
            }
            catch { }

            try
            {
                da.Fill(_dt);

                for (int i = 0; i <= _dt.Rows.Count - 1; i++)
                {
                    datagrid.Rows.Add();
                    for (int a = 0; a <= kolonsayısı - 1; a++)
                    {
                        // Null database values become empty text; all other values keep their type
                        // in the cell.
                        if (_dt.Rows[i][a] == DBNull.Value)
                        {
                            datagrid.Rows[i].Cells[a].Value = "";
                        }
                        else
                        {
                            datagrid.Rows[i].Cells[a].Value = _dt.Rows[i][a];
                        }
                    }
                }
            }
            catch (Exception Hata)
            {
                 messageboxlarım.hata_mesaj(Hata.Message + " Detay: " + Hata.StackTrace, "Hata Dtgrid To Sql for met. mod");
            }
            _dt = null;
            da = null;
        }
        #endregion

        #region
        /// <summary>
        /// Datagridview 'e sql sorgusundan dönen tabloya göre manuel veri aktarma - sqlconnection global tan bilgileri almıyor sqlconnnection nesnesini alıyor
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="sqlcumle"></param>
        public static void datagriddoldur2_sql_manual_liste_SqlconnectionMet(SqlConnection baglanti, System.Windows.Forms.DataGridView datagrid, string sqlcumle, int kolonsayısı)
        {
            // Same manual copy, but on the connection passed first in the parameter list, which is
            // opened if Closed and left open afterwards.
            if (baglanti.State.ToString() == ConnectionState.Closed.ToString())
            {
                baglanti.Open();
            }
            SqlDataAdapter da = new SqlDataAdapter(sqlcumle, baglanti);
            da.SelectCommand.CommandTimeout = 600;
            System.Data.DataTable _dt = new System.Data.DataTable();

            try
            {
                datagrid.Rows.Clear();
            }
            catch { }

            try
            {
                da.Fill(_dt);
                for (int i = 0; i <= _dt.Rows.Count - 1; i++)
                {
                    datagrid.Rows.Add();
                    for (int a = 0; a <= kolonsayısı - 1; a++)
                    {
                        if (_dt.Rows[i][a] == DBNull.Value)
                        {
                            // DBNull is replaced by "" so a null column shows as a blank cell.
                            datagrid.Rows[i].Cells[a].Value = "";
                        }
                        else
                        {
                            datagrid.Rows[i].Cells[a].Value = _dt.Rows[i][a];
                        }
                    }
                }
            }

            catch (Exception Hata)
            {
                 messageboxlarım.hata_mesaj(Hata.Message + " Detay: " + Hata.StackTrace, "Hata Sqlconnection Dtgrid To Sql for met. mod");
            }
            _dt = null;
            da = null;
        }
        #endregion

        /// <summary>
        /// *************************DATAGRIDVİEW DOLDURMA OLE DB İLE***********************
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="sqlcumle"></param>
        #region
        public static void datagriddoldur_ole_d_source_met(System.Windows.Forms.DataGridView datagrid, string olequerycumle, bool hatagoster)
        {
            // Runs olequerycumle on mytype.olebaglanti and binds the first result table as
            // DataSource. When hatagoster is false, failures are dropped without any message and
            // the grid keeps its old content.
            if (mytype.olebaglanti.State.ToString() == ConnectionState.Closed.ToString())
            {
                mytype.olebaglanti.Open();
            }
            OleDbDataAdapter da = new OleDbDataAdapter(olequerycumle, mytype.olebaglanti);
            // Ten-minute command timeout for the OLE DB query.
            da.SelectCommand.CommandTimeout = 600;
            DataSet set = new DataSet();

            try
            {
                // Both clears can throw, on a bound grid or on the empty DataSet, and are ignored
                // on purpose by the empty catch.
                datagrid.Rows.Clear();
                set.Tables[0].Clear();
            }
            catch { }

            try
            {
                da.Fill(set);
                datagrid.DataSource = set.Tables[0];
            }
            catch (Exception err)
            {
                if (hatagoster) messageboxlarım.hata_mesaj("Hata : " + err.Message, "Ole Db Datagrid!");
            }
            set = null;
            da = null;
        }
        #endregion

        /// <summary>
        /// Datagridview 'e ole veri tabanı sorgusundan dönen tabloya göre manuel veri aktarma - ole connnection global tan bilgileri alıyor
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="sqlcumle"></param>
        #region
        public static void datagriddoldur2_ole_manual_liste_met(System.Windows.Forms.DataGridView datagrid, string olequerycumle, int kolonsayısı, bool hatagoster)
        {
            // Fills a DataSet from olequerycumle and copies the first kolonsayısı columns into
            // newly added grid rows. DBNull values are copied as they are, unlike the SQL manual
            // loaders that turn them into "".
            if (mytype.olebaglanti.State.ToString() == ConnectionState.Closed.ToString())
            {
                mytype.olebaglanti.Open();
            }
            OleDbDataAdapter da = new OleDbDataAdapter(olequerycumle, mytype.olebaglanti);
            da.SelectCommand.CommandTimeout = 600;
            DataSet set = new DataSet();
            try
            {
                datagrid.Rows.Clear();
                set.Tables[0].Clear();
            }
            catch { }


            try
            {
                da.Fill(set);

                for (int r = 0; r <= set.Tables[0].Rows.Count - 1; r++)
                {
                    datagrid.Rows.Add();
                    for (int a = 0; a <= kolonsayısı - 1; a++)
                    {
                        // ItemArray builds a new array of all column values on each access, so
                        // each cell costs a full row copy. Index a beyond the row's width throws
                        // and is reported only when hatagoster is true.
                        datagrid.Rows[r].Cells[a].Value = set.Tables[0].Rows[r].ItemArray[a];
                    }
                }
                // The locals are cleared only after a successful fill and copy.
                set = null;
                da = null;
            }
            catch (Exception err)
            {
                if (hatagoster) messageboxlarım.hata_mesaj("Hata : " + err.Message, "Ole Db Dtgrid ");
            }
        }
        #endregion


        /// <summary>
        /// Datagridview 'e ole veri tabanı sorgusundan dönen tabloya göre manuel veri aktarma - ole connnection global tan bilgileri almıyor - ole connnection nesnesini alıyor
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="olekomut"></param>
        #region
        public static void datagriddoldur2_ole_manual_liste_met(System.Windows.Forms.DataGridView datagrid, OleDbCommand olekomut, int kolonsayısı, bool hatagoster)
        {
            // Binds the caller's OleDbCommand to mytype.olebaglanti and sets its timeout directly,
            // so parameters set by the caller are used as they are.
            if (mytype.olebaglanti.State.ToString() == ConnectionState.Closed.ToString())
            {
                mytype.olebaglanti.Open();
            }
            olekomut.Connection = mytype.olebaglanti;
            olekomut.CommandTimeout = 600;
            OleDbDataAdapter da = new OleDbDataAdapter(olekomut);
            DataSet set = new DataSet();
            try
            {
                datagrid.Rows.Clear();
                set.Tables[0].Clear();
            }
            catch { }


            try
            {
                da.Fill(set);

                for (int r = 0; r <= set.Tables[0].Rows.Count - 1; r++)
                {
                    datagrid.Rows.Add();
                    for (int a = 0; a <= kolonsayısı - 1; a++)
                    {
                        datagrid.Rows[r].Cells[a].Value = set.Tables[0].Rows[r].ItemArray[a];
                    }
                }
                // After a successful copy the DataSet, adapter and caller's command are disposed,
                // so the caller cannot reuse olekomut. On failure nothing is disposed.
                set.Dispose();
                da.Dispose();
                olekomut.Dispose();
                set = null;
                da = null;
                olekomut = null;
            }
            catch (Exception err)
            {
                if (hatagoster) messageboxlarım.hata_mesaj("Hata : " + err.Message, "Ole Db Dtgrid ");
            }
        }

        #endregion


        //*** INFO datagrideda yazıladn gorun yazı değişkeni ve datagridview1.keydown else if leri
        public static string datagrid_yazılanın_ustune_git(System.Windows.Forms.DataGridView datagrid, KeyEventArgs d)
        {
            // Type-ahead search keyed on the grid's sorted column. Each KeyDown first updates the
            // static buffer yazı1: Up and Down reset it, Backspace trims one character, and the
            // other handled keys append the character written in their branch. Then the first row
            // whose sorted-column text starts with the buffer becomes current. The buffer is
            // returned so the caller can show or reset it.
            if ((d.KeyCode == Keys.Up))
            {
                yazı1 = "";

            }
            else if ((d.KeyCode == Keys.Down))
            {
                yazı1 = "";

            }


            else if ((d.KeyCode == Keys.Back))
            {
                if (!string.IsNullOrEmpty(yazı1))
                {
                    // Strings.Left keeps the first Length-1 characters, e.g. "ABC" becomes "AB".
                    // The IsNullOrEmpty check avoids a negative length on an empty buffer.
                    yazı1 = Microsoft.VisualBasic.Strings.Left(yazı1, yazı1.Length - 1);
                }
            }
            else if (d.KeyCode == Keys.Space)
            {
                // String concatenation treats a null buffer as empty, so the first key works
                // without yazı1 being set beforehand.
                yazı1 = yazı1 + " ";
            }
            else if (d.KeyValue.ToString() == "220")
            {
                // KeyValue is compared as decimal text against each listed number, and a match
                // appends exactly the character written in that branch.
                yazı1 = yazı1 + "Ç";
            }
            else if (d.KeyValue.ToString() == "219")
            {
                yazı1 = yazı1 + "Ğ";
            } //Ğ
            else if (d.KeyValue.ToString() == "186")
            {
                yazı1 = yazı1 + "Ş";
            } //Ş
            else if (d.KeyValue.ToString() == "222")
            {
                yazı1 = yazı1 + "İ";
            } //İ
            else if (d.KeyValue.ToString() == "191")
            {
                yazı1 = yazı1 + "Ö";
            } //Ö
            else if (d.KeyValue.ToString() == "221")
            {
                yazı1 = yazı1 + "Ü";
            } //Ü
            else if (d.KeyValue.ToString() == "96")
            {
                // The values 96 to 105 append the digits 0 to 9 in order.
                yazı1 = yazı1 + "0";
            }
            else if (d.KeyValue.ToString() == "97")
            {
                yazı1 = yazı1 + "1";
            }
            else if (d.KeyValue.ToString() == "98")
            {
                yazı1 = yazı1 + "2";
            }
            else if (d.KeyValue.ToString() == "99")
            {
                yazı1 = yazı1 + "3";
            }
            else if (d.KeyValue.ToString() == "100")
            {
                yazı1 = yazı1 + "4";
            }
            else if (d.KeyValue.ToString() == "101")
            {
                yazı1 = yazı1 + "5";
            }
            else if (d.KeyValue.ToString() == "102")
            {
                yazı1 = yazı1 + "6";
            }
            else if (d.KeyValue.ToString() == "103")
            {
                yazı1 = yazı1 + "7";
            }
            else if (d.KeyValue.ToString() == "104")
            {
                yazı1 = yazı1 + "8";
            }
            else if (d.KeyValue.ToString() == "105")
            {
                yazı1 = yazı1 + "9";
            }
            else if (d.KeyValue.ToString() == "109") //kıvrım ile
            {
                // Both 109 and 189 append a hyphen.
                yazı1 = yazı1 + "-";
            }
            else if (d.KeyValue.ToString() == "189")//tire
            {
                yazı1 = yazı1 + "-";
            }

            //*** INFO  alt satıdaki ifadede =48 den alındığı için 0 dan alınan tus lar "0,1,2,3,...9 tus değerli" not working. bunun yerine aşagıdaki else if teki gibi bilgisayar tipine gore bir yol izledim
            else if ((d.KeyValue >= 48) & (d.KeyValue <= 90))
            {

                // Within 48 to 90, values up to 58 take the last character of the KeyData name,
                // e.g. Keys.D5 gives "D5" and appends "5". Other values append the whole KeyData
                // name, so a plain A appends "A". KeyData includes modifier flags, so a key
                // pressed with Shift appends the combined name such as "A, Shift" instead of a
                // single letter.
                if ((d.KeyValue >= 48) & (d.KeyValue <= 58))
                {
                    yazı1 = yazı1 + Microsoft.VisualBasic.Strings.Right(d.KeyData.ToString(), 1);

                }
                else
                {
                    yazı1 = yazı1 + d.KeyData.ToString();
                }
            }


            // Without a sorted column only the buffer changes and no row is selected.
            if (datagrid.SortedColumn != null)
            {
                int sütunid = datagrid.SortedColumn.Index;
                // Rows 0 to Count-2 are searched, which leaves out the last row, the new-row
                // placeholder when the grid allows adding. The first match wins and moves the
                // current cell to column 0 of that row.
                for (int i = 0; i <= datagrid.Rows.Count - 2; i++)
                {
                    if (yazı1 != "" && yazı1 != null)
                    {
                        // This is an exact ordinal prefix test: buffer "AL" matches "ALİ" but not
                        // "ali". Strings.Left returns the whole text when it is shorter than the
                        // buffer, so a shorter cell never matches. A null cell reads as "".
                        if (yazı1 == Microsoft.VisualBasic.Strings.Left(Convert.ToString(datagrid.Rows[i].Cells[sütunid].Value), yazı1.Length))
                        {
                            datagrid.CurrentCell = datagrid.Rows[i].Cells[0];
                            return yazı1;
                        }
                    }

                }
            }
            return yazı1;
        }


        /// <summary>
        /// datagrid e yazılana göre git fonksiyonu kullanarak kolon seçimi ile datagrid e ince ayarlar yaptırıyor
        /// </summary>
        #region

        /// <summary>
        /// yazılanın ustune gider sadece indexa göre arama
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="aranan"></param>
        /// <param name="sütun"></param>
        public static void datagrid_yazılanın_ustune_git_sutunsec(System.Windows.Forms.DataGridView datagrid, string aranan, int sütun)
        {
            // Prefix search with caller-supplied text and column index. The first row from 0 to
            // Count-2 whose cell starts with aranan becomes current at column 0. Empty aranan
            // matches nothing. Any exception, such as a bad column index or a null aranan failing
            // on Length, is swallowed.
            try
            {
                for (int i = 0; i <= datagrid.Rows.Count - 2; i++)
                {
                    if (aranan != "")
                    {
                        if (aranan == Microsoft.VisualBasic.Strings.Left(Convert.ToString(datagrid.Rows[i].Cells[sütun].Value), aranan.Length))
                        {
                            datagrid.CurrentCell = datagrid.Rows[i].Cells[0];
                            return;
                        }
                    }
                }
            }
            catch { }
        }


        #endregion


        /// <summary>
        /// en sondaki satıra gider
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="sütun"></param>
        public static void datagrid_enson_satira_git_sutunsec(System.Windows.Forms.DataGridView datagrid, int sütun)
        {
            try
            {
                // Rows.Count-1 is the new-row placeholder when the grid allows adding rows,
                // otherwise the last data row. An empty grid or an out-of-range column throws here
                // and is ignored.
                datagrid.CurrentCell = datagrid.Rows[datagrid.Rows.Count - 1].Cells[sütun];
            }
            catch { }
        }


        #region
        /// <summary>
        ///Datagridview 'de yazılana göre tuşlarla arama yaptıran fonski.**** NOT Keydown da seçilen sutuna gore arama yapıyor
        ///       *** INFO Datagridview1_KeyDown e yazılırken yapılacak ek iş: Sendkeys.Send("{BACKSPACE}") "eklenebilir.
        ///           yada daha da ideali silme işlemi keydown da hatakodu al ile saranmalı
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="sütun"></param>
        /// <param name="d"></param>
        public static string datagrid_yazılanın_ustune_git_key(System.Windows.Forms.DataGridView datagrid, int sütun, KeyEventArgs d)
        {



            // Same key-to-buffer mapping as datagrid_yazılanın_ustune_git, but it uses the buffer
            // yazı and searches the column index given by the caller, whether or not the grid is
            // sorted.
            if (d.KeyCode == Keys.Up)
            {
                yazı = "";

            }
            else if (d.KeyCode == Keys.Down)
            {
                yazı = "";

            }


            else if (d.KeyCode == Keys.Back)
            {
                if (!string.IsNullOrEmpty(yazı))
                {
                    // Drops the last typed character; an empty or null buffer is left unchanged.
                    yazı = Microsoft.VisualBasic.Strings.Left(yazı, yazı.Length - 1);
                }
            }
            else if (d.KeyCode == Keys.Space)
            {
                yazı = yazı + " ";
            }
            else if (d.KeyValue.ToString() == "220")
            {
                yazı = yazı + "Ç";
            }
            else if (d.KeyValue.ToString() == "219")
            {
                yazı = yazı + "Ğ";
            } //Ğ
            else if (d.KeyValue.ToString() == "186")
            {
                yazı = yazı + "Ş";
            } //Ş
            else if (d.KeyValue.ToString() == "222")
            {
                yazı = yazı + "İ";
            } //İ
            else if (d.KeyValue.ToString() == "191")
            {
                yazı = yazı + "Ö";
            } //Ö
            else if (d.KeyValue.ToString() == "221")
            {
                yazı = yazı + "Ü";
            } //Ü
            else if (d.KeyValue.ToString() == "96")
            {
                yazı = yazı + "0";
            }
            else if (d.KeyValue.ToString() == "97")
            {
                yazı = yazı + "1";
            }
            else if (d.KeyValue.ToString() == "98")
            {
                yazı = yazı + "2";
            }
            else if (d.KeyValue.ToString() == "99")
            {
                yazı = yazı + "3";
            }
            else if (d.KeyValue.ToString() == "100")
            {
                yazı = yazı + "4";
            }
            else if (d.KeyValue.ToString() == "101")
            {
                yazı = yazı + "5";
            }
            else if (d.KeyValue.ToString() == "102")
            {
                yazı = yazı + "6";
            }
            else if (d.KeyValue.ToString() == "103")
            {
                yazı = yazı + "7";
            }
            else if (d.KeyValue.ToString() == "104")
            {
                yazı = yazı + "8";
            }
            else if (d.KeyValue.ToString() == "105")
            {
                yazı = yazı + "9";
            }
            else if (d.KeyValue.ToString() == "109") //kıvrım ile
            {
                yazı = yazı + "-";
            }
            else if (d.KeyValue.ToString() == "189")//tire
            {
                yazı = yazı + "-";
            }

            //*** INFO  alt satıdaki ifadede =48 den alındığı için 0 dan alınan tus lar "0,1,2,3,...9 tus değerli" not working. bunun yerine asağıdaki else if teki gibi bilgisayar tipine gore bir yol izledim
            else if ((d.KeyValue >= 48) & (d.KeyValue <= 90))
            {
                // Keys up to 58 append only the last character of their name, e.g. "D7" gives "7".
                // Letters append their full KeyData name.
                if ((d.KeyValue >= 48) & (d.KeyValue <= 58))
                {
                    yazı = yazı + Microsoft.VisualBasic.Strings.Right(d.KeyData.ToString(), 1);

                }
                else
                {
                    yazı = yazı + d.KeyData.ToString();
                }
            }



            // There is no try here, so a sütun outside the grid's columns throws to the calling
            // KeyDown handler.
            for (int i = 0; i <= datagrid.Rows.Count - 2; i++)
            {
                if (!string.IsNullOrEmpty(yazı))
                {
                    // The match selects column 0 of the first row whose cell text begins with the
                    // buffer; later matching rows are not visited.
                    if (yazı == Microsoft.VisualBasic.Strings.Left(Convert.ToString(datagrid.Rows[i].Cells[sütun].Value), yazı.Length))
                    {
                        datagrid.CurrentCell = datagrid.Rows[i].Cells[0];
                        return yazı;
                    }
                }

            }
            return yazı;
        }
        #endregion






        /// <summary>
        /// *** datagridcomboboxcolumn doldurma ile ilgili fonksiyonlar
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="sütun"></param>
        /// <param name="sqlcumle"></param>

        #region
        public static void datagrid_combokolon_sqldoldur_(System.Windows.Forms.DataGridViewComboBoxColumn dtkolon, string sqlcumle)
        {

            // Replaces the combo column's items with the first field of each row from sqlcumle,
            // read as a string. Items are cleared before the query runs, so a failing query leaves
            // the list empty.
            dtkolon.Items.Clear();
            if (mytype.SqlBaglanti_S.State.ToString() == ConnectionState.Closed.ToString())
            {
                mytype.SqlBaglanti_S.Open();
            }
            SqlDataReader dr;
            SqlCommand comm = new SqlCommand(sqlcumle, mytype.SqlBaglanti_S);
            try
            {
                // CommandBehavior.CloseConnection closes mytype.SqlBaglanti_S when the reader
                // closes, so other helpers reopen it through their Closed check.
                dr = comm.ExecuteReader(CommandBehavior.CloseConnection);
                while (dr.Read())
                {
                    try
                    {
                        // A NULL or non-string first field makes GetString throw; this inner catch
                        // skips that row and keeps reading.
                        dtkolon.Items.Add(dr.GetString(0));
                    }
                    catch { }

                }
                dr.Close();
            }
            catch (Exception err)
            {
                // Shows the full exception text, including its stack trace.
                MessageBox.Show(err.ToString());
            }
        }
        #endregion

        #region
        /// <summary>
        /// Same fill on the caller's connection, which is closed when the reader closes. Here a
        /// NULL or non-string field ends the whole read, and the catch closes the reader, and with
        /// it the connection, before showing the message.
        /// </summary>
        public static void datagrid_combokolon_sqldoldur_connnesne(System.Windows.Forms.DataGridViewComboBoxColumn dtkolon, string sqlcumle, SqlConnection conn)
        {

            dtkolon.Items.Clear();
            if (conn.State.ToString() == ConnectionState.Closed.ToString())
            {
                conn.Open();
            }
            SqlDataReader dr = null;
            System.Data.SqlClient.SqlCommand comm = new SqlCommand(sqlcumle, conn);
            try
            {
                dr = comm.ExecuteReader(CommandBehavior.CloseConnection);
                while (dr.Read())
                {
                    dtkolon.Items.Add(dr.GetString(0));


                }
                dr.Close();
            }
            catch (Exception err)
            {
                if (dr != null) dr.Close();
                MessageBox.Show(err.Message);
            }
        }
        #endregion

        #region
        /// <summary>
        /// OLE DB version of the combo fill on mytype.olebaglanti; the connection is closed along
        /// with the reader, and a non-string field stops the read.
        /// </summary>
        public static void datagrid_combokolon_oledb_doldur_(System.Windows.Forms.DataGridViewComboBoxColumn dtkolon, string olecumle)
        {

            dtkolon.Items.Clear();
            if (mytype.olebaglanti.State.ToString() == ConnectionState.Closed.ToString())
            {
                mytype.olebaglanti.Open();
            }
            OleDbDataReader dr = null;
            OleDbCommand cmd = new OleDbCommand(olecumle, mytype.olebaglanti);
            try
            {
                dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                while (dr.Read())
                {
                    dtkolon.Items.Add(dr.GetString(0));
                }
                dr.Close();
            }
            catch (Exception err)
            {
                if (dr != null) dr.Close();
                dr = null;
                MessageBox.Show(err.Message);
            }
        }
        #endregion
        /// <summary>
        /// ***Datagridview de resmi gösteren kolona resim ile bitmap ekleme. zaten resimi yazıyor.
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="resim"></param>

        #region
        public static void datagrid_resimkolonuna_resimekle(DataGridView datagrid, int imagekolon_index, int satır_index, Bitmap resim)
        {
            // The cell stores the Bitmap reference itself. An out-of-range row or column index
            // throws to the caller.
            datagrid.Rows[satır_index].Cells[imagekolon_index].Value = resim;
        }
        /// <summary>
        /// sqltablosundan resimi alıyor
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="imagekolon_index"></param>
        /// <param name="satır_index"></param>
        /// <param name="alan"></param>
        /// <param name="tablo"></param>
        /// <param name="filtre"></param>
        public static void datagrid_resimkolonuna_resimekle_sqlden(DataGridView datagrid, int imagekolon_index, int satır_index, string alan, string tablo, string filtre)
        {
            // Builds "Select alan From tablo", plus " Where filtre" when filtre is not "", reads
            // the first row, decodes the bytes in alan into an Image and places it in the given
            // cell. Example: alan "Resim", tablo "Kitap", filtre "Id=5" gives "Select Resim From
            // Kitap Where Id=5". The query text is run exactly as assembled.
            if (mytype.SqlBaglanti_S.State.ToString() == ConnectionState.Closed.ToString())
            {
                mytype.SqlBaglanti_S.Open();
            }
            string strsql;
            if (filtre == "")
            {
                strsql = "Select " + alan + " From " + tablo;
            }
            else
            {
                strsql = "Select " + alan + " From " + tablo + " Where " + filtre;
            }

            SqlCommand cmd = new SqlCommand(strsql, mytype.SqlBaglanti_S);
            // No CommandBehavior is given, so closing this reader leaves mytype.SqlBaglanti_S
            // open. The reader must still be closed before that connection can run another
            // command.
            SqlDataReader dtr = cmd.ExecuteReader();
            // Read's result is not checked. With no rows, or a DBNull in alan, the read or the
            // byte[] cast throws and the catch only closes the reader, leaving the cell unchanged.
            dtr.Read();
            try
            {
                byte[] img = (byte[])dtr[alan];
                System.IO.MemoryStream ms = new System.IO.MemoryStream(img);
                // ms is not disposed because a GDI+ image made from a stream can keep reading from
                // it after FromStream returns.
                System.Drawing.Image retImage = System.Drawing.Image.FromStream(ms);
                datagrid.Rows[satır_index].Cells[imagekolon_index].Value = retImage;
                // If Close throws, Dispose is tried instead, so the reader is released on both the
                // success and the failure paths.
                try { dtr.Close(); }
                catch { dtr.Dispose(); }
            }
            catch
            {
                try { dtr.Close(); }
                catch { dtr.Dispose(); }
            }
        }
        #endregion

        /// <summary>
        /// kolon genişliklerini automatic belirler. Boyutlar kolonun en genişi kadargelisir
        /// </summary>
        /// <param name="datagrid"></param>
        #region
        public static void datagrid_kolon_genisligi_oto(System.Windows.Forms.DataGridView datagrid)
        {
            // AllCells sizes each column to its widest cell, header included, and the width is
            // recomputed as the content changes.
            for (int i = 0; i < datagrid.ColumnCount; i++)
            {
                datagrid.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            }
        }
        #endregion

        /*** satır background rengi belirli bir türden dolma oranına göre renklendir
        ***/
        #region
        public static void datagrid_satir_background_renklendir_negatifdouble(System.Windows.Forms.DataGridView datagrid, int double_sutun_index, Color renk)
        {

            for (int i = 0; i < datagrid.Rows.Count - 1; i++)
            {
                try
                {
                    if (Convert.ToDouble(datagrid.Rows[i].Cells[double_sutun_index].Value) < 0)
                    {
                        datagrid.Rows[i].DefaultCellStyle.BackColor = renk;
                    }
                }
                catch { }
            }

        }

        /// <summary>
        /// Same negative test, but it covers all rows including the last and sets the text colour
        /// instead of the background.
        /// </summary>
        public static void datagrid_satir_forecolor_renklendir_negatifdouble(System.Windows.Forms.DataGridView datagrid, int double_sutun_index, Color renk)
        {

            for (int i = 0; i < datagrid.Rows.Count; i++)
            {
                try
                {
                    if (Convert.ToDouble(datagrid.Rows[i].Cells[double_sutun_index].Value) < 0)
                    {
                        datagrid.Rows[i].DefaultCellStyle.ForeColor = renk;
                    }
                }
                catch { }
            }

        }
        #endregion
        #region
        /// <summary>
        /// Positive values, all rows included, recolour the text. Zero and unconvertible cells are
        /// left as they are.
        /// </summary>
        public static void datagrid_satir_forecolor_renklendir_pozitifdouble(System.Windows.Forms.DataGridView datagrid, int double_sutun_index, Color renk)
        {

            for (int i = 0; i < datagrid.Rows.Count; i++)
            {
                try
                {
                    if (Convert.ToDouble(datagrid.Rows[i].Cells[double_sutun_index].Value) > 0)
                    {
                        datagrid.Rows[i].DefaultCellStyle.ForeColor = renk;
                    }
                }
                catch { }
            }

        }

        /// <summary>
        /// Positive values recolour the background for rows 0 to Count-2. The last row, which may
        /// hold a total, is left untouched.
        /// </summary>
        public static void datagrid_satir_background_renklendir_pozitifdouble(System.Windows.Forms.DataGridView datagrid, int double_sutun_index, Color renk)
        {

            for (int i = 0; i < datagrid.Rows.Count - 1; i++)
            {
                try
                {
                    if (Convert.ToDouble(datagrid.Rows[i].Cells[double_sutun_index].Value) > 0)
                    {
                        datagrid.Rows[i].DefaultCellStyle.BackColor = renk;
                    }
                }
                catch { }
            }

        }
        #endregion

        /*** Datagridview de istenilen sütunla alt toplama yapar
         *** kolon indexi bellidir kolona no verilmelidir
         ***/

        #region
        public static void datagrid_sutun_alttopla(System.Windows.Forms.DataGridView datagrid, int sutun_index, Color forecolor, Color backcolor, bool kalinyazi)
        {
            // Sums the column over rows 0 to Count-2 and writes the styled total into the last
            // row's cell. Example: 10, 2.5 and "x" in rows 0 to 2 of a four-row grid give 12.5 in
            // row 3. Because the last row is outside the sum, running it again does not count the
            // previous total.
            double toplam2 = 0;
            for (int i = 0; i < datagrid.Rows.Count - 1; i++)
            {
                try
                {
                    // DBNull and text throw and are skipped. A null cell converts to 0.
                    toplam2 = toplam2 + Convert.ToDouble(datagrid.Rows[i].Cells[sutun_index].Value);
                }
                catch { }
            }
            if (kalinyazi)
            {
                // A new bold Font is created from the grid's font family and size on each call
                // with kalinyazi set.
                datagrid.Rows[(datagrid.Rows.Count - 1)].Cells[sutun_index].Style.Font = new Font(datagrid.Font.FontFamily, datagrid.Font.Size, FontStyle.Bold, GraphicsUnit.Point);
                
            }
            datagrid.Rows[(datagrid.Rows.Count - 1)].Cells[sutun_index].Style.ForeColor = forecolor;
            datagrid.Rows[(datagrid.Rows.Count - 1)].Cells[sutun_index].Style.BackColor = backcolor;
            datagrid.Rows[(datagrid.Rows.Count - 1)].Cells[sutun_index].Value = toplam2;
        }

        #endregion

        /// <summary>
        /// satirlari toplayıp biticek sutun indexine yazar
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="top_sutun_indexbas"></param>
        /// <param name="top_sutun_indexbit"></param>
        /// <param name="forecolor"></param>
        /// <param name="backcolor"></param>
        /// <param name="kalinyazi"></param>
        #region

        //*** NOT burada bitiş sütun toplamın yazılacası yeri belirliyor 
        public static void datagrid_satir_topla(System.Windows.Forms.DataGridView datagrid, int top_sutun_indexbas, int top_sutun_indexbit, Color forecolor, Color backcolor, bool kalinyazi)
        {
            // For each row except the last, sums columns top_sutun_indexbas through
            // top_sutun_indexbit inclusive and writes the sum into column top_sutun_indexbit+1.
            // Example: bas 1, bit 3 and row values 2, "a", 4 give 6 in column 4. A missing target
            // column throws to the caller.
            double toplam = 0;
            for (int i = 0; i < datagrid.Rows.Count - 1; i++)
            {
                for (int a = top_sutun_indexbas; a <= top_sutun_indexbit; a++)
                {

                    try
                    {
                        toplam = toplam + Convert.ToDouble(datagrid.Rows[i].Cells[a].Value);
                    }
                    catch { }
                }

                datagrid.Rows[i].Cells[top_sutun_indexbit + 1].Value = toplam;
                // The target column's style is set again on every row with the same values; only
                // the end result matters.
                datagrid.Columns[top_sutun_indexbit + 1].DefaultCellStyle.ForeColor = forecolor;
                datagrid.Columns[top_sutun_indexbit + 1].DefaultCellStyle.BackColor = backcolor;
                if (kalinyazi)
                {

                    datagrid.Columns[top_sutun_indexbit + 1].DefaultCellStyle.Font = new Font(datagrid.Font.FontFamily, datagrid.Font.Size, FontStyle.Bold, GraphicsUnit.Point);
                }
                // Resetting per row keeps each row's total separate instead of running across
                // rows.
                toplam = 0;
            }
        }

        #endregion

        #region

        /// <summary>
        /// belirlenen satır aralıgındaki değerleri toplayıp bellisinde dğerden sonraki sutuna yazar
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="top_sutun_indexbas"></param>
        /// <param name="top_sutun_indexbit"></param>
        /// <param name="toplamin_yazilacagi_sutun_index"></param>
        /// <param name="forecolor"></param>
        /// <param name="backcolor"></param>
        /// <param name="kalinyazi"></param>
        public static void datagrid_satir_araligi_topla_bellisutuna(System.Windows.Forms.DataGridView datagrid, int top_sutun_indexbas, int top_sutun_indexbit, int toplamin_yazilacagi_sutun_index, Color forecolor, Color backcolor, bool kalinyazi)
        {
            // Same per-row range sum, but the target column is given explicitly. If it lies inside
            // the range, its old value is added in before being overwritten.
            double toplam = 0;
            for (int i = 0; i < datagrid.Rows.Count - 1; i++)
            {
                for (int a = top_sutun_indexbas; a <= top_sutun_indexbit; a++)
                {

                    try
                    {
                        toplam = toplam + Convert.ToDouble(datagrid.Rows[i].Cells[a].Value);
                    }
                    catch { }
                }

                datagrid.Rows[i].Cells[toplamin_yazilacagi_sutun_index].Value = toplam;
                datagrid.Columns[toplamin_yazilacagi_sutun_index].DefaultCellStyle.ForeColor = forecolor;
                datagrid.Columns[toplamin_yazilacagi_sutun_index].DefaultCellStyle.BackColor = backcolor;
                if (kalinyazi)
                {

                    datagrid.Columns[toplamin_yazilacagi_sutun_index].DefaultCellStyle.Font = new Font(datagrid.Font.FontFamily, datagrid.Font.Size, FontStyle.Bold, GraphicsUnit.Point);
                }
                toplam = 0;
            }
        }

        #endregion

        #region
        /// <summary>
        /// sütunda kendi içinde satırları toplayıp bellisine yazmak
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="sutun_indexleri"></param>
        /// <param name="toplamin_yazilacagi_sutun_index"></param>
        /// <param name="forecolor"></param>
        /// <param name="backcolor"></param>
        /// <param name="kalinyazi"></param>
        public static void datagrid_satirlari_topla_bellisutuna_yaz(System.Windows.Forms.DataGridView datagrid, int[] sutun_indexleri, int toplamin_yazilacagi_sutun_index, Color forecolor, Color backcolor, bool kalinyazi)
        {
            // Sums the listed columns of each row except the last into the target column. A
            // repeated index is added again, so {2, 2} counts column 2 twice.
            double toplam = 0;
            for (int i = 0; i < datagrid.Rows.Count - 1; i++)
            {
                for (int cı = 0; cı < sutun_indexleri.Length; cı++)
                {
                    int kolon_index = sutun_indexleri[cı];
                    try
                    {
                        // Cells that cannot be converted add nothing, and the row still gets a
                        // total.
                        toplam = toplam + Convert.ToDouble(datagrid.Rows[i].Cells[kolon_index].Value);
                    }
                    catch { }
                }

                datagrid.Rows[i].Cells[toplamin_yazilacagi_sutun_index].Value = toplam;
                datagrid.Columns[toplamin_yazilacagi_sutun_index].DefaultCellStyle.ForeColor = forecolor;
                datagrid.Columns[toplamin_yazilacagi_sutun_index].DefaultCellStyle.BackColor = backcolor;
                if (kalinyazi)
                {

                    datagrid.Columns[toplamin_yazilacagi_sutun_index].DefaultCellStyle.Font = new Font(datagrid.Font.FontFamily, datagrid.Font.Size, FontStyle.Bold, GraphicsUnit.Point);
                }
                toplam = 0;
            }
        }
        #endregion
        /// <summary>
        /// SÜtündaki veriden alt toplanmış değeri döner belirli indexteki sütunun
        /// </summary>
        /// <param name="datagrid"></param>
        /// <param name="sutun_index"></param>
        /// <returns></returns>
        #region
        public static double datagrid_sutun_alttoplam_degeri_getir_(System.Windows.Forms.DataGridView datagrid, int sutun_index)
        {
            // Column total over every row, the last one included. Cells that cannot be converted
            // count as zero, e.g. 3, null, "x" and 4.5 give 7.5. An out-of-range sutun_index also
            // lands in the catch, so the result is 0.
            double toplam = 0;
            for (int i = 0; i < datagrid.Rows.Count; i++)
            {
                try
                {
                    toplam = toplam + Convert.ToDouble(datagrid.Rows[i].Cells[sutun_index].Value);
                }
                catch
                {
                    toplam += 0;
                }
            }
            return toplam;
        }
        #endregion


}












}
