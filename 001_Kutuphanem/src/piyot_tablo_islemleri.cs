/*
 * Reshapes DataTables. piyot_tablo_1 builds a cross-tab with one output column per distinct
 * columnX value and one row per distinct columnY value, filling cells from veri_z by either
 * summing or overwriting. piyot_tablo2 transposes a table so that each columnX value becomes a
 * column and each remaining source column becomes a row. datagridi_tabloya_don copies a
 * DataGridView's cells, without its new-row placeholder, into a DataTable headed by the grid's
 * header texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.Data;
namespace Kutuphanem
{
    public class piyot_tablo_islemleri
    {
        public static DataTable piyot_tablo2(DataTable table, string columnX, params string[] columnsToIgnore)
        {
            DataTable tableReturn = new DataTable();

            // An empty columnX falls back to the first source column.
            if (columnX == "")
            {
                columnX = table.Columns[0].ColumnName;
            }

            // add the new columns
            tableReturn.Columns.Add(columnX);

            // put all the new columns in a list
            List<string> columnNames = new List<string>();
            foreach (DataRow row in table.Rows)
            {
                string value = row[columnX].ToString();
                if (!columnNames.Contains(value))
                {
                    columnNames.Add(value);
                    tableReturn.Columns.Add(value);
                }
                else
                {
                    // Each columnX value becomes a column name, so a repeated value throws instead
                    // of creating a duplicate column.
                    throw new Exception("The inversion used must have unique values for column " + columnX);
                }
            }

            // get the remaining column names
            List<string> columnList = new List<string>();
            if (columnsToIgnore.Length > 0)
            {
                columnList.AddRange(columnsToIgnore);
            }
            // columnX never becomes an output row, and neither does any name in columnsToIgnore.
            if (!columnList.Contains(columnX))
            {
                columnList.Add(columnX);
            }

            // create the rows
            foreach (DataColumn col in table.Columns)
            {
                // Source columns whose names equal one of the new column names are skipped as
                // well.
                if (!columnNames.Contains(col.ColumnName) && !columnList.Contains(col.ColumnName))
                {
                    DataRow dr = tableReturn.NewRow();
                    dr[0] = col.ColumnName;
                    tableReturn.Rows.Add(dr);
                }
            }
            for (int rowIndex = 0; rowIndex < tableReturn.Rows.Count; rowIndex++)
            {
                for (int colIndex = 1; colIndex < tableReturn.Columns.Count; colIndex++)
                {
                    // Output column colIndex is read from source row colIndex - 1, matching the
                    // order in which the columns were added, while column 0 of each output row
                    // names the source column to read. Example: source rows with columnX values A
                    // and B and a Qty column become output row Qty, with A holding row 0's Qty and
                    // B holding row 1's, both as text.
                    tableReturn.Rows[rowIndex][colIndex] = table.Rows[colIndex - 1][tableReturn.Rows[rowIndex][0].ToString()].ToString();
                }
            }
            return tableReturn;
        }
        public static DataTable piyot_tablo_1(DataTable tablo, string columnX, string columnY, string veri_z, string bos_deger, bool toplanacak_deger)
        {
            DataTable tableReturn = new DataTable();

            // piane the columns to rows
            if (columnX == "")
            {
                columnX = tablo.Columns[0].ColumnName;   //use the first column
            }

            //Add a placeholder for the columns x axis labels.
            tableReturn.Columns.Add(columnY);

            //add a columnfor each row
            List<string> columnNames = new List<string>();

            foreach (DataRow drow in tablo.Rows)
            {
                string value = drow[columnX].ToString();
                // Distinct columnX values become columns in first-seen order; unlike piyot_tablo2,
                // a repeated value is skipped.
                if (!columnNames.Contains(value))
                {
                    columnNames.Add(value);
                    tableReturn.Columns.Add(value);
                }
            }

            //now piane the rows into columns
            if (columnY != "" && veri_z != "")
            {
                // Row labels are the distinct columnY values, in first-seen order.
                List<string> dikeyler = new List<string>();
                foreach (DataRow drowd in tablo.Rows)
                {
                    if (!dikeyler.Contains(drowd[columnY].ToString())) dikeyler.Add(drowd[columnY].ToString());
                }
                foreach (string deg in dikeyler)
                {

                    //add a new row for each origninal column
                    DataRow dr = tableReturn.NewRow();
                    dr[0] = deg;
                    // Select picks the source rows for this label; doubling single quotes keeps a
                    // label such as it's inside the filter's string literal.
                    DataRow[] dr1 = tablo.Select(columnY + "='" + deg.Replace("'", "''") + "'");
                    foreach (DataRow drow3 in dr1)
                    {
                        string column_Name = drow3[columnX].ToString();


                        // Column names compare exactly here, so this matches at most one column:
                        // the one for this row's columnX value.
                        foreach (DataColumn dkol in tableReturn.Columns)
                        {
                            if (dkol.ColumnName == column_Name)
                            {
                                if (toplanacak_deger == true)
                                {
                                    // The first value finds the cell DBNull, Convert.ToDecimal
                                    // throws on DBNull, and the catch stores the raw value; later
                                    // values add to it, so veri_z values 2 and 3 for one cell give
                                    // 5. A non-numeric value is also caught and only fills a cell
                                    // that is still empty.
                                    try {          dr[column_Name] = System.Convert.ToDecimal( dr[column_Name]) + System.Convert.ToDecimal(drow3[veri_z]); }
                                    catch { if (dr[column_Name] == DBNull.Value) dr[column_Name] =drow3[veri_z]; }
                            
                                }
                                else
                                {
                                    // Without summing, the last matching source row wins.
                                    dr[column_Name] = drow3[veri_z];
                                }
                            }
                        }


                    }
                    tableReturn.Rows.Add(dr);
                }
            }
            else
            {
                throw new Exception("The columns to perform inversion are not provided");
            }
            if (bos_deger != "")
            {
                foreach (DataRow drman in tableReturn.Rows)
                {
                    foreach (DataColumn dkolman in tableReturn.Columns)
                    {
                        // Any cell still empty, including one with no matching source row, gets
                        // bos_deger; an empty bos_deger leaves such cells DBNull.
                        if (drman[dkolman.ColumnName].ToString() == "") drman[dkolman.ColumnName] = bos_deger;
                    }
                }
            }
            return tableReturn;
        }
        public static DataTable datagridi_tabloya_don(DataGridView dtgrid)
        {
            DataTable tablom = new DataTable();
            tablom.Rows.Clear();
            for (int k = 0; k < dtgrid.Columns.Count; k++)
            {
                // Columns are named from header text, so two grid columns with the same header
                // make Columns.Add throw.
                tablom.Columns.Add(dtgrid.Columns[k].HeaderCell.Value.ToString());
            }
            // When the grid allows adding rows, its last row is the blank placeholder (NewRowIndex
            // >= 0) and is left out. Example: 3 data rows plus the placeholder give Rows.Count 4,
            // and 3 rows are copied.
            for (int i = 0; i < dtgrid.Rows.Count - (dtgrid.NewRowIndex >= 0 ? 1 : 0); i++)
            {
                tablom.Rows.Add();
                for (int k = 0; k < dtgrid.Columns.Count; k++)
                {
                    // Cells are copied by position, so output column k holds the value of grid
                    // column k.
                    tablom.Rows[i][k] = dtgrid.Rows[i].Cells[k].Value;
                }
            }
            return tablom;
        }
    }
}
