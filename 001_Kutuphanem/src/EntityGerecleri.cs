using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.EntityClient;
using System.Data.SqlClient;
using System.IO;
using System.Drawing;
using System.Data;
using System.Reflection;
using System.Windows.Forms;


namespace Kutuphanem
{
    /// <summary>
    /// Entity Framework kullanırken ımage convert, byte convert gibi işlemlere yardımcı olur.
    /// Mesela bir access database'den resimi alıp SQL Server'a yazan C# kodlarını buralardan çağırarak alabilirsiniz.
    /// </summary>
    public class EntityGerecleri
    {
        /// <summary>
        /// Entity Connectionu server ismi, database, connectiontype, database username, database password fieldlarına göre
        /// Entity connection nesnesini Üretir. Entity veritabanları için bağlantı sağlar.
        /// </summary>
        /// <param name="EntityModel"></param>
        /// <param name="database"></param>
        /// <param name="servername"></param>
        /// <param name="IntegratedSecurity"></param>
        /// <param name="kuladi"></param>
        /// <param name="kulparola"></param>
        /// <returns></returns>
        public static EntityConnection EntityconnectionNesnesiAyarla(string EntityModel, string database, string servername, bool IntegratedSecurity, string kuladi, string kulparola)
        {
            // Returns an EntityConnection that has not been opened. Credentials are used only when
            // IntegratedSecurity is false.
            string providerName = "System.Data.SqlClient";
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder();

            sqlBuilder.DataSource = servername;
            sqlBuilder.InitialCatalog = database;

            if (IntegratedSecurity)
            {
                sqlBuilder.IntegratedSecurity = true;
            }
            else
            {
                sqlBuilder.UserID = kuladi;
                sqlBuilder.Password = kulparola;
            }

            // In the metadata string below, the three resource paths are separated by "|" plus a
            // line break and spaces.
            string sqlConnectionString = sqlBuilder.ToString();

            // Initialize the EntityConnectionStringBuilder.
            EntityConnectionStringBuilder entityBuilder = new EntityConnectionStringBuilder();

            //Set the provider name.
            entityBuilder.Provider = providerName;

            // Set the provider-specific connection string.
            entityBuilder.ProviderConnectionString = sqlConnectionString;

            // Set the Metadata location.
            entityBuilder.Metadata = "res://*/" + EntityModel + ".csdl|\r\n                res://*/" + EntityModel + ".ssdl|\r\n                res://*/" + EntityModel + ".msl";

            EntityConnection connect = new EntityConnection(entityBuilder.ToString());
            return connect;
        }


        /// <summary>
        /// Entity Connectionu server ismi, database, connectiontype, database username, database password fieldlarına göre
        /// Entity connection nesnesini Üretir. Entity veritabanları için bağlantı sağlar.
        /// </summary>
        /// <param name="EntityModel"></param>
        /// <param name="database"></param>
        /// <param name="servername"></param>
        /// <param name="IntegratedSecurity"></param>
        /// <param name="kuladi"></param>
        /// <param name="kulparola"></param>
        /// <returns></returns>
        public static string EntityconnectionStringAyarla(string EntityModel, string database, string servername, bool IntegratedSecurity, string kuladi, string kulparola, string timeout)
        {
            string providerName = "System.Data.SqlClient";
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder();

            sqlBuilder.DataSource = servername;
            sqlBuilder.InitialCatalog = database;
            // MultipleActiveResultSets is switched on in this string builder only, not in
            // EntityconnectionNesnesiAyarla.
            sqlBuilder.MultipleActiveResultSets = true;

            if (IntegratedSecurity)
            {
                sqlBuilder.IntegratedSecurity = true;
            }
            else
            {
                sqlBuilder.UserID = kuladi;
                sqlBuilder.Password = kulparola;
            }
            // A timeout that is empty, non-numeric or rejected by the builder is ignored, and the
            // builder default applies.
            try { sqlBuilder.ConnectTimeout = Convert.ToInt32(timeout); }
            catch { }
            string sqlConnectionString = sqlBuilder.ToString();

            // Initialize the EntityConnectionStringBuilder.
            EntityConnectionStringBuilder entityBuilder = new EntityConnectionStringBuilder();
            //Set the provider name.
            entityBuilder.Provider = providerName;
            // Set the provider-specific connection string.
            entityBuilder.ProviderConnectionString = sqlConnectionString;
            // Set the Metadata location.
            entityBuilder.Metadata = @"res://*/" + EntityModel + ".csdl|";
            entityBuilder.Metadata = entityBuilder.Metadata + "res://*/" + EntityModel + ".ssdl|";
            entityBuilder.Metadata = entityBuilder.Metadata + "res://*/" + EntityModel + ".msl";

            return entityBuilder.ToString();
        }


