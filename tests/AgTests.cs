using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Kutuphanem;
using Xunit;

namespace Tests
{
    // Servers on 127.0.0.1 started by the tests: an HttpListener, and Debian's pyftpdlib.
    public class AgTests
    {
        /// <summary>
        /// Binding to port 0 makes the OS pick a free loopback port. The listener is stopped before
        /// returning, so the caller can bind that port itself.
        /// </summary>
        static int BosPort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // Serves the given files (path → body) until disposed; anything else is 404.
        sealed class HttpSunucu : IDisposable
        {
            readonly HttpListener dinleyici = new HttpListener();
            public readonly string Adres;

            public HttpSunucu(Func<string, byte[]> dosya)
            {
                Adres = "http://127.0.0.1:" + BosPort() + "/";
                dinleyici.Prefixes.Add(Adres);
                dinleyici.Start();
                // GetContext throws once Dispose stops the listener, and the catch ends the loop.
                // IsBackground keeps this thread from holding the test process open. A null body
                // from the callback gives a 404 with an empty body.
                new Thread(() =>
                {
                    while (dinleyici.IsListening)
                    {
                        HttpListenerContext c;
                        try { c = dinleyici.GetContext(); } catch { return; }
                        byte[] govde = dosya(c.Request.Url.AbsolutePath);
                        c.Response.StatusCode = govde == null ? 404 : 200;
                        if (govde != null) c.Response.OutputStream.Write(govde, 0, govde.Length);
                        c.Response.Close();
                    }
                }) { IsBackground = true }.Start();
            }

            public void Dispose() { dinleyici.Stop(); }
        }

        [Fact]
        public void Job29_HttpDownloadAndListingRegex()
        {
            string hedef = Path.Combine(Yardim.Klasor(), "indirilen.txt");
            // Only /dosya.txt exists, with 5000 'x' characters followed by "son". Any other path,
            // such as /yok.txt, gets a 404.
            using (var sunucu = new HttpSunucu(yol => yol == "/dosya.txt" ? Encoding.UTF8.GetBytes(new string('x', 5000) + "son") : null))
            {
                Assert.True(new httpislemleri().dosyaindir_durumgetir(sunucu.Adres + "dosya.txt", hedef, "ali", "gizli"));
                Assert.Equal(new string('x', 5000) + "son", File.ReadAllText(hedef));
                // A 404 download returns false and leaves the file from the earlier download
                // unchanged, as the next assert checks.
                Assert.False(new httpislemleri().dosyaindir_durumgetir(sunucu.Adres + "yok.txt", hedef, "ali", "gizli"));
                Assert.Equal(new string('x', 5000) + "son", File.ReadAllText(hedef));
            }
            // For a URL ending in "/", the returned pattern captures "linux/" from the anchor in
            // the "name" group. The same URL without the trailing slash throws
            // NotSupportedException.
            string desen = httpislemleri.GetDirectoryListingRegexForUrl("http://www.ibiblio.org/pub/");
            Assert.Equal("linux/", System.Text.RegularExpressions.Regex.Match("<a href=\"linux/\">linux/</a>", desen).Groups["name"].Value);
            Assert.Throws<NotSupportedException>(() => httpislemleri.GetDirectoryListingRegexForUrl("http://www.ibiblio.org/pub"));
        }

        /// <summary>
        /// Builds a rates document dated by the argument, with USD (buying 32.1000, selling
        /// 32.2000) and EUR (35.5000, 35.6000).
        /// </summary>
        static string Kurlar(string tarih)
        {
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Tarih_Date Tarih=\"" + tarih + "\" Date=\"x\" Bulten_No=\"2024/52\">" +
                Kur("USD", "ABD DOLARI", "US DOLLAR", "32.1000", "32.2000") + Kur("EUR", "EURO", "EURO", "35.5000", "35.6000") + "</Tarih_Date>";
        }

        static string Kur(string kod, string isim, string ad, string alis, string satis)
        {
            return "<Currency CrossOrder=\"0\" Kod=\"" + kod + "\" CurrencyCode=\"" + kod + "\"><Unit>1</Unit><Isim>" + isim + "</Isim><CurrencyName>" + ad +
                "</CurrencyName><ForexBuying>" + alis + "</ForexBuying><ForexSelling>" + satis + "</ForexSelling><BanknoteBuying>" + alis +
                "</BanknoteBuying><BanknoteSelling>" + satis + "</BanknoteSelling><CrossRateUSD/><CrossRateOther/></Currency>";
        }

