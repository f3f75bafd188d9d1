using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Windows.Forms;
using System.Text;
namespace Kutuphanem
{
    /// <summary>
    /// FTP server üzerinde işlem yapmanızı sağlayan statik ftp sınıfı.
    /// </summary>
    public class ftpislemleri {
        /// <summary>
        /// FTP sunucusundan işlem sonucu yaşanan sorunu tutar
        /// </summary>
        public static string SonFtpHata;
        /// <summary>
        /// FTP sunucusundan belirtilen adresteki dosyayı indirmenizi sağlar
        /// </summary>
        /// <param name="indirilecekadresdosyayolu">İndirilecek dosyanın ftp üzerindeki adresi (DOSYAADI DA BELİRTİLMELİ)</param>
        /// <param name="kayıtyeri">İndirilen dosyanın kaydedileceği yol (DOSYA ADI İLE BERABER)</param>
        /// <param name="kullanıcıadi">FTP sunucu kullanıcı adı</param>
        /// <param name="sifre">FTP sunucu şifresi</param>
        public static void ftpdosyaindirme(string indirilecekadresdosyayolu, string kayıtyeri, string kullanıcıadi, string sifre) {
            FileStream outputStream = null;
            try {

                //dosyaadı=
                //FTP sunucudaki dosyanın adresi
                //kayıt yeri=indirilecek dosyanın bilgisayardaki kayıt edileceği yer
                //kullanıcı adı=sunucu giriş kullanıcı adı
                //şifre=sunucu giriş şifresi
                //ftp sunucudaki dosyanın bilgisayara dosya indirme fonksiyonu
                // The local file is created only once the server has answered, so a failed login
                // or a missing file leaves an existing file at kayıtyeri as it was.
                FtpWebRequest ftprequest = (FtpWebRequest)WebRequest.Create(new Uri(indirilecekadresdosyayolu));
                ftprequest.Credentials = new NetworkCredential(kullanıcıadi, sifre);
                ftprequest.Method = WebRequestMethods.Ftp.DownloadFile;
                // Binary mode sends the bytes unchanged. ASCII mode could change line endings in
                // text files and damage any other kind of file.
                ftprequest.UseBinary = true;

                // FTP error replies, such as a missing file or a rejected login, come back from
                // here as a WebException. The catch below handles them.
                FtpWebResponse response = (FtpWebResponse)ftprequest.GetResponse();

                Stream ftpStream = response.GetResponseStream();
                outputStream = new FileStream(kayıtyeri, FileMode.Create);
                //İndirilen dosyanın boyutu
                long cl = response.ContentLength;

                //BYTE CİNSİNDEN İNDİRME İLE OLACAK ŞİMDİLİK BYTE SAYISINI 2048 OLARAK BELİRLEDİM
                int bufferSize = 2048;
                //BYTE CİNSİNDEN DOSYA DÖNÜŞÜ ADINA
                //BYTE SAYISI 2048 BULUNAN BİR DİZİ OLUŞTURUP
                //FTPDEKİ DOSYAYI BU DİZİYE PARÇA PARÇA BYTE LIYOR VE KAYIT
                //ETTİĞİ YERE BU BYTE DİZİSİNİ DOSYA OLARAK DÖNÜŞTÜRÜP KAYDEDİYOR
                int readCount;
                byte[] buffer = new byte[bufferSize];

                // Read can return fewer than 2048 bytes, so only readCount bytes are written each
                // pass, and 0 means the end of the data. For example, a 5000-byte file reads as
                // 2048, 2048, 904, then 0.
                readCount = ftpStream.Read(buffer, 0, bufferSize);
                while (readCount > 0) //INDIRILEN VERI 0'DAN BUYUK OLDUGU SURECE
                {
                    outputStream.Write(buffer, 0, readCount);
                    readCount = ftpStream.Read(buffer, 0, bufferSize);
                }

                ftpStream.Close();
                outputStream.Close();
                response.Close();
            }
            catch (Exception h) {
                if (outputStream != null) outputStream.Close();
                // The caller gets no result from this method, so this message box is the only sign
                // that anything went wrong.
                MessageBox.Show(h.Message);
            }
        }
        /// <summary>
        /// FTP sunucusundan belirtilen adresteki dosyayı indirmenizi sağlar
        /// </summary>
        /// <param name="indirilecekadresdosyayolu">İndirilecek dosyanın ftp üzerindeki adresi (DOSYAADI DA BELİRTİLMELİ)</param>
        /// <param name="kayıtyeri">İndirilen dosyanın kaydedileceği yol (DOSYA ADI İLE BERABER)</param>
        /// <param name="kullanıcıadi">FTP sunucu kullanıcı adı</param>
        /// <param name="sifre">FTP sunucu şifresi</param>