        /// <summary>
        /// Server ismi, database, connectiontype, database username, database password fieldlarına göre
        /// Sql connectionstring ayarlar. Bu Connectionstring sadece Sql Server'a bağlanmak içindir.
        /// </summary>
        /// <param name="database"></param>
        /// <param name="servername"></param>
        /// <param name="IntegratedSecurity"></param>
        /// <param name="kuladi"></param>
        /// <param name="kulparola"></param>
        /// <returns></returns>
        public static string SqlconnectionStringAyarla(string database, string servername, bool IntegratedSecurity, string kuladi, string kulparola)
        {
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder();

            sqlBuilder.DataSource = servername;
            sqlBuilder.InitialCatalog = database;
            if (IntegratedSecurity)
            {
                sqlBuilder.IntegratedSecurity = true;
            }
            else
            {
                // With PersistSecurityInfo false, an opened connection no longer exposes the
                // password through its ConnectionString.
                sqlBuilder.PersistSecurityInfo = false;
                sqlBuilder.UserID = kuladi;
                sqlBuilder.Password = kulparola;
            }
            string sqlConnectionString = sqlBuilder.ToString();
            return sqlConnectionString;
        }


        /// <summary>
        /// image path'ine göre byte array'e çeviren fonksiyon
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static byte[] ConvertImageToByteArray(string fileName)
        {
            // The file is opened twice, once by the Bitmap to read its original format and once by
            // the Image whose data is saved. GDI+ keeps an image file locked while an object
            // loaded from it is alive, so each is disposed once used.
            Bitmap b = new Bitmap(fileName);
            System.Drawing.Imaging.ImageFormat imgFormat = b.RawFormat;
            b.Dispose();

            Image img = Image.FromFile(fileName);

            using (MemoryStream ms = new MemoryStream())
            {
                // Convert Image to byte[]
                img.Save(ms, imgFormat);
                img.Dispose();
                //return image byte array
                return ms.ToArray();
            }
        }


        /// <summary>
        /// Image tipinde gelen görseli byte array haline çeviren fonksiyon
        /// </summary>
        /// <param name="resim"></param>
        /// <returns></returns>
        public static byte[] ConvertImageToByteArray(System.Drawing.Image resim)
        {
            // Saves in the image's own RawFormat, so a JPEG stays JPEG.
            System.Drawing.Imaging.ImageFormat imgFormat = resim.RawFormat;

            using (MemoryStream ms = new MemoryStream())
            {
                // Convert Image to byte[]
                resim.Save(ms, imgFormat);
                //return image byte array
                return ms.ToArray();
            }
        }


        /// <summary>
        /// resmi propertyde getirince byte array hata veriyordu
        /// Propertyde objectten byte array'e çeviriyor
        /// </summary>
        /// <param name="imageobj"></param>
        /// <returns></returns>
        public static byte[] ConvertImageToByteArray(object imageobj)
        {
            if (imageobj == null) return null;
            // The output is a BinaryFormatter object stream, not image file bytes. ByteToImage
            // cannot read it back. Null input returns null.
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
            {
                binaryFormatter.Serialize(memoryStream, imageobj);
                return memoryStream.ToArray();
            }
        }


