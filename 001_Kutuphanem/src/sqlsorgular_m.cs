/*
 * Static helpers build SQL text from column, table and filter fragments supplied by the caller,
 * run it through SqlClient, and return existence flags, single values, string arrays, identity
 * values or image bytes. Most methods use the shared connection mytype.SqlBaglanti_S, open it only
 * when its State reads "Closed", and otherwise reuse it as it is; overloads that take a
 * SqlConnection, and sometimes a SqlTransaction, do the same on the caller's connection. Because
 * the connection is shared, each reader has to be closed before the next command runs on it. A few
 * methods close the whole connection afterwards, so the next call reopens it. Most errors are
 * caught, optionally shown in a MessageBox, and turned into false, an empty string, null or a
 * partly filled result.
 */
namespace Kutuphanem
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlServerCe;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// The class holds no state of its own apart from the shared connection it opens and closes;
    /// every member is static and is called directly.
    /// </summary>
    public class sqlsorgularım
    {
        /// <summary>
        /// Reports whether the query returns at least one row. For example, alan "Id", tablo
        /// "Kitap" and filtre "Sayfa &gt; 100" build "Select Id From Kitap Where Sayfa &gt; 100".
        /// An empty filtre drops the Where clause, so the answer becomes whether the table has any
        /// row at all. A query error shows its message and yields false, the same result as no
        /// rows.
        /// </summary>
        public static bool kayıtkont(string alan, string tablo, string filtre)
        {
            bool kayitvar;
            // Only the "Closed" state triggers Open; an open connection is reused as is, and any
            // other state goes straight on to the command.
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            SqlCommand komut = new SqlCommand();
            komut.Connection = mytype.SqlBaglanti_S;
            if (filtre == "")
            {
                komut.CommandText = "Select " + alan + " From " + tablo;
            }
            else
            {
                komut.CommandText = "Select " + alan + " From " + tablo + " Where " + filtre;
            }
            try
            {
                SqlDataReader reader = komut.ExecuteReader();
                // Read moves to the first row, but HasRows alone decides the result, so the row's
                // contents are never looked at.
                reader.Read();
                if (reader.HasRows)
                {
                    // The reader is closed on both branches because a SqlConnection carries only
                    // one open reader unless multiple active result sets are enabled, and the next
                    // command on the shared connection would fail otherwise.
                    reader.Close();
                    kayitvar = true;
                }
                else
                {
                    reader.Close();
                    kayitvar = false;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message.ToString());
                kayitvar = false;
            }
            return kayitvar;
        }

        /// <summary>
        /// Runs the same existence test on a prepared command, so callers can pass parameters
        /// instead of a filter string. The command's own Connection is overwritten with the shared
        /// one.
        /// </summary>
        public static bool kayıtkont_komut_nesne(SqlCommand komut, bool mesajgoster)
        {
            bool kayitvar;
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            komut.Connection = mytype.SqlBaglanti_S;
            try
            {
                SqlDataReader reader = komut.ExecuteReader();
                reader.Read();
                if (reader.HasRows)
                {
                    reader.Close();
                    kayitvar = true;
                }
                else
                {
                    reader.Close();
                    kayitvar = false;
                }
            }
            catch (Exception exception)
            {
                // On failure the shared connection is closed before the optional message, so the
                // next helper call starts by reopening it.
                mytype.SqlBaglanti_S.Close();
                if (mesajgoster)
                {
                    MessageBox.Show(exception.Message.ToString());
                }
                kayitvar = false;
            }
            return kayitvar;
        }

        /// <summary>
        /// Runs the existence test on a caller-supplied connection with no try block, so query
        /// errors reach the caller as exceptions. The connection is left open afterwards.
        /// </summary>
        public static bool kayıtkont_sqlbalanti(string alan, string tablo, string filtre, SqlConnection sqlbaglanti)
        {
            if (sqlbaglanti.State.ToString() == "Closed")
            {
                sqlbaglanti.Open();
            }
            SqlCommand komut = new SqlCommand();
            komut.Connection = sqlbaglanti;
            if (filtre == "")
            {
                komut.CommandText = "Select " + alan + " From " + tablo;
            }
            else
            {
                komut.CommandText = "Select " + alan + " From " + tablo + " Where " + filtre;
            }
            SqlDataReader reader = komut.ExecuteReader();
            reader.Read();
            if (reader.HasRows)
            {
                reader.Close();
                return true;
            }
            reader.Close();
            return false;
        }

        public static bool kayıtkont_connnes_trans(string alan, string tablo, string filtre, SqlConnection sqlbaglanti, SqlTransaction transact)
        {
            bool kayitvar;
            if (sqlbaglanti.State.ToString() == "Closed")
            {
                sqlbaglanti.Open();
            }
            SqlCommand komut = new SqlCommand();
            komut.Connection = sqlbaglanti;
            // The command has to carry the transaction: SqlClient refuses to run a command on a
            // connection with a pending local transaction unless Transaction is set to it.
            komut.Transaction = transact;
            if (filtre == "")
            {
                komut.CommandText = "Select " + alan + " From " + tablo;
            }
            else
            {
                komut.CommandText = "Select " + alan + " From " + tablo + " Where " + filtre;
            }
            try
            {
                SqlDataReader reader = komut.ExecuteReader();
                reader.Read();
                if (reader.HasRows)
                {
                    reader.Close();
                    kayitvar = true;
                }
                else
                {
                    reader.Close();
                    kayitvar = false;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message.ToString());
                kayitvar = false;
            }
            return kayitvar;
        }

        /// <summary>
        /// Builds "INSERT INTO tablo (alanlar) VALUES( değerler )". değerler must already be SQL
        /// literals in the same order as alanlar, quoted where needed; for example, alanlar
        /// "Ad,Sayfa" pairs with değerler "'X',120". Errors are swallowed unless mesajgoster is
        /// true, and the caller gets no indication of whether the row was added.
        /// </summary>
        public static void sqlinsert(string tablo, string alanlar, string değerler, bool mesajgoster)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            try
            {
                SqlCommand komut = new SqlCommand();
                komut.Connection = mytype.SqlBaglanti_S;
                komut.CommandText = "INSERT INTO " + tablo + " (" + alanlar + ") VALUES( " + değerler + " )";
                komut.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                if (mesajgoster)
                {
                    MessageBox.Show(exception.Message.ToString());
                }
            }
        }

        /// <summary>
        /// Runs any non-query statement and reports success as a bool. Unlike sqlkomutcalistir, it
        /// leaves the shared connection open.
        /// </summary>
        public static bool sqlKomutCalistir_DurumGetir(string sorgu, bool hata_goster)
        {
            bool basarili;
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            SqlCommand komut = new SqlCommand();
            komut.Connection = mytype.SqlBaglanti_S;
            komut.CommandText = sorgu;
            try
            {
                komut.ExecuteNonQuery();
                basarili = true;
            }
            catch (Exception exception)
            {
                komut = null;
                if (hata_goster)
                {
                    MessageBox.Show(exception.Message.ToString());
                }
                basarili = false;
            }
            finally
            {
                // On the failure path komut has been set to null, so Dispose throws
                // NullReferenceException and this empty catch absorbs it; on success the command
                // is disposed normally.
                try
                {
                    komut.Dispose();
                }
                catch
                {
                }
            }
            return basarili;
        }

        /// <summary>
        /// Executes a prepared command on the shared connection without reporting the outcome;
        /// errors disappear unless mesajgoster is set.
        /// </summary>
        public static void sqlkomutcalistir_komut_nesne(SqlCommand komut, bool mesajgoster)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            try
            {
                komut.Connection = mytype.SqlBaglanti_S;
                komut.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                if (mesajgoster)
                {
                    MessageBox.Show(exception.Message.ToString());
                }
            }
        }

        /// <summary>
        /// Same as sqlkomutcalistir_komut_nesne, but returns true after ExecuteNonQuery and false
        /// on any exception, including one raised while assigning the connection.
        /// </summary>
        public static bool sqlkomutcalistir_komut_nesne_islem_durumu(SqlCommand komut, bool mesajgoster)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            try
            {
                komut.Connection = mytype.SqlBaglanti_S;
                komut.ExecuteNonQuery();
                return true;
            }
            catch (Exception exception)
            {
                if (mesajgoster)
                {
                    MessageBox.Show(exception.Message.ToString());
                }
                return false;
            }
        }

        /// <summary>
        /// Runs a prepared INSERT and returns the identity value it created, as text. For example,
        /// a new row with identity 42 yields "42".
        /// </summary>
        public static string sqlkomutcalistir_komut_nesne_ScopeIdentiy(SqlCommand komut, bool mesajgoster)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            try
            {
                komut.Connection = mytype.SqlBaglanti_S;
                // The SELECT is appended to the command object itself, so running the same
                // SqlCommand twice appends it a second time. SCOPE_IDENTITY() only sees identities
                // created in this batch's scope.
                komut.CommandText += "; SELECT SCOPE_IDENTITY() AS SONID";
                return komut.ExecuteScalar().ToString();
            }
            catch (Exception exception)
            {
                if (mesajgoster)
                {
                    MessageBox.Show(exception.Message.ToString());
                }
                // An empty string marks failure. A batch that inserts no identity row also
                // produces an empty string: SCOPE_IDENTITY() returns NULL there, and DBNull
                // converts to an empty string.
                return "";
            }
        }

        /// <summary>
        /// Retrieves the identity the same way but without a try block, so a failed insert reaches
        /// the caller as an exception instead of an empty string.
        /// </summary>
        public static string sqlkomutcalistir_komut_nesne_ScopeIdentiyNonTry(SqlCommand komut)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            komut.Connection = mytype.SqlBaglanti_S;
            komut.CommandText += "; SELECT SCOPE_IDENTITY() AS SONID";
            return komut.ExecuteScalar().ToString();
        }

        /// <summary>
        /// Deletes the rows that match filtre; an empty filtre produces "DELETE FROM tablo" and
        /// removes every row of the table.
        /// </summary>
        public static void sqldelete(string tablo, string filtre, bool mesajgoster)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            try
            {
                if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
                {
                    mytype.SqlBaglanti_S.Open();
                }
                SqlCommand komut = new SqlCommand();
                komut.Connection = mytype.SqlBaglanti_S;
                if (filtre == "")
                {
                    komut.CommandText = "DELETE FROM " + tablo;
                }
                else
                {
                    komut.CommandText = "DELETE FROM " + tablo + " WHERE " + filtre + " ";
                }
                komut.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                if (mesajgoster)
                {
                    MessageBox.Show(exception.Message.ToString());
                }
            }
        }

        /// <summary>
        /// Reads the first row into an array of alansayisi strings, one per selected column in
        /// order. For example, alan "Ad,Yazar,Sayfa" with alansayisi 3 gives those three values of
        /// the first row. NULL columns become empty strings, because DBNull converts to an empty
        /// string.
        /// </summary>
        public static string[] sql_arry_getir_parelel(string alan, string tablo, string filtre, int alansayisi, bool mesaj_goster)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            SqlCommand komut = new SqlCommand();
            komut.Connection = mytype.SqlBaglanti_S;
            string[] dizi = new string[alansayisi];
            if (filtre == "")
            {
                komut.CommandText = "Select " + alan + " From " + tablo;
            }
            else
            {
                komut.CommandText = "Select " + alan + " From " + tablo + " Where " + filtre;
            }
            try
            {
                SqlDataReader reader = komut.ExecuteReader();
                reader.Read();
                // If no row matches, or alansayisi is larger than the number of selected columns,
                // GetValue throws. The catch then closes the shared connection, and the array is
                // returned with its unfilled slots null.
                for (int i = 0; i < alansayisi; i++)
                {
                    dizi[i] = reader.GetValue(i).ToString();
                }
                reader.Close();
            }
            catch (Exception exception)
            {
                mytype.SqlBaglanti_S.Close();
                if (mesaj_goster)
                {
                    MessageBox.Show(exception.Message.ToString());
                }
            }
            return dizi;
        }

        /// <summary>
        /// Returns the first column of every row the query yields, in result order; for example,
        /// "Select Ad From Kitap" over three rows gives a three-element array. Unlike the
        /// reader-based methods, it buffers the whole result in a DataSet.
        /// </summary>
        public static string[] sql_arry_getir_seri(string alan, string tablo, string filtre)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            SqlDataAdapter adapter = new SqlDataAdapter((filtre == "") ? ("Select " + alan + " From " + tablo) : ("Select " + alan + " From " + tablo + " Where " + filtre), mytype.SqlBaglanti_S);
            DataSet ds = new DataSet();
            try
            {
                ds.Tables[0].Clear();
            }
            catch
            {
            }
            try
            {
                try
                {
                    // Fill closes the connection afterwards only if it had to open it; here the
                    // connection is already open, so it stays open after Fill.
                    adapter.Fill(ds);
                }
                catch
                {
                    adapter = null;
                    mytype.SqlBaglanti_S.Close();
                }
            }
            finally
            {
                adapter.Dispose();
            }
            // For a query that succeeds with no rows, Fill still adds the table, so zero rows
            // produce an empty array.
            int satirsayisi = ds.Tables[0].Rows.Count;
            string[] dizi = new string[satirsayisi];
            for (int i = 0; i <= (satirsayisi - 1); i++)
            {
                dizi[i] = ds.Tables[0].Rows[i].ItemArray[0].ToString();
            }
            ds = null;
            adapter = null;
            return dizi;
        }

        /// <summary>
        /// Does the same column-to-array read on a caller-supplied connection. Failures after the
        /// connection opens end in a result, not an exception: a failed Fill leaves the DataSet
        /// with no table, the lookup of Tables[0] throws, and the last catch returns an empty
        /// array.
        /// </summary>
        public static string[] sql_arry_getir_seri_sqlbaglanti(SqlConnection baglanti, string alan, string tablo, string filtre)
        {
            if (baglanti.State.ToString() == "Closed")
            {
                // ClearPool discards the pooled physical connections for this connection string,
                // so the following Open establishes a new one.
                SqlConnection.ClearPool(baglanti);
                baglanti.Open();
            }
            string sorgu = (filtre == "") ? ("Select " + alan + " From " + tablo) : ("Select " + alan + " From " + tablo + " Where " + filtre);
            SqlDataAdapter adapter = new SqlDataAdapter(sorgu, baglanti);
            DataSet ds = new DataSet();
            try
            {
                ds.Tables[0].Clear();
            }
            catch
            {
            }
            try
            {
                try
                {
                    adapter.Fill(ds);
                }
                catch
                {
                    adapter = null;
                    baglanti.Close();
                }
            }
            finally
            {
                try
                {
                    adapter.Dispose();
                }
                catch
                {
                }
            }
            try
            {
                int satirsayisi = ds.Tables[0].Rows.Count;
                string[] dizi = new string[satirsayisi];
                for (int i = 0; i <= (satirsayisi - 1); i++)
                {
                    dizi[i] = ds.Tables[0].Rows[i].ItemArray[0].ToString();
                }
                ds = null;
                adapter = null;
                return dizi;
            }
            catch
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Returns the first column of the first row as text, or an empty string for NULL, no row
        /// or any failure; for example, alan "Ad" with filtre "Id=5" reads that row's Ad. If
        /// ExecuteReader fails, reader stays null and the Read below throws. The second catch then
        /// returns "" after closing the shared connection.
        /// </summary>
        public static string sqloku(string alan, string tablo, string filtre)
        {
            SqlDataReader reader;
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            SqlCommand komut = new SqlCommand();
            komut.Connection = mytype.SqlBaglanti_S;
            if (filtre == "")
            {
                komut.CommandText = "Select " + alan + " From " + tablo;
            }
            else
            {
                komut.CommandText = "Select " + alan + " From " + tablo + " Where " + filtre;
            }
            try
            {
                reader = komut.ExecuteReader();
            }
            catch
            {
                reader = null;
                try
                {
                    mytype.SqlBaglanti_S.Close();
                }
                catch
                {
                }
            }
            try
            {
                reader.Read();
                // With no matching row, Read returns false and IsDBNull throws. Control then goes
                // to the catch, which closes the whole shared connection.
                if (reader.IsDBNull(0))
                {
                    reader.Close();
                    return "";
                }
                // This path returns without closing the reader explicitly; the finally disposes
                // it, and disposing closes it before the shared connection is used again.
                return reader.GetValue(0).ToString();
            }
            catch (Exception)
            {
                reader = null;
                mytype.SqlBaglanti_S.Close();
                return "";
            }
            finally
            {
                try
                {
                    // On the failure paths reader is null here, so Dispose throws and the inner
                    // catch absorbs it.
                    reader.Dispose();
                }
                catch
                {
                    reader = null;
                }
                reader = null;
            }
        }

        /// <summary>
        /// Overload of sqloku for a caller-supplied connection, with the same flow; its failure
        /// paths close that connection instead of the shared one.
        /// </summary>
        public static string sqloku(SqlConnection baglanti, string alan, string tablo, string filtre)
        {
            SqlDataReader reader;
            if (baglanti.State.ToString() == "Closed")
            {
                baglanti.Open();
            }
            SqlCommand komut = new SqlCommand();
            komut.Connection = baglanti;
            if (filtre == "")
            {
                komut.CommandText = "Select " + alan + " From " + tablo;
            }
            else
            {
                komut.CommandText = "Select " + alan + " From " + tablo + " Where " + filtre;
            }
            try
            {
                reader = komut.ExecuteReader();
            }
            catch
            {
                reader = null;
                try
                {
                    baglanti.Close();
                }
                catch
                {
                }
            }
            try
            {
                reader.Read();
                if (reader.IsDBNull(0))
                {
                    reader.Close();
                    return "";
                }
                return reader.GetValue(0).ToString();
            }
            catch (Exception)
            {
                reader = null;
                baglanti.Close();
                return "";
            }
            finally
            {
                try
                {
                    reader.Dispose();
                }
                catch
                {
                    reader = null;
                }
                reader = null;
            }
        }

        /// <summary>
        /// Variant of sqloku that returns null, not an empty string, for NULL, no row or any error,
        /// while a stored empty string still comes back as "". Errors are never shown; the shared
        /// connection is closed instead.
        /// </summary>
        public static string sqloku_hata_dondermeyen(string alan, string tablo, string filtre)
        {
            SqlDataReader reader;
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            SqlCommand komut = new SqlCommand();
            komut.Connection = mytype.SqlBaglanti_S;
            if (filtre == "")
            {
                komut.CommandText = "Select " + alan + " From " + tablo;
            }
            else
            {
                komut.CommandText = "Select " + alan + " From " + tablo + " Where " + filtre;
            }
            try
            {
                reader = komut.ExecuteReader();
                reader.Read();
                if (reader.IsDBNull(0))
                {
                    reader.Close();
                    reader.Dispose();
                    return null;
                }
                string cikti = reader.GetValue(0).ToString();
                reader.Close();
                reader.Dispose();
                return cikti;
            }
            catch
            {
                reader = null;
                mytype.SqlBaglanti_S.Close();
                return null;
            }
        }

        /// <summary>
        /// Runs a complete query text and returns its first value as a string; a NULL comes back as
        /// an empty string, because DBNull converts to an empty string. Both paths close the shared
        /// connection, so the next helper call reopens it. Errors return null.
        /// </summary>
        public static string sqloku_sorgu(string sorgu, bool hata_goster)
        {
            SqlDataReader reader;
            string cikti;
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            SqlCommand komut = new SqlCommand();
            komut.Connection = mytype.SqlBaglanti_S;
            komut.CommandText = sorgu;
            try
            {
                reader = komut.ExecuteReader();
                reader.Read();
                cikti = reader.GetValue(0).ToString();
                mytype.SqlBaglanti_S.Close();
                return cikti;
            }
            catch (Exception exception)
            {
                mytype.SqlBaglanti_S.Close();
                if (hata_goster)
                {
                    MessageBox.Show(exception.Message.ToString());
                }
                return null;
            }
        }

        /// <summary>
        /// Reads a single value with a prepared command: null for a NULL value, no matching row or
        /// any error, otherwise the first column as text. The shared connection stays open on every
        /// path.
        /// </summary>
        public static string sqloku_komut_nesne(SqlCommand komut, bool hata_goster)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            komut.Connection = mytype.SqlBaglanti_S;
            // Starts as null so that the catch can tell whether ExecuteReader returned a reader
            // before the failure, and close that reader so the connection can take the next
            // command.
            SqlDataReader reader = null;
            try
            {
                reader = komut.ExecuteReader();
                reader.Read();
                if (reader.IsDBNull(0))
                {
                    reader.Close();
                    reader.Dispose();
                    return null;
                }
                string cikti = reader.GetValue(0).ToString();
                reader.Close();
                reader.Dispose();
                return cikti;
            }
            catch (Exception exception)
            {
                if (hata_goster)
                {
                    MessageBox.Show(exception.Message.ToString());
                }
                if (reader != null) reader.Close();
                reader = null;
                return null;
            }
        }

        /// <summary>
        /// Runs a query on the caller's connection and returns the first value as text, or null on
        /// failure. Once the connection is open, both outcomes close it. As in
        /// sql_arry_getir_seri_sqlbaglanti, a connection found closed has its pool cleared before
        /// it is reopened.
        /// </summary>
        public static string sqloku_sorgu_connnesne(string sorgu, SqlConnection sqlconnesne, bool hata_goster)
        {
            SqlDataReader reader;
            if (sqlconnesne.State.ToString() == "Closed")
            {
                SqlConnection.ClearPool(sqlconnesne);
                sqlconnesne.Open();
            }
            SqlCommand komut = new SqlCommand();
            komut.Connection = sqlconnesne;
            komut.CommandText = sorgu;
            try
            {
                reader = komut.ExecuteReader();
                reader.Read();
                string cikti = reader.GetValue(0).ToString();
                try
                {
                    // The reader is disposed before the connection closes; the nested catch keeps
                    // a dispose failure from discarding the value already read.
                    reader.Dispose();
                    reader = null;
                }
                catch
                {
                }
                sqlconnesne.Close();
                return cikti;
            }
            catch (Exception exception)
            {
                sqlconnesne.Close();
                if (hata_goster)
                {
                    MessageBox.Show(exception.Message.ToString());
                }
                try
                {
                    reader = null;
                    return null;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Reads a single value inside the caller's transaction and leaves the connection open, so
        /// further commands in the same transaction can follow. Errors are always shown and return
        /// null.
        /// </summary>
        public static string sqloku_sorgu_connnes_trans(string sorgu, SqlConnection sqlconnesne, SqlTransaction transact)
        {
            SqlDataReader reader = null;
            string cikti;
            if (sqlconnesne.State.ToString() == "Closed")
            {
                sqlconnesne.Open();
            }
            SqlCommand komut = new SqlCommand();
            komut.Connection = sqlconnesne;
            komut.CommandText = sorgu;
            komut.Transaction = transact;
            try
            {
                reader = komut.ExecuteReader();
                reader.Read();
                cikti = reader.GetValue(0).ToString();
                reader.Close();
                return cikti;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message.ToString());
                return null;
            }
            finally
            {
                // finally closes a reader left open by a failure, so later commands on this
                // connection can run; on success the reader is closed a second time, which
                // SqlDataReader tolerates.
                if (reader != null) reader.Close();
            }
        }

        /// <summary>
        /// Runs a non-query on the shared connection and closes the connection after success.
        /// Errors are always shown, and the connection stays open on that path.
        /// </summary>
        public static void sqlkomutcalistir(string sqlsorgu)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            try
            {
                SqlCommand komut = new SqlCommand();
                komut.Connection = mytype.SqlBaglanti_S;
                komut.CommandText = sqlsorgu;
                komut.ExecuteNonQuery();
                mytype.SqlBaglanti_S.Close();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message.ToString());
            }
        }

        /// <summary>
        /// Same as sqlkomutcalistir, with the error message made optional.
        /// </summary>
        public static void sqlkomutcalistir_hata_kont(string sqlsorgu, bool hata_goster)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            try
            {
                SqlCommand komut = new SqlCommand();
                komut.Connection = mytype.SqlBaglanti_S;
                komut.CommandText = sqlsorgu;
                komut.ExecuteNonQuery();
                mytype.SqlBaglanti_S.Close();
            }
            catch (Exception exception)
            {
                if (hata_goster)
                {
                    MessageBox.Show(exception.Message.ToString());
                }
            }
        }

        /// <summary>
        /// Runs a non-query on a caller-supplied connection and leaves it open. Errors are shown
        /// and swallowed, so the caller gets no indication of failure.
        /// </summary>
        public static void sqlkomutcalistir_sqlbaglanti(string sqlsorgu, SqlConnection sqlbaglanti)
        {
            if (sqlbaglanti.State.ToString() == "Closed")
            {
                sqlbaglanti.Open();
            }
            try
            {
                SqlCommand komut = new SqlCommand();
                komut.Connection = sqlbaglanti;
                komut.CommandText = sqlsorgu;
                komut.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message.ToString());
            }
        }

        /// <summary>
        /// Runs a non-query inside the caller's transaction. Unlike the other runners, it rethrows
        /// after showing the message, so a failed statement stops the caller's sequence of
        /// statements.
        /// </summary>
        public static void sqlkomutcalistir_sqlbaglanti_sqltransc(string sqlsorgu, SqlConnection sqlbaglanti, SqlTransaction transaction)
        {
            if (sqlbaglanti.State.ToString() == "Closed")
            {
                sqlbaglanti.Open();
            }
            try
            {
                SqlCommand komut = new SqlCommand();
                komut.Connection = sqlbaglanti;
                komut.CommandText = sqlsorgu;
                komut.Transaction = transaction;
                komut.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message.ToString());
                // The caller rolls its transaction back.
                throw;
            }
        }

        public static void sql_resim_insert(string tablo, string alan, string değerler, string resimalan, string resimyol)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            try
            {
                FileStream dosya = new FileStream(resimyol, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(dosya);
                // The whole file is read in one call, and its length is cast to int, so the file
                // must be smaller than int.MaxValue bytes.
                byte[] buffer = reader.ReadBytes((int)dosya.Length);
                reader.Close();
                dosya.Close();
                SqlCommand komut = new SqlCommand("INSERT INTO " + tablo + " (" + alan + "," + resimalan + ")  VALUES(" + değerler + ",@img)", mytype.SqlBaglanti_S);
                // The bytes travel as an Image parameter sized to their count, not as text inside
                // the statement.
                komut.Parameters.Add("@img", SqlDbType.Image, buffer.Length).Value = buffer;
                komut.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }


        /// <summary>
        /// Replaces the image column with the file's bytes in every row that matches filtre; an
        /// empty filtre updates every row of the table.
        /// </summary>
        public static void sql_resim_update(string tablo, string alan, string filtre, string resimyol)
        {
            SqlCommand komut;
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            try
            {
                FileStream dosya = new FileStream(resimyol, FileMode.Open, FileAccess.Read);
                BinaryReader reader = new BinaryReader(dosya);
                byte[] buffer = reader.ReadBytes((int)dosya.Length);
                reader.Close();
                dosya.Close();
                if (filtre == "")
                {
                    komut = new SqlCommand("UPDATE " + tablo + " SET " + alan + "=@img", mytype.SqlBaglanti_S);
                }
                else
                {
                    komut = new SqlCommand("UPDATE " + tablo + " SET " + alan + "=@img  where " + filtre, mytype.SqlBaglanti_S);
                }
                komut.Parameters.Add("@img", SqlDbType.Image, buffer.Length).Value = buffer;
                komut.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Returns the bytes stored in column alan of the first matching row. A NULL value fails
        /// the cast and a missing row makes the indexer throw, and both give null. The query itself
        /// runs before the try, so SQL errors propagate to the caller.
        /// </summary>
        public static byte[] sql_resim_oku(string alan, string tablo, string filtre)
        {
            byte[] buffer;
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            string sorgu = (filtre == "") ? ("Select " + alan + " From " + tablo) : ("Select " + alan + " From " + tablo + " Where " + filtre);
            SqlDataReader reader = new SqlCommand(sorgu, mytype.SqlBaglanti_S).ExecuteReader();
            reader.Read();
            try
            {
                // reader[alan] looks the column up by name, so alan must be a single plain column
                // name, not an expression or a list.
                buffer = (byte[])reader[alan];
            }
            catch
            {
                return null;
            }
            finally
            {
                // finally closes the reader on both the value and the null path before anything is
                // returned.
                reader.Close();
            }
            return buffer;
        }

        /// <summary>
        /// Inserts a row with the PictureBox's current image re-encoded as JPEG, so the stored
        /// bytes are JPEG whatever format the image was loaded from. An empty PictureBox makes
        /// Image null and Save throws; that error is shown and swallowed.
        /// </summary>
        public static void sql_resim_insertPictureboxtan(string tablo, string alan, string değerler, string resimalan, PictureBox picturem)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            try
            {
                MemoryStream stream = new MemoryStream();
                picturem.Image.Save(stream, ImageFormat.Jpeg);
                byte[] buffer = stream.ToArray();
                stream.Close();
                SqlCommand komut = new SqlCommand("INSERT INTO " + tablo + " (" + alan + "," + resimalan + ")  VALUES(" + değerler + ",@img)", mytype.SqlBaglanti_S);
                komut.Parameters.Add("@img", SqlDbType.Image, buffer.Length).Value = buffer;
                komut.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Writes the PictureBox's image as JPEG into resimalan for the rows that match
        /// Updatefiltre. Updatefiltre must not be empty: unlike sql_resim_update there is no branch
        /// without WHERE, and an empty filter leaves "WHERE " with nothing after it, which SQL
        /// Server rejects.
        /// </summary>
        public static void sql_resim_UpdatePictureboxtan(string tablo, string resimalan, PictureBox pictureboxum, string Updatefiltre)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            try
            {
                MemoryStream stream = new MemoryStream();
                pictureboxum.Image.Save(stream, ImageFormat.Jpeg);
                byte[] buffer = stream.ToArray();
                stream.Close();
                SqlCommand komut = new SqlCommand("UPDATE  " + tablo + " SET  " + resimalan + "=@img  WHERE " + Updatefiltre, mytype.SqlBaglanti_S);
                komut.Parameters.Add("@img", SqlDbType.Image, buffer.Length).Value = buffer;
                komut.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Loads an image column and decodes it into an Image. A missing or NULL value and bytes
        /// that cannot be decoded each go through the same optional message and return null. Query
        /// errors raised before the first try still throw.
        /// </summary>
        public static Image sql_resim_OkuImage(string alan, string tablo, string filtre, bool mesajgoster)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            string sorgu = (filtre == "") ? ("Select " + alan + " From " + tablo) : ("Select " + alan + " From " + tablo + " Where " + filtre);
            byte[] buffer = null;
            SqlDataReader reader = new SqlCommand(sorgu, mytype.SqlBaglanti_S).ExecuteReader();
            reader.Read();
            try
            {
                buffer = (byte[])reader[alan];
            }
            catch (Exception exception)
            {
                if (mesajgoster)
                {
                    messageboxlarım.hata_mesaj(exception.Message, "Hata Oluştu!");
                }
                return null;
            }
            finally
            {
                // The reader is closed before decoding starts, so the shared connection is free
                // even while the bytes are processed.
                reader.Close();
                reader = null;
            }
            try
            {
                // The MemoryStream is left undisposed: Image.FromStream needs its stream to stay
                // open as long as the Image is used.
                return Image.FromStream(new MemoryStream(buffer));
            }
            catch (Exception exception)
            {
                if (mesajgoster)
                {
                    messageboxlarım.hata_mesaj(exception.Message, "Hata Oluştu!");
                }
                return null;
            }
        }

        /// <summary>
        /// Reads a binary column and writes its bytes to a file named dosyaad inside the folder
        /// dosyayol, the two joined with a backslash. A missing or NULL value returns without
        /// writing anything, optionally with a message. File.Create overwrites an existing file of
        /// the same name.
        /// </summary>
        public static void sql_DosyaDatasiOkuDosyayayaz(string dosyayol, string dosyaad, string alan, string tablo, string filtre, bool mesajgoster)
        {
            byte[] buffer;
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
            }
            string sorgu = (filtre == "") ? ("Select " + alan + " From " + tablo) : ("Select " + alan + " From " + tablo + " Where " + filtre);
            buffer = null;
            SqlDataReader reader =  new SqlCommand(sorgu, mytype.SqlBaglanti_S).ExecuteReader();
            reader.Read();
            try
            {
                buffer = (byte[])reader[alan];
            }
            catch (Exception exception)
            {
                if (mesajgoster)
                {
                    messageboxlarım.hata_mesaj(exception.Message, "Hata Oluştu!");
                }
                return;
            }
            finally
            {
                reader.Close();
                reader = null;
            }
            MemoryStream stream = new MemoryStream(buffer);
            // A zero-length value skips File.Create, so no empty file is produced and an existing
            // file keeps its content.
            if (stream.Length != 0L)
            {
                // The byte count also serves as the file buffer size; the bytes are copied from
                // the MemoryStream into veri and written in a single call.
                using (FileStream dosya = File.Create(dosyayol + @"\" + dosyaad, (int)stream.Length))
                {
                    byte[] veri = new byte[(int)stream.Length];
                    stream.Read(veri, 0, veri.Length);
                    dosya.Write(veri, 0, veri.Length);
                }
            }
        }
    }
}
