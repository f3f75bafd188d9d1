/*
 * Loads an image stored in a SQL Server column into a WinForms PictureBox through the shared
 * connection mytype.SqlBaglanti_S, decoding the first row's bytes with System.Drawing.
 */
using System.Data.SqlClient;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace Kutuphanem
{
    public class picturebox_islemleri
    {

        /// <summary>
        /// alan must be one plain column name, because it is used both in the SELECT and as the
        /// reader column key. filtre is appended verbatim after WHERE, and an empty filtre reads
        /// the whole table but uses only the first row.
        /// </summary>
        public static void sql_den_pictureboxa_oku(System.Windows.Forms.PictureBox pictureboxum, string alan, string tablo, string filtre)
        {
            if (mytype.SqlBaglanti_S.State.ToString() == "Closed")
            {
                mytype.SqlBaglanti_S.Open();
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

            SqlCommand komut = new SqlCommand(sorgu, mytype.SqlBaglanti_S);
            SqlDataReader dr = komut.ExecuteReader();
            dr.Read();
            try
            {




                byte[] imgarray = (byte[])dr[alan];
                MemoryStream ms = new MemoryStream(imgarray);

                // The MemoryStream is deliberately not disposed: GDI+ needs the stream kept open
                // for as long as an image loaded with Image.FromStream is used.
                System.Drawing.Image returnImage = System.Drawing.Image.FromStream(ms);


                // On success the reader is closed but the shared connection stays open; the
                // failure path below closes it instead.
                pictureboxum.Image = returnImage; dr.Close();
            }
            catch
            {
                // No row, no image or no valid image: the box is left empty.
                pictureboxum.Image = null;
                dr = null;
                mytype.SqlBaglanti_S.Close();
            }
        }
    }
}
