/*
 * Downloads a daily exchange-rate XML file from the address in TcmbAdresi, either today's file or
 * the one for a given date, and reshapes it into a table of code, name, buying rate and selling
 * rate. Both methods read the file into a DataSet and copy fields by position from its second
 * table, skipping rows whose first field is empty. A download or parse failure returns an empty
 * table with no columns. Today's rates then always show an error box, while the dated version
 * shows one only when mesajgoster is true.
 */
using System;
using System.Data;
using System.Xml;
namespace Kutuphanem
{
    public class dovizislemleri
    {
        // The bank's rate files are read from here; both addresses below are built from it.
        public static string TcmbAdresi = "https://www.tcmb.gov.tr/kurlar/";
        public static DataTable GuncelTcmbDovizKurlari()
        {

            DataSet DS = new DataSet();
            DataTable tablom = new DataTable();

            try
            {
                XmlTextReader Reader = new XmlTextReader
                (TcmbAdresi + "today.xml");
                // With XmlResolver cleared, the reader does not fetch external DTDs or entities
                // the file refers to.
                Reader.XmlResolver = null;
                DS.ReadXml(Reader);
                Reader.Close();
            }
            catch (Exception ex)
            {
                messageboxlarım.hata_mesaj(ex.Message, "Bağlantı Hatası!");
                return tablom;
            }
            // kodu and adi are added without a type and so are string columns, while alis and
            // satis hold doubles.
            tablom.Columns.Add("kodu");
            tablom.Columns.Add("adi");
            tablom.Columns.Add("alis", System.Type.GetType("System.Double"));
            tablom.Columns.Add("satis", System.Type.GetType("System.Double"));
            // Tables[1] is the second table ReadXml infers from the file. Fields are read by
            // ordinal, so the mapping below depends on the order of elements and attributes in the
            // file.
            for (int i = 0; i < DS.Tables[1].Rows.Count; i++)
            {
                if (DS.Tables[1].Rows[i][0].ToString() != "")
                {
                    tablom.Rows.Add();

                    tablom.Rows[tablom.Rows.Count - 1][0] = DS.Tables[1].Rows[i][10];
                    tablom.Rows[tablom.Rows.Count - 1][1] = DS.Tables[1].Rows[i][1];
                    try
                    {
                        tablom.Rows[tablom.Rows.Count - 1][2] = Convert.ToDouble(stringislem.noktalıdoublevirguldonustur(DS.Tables[1].Rows[i][4].ToString()));
                    }
                    catch { }
                    try
                    {
                        tablom.Rows[tablom.Rows.Count - 1][3] = Convert.ToDouble(stringislem.noktalıdoublevirguldonustur(DS.Tables[1].Rows[i][3].ToString()));
                    }
                    catch { }
                }
            }
            return tablom;

        }
        public static DataTable BelirliTarihTcmbDovizKurlari(int day, int mount, int year, bool mesajgoster)
        {
            // Right("0" + x, 2) pads to two digits: day 5 becomes 05 and day 15 stays 15. The year
            // is padded to four digits the same way.
            string xmon = Microsoft.VisualBasic.Strings.Right("0" + mount.ToString(), 2);
            string xDay = Microsoft.VisualBasic.Strings.Right("0" + day.ToString(), 2);
            string xYear = Microsoft.VisualBasic.Strings.Right("000" + year.ToString(), 4);
            DataSet DS = new DataSet();
            DataTable tablom = new DataTable();
            try
            {
                XmlTextReader Reader = new XmlTextReader
                (TcmbAdresi + xYear + xmon + "/" + xDay + xmon + xYear + ".xml");
                Reader.XmlResolver = null;
                DS.ReadXml(Reader);
                Reader.Close();
            }
            catch (Exception ex) { if (mesajgoster) { messageboxlarım.hata_mesaj(xDay + " / " + xmon + " / " + xYear + " Tarihli Kur Bulunamadı. \n " + ex.Message, "Bağlantı Hatası Kur Bulunamadı!"); } return tablom; }
            tablom.Columns.Add("kodu");
            tablom.Columns.Add("adi");
            tablom.Columns.Add("alis", System.Type.GetType("System.Double"));
            tablom.Columns.Add("satis", System.Type.GetType("System.Double"));
            for (int i = 0; i < DS.Tables[1].Rows.Count; i++)
            {
                if (DS.Tables[1].Rows[i][0].ToString() != "")
                {
                    tablom.Rows.Add();

                    // This uses the same field mapping as GuncelTcmbDovizKurlari, so the two loops
                    // must be changed together.
                    tablom.Rows[tablom.Rows.Count - 1][0] = DS.Tables[1].Rows[i][10];
                    tablom.Rows[tablom.Rows.Count - 1][1] = DS.Tables[1].Rows[i][1];
                    try
                    {
                        tablom.Rows[tablom.Rows.Count - 1][2] = Convert.ToDouble(stringislem.noktalıdoublevirguldonustur(DS.Tables[1].Rows[i][4].ToString()));
                    }
                    catch { }
                    try
                    {
                        tablom.Rows[tablom.Rows.Count - 1][3] = Convert.ToDouble(stringislem.noktalıdoublevirguldonustur(DS.Tables[1].Rows[i][3].ToString()));
                    }
                    catch { }
                }
            }
            return tablom;

        }
    }
}