        public static bool ftpdosyaindirme_durumgetir(string indirilecekadresdosyayolu, string kayıtyeri, string kullanıcıadi, string sifre)
        {
            FileStream outputStream = null;
            try {

                //dosyaadı=
                //FTP sunucudaki dosyanın adresi
                //kayıt yeri=indirilecek dosyanın bilgisayardaki kayıt edileceği yer
                //kullanıcı adı=sunucu giriş kullanıcı adı
                //şifre=sunucu giriş şifresi
                //ftp sunucudaki dosyanın bilgisayara dosya indirme fonksiyonu
                // As above, the local file is created only after the server's answer.
                FtpWebRequest ftprequest = (FtpWebRequest)WebRequest.Create(new Uri(indirilecekadresdosyayolu));
                ftprequest.Credentials = new NetworkCredential(kullanıcıadi, sifre);
                ftprequest.Method = WebRequestMethods.Ftp.DownloadFile;
                // As in ftpdosyaindirme, binary mode keeps the downloaded bytes exactly as they
                // are on the server.
                ftprequest.UseBinary = true;

                // A server error thrown here goes to the catch, and the method returns false.
                FtpWebResponse response = (FtpWebResponse)ftprequest.GetResponse();

                Stream ftpStream = response.GetResponseStream();
                outputStream = new FileStream(kayıtyeri, FileMode.Create);
                //İndirilen dosyanın boyutu
                long cl = response.ContentLength;

                //BYTE CİNSİNDEN İNDİRME İLE OLACAK ŞİMDİLİK BYTE SAYISINI 2048 OLARAK BELİRLEDİM
                int bufferSize = 2048;
                //BYTE CİNSİNDEN DOSYA DÖNÜŞÜ ADINA
                //BYTE SAYISI 2048 BULUNAN BİR DİZİ OLUŞTURUP
                //FTPDEKİ DOSYAYI BU DİZİYE PARÇA PARÇA BYTE LIYOR VE KAYIT
                //ETTİĞİ YERE BU BYTE DİZİSİNİ DOSYA OLARAK DÖNÜŞTÜRÜP KAYDEDİYOR
                int readCount;
                byte[] buffer = new byte[bufferSize];

                // Only the number of bytes actually read is written; a read of 0 ends the copy.
                readCount = ftpStream.Read(buffer, 0, bufferSize);
                while (readCount > 0) //INDIRILEN VERI 0'DAN BUYUK OLDUGU SURECE
                {
                    outputStream.Write(buffer, 0, readCount);
                    readCount = ftpStream.Read(buffer, 0, bufferSize);
                }

                ftpStream.Close();
                outputStream.Close();
                response.Close();
                // True is returned only after the whole stream has been copied and all three
                // streams are closed.
                return true;
            }
            catch (Exception h) {
                if (outputStream != null) outputStream.Close();
                MessageBox.Show(h.Message);
                // False is returned after the message box, so a caller that shows its own message
                // shows the error twice.
                return false;
            }
        }
        /// <summary>
        /// FTP sunucuya dosya yükler 
        /// </summary>
        /// <param name="gonderilecekadresklasoru">Dosyanın yükleneceği klasörün ftp üzerindeki adresi</param>
        /// <param name="dosyayolu">Yüklenecek dosyanın yolu.</param>
        /// <param name="kullanıcıadi">FTP sunucu kullanıcı adı</param>
        /// <param name="sifre">FTP sunucu şifresi</param>
        public static void ftpdosyayukleme( string gonderilecekadresklasoru, string dosyayolu, string kullanıcıadi, string sifre)
        {
            try
            {
                //gönderilecek adres klasoru
                //FTP sunucudaki klasörün adresi
                //Gönderilecek dosya yolu
                //yüklenecek dosyanın yolu
                //kullanıcı adı
                //sunucu giriş kullanıcı adı şifre
                //sunucu giriş şifresi
                //Dosya Bilgisayardan FTP Sunucuya yükleme fonksiyonu

                FileInfo dosyabilgi=new FileInfo(dosyayolu); 

                string gidecekadresdosyayolu = gonderilecekadresklasoru + dosyabilgi.Name;
                //BİLGİSAYARDAN DOSYA FTP SUNUCUYA BURADA
                FtpWebRequest ftpPush = (FtpWebRequest)WebRequest.Create(new Uri(gidecekadresdosyayolu));
                ftpPush.Credentials = new NetworkCredential(kullanıcıadi, sifre);
                //Deneme amaçlı bölünme oluşmasını engellemek için kapalı
                ftpPush.KeepAlive = false;
                //METHOTUMUZ
                ftpPush.Method = WebRequestMethods.Ftp.UploadFile;
                
                // Binary mode uploads the local bytes without any line-ending translation.
                ftpPush.UseBinary = true;
              

                //GÖNDEREBİLECEĞİMİZ DOSYANIN UZUNLUĞU 
                ftpPush.ContentLength = dosyabilgi.Length;

                //YUKLENEBİLİR BYTE MİKTARI 2048
                int bufferLength = 2048;
                //BİT CİNSİNDEN BİR DİZİ TANIMLIYORUM İÇERİSİNE KAYIT ETTİĞİNDE
                //ELİMDE BİT DİZİ DOSYASI OLACAK
                byte[] buffer = new byte[bufferLength];
                int readCount;

                // LOKALDEKİ FILE IMIZI DİZİ DOSYASINA DÖNÜŞTÜRÜP BURADA MEMORİYE
                //ALIYORUZ
                FileStream fs = dosyabilgi.OpenRead();
                //DİZİ DOSYAMI FTP SUNUCUYA UPLOAD İÇİN HAZIRLIYORUM
                Stream requestStream = ftpPush.GetRequestStream();

                //UPLOAD FUNCTİON'I

                readCount = fs.Read(buffer, 0, bufferLength);

                // The loop ends when a read from the local file returns 0, which means end of
                // file. ContentLength above was set from the same file's length.
                while (readCount != 0) {
                    requestStream.Write(buffer, 0, readCount);
                    readCount = fs.Read(buffer, 0, bufferLength);
                }


                // Closing the request stream ends the data transfer. No FtpWebResponse is read
                // afterwards.
                requestStream.Close();
                fs.Close();

            }
            catch (Exception c) {
                // Errors are shown to the user and not returned, so the caller cannot tell whether
                // the upload succeeded.
                MessageBox.Show(c.Message); 
            }
        }
        /// <summary>
        /// FTP sunucuya dosya yükler 
        /// </summary>
        /// <param name="gonderilecekadresklasoru">Dosyanın yükleneceği klasörün ftp üzerindeki adresi</param>
        /// <param name="dosyayolu">Yüklenecek dosyanın yolu.</param>
        /// <param name="kullanıcıadi">FTP sunucu kullanıcı adı</param>
        /// <param name="sifre">FTP sunucu şifresi</param>
        /// <param name="hatagoster">Kullanılmaz; hata bilgisi SonFtpHata alanına yazılır</param>
        /// <returns>hata oluşursa true, oluşmazsa false</returns>
        public static bool ftpdosyayukleme_hata_true(string gonderilecekadresklasoru, string dosyayolu, string kullanıcıadi,string sifre, bool hatagoster)
        {
            try {
                //gönderilecek adres klasoru
                //FTP sunucudaki klasörün adresi
                //Gönderilecek dosya yolu
                //yüklenecek dosyanın yolu
                //kullanıcı adı
                //sunucu giriş kullanıcı adı şifre
                //sunucu giriş şifresi
                //Dosya Bilgisayardan FTP Sunucuya yükleme fonksiyonu

                FileInfo dosyabilgi = new FileInfo(dosyayolu);

                // The same rule applies here: the folder address must end with "/" because the
                // file name is appended directly.
                string gidecekadresdosyayolu = gonderilecekadresklasoru + dosyabilgi.Name;
                //BİLGİSAYARDAN DOSYA FTP SUNUCUYA BURADA
                FtpWebRequest ftpPush = (FtpWebRequest)WebRequest.Create(new Uri(gidecekadresdosyayolu));
                ftpPush.Credentials = new NetworkCredential(kullanıcıadi, sifre);
                //Deneme amaçlı bölünme oluşmasını engellemek için kapalı
                ftpPush.KeepAlive = false;
                //METHOTUMUZ
                ftpPush.Method = WebRequestMethods.Ftp.UploadFile;

                // Binary mode keeps the uploaded bytes unchanged.
                ftpPush.UseBinary = true;


                //GÖNDEREBİLECEĞİMİZ DOSYANIN UZUNLUĞU 
                ftpPush.ContentLength = dosyabilgi.Length;

                //YUKLENEBİLİR BYTE MİKTARI 2048
                int bufferLength = 2048;
                //BİT CİNSİNDEN BİR DİZİ TANIMLIYORUM İÇERİSİNE KAYIT ETTİĞİNDE
                //ELİMDE BİT DİZİ DOSYASI OLACAK
                byte[] buffer = new byte[bufferLength];
                int readCount;

                // LOKALDEKİ FILE IMIZI DİZİ DOSYASINA DÖNÜŞTÜRÜP BURADA MEMORİYE
                //ALIYORUZ
                FileStream fs = dosyabilgi.OpenRead();
                //DİZİ DOSYAMI FTP SUNUCUYA UPLOAD İÇİN HAZIRLIYORUM
                Stream requestStream = ftpPush.GetRequestStream();



                //UPLOAD FUNCTİON'I

                readCount = fs.Read(buffer, 0, bufferLength);

                // Only readCount bytes go out on each pass; the loop stops when the local file is
                // used up.
                while (readCount != 0) {
                    requestStream.Write(buffer, 0, readCount);
                    readCount = fs.Read(buffer, 0, bufferLength);
                }


                requestStream.Close();
                fs.Close();


                // The return value is reversed: false means the upload finished without an
                // exception.
                return false;
            }
            catch (Exception c) {
                // When there is no InnerException, nothing follows the label. The message is kept
                // here instead of being shown, and it is replaced by the next failure.
                SonFtpHata=c.Message + "\n Hata Kaynağı :" + c.InnerException;
                // True means an exception was caught and SonFtpHata holds its text.
                return true;
                 
            }
        }
        /// <summary>
        /// Belirtilen klasördeki dosya listesini verir.
        /// </summary>
        /// <param name="ftpklasoryolu">Dosya Listesi İstenen FTP klasorunun Adresi</param>
        /// <param name="kullanıcıadi">FTP sunucu kullanıcı adı</param>
        /// <param name="sifre">FTP sunucu şifresi</param>
        /// <returns>Dosya adları; hata olursa null</returns> 
        public static string[] ftpdosyalisteleme(string ftpklasoryolu, string kullanıcıadi, string sifre)
        {
            string[] dosyaListesi;
            // The StringBuilder collects the names joined by "\n" so they can be split into an
            // array at the end.
            StringBuilder result = new StringBuilder();//FTP'den gelen dosyaları tutacağımız obje
            WebResponse response = null;

            //ftp sununcudaki dosya ve klasörleri listelememizi sağlayan metoddur.
            try
            {

                FtpWebRequest reqFTP;
                reqFTP = (FtpWebRequest)System.Net.FtpWebRequest.Create(new
                        Uri(ftpklasoryolu));
                reqFTP.UseBinary = true;
                reqFTP.Credentials = new NetworkCredential(kullanıcıadi, sifre);
                // ListDirectory returns bare names, one per line, with no sizes or dates, and it
                // may include folder names too.
                reqFTP.Method = WebRequestMethods.Ftp.ListDirectory;
                response = reqFTP.GetResponse();
                StreamReader reader = new StreamReader(response.GetResponseStream());

                // ReadLine removes the line endings, so each line is one name with no "\r" or
                // "\n".
                string line = reader.ReadLine();
                while (line != null)
                {
                    result.Append(line);
                    result.Append("\n");
                    line = reader.ReadLine();
                }

                // This removes the last "\n" so that Split does not add an empty final entry. An
                // empty listing gives an empty array.
                if (result.Length > 0) result.Remove(result.ToString().LastIndexOf('\n'), 1);
                reader.Close();
                response.Close();
                // For a listing like "a.txt\nb.txt", the result is ["a.txt", "b.txt"].
                dosyaListesi = result.Length == 0 ? new string[0] : result.ToString().Split('\n');
                return dosyaListesi;

            }
            catch (Exception) {
                if (response != null) response.Close();
                // Every failure returns null, so callers must check for null before using the
                // array.
                return null;
            }
        }

