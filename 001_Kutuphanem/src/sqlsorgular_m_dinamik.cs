/*
 * Instance helpers that run SELECT queries on SQL Server and return either the first column of
 * every row as a string array, or the first cell as a string. Some methods use the public
 * sqlbaglanti field, which must be assigned before they are called. The others take a connection
 * argument. Queries are assembled from the given column, table and filter text, or passed in
 * whole. Failures come back as an empty array or null instead of exceptions.
 */
using System;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;

namespace Kutuphanem
{
    public class sqlsorgularım_dinamik
    {
        public SqlConnection sqlbaglanti;
        /// <summary>
        /// Returns column 0 of every row as text; a DBNull cell becomes "". For example, rows "A",
        /// NULL, "C" give {"A", "", "C"}. The result is an empty array both when no rows match and
        /// when the query fails.
        /// </summary>
        public string[] sql_arry_getir_seri(string alan, string tablo, string filtre)
        {
            if (sqlbaglanti.State.ToString() == "Closed")
            {
                // Clearing the pool before reopening discards pooled physical connections for this
                // connection string, so the Open gets a new one.
                SqlConnection.ClearPool(sqlbaglanti);
                sqlbaglanti.Open();
            }


            string sorgu;
            if (filtre == "")
            {
                sorgu = "Select " + alan + " From " + tablo;
            }
            else
            {
                sorgu = "Select " + alan + " From " + tablo + " Where " + filtre;
            }

            SqlDataAdapter da = new SqlDataAdapter(sorgu, sqlbaglanti);
            DataSet ds = new DataSet();
            try
            {
                // A new DataSet has no tables, so this always throws and is ignored.
                ds.Tables[0].Clear();
            }
            catch
            {
            }
            try
            {
                // On failure the connection is closed and da set to null; the Dispose in finally
                // then throws on null and is ignored. The DataSet stays without tables, which
                // sends the code below to the empty-array return.
                da.Fill(ds);
            }
            catch
            {
                da = null;
                sqlbaglanti.Close();
            }
            finally
            {
                try
                {
                    da.Dispose();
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
                    dizi[i] = Convert.ToString(ds.Tables[0].Rows[i].ItemArray[0]);
                }
                ds = null;
                da = null;
                return dizi;
            }
            catch
            {
                return new string[0];
            }


        }

        /// <summary>
        /// Same as sql_arry_getir_seri, but runs on the connection passed in instead of the
        /// sqlbaglanti field.
        /// </summary>
        public string[] sql_arry_getir_seri_sqlbaglanti(SqlConnection baglanti, string alan, string tablo, string filtre)
        {
            if (baglanti.State.ToString() == "Closed")
            {
                SqlConnection.ClearPool(baglanti);
                baglanti.Open();
            }


            string sorgu;
            if (filtre == "")
            {
                sorgu = "Select " + alan + " From " + tablo;
            }
            else
            {
                sorgu = "Select " + alan + " From " + tablo + " Where " + filtre;
            }

            SqlDataAdapter da = new SqlDataAdapter(sorgu, baglanti);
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
                da.Fill(ds);
            }
            catch
            {
                da = null;
                baglanti.Close();
            }
            finally
            {
                try
                {
                    da.Dispose();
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
                    dizi[i] = Convert.ToString(ds.Tables[0].Rows[i].ItemArray[0]);
                }
                ds = null;
                da = null;
                return dizi;
            }
            catch
            {
                return new string[0];
            }


        }

        /// <summary>
        /// Returns the first cell of the first row as text, or null on error. An empty result also
        /// counts as an error, since GetValue fails after Read finds no row. A NULL cell returns
        /// "". The connection is closed on both paths.
        /// </summary>
        public string sqloku_sorgu_connnesne(string sorgu, SqlConnection sqlconnesne, bool hata_goster)
        {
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
                SqlDataReader dr = komut.ExecuteReader();
                dr.Read();
                string cikti = dr.GetValue(0).ToString();
                try
                {
                    dr.Dispose();
                    dr = null;
                }
                catch
                {
                }
                sqlconnesne.Close();
                return cikti;
            }
            catch (Exception hata)
            {
                sqlconnesne.Close();
                if (hata_goster)
                {
                    MessageBox.Show(hata.Message.ToString());
                }
                return null;
            }
        }
        /// <summary>
        /// Same read as sqloku_sorgu_connnesne but on sqlbaglanti, without clearing the pool, and
        /// leaving the connection open. Only the reader is closed, in finally, so the connection
        /// can be reused by the next call.
        /// </summary>
        public string sqloku_sorgu(string sorgu, bool hata_goster)
        {
            if (sqlbaglanti.State.ToString() == "Closed")
            {
                sqlbaglanti.Open();
            }
            SqlCommand komut = new SqlCommand();
            komut.Connection = sqlbaglanti;
            komut.CommandText = sorgu;
            SqlDataReader dr = null;
            try
            {
                dr = komut.ExecuteReader();
                dr.Read();
                string cikti = dr.GetValue(0).ToString();
                return cikti;
            }
            catch (Exception hata)
            {
                if (hata_goster)
                {
                    MessageBox.Show(hata.Message.ToString());
                }
                return null;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
        }
    }
}