        [Fact]
        public void Job31_TcmbRatesFromTheSetAddress()
        {
            // tr-TR uses a comma as its decimal separator. The asserts below check that "32.1000"
            // still becomes 32.1, so the result does not depend on the thread culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
            using (var sunucu = new HttpSunucu(yol =>
                yol == "/kurlar/today.xml" ? Encoding.UTF8.GetBytes(Kurlar("13.12.2024"))
                : yol == "/kurlar/202403/15032024.xml" ? Encoding.UTF8.GetBytes(Kurlar("15.03.2024").Replace("32.", "31.")) : null))
            {
                dovizislemleri.TcmbAdresi = sunucu.Adres + "kurlar/";
                var bugun = dovizislemleri.GuncelTcmbDovizKurlari();
                Assert.Equal(2, bugun.Rows.Count);
                // Each row holds code, Turkish name, ForexSelling, then ForexBuying, so the
                // selling rate 32.2 comes before the buying rate 32.1.
                Assert.Equal(new object[] { "USD", "ABD DOLARI", 32.2, 32.1 }, bugun.Rows[0].ItemArray);
                Assert.Equal(new object[] { "EUR", "EURO", 35.6, 35.5 }, bugun.Rows[1].ItemArray);
                var gecmis = dovizislemleri.BelirliTarihTcmbDovizKurlari(15, 3, 2024, false);
                Assert.Equal(new object[] { "USD", "ABD DOLARI", 31.2, 31.1 }, gecmis.Rows[0].ItemArray);
                // No file exists for 16 March 2024. With the last argument false, the result is an
                // empty table.
                Assert.Equal(0, dovizislemleri.BelirliTarihTcmbDovizKurlari(16, 3, 2024, false).Rows.Count);
                Assert.Equal(1, Yardim.PencereKapat(() => dovizislemleri.BelirliTarihTcmbDovizKurlari(16, 3, 2024, true)));
            }
        }

        [Fact]
        public void Job30_FtpUploadListDownloadDelete()
        {
            string kok = Yardim.Klasor(), yerel = Yardim.Klasor();
            int port = BosPort();
            // pyftpdlib serves the folder kok on the given interface and port (-i, -p, -d), with
            // write access (-w) for user ali and password gizli (-u, -P).
            using (Process ftp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p " + port + " -d " + kok + " -w -u ali -P gizli")
            { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true }))
            {
                try
                {
                    // Tries to connect up to 50 times, 100 ms apart, so the test waits about 5
                    // seconds at most for the server to accept connections.
                    for (int i = 0; i < 50; i++)
                    {
                        try { new TcpClient("127.0.0.1", port).Close(); break; }
                        catch (SocketException) { Thread.Sleep(100); }
                    }
                    string adres = "ftp://127.0.0.1:" + port + "/";
                    // The root is empty at first, so a correct login lists nothing. A wrong
                    // password returns null instead of an empty array.
                    Assert.Empty(ftpislemleri.ftpdosyalisteleme(adres, "ali", "gizli"));
                    Assert.Null(ftpislemleri.ftpdosyalisteleme(adres, "ali", "yanlis"));
                    string dosya = Path.Combine(yerel, "rapor.txt");
                    File.WriteAllText(dosya, "yedek içeriği");
                    ftpislemleri.ftpdosyayukleme(adres, dosya, "ali", "gizli");
                    Assert.Equal("yedek içeriği", File.ReadAllText(Path.Combine(kok, "rapor.txt")));
                    File.WriteAllText(Path.Combine(yerel, "ikinci.txt"), "2");
                    Assert.False(ftpislemleri.ftpdosyayukleme_hata_true(adres, Path.Combine(yerel, "ikinci.txt"), "ali", "gizli", false));
                    // The listing order is not fixed, so the names are sorted before they are
                    // compared.
                    Assert.Equal(new[] { "ikinci.txt", "rapor.txt" }, Sirala(ftpislemleri.ftpdosyalisteleme(adres, "ali", "gizli")));

                    string indirilen = Path.Combine(yerel, "indirilen.txt");
                    ftpislemleri.ftpdosyaindirme(adres + "rapor.txt", indirilen, "ali", "gizli");
                    Assert.Equal("yedek içeriği", File.ReadAllText(indirilen));
                    File.Delete(indirilen);
                    Assert.True(ftpislemleri.ftpdosyaindirme_durumgetir(adres + "ikinci.txt", indirilen, "ali", "gizli"));
                    Assert.Equal("2", File.ReadAllText(indirilen));

                    // A refused download leaves the local file as it was.
                    Assert.Equal(1, Yardim.PencereKapat(() => Assert.False(ftpislemleri.ftpdosyaindirme_durumgetir(adres + "rapor.txt", indirilen, "ali", "yanlis"))));
                    Assert.Equal(1, Yardim.PencereKapat(() => ftpislemleri.ftpdosyaindirme(adres + "yok.txt", indirilen, "ali", "gizli")));
                    // The file still holds "2" from the earlier successful download after both
                    // failed attempts.
                    Assert.Equal("2", File.ReadAllText(indirilen));
                    Assert.True(ftpislemleri.ftpdosyayukleme_hata_true(adres, dosya, "ali", "yanlis", false));
                    Assert.NotEmpty(ftpislemleri.SonFtpHata);

                    ftpislemleri.ftpdosyasilme(adres + "rapor.txt", "ali", "gizli");
                    Assert.False(File.Exists(Path.Combine(kok, "rapor.txt")));
                    Assert.Equal(new[] { "ikinci.txt" }, ftpislemleri.ftpdosyalisteleme(adres, "ali", "gizli"));
                }
                finally { ftp.Kill(); }
            }
        }

        /// <summary>
        /// Sorts the array in place and returns the same instance.
        /// </summary>
        static string[] Sirala(string[] a) { Array.Sort(a); return a; }
    }
}
