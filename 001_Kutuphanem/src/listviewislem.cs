/*
 * Fills WinForms ListView controls from a SQL Server query, an OLE DB query or a ready DataTable.
 * Each row becomes one item: column 0 is the item text and the remaining columns become subitems
 * in column order. The query methods open the shared connections in mytype when their state is
 * Closed and clear the list before filling. A separate helper reformats one subitem column as
 * numbers with two decimals.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;//listview vestring
using System.Data;//datatable
using System.ComponentModel;//vsn donustürcü
using Microsoft.VisualBasic;//double2.00

namespace Kutuphanem
{
  public  class listviewislem
    {   //listview i doldurur
        public static void listview_doldur_sql_d_source_met(ListView listview,string sqlcumle)
        {
                DataTable source = new DataTable();
        // Fill leaves this connection open, because it was already open when the adapter ran.
        if (mytype.SqlBaglanti_S.State.ToString() == "Closed")mytype.SqlBaglanti_S.Open();
        SqlDataAdapter da = new SqlDataAdapter(sqlcumle, mytype.SqlBaglanti_S);
        da.Fill(source);
        da = null;

        // Existing items are removed first, so repeated calls replace the contents instead of
        // appending to them.
        listview.Items.Clear();
        for (int i = 0; i <= source.Rows.Count - 1; i++)
        {
            ListViewItem sl = new ListViewItem();

            for (int m = 0; m <= source.Columns.Count - 1; m++)
            {
                // Null values become empty text through ToString, so every item gets one subitem
                // for each column after the first.
                if (m == 0)
                { sl.Text = source.Rows[i][0].ToString(); }
                else
                { sl.SubItems.Add(source.Rows[i][m].ToString()); }
            }

            listview.Items.Add(sl);
        }
            }



//        ******************listview de double mantığını kuruyor
        public static void listview_sutun_double_ol_bicimlen(ListView listview,int subindex)
        { int i = 0;
            // The subitem at subindex must exist in every item; the lookup on the formatting line
            // below is outside the try.
            while(i<=listview.Items.Count-1)
            {
                double sayi;
                try
                {
                    sayi = Convert.ToDouble(listview.Items[i].SubItems[subindex].Text);

                }
                catch {
                    sayi = 0;
                }

                // Formats with two decimals and a leading zero, using the current culture's
                // grouping, e.g. 1234.5 becomes "1,234.50" under an English culture.
                listview.Items[i].SubItems[subindex].Text = Strings.FormatNumber(sayi, 2, TriState.True, TriState.UseDefault, TriState.UseDefault);
                             
                i = i + 1;
            }
        }
      
    
        //aldığı datatable listview e doldurur
        public static void listview_doldur_datatable_met(ListView listview,DataTable tablom)
        {
      
                // Same row-to-item mapping as the SQL method, taken from the table passed in and
                // without any database access.
                listview.Items.Clear();
                for (int i = 0; i <= tablom.Rows.Count - 1; i++)
                {
                    ListViewItem sl = new ListViewItem();

                    for (int m = 0; m <= tablom.Columns.Count - 1; m++)
                    {
                        if (m == 0)
                        { sl.Text = tablom.Rows[i][0].ToString(); }
                        else
                        { sl.SubItems.Add(tablom.Rows[i][m].ToString()); }
                    }

                    listview.Items.Add(sl);
                }
        
        }

        public static void listview_doldur_oledb_d_source_met(ListView listview, string sqlcumle)
        {
                DataTable source = new DataTable();
                // OLE DB counterpart of the SQL fill, using mytype.olebaglanti.
                if (mytype.olebaglanti.State.ToString() == "Closed") mytype.olebaglanti.Open();
                OleDbDataAdapter da = new OleDbDataAdapter(sqlcumle, mytype.olebaglanti);
                da.Fill(source);
                da = null;

                listview.Items.Clear();
                for (int i = 0; i <= source.Rows.Count - 1; i++)
                {
                    ListViewItem sl = new ListViewItem();

                    for (int m = 0; m <= source.Columns.Count - 1; m++)
                    {
                        if (m == 0)
                        { sl.Text = source.Rows[i][0].ToString(); }
                        else
                        { sl.SubItems.Add(source.Rows[i][m].ToString()); }
                    }

                    listview.Items.Add(sl);
                }
        }


    }
}
