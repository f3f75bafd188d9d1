/*
 * Writes text and DataTable contents to files on disk, and reads a whole file back as one string.
 * Each method opens its own stream and closes it before returning.
 */
using System.Linq;
using System.Text;
using System.Data;
using System.IO;


namespace Kutuphanem
{
    public class txt_file
    {
        /// <summary>
        /// Harddiskteki txt dosyasına yazar. Eğer dosyanın ismini vermezseniz txt'ye yazmaz.
        /// </summary>
        /// <param name="dosya_yol"></param>
        /// <param name="text"></param>
        public static void text_yaz (string dosya_yol, string text)
        {
            
            string dosyaadi = System.IO.Path.GetFileNameWithoutExtension(dosya_yol);

            // When the path has no file-name part, as in C:\temp\.txt, a new StreamWriter
            // overwrites the file; otherwise AppendText adds the line at the end and creates the
            // file if it is missing.
            if (dosyaadi == "" )
            {
                StreamWriter sw = new StreamWriter(dosya_yol);
                try
                {
                    sw.WriteLine(text);
                }
                catch { }
                sw.Close();
            }
            else
            { StreamWriter sw = File.AppendText(dosya_yol);

            try
            {
                sw.WriteLine(text);
            }
            catch { }

            sw.Close();
            }
        }


        /// <summary>
        /// Datatable'ı txt dosyasına yazıyor.
        /// Örnek: WriteDataTableToTXtFile(dt, @"c:\temp\file1.txt");
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="filePath"></param>
        public static void WriteDataTableToTXtFile(DataTable dt, string filePath)
        {
            StringBuilder sb = new StringBuilder();

            // The first line holds the column names joined by commas. Row values are written with
            // ToString, with no quoting or escaping.
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                sb.Append(dt.Columns[i].ColumnName);
                sb.Append(i == dt.Columns.Count - 1 ? "\n" : ",");
            }

            sb.AppendLine();

            foreach (DataRow dr in dt.Rows)
            {
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    sb.Append(dr[i].ToString());
                    sb.Append(i == dt.Columns.Count - 1 ? "\n" : ",");
                }
                sb.AppendLine();
            }

            // The false argument makes the writer overwrite any existing file instead of appending
            // to it.
            StreamWriter sw = new StreamWriter(filePath, false);

            sw.WriteLine(sb.ToString());

            sw.Close();
        }



        /// <summary>
        /// txt dosyalarını açıyor
        /// </summary>
        /// <param name="dosya_yol"></param>
        /// <returns></returns>
        public static string text_oku(string dosya_yol)
        {
            string veriler;
            // The whole file is read into memory at once; StreamReader picks the encoding from a
            // byte-order mark and otherwise reads the file as UTF-8.
            StreamReader sr = new StreamReader(dosya_yol);
            veriler = sr.ReadToEnd();
            sr.Close();
            return veriler;
        }

    }
}