        /// <summary>
        /// FTP sunucudaki belirtilen dosyayı silmenizi sağlar
        /// </summary>
        /// <param name="ftpdosyayolu">Silinecek dosyanın ftp üzerindeki adresi (DOSYAADI DA BELİRTİLMELİ)</param>
        /// <param name="kullanıcıadi">FTP sunucu kullanıcı adı</param>
        /// <param name="sifre">FTP sunucu şifresi</param>
        public static void ftpdosyasilme(string ftpdosyayolu, string kullanıcıadi, string sifre) {
            //flpdosyayolu= Silenicek dosyanın FTP üzerindeki yolu
            //kullanıcı adı=sunucu giriş kullanıcı adı
            //şifre=sunucu giriş şifresi
            try {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(ftpdosyayolu));

                request.Method = WebRequestMethods.Ftp.DeleteFile;
                request.Credentials = new NetworkCredential(kullanıcıadi, sifre);

                // The delete happens on this GetResponse call. A missing file or a refused delete
                // throws here and goes to the message box.
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();

                // The server's status text goes only to the console, not to the user.
                Console.WriteLine("Delete status: {0}", response.StatusDescription);

                response.Close();
            }
            catch (Exception h) {
                MessageBox.Show(h.Message.ToString());
            }
        }
    }
}
