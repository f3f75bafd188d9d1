/*
 * Fills a WinForms ComboBox with the first column of each row a query returns. Three connections
 * can be used: the shared static SQL Server connection mytype.SqlBaglanti_S, a SqlConnection
 * passed in by the caller, or the shared OLE DB connection mytype.olebaglanti. Each method opens
 * its connection only if it is closed, then reads the rows with a data reader. Items are added
 * without clearing the list, so repeated calls pile up entries. Query errors are caught and shown
 * in a message box.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Kutuphanem
{
    public class comboboxislem
    {

        public static void combobox_sql_doldur(System.Windows.Forms.ComboBox combo, string sqlcumle)
        {
            // The reader uses CommandBehavior.CloseConnection, so closing it also closes this
            // shared connection; the next call then finds it Closed and reopens it here. A failing
            // Open sits outside the try and reaches the caller.
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            SqlDataReader dataReader = null;
            SqlCommand SQLCommand = new SqlCommand(sqlcumle, mytype.SqlBaglanti_S);
            try
            {
                dataReader = SQLCommand.ExecuteReader(CommandBehavior.CloseConnection);
                while (dataReader.Read())
                {
                    // A NULL in the first column becomes an empty item, so the item count still
                    // equals the row count.
                    if (dataReader.IsDBNull(0) == true)
                    {
                        combo.Items.Add("");
                    }
                    else
                    {
                        // GetString needs a string-typed first column; any other type throws into
                        // the catch, and the items added so far stay in the list.
                        combo.Items.Add(dataReader.GetString(0));
                    }

                }
                dataReader.Close();
            }
            catch (Exception f)
            {
                if (dataReader != null) dataReader.Close();
                dataReader = null;
                System.Windows.Forms.MessageBox.Show(f.Message + "Kod " + f.StackTrace, "Combobox Sql Reader Fill!!");
            }
        }

        public static void combobox_sql_doldur_sqlconnection(System.Windows.Forms.ComboBox combo, string sqlcumle, SqlConnection sql_baglanti)
        {

            if (sql_baglanti.State.ToString() == "Closed")
            {
                sql_baglanti.Open();
            }
            SqlDataReader dataReader = null;
            SqlCommand SQLCommand = new SqlCommand(sqlcumle, sql_baglanti);
            try
            {
                dataReader = SQLCommand.ExecuteReader(CommandBehavior.CloseConnection);
                while (dataReader.Read())
                {
                    // Same NULL-to-empty rule as combobox_sql_doldur, written as a conditional
                    // expression.
                    combo.Items.Add(dataReader.IsDBNull(0) ? "" : dataReader.GetString(0));
                }
                dataReader.Close();
            }
            catch (Exception f)
            {
                if (dataReader != null) dataReader.Close();
                MessageBox.Show(f.Message);
            }
        }

        public static void combobox_ole_doldur(System.Windows.Forms.ComboBox combo, string olequercumle)
        {
            // Same open-if-closed, close-with-reader pattern as the SQL Server versions, here on
            // the shared OLE DB connection.
            if (mytype.olebaglanti.State.ToString() == "Closed")
            {
                mytype.olebaglanti.Open();
            }
            OleDbDataReader dataReader = null;
            OleDbCommand SQLCommand = new OleDbCommand(olequercumle, mytype.olebaglanti);
            try
            {
                dataReader = SQLCommand.ExecuteReader(CommandBehavior.CloseConnection);
                while (dataReader.Read())
                {
                    combo.Items.Add(dataReader.IsDBNull(0) ? "" : dataReader.GetString(0));
                }
                dataReader.Close();
            }
            catch (Exception f)
            {
                if (dataReader != null) dataReader.Close();
                MessageBox.Show(f.Message);
            }
        }
    }
}
