/*
 * Loads SQL Server query results into WinForms DataGridViews and works on the rows once they are
 * shown. Data reaches a grid by binding a filled DataSet or by copying cells one by one. It
 * reaches combo-box columns through a data reader, and image cells by decoding a single stored
 * value. A type-to-search feature builds a prefix buffer from key presses and moves the current
 * cell to the first row whose text starts with it. The buffer is kept in instance fields across
 * calls. Other helpers colour rows by the sign of a numeric cell and write row or column sums into
 * cells. Cells that cannot be converted to double are skipped.
 */
using System;
using System.Text;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.VisualBasic;


namespace Kutuphanem
{
    /// <summary>
    /// Holds state per instance: the two search buffers and the mytype object whose SqlBaglanti
    /// connection the overloads without a connection parameter use.
    /// </summary>
    public class datagridislem_d
    {
        /// <summary>
        /// Source of the default SqlConnection for the fill methods that take no connection
        /// argument.
        /// </summary>
        public mytype degerler = new mytype();
        /// <summary>
        /// Search buffer for datagrid_yazılanın_ustune_git_key; kept between key events so that
        /// typed characters build up a prefix.
        /// </summary>
        public string yazı = "";
        /// <summary>
        /// Search buffer for datagrid_yazılanın_ustune_git; kept apart from yazı so the two search
        /// methods do not share typed text.
        /// </summary>
        public string yazı1 = "";

        /// <summary>
        /// Binds the grid to the first table the query returns, using the default connection;
        /// problems are reported through messageboxlarım.hata_mesaj instead of being thrown.
        /// </summary>
        public void datagriddoldur_sql_d_source_met(DataGridView datagrid, string sqlcumle)
        {
            SqlConnection conn = degerler.SqlBaglanti;
            if (conn.State.ToString() == "Closed")
            {
                conn.Open();
            }
            SqlDataAdapter komut = new SqlDataAdapter(sqlcumle, conn);
            DataSet ds = new DataSet();
            // Clearing is wrapped in an empty catch, so a failure here never stops the fill below.
            try
            {
                datagrid.Rows.Clear();
                ds.Tables[0].Clear();
            }
            catch { }
            try
            {

                komut.Fill(ds);
                // Binding replaces the grid's data source, so the columns come from the query
                // result, not from columns defined earlier.
                datagrid.DataSource = ds.Tables[0];

            }
            catch (Exception hata)
            {
                messageboxlarım.hata_mesaj(hata.Message, "Hata Dtgrid To Sql Datasource mod");
            }
            ds = null;
            komut = null;


        }

        /// <summary>
        /// Same as datagriddoldur_sql_d_source_met, but on a connection the caller passes in; it is
        /// opened here if closed and left open afterwards.
        /// </summary>
        public void datagriddoldur_sql_d_source_sqlconn_met(DataGridView datagrid, string sqlcumle, SqlConnection sqlbag)
        {
            if (sqlbag.State.ToString() == "Closed")
            {
                sqlbag.Open();
            }
            SqlDataAdapter komut = new SqlDataAdapter(sqlcumle, sqlbag);
            DataSet ds = new DataSet();
            try
            {
                datagrid.Rows.Clear();
                ds.Tables[0].Clear();
            }
            catch { }

            try
            {
                komut.Fill(ds);
                datagrid.DataSource = ds.Tables[0];
            }
            catch (Exception hata)
            {
                messageboxlarım.hata_mesaj(hata.Message, "Hata Dtgrid To Sql Datasource mod");
            }
            ds = null;
            komut = null;
        }

