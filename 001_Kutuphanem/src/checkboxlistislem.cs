/*
 * Fills WinForms CheckedListBox controls from SQL Server or OLE DB queries and turns the checked
 * items back into delimited strings. The fill methods run on the shared connections
 * mytype.SqlBaglanti_S and mytype.olebaglanti, opening them first when their state is Closed. The
 * reader-based methods add one unchecked item per non-null value in the first column. The
 * adapter-based methods take the item text from column 0 and a check state from column 1. The
 * string methods read CheckedItems in list order, so the output follows the order of the items in
 * the control.
 */
using System;
using System.Text;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data;//datatable
using System.Windows.Forms;

namespace Kutuphanem
{
    public class checkboxlistislem
    {
        #region checklistbox_sqldoldur_isim

        /// <summary>
        /// bu metotdaki fonk sadece bir sutun  alır mesela isim yada sadece yurtici stoğu gibi tek bir sutunu alır eğer isim karşısında durumda istiyorsanız listview methodunu kullanınız...
        /// </summary>
        public static void checklistbox_sqldoldur_isim(CheckedListBox checklistb, string sqlcumle)
        {
            // Only the Closed state triggers Open; a connection in any other state is used as
            // found.
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed") mytype.SqlBaglanti_S.Open();
            SqlDataReader rdr;

            SqlCommand sqlcomannd = new SqlCommand(sqlcumle, mytype.SqlBaglanti_S);
            try
            {

                // CloseConnection makes rdr.Close() also close the shared connection, so the next
                // caller reopens it through the Closed check.
                rdr = sqlcomannd.ExecuteReader(CommandBehavior.CloseConnection);

                while (rdr.Read())
                {
                    try
                    {
                        // A non-null value that GetString cannot return (for example a numeric
                        // column) throws here, and the empty catch skips just that row while the
                        // loop continues.
                        if (rdr.IsDBNull(0) == false) checklistb.Items.Add(rdr.GetString(0));
                    }
                    catch (Exception)
                    {
                    }
                }

                rdr.Close();
            }
            catch (Exception HATAAAAA)
            {
                // A failing query or open reader ends up here; items added before the failure stay
                // in the list.
                MessageBox.Show(HATAAAAA.Message);
            }

        }

        /// <summary>
        /// tek tablodan isim ve 1,0 durumunu filtreli yada filtresiz doldur sqland
        /// </summary>
        
        public static void checklistbox_sqldoldur_birtablo_isim_durum(CheckedListBox checkedlistb, string sqlisimalanı, string sqldurumalanı,string Tablo, string sqlfiltre)
        {
            

            string sqlsorgu;

            if (mytype.SqlBaglanti_S.State.ToString() == "Closed") mytype.SqlBaglanti_S.Open();
            // With an empty filter no Where clause is added, e.g. "Ad", "Aktif", "Kitap", "" gives
            // "Select Ad,Aktif From Kitap"; a filter of "Id>5" appends " Where Id>5".
            if (sqlfiltre == "") 
            {sqlsorgu = "Select " + sqlisimalanı + "," + sqldurumalanı + " From " + Tablo;}
            else
            {
                sqlsorgu = "Select " + sqlisimalanı + "," + sqldurumalanı + " From " + Tablo + " Where " + sqlfiltre;}

            SqlDataAdapter DATAADPTER = new SqlDataAdapter(sqlsorgu, mytype.SqlBaglanti_S);
                DataSet dts = new DataSet();
                try 
                {
                    dts.Tables[0].Clear();
                }
                catch { }
                // The connection was opened above, and Fill leaves an already-open connection open
                // after it runs.
                DATAADPTER.Fill(dts);


                 for (int i = 0; i <= dts.Tables[0].Rows.Count - 1; i++)
                {
                    string guncelleme = dts.Tables[0].Rows[i].ItemArray[1].ToString();
                    bool mydur;
                    // Only a status whose text is exactly "1" checks the item; 0, a null (empty
                    // text) or a boolean ("True") leave it unchecked.
                    if (guncelleme=="1")
                    {mydur = true; }
                    else
                    {mydur = false; }
                    // Items are appended, so calling this twice on the same list adds the rows
                    // again.
                    checkedlistb.Items.Add(dts.Tables[0].Rows[i].ItemArray[0].ToString(), mydur);
                }

        }

