using System;
using System.Net;
using System.IO;
namespace Kutuphanem
{
    /// <summary>
    /// HTTP web servisi üzerinden çalışan paylaşılan dosyaları kullanıcıya göstermek ve paylaştırmak için gereken fonksiyonları içeren sınıf.
    /// </summary>
    public class httpislemleri {
        /// <summary>
        /// Belirtilen Http yolundaki dosyayı kayıt edeceği yere indirir.
        /// </summary>
        /// <param name="httpyol">indirilecek dosya adresi</param>
        /// <param name="kayityeri">kayıt edeceği yer</param>
        /// <param name="kulad">kullanıcı adı</param>
        /// <param name="parola">şifre</param>
        /// <returns>hata yakalamazsa true hata yakalarsa false</returns>
        public bool dosyaindir_durumgetir(string httpyol, string kayityeri, string kulad, string parola)
        {
            HttpWebRequest istek = null;
            HttpWebResponse cevap = null;
            Stream gelen = null;
            FileStream kod = null;
            string url = httpyol;
            try
            {
                // The target file is created, or emptied if it exists, only once the server has
                // answered, so a failed request leaves an existing file at kayityeri as it was.
                istek = (HttpWebRequest)WebRequest.Create(new Uri(url));
                istek.Credentials = new NetworkCredential(kulad, parola);
                istek.Method = WebRequestMethods.Http.Get;
                // A non-success HTTP status, such as 404 or 401, makes GetResponse throw a
                // WebException, so this method returns false.
                cevap = (HttpWebResponse)istek.GetResponse();

                gelen = cevap.GetResponseStream();
                kod = new FileStream(kayityeri, FileMode.Create);
                int size = 2048;
                byte[] buff = new byte[size];
                // Only the byte count from each read is written; a read of 0 means the response
                // body is complete.
                int hareket = gelen.Read(buff, 0, size);
                while (hareket > 0)
                {
                    kod.Write(buff, 0, hareket);
                    hareket = gelen.Read(buff, 0, size);
                }
                gelen.Close();
                kod.Close();
                cevap.Close();
                return true;
            }
            catch (WebException)
            {
                return false;
            }
            catch (Exception h)
            {
                throw h;
            }
            finally
            {
                if (kod != null) kod.Close();
            }


        }
        /// <summary>
        /// Belirtilen web sunucu üzerindeki ana dizin dosyalarını regular expression olarak verir
        /// </summary>
        /// <param name="url">İnternet adresinin tamamı</param>
        /// <returns></returns>
        public static string GetDirectoryListingRegexForUrl(string url)
        {
            // The match is exact and case-sensitive, so a missing trailing slash or any other URL
            // falls through to NotSupportedException.
            if (url.Equals("http://www.ibiblio.org/pub/"))
            {
                // The named group "name" captures the link text of each anchor. The ".*" parts are
                // greedy, so several links on one line can merge into one match.
                return "<a href=\".*\">(?<name>.*)</a>";
            }
            throw new NotSupportedException();
        }
    }
}