        /// <summary>
        /// Copies query results into grid cells by hand instead of binding, so the grid keeps the
        /// columns it already has. Only the first kolonsayısı fields of each row are copied; the
        /// grid needs at least that many columns, and the result needs at least that many fields.
        /// </summary>
        public void datagriddoldur2_sql_manual_liste_met(DataGridView datagrid, string sqlcumle, int kolonsayısı)
        {
            SqlConnection conn = degerler.SqlBaglanti;
            if (conn.State.ToString() == "Closed")
            {
                conn.Open();
            }
            SqlDataAdapter komut = new SqlDataAdapter(sqlcumle, conn);
            // CommandTimeout is in seconds, so a long query gets up to 10000 seconds before the
            // adapter gives up.
            komut.SelectCommand.CommandTimeout = 10000;
            DataSet ds = new DataSet();
            try
            {
                datagrid.Rows.Clear();
                ds.Tables[0].Clear();
            }
            catch { }

            try
            {
                komut.Fill(ds);
                // Rows.Add is called once per result row and then addressed as Rows[i], which
                // relies on the grid being emptied first. With 3 result rows and kolonsayısı 2,
                // rows 0 to 2 each get cells 0 and 1 filled.
                for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
                {
                    datagrid.Rows.Add();
                    for (int j = 0; j <= kolonsayısı - 1; j++)
                    {
                        datagrid.Rows[i].Cells[j].Value = ds.Tables[0].Rows[i].ItemArray[j];
                    }
                }
            }
            catch (Exception hata)
            {
                messageboxlarım.hata_mesaj(hata.Message, "Hata Dtgrid To Sql for met. mod");
            }

            ds = null;
            komut = null;


        }

        /// <summary>
        /// Incremental search on the grid's sorted column. Each key event changes the yazı1 buffer,
        /// and the first row whose sorted-column text starts with the buffer becomes current. The
        /// buffer is returned so the caller can show it.
        /// </summary>
        public string datagrid_yazılanın_ustune_git(DataGridView datagrid, KeyEventArgs d)
        {
            // Up or Down clears the buffer, so the next typed key starts a new prefix.
            if (d.KeyCode == Keys.Up) { yazı1 = ""; }
            if (d.KeyCode == Keys.Down) { yazı1 = ""; }
            // Backspace drops the last character; on an empty buffer it does nothing.
            if (d.KeyCode == Keys.Back)
            {
                if (yazı1 != "")
                {
                    yazı1 = Strings.Left(yazı1, yazı1.Length - 1);
                }
            }
            if (d.KeyCode == Keys.Space) { yazı1 += " "; }

            // Fixed key values are mapped to the Turkish capitals shown. These are checked apart
            // from the 48–90 range below, which they lie outside.
            if (d.KeyValue.ToString() == "220") { yazı1 += "Ç"; }
            if (d.KeyValue.ToString() == "219") { yazı1 += "Ğ"; }
            if (d.KeyValue.ToString() == "186") { yazı1 += "Ş"; }
            if (d.KeyValue.ToString() == "222") { yazı1 += "İ"; }
            if (d.KeyValue.ToString() == "191") { yazı1 += "Ö"; }
            if (d.KeyValue.ToString() == "221") { yazı1 += "Ü"; }


            // Numpad keys 96–105 append digits 0–9. Values 109 and 189 both append a hyphen.
            if (d.KeyValue.ToString() == "96") { yazı1 += "0"; }
            if (d.KeyValue.ToString() == "97") { yazı1 += "1"; }
            if (d.KeyValue.ToString() == "98") { yazı1 += "2"; }
            if (d.KeyValue.ToString() == "99") { yazı1 += "3"; }
            if (d.KeyValue.ToString() == "100") { yazı1 += "4"; }
            if (d.KeyValue.ToString() == "101") { yazı1 += "5"; }
            if (d.KeyValue.ToString() == "102") { yazı1 += "6"; }
            if (d.KeyValue.ToString() == "103") { yazı1 += "7"; }
            if (d.KeyValue.ToString() == "104") { yazı1 += "8"; }
            if (d.KeyValue.ToString() == "105") { yazı1 += "9"; }
            if (d.KeyValue.ToString() == "109") { yazı1 += "-"; }
            if (d.KeyValue.ToString() == "189") { yazı1 += "-"; }

            // Covers key values 48–90: digit keys and letter keys A–Z.
            if (d.KeyValue >= 48 & d.KeyValue <= 90)
            {
                // For digit keys the key name ends in the digit (for example D5 for 53), so only
                // its last character is added.
                if (d.KeyValue >= 48 & d.KeyValue <= 58)
                {
                    yazı1 += Strings.Right(d.KeyData.ToString(), 1);
                }
                else
                {
                    // For letters the whole KeyData text is added, for example "A" when key 65 is
                    // pressed with no modifier.
                    yazı1 += d.KeyData.ToString();
                }
            }


            // With no sorted column there is nothing to search, so only the updated buffer is
            // returned.
            if (datagrid.SortedColumn != null)
            {
                int ind = datagrid.SortedColumn.Index;
                // Stops before the last row and returns at the first match. Example: with buffer
                // "AL", a row whose text is "ALİ" matches, and the current cell moves to that
                // row's first column. Matching is case-sensitive.
                for (int i = 0; i <= datagrid.Rows.Count - 2; i++)
                {
                    if (yazı1 != "")
                    {
                        if (yazı1 == Strings.Left(Convert.ToString(datagrid.Rows[i].Cells[ind].Value), yazı1.Length))
                        {
                            datagrid.CurrentCell = datagrid.Rows[i].Cells[0];
                            return yazı1;
                        }
                    }
                }
            }
            else
            {
                return yazı1;
            }
            return yazı1;



        }

