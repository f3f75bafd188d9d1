/*
 * Wraps one shared OleDb connection, mytype.olebaglanti, in static helpers that do several jobs:
 * check whether a query returns rows, read one value, read one row or one column into a string
 * array, and run insert, delete or other non-query commands. Most helpers build their SQL by
 * joining the table, column and filter strings as given. Every method first opens the shared
 * connection if its state reads Closed, and none of them closes it, so it stays open between
 * calls. Most helpers catch errors, report them through messageboxlarım.hata_mesaj or MessageBox,
 * and return false, an empty string, null or an unfilled array. Where the execute or fill call
 * sits outside a try, the exception reaches the caller.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace Kutuphanem
{
    /// <summary>
    /// Has only static members and no fields; the only state it relies on is the shared connection.
    /// </summary>
    public class oledbsorgularım
    {
        /// <summary>
        /// Returns true when the select yields at least one row. If the command cannot even
        /// execute, it returns false without showing any message.
        /// </summary>
        public static bool kayıtkont(string alan, string tablo, string filtre)
        {
            // The connection is opened only when its state is Closed; any other state is left as
            // it is.
            if (mytype.olebaglanti.State.ToString() == "Closed")
            {
                mytype.olebaglanti.Open();
            }
            OleDbCommand olekom = new OleDbCommand();
            olekom.Connection = mytype.olebaglanti;
            // An empty filtre gives an unfiltered select. Otherwise filtre is placed after WHERE
            // exactly as written, so it must already be valid SQL.
            if (filtre == "")
            {
                olekom.CommandText = "Select " + alan + " From " + tablo;
            }
            else
            {
                olekom.CommandText = "Select " + alan + " From " + tablo + " Where " + filtre;
            }
            OleDbDataReader oledataread;
            try
            {
                oledataread = olekom.ExecuteReader();

            }
            catch
            {
                oledataread = null;
                return false;
            }
            try
            {
                // HasRows reports whether the result has rows regardless of this Read, so the
                // answer is the same for an empty table and for a filter that matches nothing.
                oledataread.Read();
                if (oledataread.HasRows == true)
                {
                    olekom.Dispose();
                    oledataread.Close(); oledataread = null; return true;
                }
                else
                {
                    olekom.Dispose();
                    oledataread.Close(); oledataread = null; return false;
                }


            }
            catch (Exception ee)
            {
                messageboxlarım.hata_mesaj(ee.Message.ToString(), "OleDb Value Control Error!");
                oledataread.Dispose();
                oledataread.Close();
                oledataread = null;
                return false;
            }
        }

        /// <summary>
        /// Works like kayıtkont, but on a command the caller has prepared, which may carry
        /// parameters.
        /// </summary>
        public static bool kayıtkont_komutnesne(OleDbCommand komut)
        {
            if (mytype.olebaglanti.State.ToString() == "Closed")
            {
                mytype.olebaglanti.Open();
            }
            // Any connection already set on the caller's command is replaced by the shared one.
            komut.Connection = mytype.olebaglanti;

            OleDbDataReader oledataread;
            try
            {
                oledataread = komut.ExecuteReader();

            }
            catch
            {
                oledataread = null;
                return false;
            }
            try
            {
                oledataread.Read();
                if (oledataread.HasRows == true)
                {
                    // The caller's command is disposed on both result paths, so it should not be
                    // reused after this call.
                    komut.Dispose();
                    oledataread.Close(); oledataread = null; return true;
                }
                else
                {
                    komut.Dispose();
                    oledataread.Close(); oledataread = null; return false;
                }
            }
            catch (Exception ee)
            {
                messageboxlarım.hata_mesaj(ee.Message.ToString(), "OleDb Value Control Error!");
                oledataread.Dispose();
                oledataread.Close();
                oledataread = null;
                return false;
            }
        }

        /// <summary>
        /// değerler goes into VALUES unchanged, so text values must already be quoted. For example
        /// tablo "T", alanlar "A, B" and değerler "'x', 5" give INSERT INTO T (A, B) VALUES( 'x', 5
        /// ).
        /// </summary>
        public static void oleinsert(string tablo, string alanlar, string değerler)
        {
            // This open sits outside the try, so a failure to open reaches the caller rather than
            // the message box.
            if (mytype.olebaglanti.State.ToString() == "Closed")
            {
                mytype.olebaglanti.Open();
            }
            try
            {
                OleDbCommand olekom = new OleDbCommand();
                olekom.Connection = mytype.olebaglanti;
                olekom.CommandText = "INSERT INTO " + tablo + " (" + alanlar + ") VALUES( " + değerler + " )";
                olekom.ExecuteNonQuery();
                olekom.Dispose();
                olekom = null;
            }
            catch (Exception ee)
            {
                messageboxlarım.hata_mesaj(ee.Message.ToString(), "OleDb İnsert Error!");
            }

        }

        public static void oledelete(string tablo, string filtre)
        {
            try
            {
                // Here the open is inside the try, so a failure to open is reported through the
                // message box like a failed delete.
                if (mytype.olebaglanti.State.ToString() == "Closed")
                {
                    mytype.olebaglanti.Open();
                }
                OleDbCommand olekom = new OleDbCommand();
                olekom.Connection = mytype.olebaglanti;
                // WHERE is always added, so this method has no unfiltered form and filtre has to
                // be a condition.
                olekom.CommandText = "DELETE FROM " + tablo + " WHERE " + filtre + " ";
                olekom.ExecuteNonQuery();
                olekom.Dispose();
            }
            catch (Exception ee)
            {
                messageboxlarım.hata_mesaj(ee.Message.ToString(), "Ole DB Delete Error.");
            }

        }


        /// <summary>
        /// Reads only the first row and returns its first alansayisi columns as strings. For
        /// example alan "A, B" with alansayisi 2 gives { A-value, B-value }.
        /// </summary>
        public static string[] ole_arry_getir_parelel(string alan, string tablo, string filtre, int alansayisi, bool mesaj_goster)
        {
            if (mytype.olebaglanti.State.ToString() == "Closed")
            {
                mytype.olebaglanti.Open();
            }
            OleDbCommand olekom = new OleDbCommand();
            olekom.Connection = mytype.olebaglanti;
            OleDbDataReader olereader;
            // The array is sized before the query runs. Every early return hands it back, with
            // null in each slot that was not filled.
            string[] donus = new string[alansayisi];
            if (filtre == "")
            {
                olekom.CommandText = "Select " + alan + " From " + tablo;
            }
            else
            {
                olekom.CommandText = "Select " + alan + " From " + tablo + " Where " + filtre;
            }
            try
            {
                olereader = olekom.ExecuteReader();

            }
            catch (Exception ee)
            {
                // mesaj_goster only controls whether the error is shown; the unfilled array is
                // returned either way.
                if (mesaj_goster)
                {
                    messageboxlarım.hata_mesaj(ee.Message.ToString(), "Ole Db String[] Paralel Error");
                }
                olekom.Cancel();
                olekom.Dispose();
                olereader = null;
                return donus;
            }
            try
            {
                // When no rows match, every element stays null. That differs from a NULL column
                // value, which becomes "".
                if (!olereader.HasRows)
                {
                    olereader.Close();
                    return donus;
                }

                olereader.Read();
                // If alansayisi is larger than the number of selected columns, GetValue throws.
                // The catch then returns the array filled up to that column.
                for (int ss = 0; ss < alansayisi; ss++)
                {
                    donus[ss] = olereader.GetValue(ss).ToString();
                }
                olekom.Dispose();
                olekom.Cancel();
                olereader.Dispose();
                olereader.Close();
            }
            catch (Exception ee)
            {
                olereader.Dispose();
                olereader.Close();
                olereader = null;
                if (mesaj_goster)
                {
                    messageboxlarım.hata_mesaj(ee.Message.ToString(), "Ole Db String[] Paralel Error");
                }

            }
            return donus;
        }
        /// <summary>
        /// Returns the first column of every row, in the order the provider gives them. For example
        /// three matching rows give a three-element array, and no rows give an empty array.
        /// </summary>
        public static string[] ole_arry_getir_seri(string alan, string tablo, string filtre)
        {
            if (mytype.olebaglanti.State.ToString() == "Closed")
            {
                mytype.olebaglanti.Open();
            }
            int donussayisi;
            string olesource;
            if (filtre == "")
            {
                olesource = "Select " + alan + " From " + tablo;

            }
            else
            {
                olesource = "Select " + alan + " From " + tablo + " Where " + filtre;
            }
            OleDbDataAdapter olereader = new OleDbDataAdapter(olesource, mytype.olebaglanti);

            DataSet ds = new DataSet();
            // On a new DataSet there is no table 0 yet, so this Clear throws and the empty catch
            // swallows it.
            try
            {
                ds.Tables[0].Clear();
            }
            catch
            {
            }
            // Fill is not guarded, so a bad query throws to the caller.
            olereader.Fill(ds);

            donussayisi = ds.Tables[0].Rows.Count;

            string[] dönüs = new string[donussayisi];
            // Only ItemArray[0] is read, so any extra columns named in alan are ignored.
            for (int ssk = 0; ssk <= donussayisi - 1; ssk++)
            {
                dönüs[ssk] = ds.Tables[0].Rows[ssk].ItemArray[0].ToString();
            }
            ds = null;
            olereader = null;
            return dönüs;
        }

        /// <summary>
        /// Returns the first column of the first row as a string, or "" when nothing can be read.
        /// </summary>
        public static string oleoku(string alan, string tablo, string filtre, bool mesajgoster)
        {
            if (mytype.olebaglanti.State.ToString() == "Closed")
            {
                mytype.olebaglanti.Open();
            }
            OleDbCommand olekom = new OleDbCommand();
            olekom.Connection = mytype.olebaglanti;
            if (filtre == "")
            {
                olekom.CommandText = "Select " + alan + " From " + tablo;
            }
            else
            {
                olekom.CommandText = "Select " + alan + " From " + tablo + " Where " + filtre;
            }
            // ExecuteReader is outside the try, so a query error throws to the caller instead of
            // returning "".
            OleDbDataReader oledataread = olekom.ExecuteReader();
            try
            {
                if (oledataread.FieldCount == 0) { return ""; }
                // When no row matches, Read returns false and GetValue throws. The catch turns
                // that into "", with a message shown only if mesajgoster is true.
                oledataread.Read();
                string returndeger = oledataread.GetValue(0).ToString();
                oledataread.Close();
                return returndeger;
            }
            catch (Exception ee)
            {
                oledataread.Dispose();
                oledataread.Close();
                if (mesajgoster)
                {
                    MessageBox.Show(ee.Message.ToString());
                }
                return "";
            }



        }

        /// <summary>
        /// Returns the raw value, so a NULL column comes back as DBNull.Value rather than "". No
        /// matching row gives null.
        /// </summary>
        public static object oleokuNesne(string alan, string tablo, string filtre)
        {
            if (mytype.olebaglanti.State.ToString() == "Closed")
            {
                mytype.olebaglanti.Open();
            }
            OleDbCommand olekom = new OleDbCommand();
            olekom.Connection = mytype.olebaglanti;
            if (filtre == "")
            {
                olekom.CommandText = "Select " + alan + " From " + tablo;
            }
            else
            {
                olekom.CommandText = "Select " + alan + " From " + tablo + " Where " + filtre;
            }
            OleDbDataReader oledataread = olekom.ExecuteReader();
            try
            {
                // This path returns the string "", not null, so callers may get either one when
                // there is no value.
                if (oledataread.FieldCount == 0) { return ""; }
                oledataread.Read();
                object returndeger = oledataread.GetValue(0);
                oledataread.Close();
                return returndeger;
            }
            catch (Exception)
            {
                oledataread.Dispose();
                oledataread.Close();
              
                return null;
            }



        }
        /// <summary>
        /// Same read as oleoku without any message. No matching row yields "", but a query that
        /// fails to execute still throws from ExecuteReader.
        /// </summary>
        public static string oleoku_hata_dondermeyen(string alan, string tablo, string filtre)
        {
            if (mytype.olebaglanti.State.ToString() == "Closed")
            {
                mytype.olebaglanti.Open();
            }
            OleDbCommand olekom = new OleDbCommand();
            olekom.Connection = mytype.olebaglanti;
            if (filtre == "")
            {
                olekom.CommandText = "Select " + alan + " From " + tablo;
            }
            else
            {
                olekom.CommandText = "Select " + alan + " From " + tablo + " Where " + filtre;
            }
            OleDbDataReader oledataread = olekom.ExecuteReader();
            try
            {
                oledataread.Read();
                string returndeger = oledataread.GetValue(0).ToString();
                oledataread.Close();
                return returndeger;
            }
            catch (Exception)
            {
                oledataread.Dispose();
                oledataread.Close();
                return "";
            }



        }
        /// <summary>
        /// Reads the first value of a command the caller has prepared, after attaching it to the
        /// shared connection. Any read failure gives "".
        /// </summary>
        public static string oleoku_komut_nesne(OleDbCommand komut)
        {
            if (mytype.olebaglanti.State.ToString() == "Closed")
            {
                mytype.olebaglanti.Open();
            }
     
            komut.Connection = mytype.olebaglanti;

            OleDbDataReader oledataread = komut.ExecuteReader();
            try
            {
                oledataread.Read();
                string returndeger = oledataread.GetValue(0).ToString();
                oledataread.Close();
                return returndeger;
            }
            catch 
            {
                oledataread.Dispose();
                oledataread.Close();
                return "";
            }



        }
        /// <summary>
        /// Runs any statement text as a non-query and shows only the exception message on failure;
        /// callers cannot tell whether it succeeded.
        /// </summary>
        public static void olekomutcalistir(string olesorgu)
        {
            if (mytype.olebaglanti.State.ToString() == "Closed")
            {
                mytype.olebaglanti.Open();
            }
            try
            {
                OleDbCommand okomut = new OleDbCommand();
                okomut.Connection = mytype.olebaglanti;
                okomut.CommandText = olesorgu;
                okomut.ExecuteNonQuery();
            }
            catch (Exception ee)
            {
                messageboxlarım.hata_mesaj(ee.Message.ToString(), "Ole Db Komut Çalıştır Hata.");
            }
        }

        /// <summary>
        /// Unlike the overload above, this one shows the whole exception text, including the stack
        /// trace, and only when hatagoster is true.
        /// </summary>
        public static void olekomutcalistir(string olesorgu, bool hatagoster)
        {
            if (mytype.olebaglanti.State.ToString() == "Closed")
            {
                mytype.olebaglanti.Open();
            }
            try
            {
                OleDbCommand okomut = new OleDbCommand();
                okomut.Connection = mytype.olebaglanti;
                okomut.CommandText = olesorgu;
                okomut.ExecuteNonQuery();
            }
            catch (Exception ee)
            {
                if (hatagoster)
                {
                    messageboxlarım.hata_mesaj(ee.ToString(), "Ole Db Komut Çalıştır Hata.");
                }
            }
        }
        /// <summary>
        /// Runs a prepared command on the shared connection; errors are shown, not returned.
        /// </summary>
        public static void olekomutcalistir_komutnesne(OleDbCommand komut)
        {
            if (mytype.olebaglanti.State.ToString() == "Closed")
            {
                mytype.olebaglanti.Open();
            }
            try
            {
                komut.Connection = mytype.olebaglanti;
                komut.ExecuteNonQuery();
            }
            catch (Exception ee)
            {
                messageboxlarım.hata_mesaj(ee.Message.ToString(), "Ole Db Komut Komut Çalıştır Hata.");
            }
        }

        /// <summary>
        /// Same as olekomutcalistir_komutnesne, but returns true on success and false on any
        /// exception, so the caller can react. Mesajgoster only decides whether the error is also
        /// shown.
        /// </summary>
        public static bool olekomutcalistir_komutnesne_durum(OleDbCommand komut, bool Mesajgoster)
        {
            if (mytype.olebaglanti.State.ToString() == "Closed")
            {
                mytype.olebaglanti.Open();
            }
            try
            {
                komut.Connection = mytype.olebaglanti;
                komut.ExecuteNonQuery();
                return true;
            }
            catch (Exception ee)
            {
                if (Mesajgoster)
                {
                    messageboxlarım.hata_mesaj(ee.Message.ToString(), "Ole Db Komut Komut Çalıştır Hata.");
                }

                return false;
            }
        }
    }
}