        /// <summary>
        /// The caller's query must return the item text in its first column and the 1/0 status in
        /// its second; the rows are handled as in the table-and-filter method above.
        /// </summary>
        public static void checklistbox_sqldoldur_sorgu_isim_durum(CheckedListBox checkedlistb,  string sqlcumle)
        {


            if (mytype.SqlBaglanti_S.State.ToString() == "Closed") mytype.SqlBaglanti_S.Open();
            SqlDataAdapter DATAADPTER = new SqlDataAdapter(sqlcumle, mytype.SqlBaglanti_S);
            DataSet dts = new DataSet();
            try { dts.Tables[0].Clear(); }
            catch { }
            DATAADPTER.Fill(dts);


            for (int i = 0; i <= dts.Tables[0].Rows.Count - 1; i++)
            {
                string guncelleme = dts.Tables[0].Rows[i].ItemArray[1].ToString();
                bool mydur;
                if (guncelleme == "1")
                { mydur = true; }
                else
                { mydur = false; }
                checkedlistb.Items.Add(dts.Tables[0].Rows[i].ItemArray[0].ToString(), mydur);
            }

        }

        #endregion checklistbox_sqldoldur_isim

        //*************************
        #region checklistbox_oledoldur_isim


        public static void checklistbox_oledoldur_isim(CheckedListBox checklistb,string olequerycumle)
        {
            if (mytype.olebaglanti.State.ToString() == "Closed") mytype.olebaglanti.Open();
            OleDbDataReader myrdr = null;

            OleDbCommand oledbcommannd = new OleDbCommand(olequerycumle, mytype.olebaglanti);
            try
            {

                // As in the SQL reader method, closing this reader also closes mytype.olebaglanti.
                myrdr = oledbcommannd.ExecuteReader(CommandBehavior.CloseConnection);

                while (myrdr.Read())
                {
                    
                        // There is no per-row catch here, so a value GetString cannot read stops
                        // the loop and goes to the outer catch.
                        if (myrdr.IsDBNull(0) == false) checklistb.Items.Add(myrdr.GetString(0));
                    
                }

                myrdr.Close();
            }
            catch (Exception HATAAAAA)
            {
                // Closes the reader if it was opened, which also closes the connection, before the
                // message is shown.
                if (myrdr != null) myrdr.Close();
                MessageBox.Show(HATAAAAA.Message);
            }
        }

        /// <summary>
        /// tek tablodan isim ve 1,0 durumunu filtreli yada filtresiz doldur
        /// </summary>
      
        public static void checklistbox_oledoldur_birtablo_isim_durum(CheckedListBox checkedlistb, string oleisimalanı, string oledurumalanı, string Tablo, string olefiltre)
        {


            string oleodbsorgu;

            if (mytype.olebaglanti.State.ToString() == "Closed") mytype.olebaglanti.Open();
            // Builds the same Select/From/optional Where text as the SQL version, for the OLE DB
            // connection.
            if (olefiltre == "")
            { oleodbsorgu = "Select " + oleisimalanı + "," + oledurumalanı + " From " + Tablo; }
            else
            {
                oleodbsorgu = "Select " + oleisimalanı + "," + oledurumalanı + " From " + Tablo + " Where " + olefiltre;
            }

            OleDbDataAdapter mynewadpter = new OleDbDataAdapter(oleodbsorgu, mytype.olebaglanti);
            DataSet dts = new DataSet();
            try
            {
                dts.Tables[0].Clear();
            }
            catch { }
            mynewadpter.Fill(dts);


            for (int i = 0; i <= dts.Tables[0].Rows.Count - 1; i++)
            {
                string guncelleme = dts.Tables[0].Rows[i].ItemArray[1].ToString();
                bool mydur;
                if (guncelleme == "1")
                { mydur = true; }
                else
                { mydur = false; }
                checkedlistb.Items.Add(dts.Tables[0].Rows[i].ItemArray[0].ToString(), mydur);
            }

        }