        /// <summary>
        /// Moves to the first row whose cell in column sütun starts with aranan, without any
        /// key-buffer handling. An empty aranan matches nothing, and any exception, such as a bad
        /// column index, is ignored.
        /// </summary>
        public void datagrid_yazılanın_ustune_git_sutunsec(DataGridView datagrid, string aranan, int sütun)
        {
            try
            {
                for (int i = 0; i <= datagrid.Rows.Count - 2; i++)
                {
                    if (aranan != "")
                    {
                        if (aranan == Strings.Left(Convert.ToString(datagrid.Rows[i].Cells[sütun].Value), aranan.Length))
                        {
                            datagrid.CurrentCell = datagrid.Rows[i].Cells[0];
                            return;
                        }
                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// Same key-buffer logic as datagrid_yazılanın_ustune_git, but it uses the yazı buffer and
        /// searches column sütun given by the caller instead of the sorted column.
        /// </summary>
        public string datagrid_yazılanın_ustune_git_key(DataGridView datagrid, int sütun, KeyEventArgs d)
        {
            if (d.KeyCode == Keys.Up) { yazı = ""; }
            if (d.KeyCode == Keys.Down) { yazı = ""; }
            if (d.KeyCode == Keys.Back)
            {
                if (yazı != "")
                {
                    yazı = Strings.Left(yazı, yazı.Length - 1);
                }
            }
            if (d.KeyCode == Keys.Space) { yazı += " "; }

            if (d.KeyValue.ToString() == "220") { yazı += "Ç"; }
            if (d.KeyValue.ToString() == "219") { yazı += "Ğ"; }
            if (d.KeyValue.ToString() == "186") { yazı += "Ş"; }
            if (d.KeyValue.ToString() == "222") { yazı += "İ"; }
            if (d.KeyValue.ToString() == "191") { yazı += "Ö"; }
            if (d.KeyValue.ToString() == "221") { yazı += "Ü"; }

            if (d.KeyValue.ToString() == "96") { yazı += "0"; }
            if (d.KeyValue.ToString() == "97") { yazı += "1"; }
            if (d.KeyValue.ToString() == "98") { yazı += "2"; }
            if (d.KeyValue.ToString() == "99") { yazı += "3"; }
            if (d.KeyValue.ToString() == "100") { yazı += "4"; }
            if (d.KeyValue.ToString() == "101") { yazı += "5"; }
            if (d.KeyValue.ToString() == "102") { yazı += "6"; }
            if (d.KeyValue.ToString() == "103") { yazı += "7"; }
            if (d.KeyValue.ToString() == "104") { yazı += "8"; }
            if (d.KeyValue.ToString() == "105") { yazı += "9"; }
            if (d.KeyValue.ToString() == "109") { yazı += "-"; }
            if (d.KeyValue.ToString() == "189") { yazı += "-"; }

            if (d.KeyValue >= 48 & d.KeyValue <= 90)
            {
                if (d.KeyValue >= 48 & d.KeyValue <= 58)
                {
                    yazı += Strings.Right(d.KeyData.ToString(), 1);
                }
                else
                {
                    yazı += d.KeyData.ToString();
                }
            }



            // Searches even when the grid has no sorted column, since the column is supplied; the
            // last row is not checked.
            for (int i = 0; i <= datagrid.Rows.Count - 2; i++)
            {
                if (yazı != "")
                {
                    if (yazı == Strings.Left(Convert.ToString(datagrid.Rows[i].Cells[sütun].Value), yazı.Length))
                    {
                        datagrid.CurrentCell = datagrid.Rows[i].Cells[0];
                        return yazı;
                    }
                }
            }
            return yazı;



        }

        /// <summary>
        /// Replaces the items of a combo-box column with the first field of each query row, using
        /// the default connection. The reader's CloseConnection closes that connection once reading
        /// ends.
        /// </summary>
        public void datagrid_combokolon_sqldoldur_(DataGridViewComboBoxColumn dtkolon, string sqlcumle)
        {
            dtkolon.Items.Clear();
            SqlConnection conn1 = degerler.SqlBaglanti;
            if (conn1.State.ToString() == "Closed")
            {
                conn1.Open();
            }

            SqlDataReader dataReader = null;
            SqlCommand SQLCommand = new SqlCommand(sqlcumle, conn1);
            try
            {
                dataReader = SQLCommand.ExecuteReader(CommandBehavior.CloseConnection);
                while (dataReader.Read())
                {
                    // A NULL or non-string first field makes GetString throw; the catch then shows
                    // the message, and the items added before that row stay.
                    dtkolon.Items.Add(dataReader.GetString(0));
                }
                dataReader.Close();
            }
            catch (Exception f)
            {
                if (dataReader != null) dataReader.Close();
                MessageBox.Show(f.Message);
            }
        }


        /// <summary>
        /// Same as datagrid_combokolon_sqldoldur_, on the connection the caller passes in; the
        /// reader closes that connection when done.
        /// </summary>
        public void datagrid_combokolon_sqldoldur_connnesne(DataGridViewComboBoxColumn dtkolon, string sqlcumle, SqlConnection conn)
        {
            dtkolon.Items.Clear();
            if (conn.State.ToString() == "Closed")
            {
                conn.Open();
            }
            SqlDataReader dataReader = null;
            SqlCommand SQLCommand = new SqlCommand(sqlcumle, conn);
            try
            {
                dataReader = SQLCommand.ExecuteReader(CommandBehavior.CloseConnection);
                while (dataReader.Read())
                {
                    dtkolon.Items.Add(dataReader.GetString(0));
                }
                dataReader.Close();
            }
            catch (Exception f)
            {
                if (dataReader != null) dataReader.Close();
                MessageBox.Show(f.Message);
            }
        }




        /// <summary>
        /// Sets a Bitmap as the value of one cell; the indexes must exist in the grid.
        /// </summary>
        public void datagrid_resimkolonuna_resimekle(DataGridView datagrid, int imagekolon_index, int satır_index, Bitmap resim)
        {


            datagrid.Rows[satır_index].Cells[imagekolon_index].Value = resim;
        }

        /// <summary>
        /// Builds "Select alan From tablo" plus " Where filtre" when filtre is not empty, and reads
        /// only the first returned row. The byte array in field alan is decoded into an Image and
        /// placed in the given cell.
        /// </summary>
        public void datagrid_resimkolonuna_resimekle_sqlden(DataGridView datagrid, int imagekolon_index, int satır_index, string alan, string tablo, string filtre)
        {
            SqlConnection conn = degerler.SqlBaglanti;
            if (conn.State.ToString() == "Closed")
            {
                conn.Open();
            }
            string sqlcumle;
            if (filtre == "")
            {
                sqlcumle = "Select " + alan + " From " + tablo;
            }
            else
            {
                sqlcumle = "Select " + alan + " From " + tablo + " Where " + filtre;
            }

            byte[] Images;
            SqlCommand SQLCommand = new SqlCommand(sqlcumle, conn);
            // Opened without CloseConnection, so the default connection stays open after the
            // reader is closed.
            SqlDataReader dataReader = SQLCommand.ExecuteReader();
            // The result of Read is not checked; with no rows, the field access below throws and
            // the outer catch handles it.
            dataReader.Read();

            try
            {
                // Missing rows, NULL data or bytes that are not an image all end in the silent
                // catch below, leaving the cell unchanged.
                Images = (byte[])dataReader[alan];
                System.IO.MemoryStream str = new System.IO.MemoryStream(Images);
                Image Resim = Image.FromStream(str);
                datagrid.Rows[satır_index].Cells[imagekolon_index].Value = Resim;

                try
                {
                    dataReader.Close();
                }
                catch { dataReader.Dispose(); }
            }
            catch
            {
                try
                {
                    dataReader.Close();
                }
                catch { dataReader.Dispose(); }
            }


        }

        /// <summary>
        /// Sets every column to size itself to its content, header included, as AllCells specifies.
        /// </summary>
        public void datagrid_kolon_genisligi_oto(DataGridView datagrid)
        {
            for (int i = 0; i < datagrid.ColumnCount; i++)
            {
                datagrid.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            }

        }

        /// <summary>
        /// Sets the back colour of each row whose value in the given column converts to a negative
        /// double. The last row is skipped. A null value converts to 0 and is left uncoloured;
        /// values that cannot be converted throw and are ignored.
        /// </summary>
        public void datagrid_satir_background_renklendir_negatifdouble(DataGridView datagrid, int double_sutun_index, Color renk)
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
        /// Like the negative back-colour version, but it sets the fore colour and also checks the
        /// last row.
        /// </summary>
        public void datagrid_satir_forecolor_renklendir_negatifdouble(DataGridView datagrid, int double_sutun_index, Color renk)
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
        /// <summary>
        /// Sets the fore colour of every row, the last included, whose value in the given column is
        /// above zero. Zero and values that cannot be converted are left alone.
        /// </summary>
        public void datagrid_satir_forecolor_renklendir_pozitifdouble(DataGridView datagrid, int double_sutun_index, Color renk)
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
        /// Sets the back colour of rows with a positive value in the given column, skipping the
        /// last row.
        /// </summary>
        public void datagrid_satir_background_renklendir_pozitifdouble(DataGridView datagrid, int double_sutun_index, Color renk)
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


        /// <summary>
        /// Sums the column over every row except the last and writes the total, bold and coloured,
        /// into the last row's cell. Example: values 5, -2, "x" give 3, since "x" throws and is
        /// skipped. The grid needs at least one row, or the last-row index is -1.
        /// </summary>
        public void datagrid_sutun_alttopla(DataGridView datagrid, int sutun_index, Color forecolor, Color backcolor)
        {

            double toplams = 0;
            for (int k = 0; k < datagrid.Rows.Count - 1; k++)
            {
                try
                {
                    toplams = toplams + Convert.ToDouble(datagrid.Rows[k].Cells[sutun_index].Value);
                }
                catch { }
            }

            datagrid.Rows[datagrid.Rows.Count - 1].Cells[sutun_index].Style.Font = new Font(datagrid.Font, FontStyle.Bold);
            datagrid.Rows[datagrid.Rows.Count - 1].Cells[sutun_index].Style.ForeColor = forecolor;
            datagrid.Rows[datagrid.Rows.Count - 1].Cells[sutun_index].Style.BackColor = backcolor;
            datagrid.Rows[datagrid.Rows.Count - 1].Cells[sutun_index].Value = toplams;
        }

        /// <summary>
        /// For each row except the last, sums the columns top_sutun_indexbas through
        /// top_sutun_indexbit inclusive and writes the sum into the next column. Example: with
        /// bounds 1 and 3, cells 1, 2 and 3 go into cell 4, so column top_sutun_indexbit + 1 must
        /// exist.
        /// </summary>
        public void datagrid_satir_topla(DataGridView datagrid, int top_sutun_indexbas, int top_sutun_indexbit, Color forecolor, Color backcolor)
        {
            double toplams = 0;
            for (int k = 0; k < datagrid.Rows.Count - 1; k++)
            {
                for (int s = top_sutun_indexbas; s <= top_sutun_indexbit; s++)
                {
                    try
                    {
                        toplams = toplams + Convert.ToDouble(datagrid.Rows[k].Cells[s].Value);
                    }
                    catch { }
                }

                datagrid.Rows[k].Cells[top_sutun_indexbit + 1].Value = toplams;
                // The column style is set again on every row; the result is the same as setting it
                // once.
                datagrid.Columns[top_sutun_indexbit + 1].DefaultCellStyle.ForeColor = forecolor;
                datagrid.Columns[top_sutun_indexbit + 1].DefaultCellStyle.BackColor = backcolor;
                datagrid.Columns[top_sutun_indexbit + 1].DefaultCellStyle.Font = new Font(datagrid.Font, FontStyle.Bold);
                // Reset so that each row's sum starts from zero.
                toplams = 0;
            }
        }

        /// <summary>
        /// Same per-row range sum as datagrid_satir_topla, but the sum goes into the column
        /// toplamin_yazilacagi_sutun_index chosen by the caller. If that column lies inside the
        /// range, its old value is counted before being overwritten.
        /// </summary>
        public void datagrid_satir_araligi_topla_bellisutuna(DataGridView datagrid, int top_sutun_indexbas, int top_sutun_indexbit, int toplamin_yazilacagi_sutun_index, Color forecolor, Color backcolor)
        {
            double toplams = 0;
            for (int k = 0; k < datagrid.Rows.Count - 1; k++)
            {
                for (int s = top_sutun_indexbas; s <= top_sutun_indexbit; s++)
                {
                    try
                    {
                        toplams = toplams + Convert.ToDouble(datagrid.Rows[k].Cells[s].Value);
                    }
                    catch { }
                }

                datagrid.Rows[k].Cells[toplamin_yazilacagi_sutun_index].Value = toplams;
                datagrid.Columns[toplamin_yazilacagi_sutun_index].DefaultCellStyle.ForeColor = forecolor;
                datagrid.Columns[toplamin_yazilacagi_sutun_index].DefaultCellStyle.BackColor = backcolor;
                datagrid.Columns[toplamin_yazilacagi_sutun_index].DefaultCellStyle.Font = new Font(datagrid.Font, FontStyle.Bold);
                toplams = 0;
            }
        }

        /// <summary>
        /// Per-row sum over an arbitrary list of column indexes, written into the target column. A
        /// duplicated index is counted twice, and an empty array writes 0 into every row except the
        /// last.
        /// </summary>
        public void datagrid_satirlari_topla_bellisutuna_yaz(DataGridView datagrid, int[] sutun_indexleri, int toplamin_yazilacagi_sutun_index, Color forecolor, Color backcolor)
        {
            double toplams = 0;
            for (int k = 0; k < datagrid.Rows.Count - 1; k++)
            {
                for (int s = 0; s < sutun_indexleri.Length; s++)
                {
                    int index = sutun_indexleri[s];
                    try
                    {
                        toplams = toplams + Convert.ToDouble(datagrid.Rows[k].Cells[index].Value);
                    }
                    catch { }
                }

                datagrid.Rows[k].Cells[toplamin_yazilacagi_sutun_index].Value = toplams;
                datagrid.Columns[toplamin_yazilacagi_sutun_index].DefaultCellStyle.ForeColor = forecolor;
                datagrid.Columns[toplamin_yazilacagi_sutun_index].DefaultCellStyle.BackColor = backcolor;
                datagrid.Columns[toplamin_yazilacagi_sutun_index].DefaultCellStyle.Font = new Font(datagrid.Font, FontStyle.Bold);
                toplams = 0;
            }
        }



        /// <summary>
        /// Returns the column sum over all rows, the last row included. Values that cannot be
        /// converted add nothing, and null counts as 0.
        /// </summary>
        public double datagrid_sutun_alttoplam_degeri_getir_(DataGridView datagrid, int sutun_index)
        {

            double toplams = 0;
            for (int k = 0; k < datagrid.Rows.Count; k++)
            {
                try
                {
                    toplams = toplams + Convert.ToDouble(datagrid.Rows[k].Cells[sutun_index].Value);
                }
                catch
                {

                    toplams = toplams + 0;
                }
            }

            return toplams;
        }





    }
}