        /// <summary>
        /// picture box'ı byte array'e çevirir
        /// </summary>
        /// <param name="picturebox"></param>
        /// <returns></returns>
        public static byte[] ConvertImageToByteArray(System.Windows.Forms.PictureBox picturebox)
        {
            MemoryStream ms = new MemoryStream();
            // Always PNG, whatever the source format. An empty PictureBox (Image null) throws.
            picturebox.Image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            byte[] bmpBytes = ms.ToArray();
            return bmpBytes;
        }


        /// <summary>
        /// Byte Array'e göre image üretip geri döndürür. Entity kullanırken kullanılabilir.
        /// Database'den imageler Image olarak sadece byte array'den döner direk Image casting işlemi yapılamıyor.
        /// Bu fonksiyonu da kullanarak dönen byte array'i image tipine çeviriyorsunuz.
        /// </summary>
        /// <param name="byt"></param>
        /// <returns></returns>
        public static System.Drawing.Image ByteToImage(byte[] byt)
        {
            // The stream is not closed because GDI+ needs the source stream alive for as long as
            // the image is used.
            MemoryStream ms = new MemoryStream(byt);
            System.Drawing.Image resim = System.Drawing.Image.FromStream(ms);
            return resim;
        }





        /// <summary>
        /// LINQ Type objesi gelince geri dönüşüm sağlayıyor.
        /// </summary>
        /// <param name="varlist"></param>
        /// <returns></returns>
        public static DataTable LINQToDataTable<T>(IEnumerable<T> varlist)
        {
            DataTable dtReturn = new DataTable();

            // column names
            PropertyInfo[] oProps = null;

            // Null input gives an empty table with no columns. An empty sequence gives the same.
            if (varlist == null) return dtReturn;

            foreach (T rec in varlist)
            {
                // Use reflection to get property names, to create table, Only first time, others will follow
                if (oProps == null)
                {
                    // The schema comes from the runtime type of the first element. Later elements
                    // must expose properties with the same names.
                    oProps = rec.GetType().GetProperties();
                    foreach (PropertyInfo pi in oProps)
                    {
                        Type colType = pi.PropertyType;

                        if ((colType.IsGenericType) && (colType.GetGenericTypeDefinition()
                        == typeof(Nullable<>)))
                        {
                            colType = colType.GetGenericArguments()[0];
                        }

                        dtReturn.Columns.Add(new DataColumn(pi.Name, colType));
                    }
                }

                DataRow dr = dtReturn.NewRow();

                foreach (PropertyInfo pi in oProps)
                {
                    // Null property values are stored as DBNull, since a DataRow cannot hold null.
                    dr[pi.Name] = pi.GetValue(rec, null) == null ? DBNull.Value : pi.GetValue
                    (rec, null);
                }

                dtReturn.Rows.Add(dr);
            }
            return dtReturn;

        }

        /// <summary>
        /// LINQ Type, dataTable olarak gelmesi durumunda üretip geri döndürür.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="varlist"></param>
        /// <param name="dtReturn"></param>
        public static void LINQToDataTable<T>(IEnumerable<T> varlist, DataTable dtReturn)
        {
            // column names
            PropertyInfo[] oProps = null;

            // dtReturn must already have a column for every property name. A missing column makes
            // the row indexer throw.
            if (varlist == null) return;

            foreach (T rec in varlist)
            {
                // Use reflection to get property names, to create table, Only first time, others                 will follow
                if (oProps == null)
                {
                    oProps = rec.GetType().GetProperties();
                }

                DataRow dr = dtReturn.NewRow();

                foreach (PropertyInfo pi in oProps)
                {
                    dr[pi.Name] = pi.GetValue(rec, null) == null ? DBNull.Value : pi.GetValue
                    (rec, null);

                }

                dtReturn.Rows.Add(dr);

            }

        }



    }
}