        /// <summary>
        /// OLE DB counterpart of checklistbox_sqldoldur_sorgu_isim_durum: column 0 is the text and
        /// column 1 the 1/0 status.
        /// </summary>
        public static void checklistbox_oledoldur_sorgu_isim_durum(CheckedListBox checkedlistb, string olequerycumle)
        {


            if (mytype.olebaglanti.State.ToString() == "Closed") mytype.olebaglanti.Open();
            OleDbDataAdapter mynewadpter = new OleDbDataAdapter(olequerycumle, mytype.olebaglanti);
            DataSet dts = new DataSet();
            try { dts.Tables[0].Clear(); }
            catch { }
            mynewadpter.Fill(dts);


            for (int i = 0; i <= dts.Tables[0].Rows.Count - 1; i++)
            {
                string guncelleme = dts.Tables[0].Rows[i].ItemArray[1].ToString();
                bool mydur;
                if (guncelleme == "1")
                { mydur = true; }
                else
                { mydur = false; }
                checkedlistb.Items.Add(dts.Tables[0].Rows[i].ItemArray[0].ToString(), mydur);
            }

        }

        #endregion checklistbox_oledoldur_isim

        //****************************
        #region checklistbox_icindekileri_sınıflandır

        /// <summary>
        /// checklist in içindeki itemlerin tekli seçişini method yaparak string e dönüştürüyor
        /// </summary>
        public static string checklistbox_icindekileri_stringe_donustur(CheckedListBox checklist, string ayrac)
        {
            string sonuc = "";

            // Each checked item is prefixed with the separator, and the leading copy is cut off
            // after the loop, e.g. "A","B" with "," gives ",A,B" and then "A,B".
            for (int i = 0; i <= checklist.CheckedItems.Count - 1; i++)
            {

                sonuc = sonuc + ayrac + checklist.CheckedItems[i].ToString();

            }
            // With no checked items sonuc stays empty, and this returns "" instead of calling
            // Substring.
            int ayrac_uzunlugu = ayrac.Length;
            // Nothing checked gives an empty string.
            return sonuc == "" ? "" : sonuc.Substring(ayrac_uzunlugu);
        }




        /// <summary>
        /// seçim ısareti olan checklist item yazısının sadece belirlediğiniz karakter e kadar okuyor
        /// </summary>
        public static string checklistbox_icindekileri_stringe_donustur_bellikarakterekadar(CheckedListBox checklist, string ayrac, string ic_karakter)
        { try
            {
                string sonuc = "";
                for (int i = 0; i <=checklist.CheckedItems.Count-1; i++)
                {

                    // Convert.ToChar requires ic_karakter to be exactly one character; any other
                    // length throws, and the catch turns that into null.
                    sonuc = sonuc + ayrac +stringislem.karekterekadar(checklist.CheckedItems[i].ToString(), Convert.ToChar(ic_karakter)) ;

                }
                int ayrac_uzunlugu = ayrac.Length;
                // Unlike the method above, an empty result is not guarded: with nothing checked
                // and a non-empty separator, Substring throws and the method returns null.
                return sonuc.Substring(ayrac_uzunlugu);
        }
        catch { return null; }
        }



        /// <summary>
        /// seçim ısareti olan checklist item yazısının sadece belirlediğiniz karakter e kadar okuyor
        /// </summary>
        public static string checklistbox_icindekileri_stringe_donustur_bellikarakterekadar_kapsamsorguayracli(CheckedListBox checklist, string ayrac, string ic_karakter, string kapsam_ayraci)
        { try
            {
                string sonuc = "";
                for (int i = 0; i <= checklist.CheckedItems.Count - 1; i++)
                {

                    // Each piece is wrapped in kapsam_ayraci before joining, e.g. pieces P1 and P2
                    // with "," and "'" give "'P1','P2'".
                    sonuc = sonuc + ayrac + kapsam_ayraci + stringislem.karekterekadar(checklist.CheckedItems[i].ToString(), Convert.ToChar(ic_karakter)) + kapsam_ayraci;

                }
                int ayrac_uzunlugu = ayrac.Length;
                return sonuc.Substring(ayrac_uzunlugu);
            }
        catch{return null;}
        }


     
        #endregion checklistbox_icindekileri_sınıflandır

        /// <summary>
        /// Sets every item to durum: true checks all items, false clears them all.
        /// </summary>
        public static void check_tumunu_sec_temizle(CheckedListBox checklist,bool durum)
        { 
            if(durum==true)
            {for (int i = 0; i < checklist.Items.Count;i++)
            { checklist.SetItemChecked(i, true); }
            }
            else
            {for (int i = 0; i < checklist.Items.Count;i++)
              {checklist.SetItemChecked(i, false);}
            }
          
        }
    }
}
