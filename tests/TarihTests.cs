/*
 * Checks the date helpers in tarihsaatisle under the Turkish culture: month names, week boundaries
 * and numbering, and month, quarter and year start and end dates. Calls that are expected to open
 * a window run through Yardim.PencereKapat, which closes the window and reports how many it
 * closed.
 */
using System;
using System.Globalization;
using System.Threading;
using Kutuphanem;
using Microsoft.VisualBasic;
using Xunit;

namespace Tests
{
    public class TarihTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test runs with tr-TR, which the
        /// Turkish month names and week numbers below rely on.
        /// </summary>
        public TarihTests() { Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR"); }

        [Fact]
        public void Job5_MonthNames()
        {
            Assert.Equal("ŞUBAT", tarihsaatisle.ayı_yazilisina_dondur(2));
            Assert.Equal("Aralık", tarihsaatisle.ayı_yazilisina_dondurSql(12));
            Assert.Equal("2.Şub", tarihsaatisle.ayı_yazilisina_dondurNoKisaltmali(2));
            Assert.Equal("01-Ocak", tarihsaatisle.ayı_yazilisina_dondurNumarali(1));
            // Month 13 is out of range and is expected to give an empty string, not an exception.
            Assert.Equal("", tarihsaatisle.ayı_yazilisina_dondur(13));
        }

        [Fact]
        public void Job5_WeeksAndDays()
        {
            var carsamba = new DateTime(2024, 3, 13, 10, 0, 0);
            DateTime bas = DateTime.MinValue, son = DateTime.MinValue;
            // 13 March 2024 is a Wednesday. With Monday as the first day the week starts on the
            // 11th, and with Sunday first it ends Saturday the 16th. The 10:00 time is kept in
            // both results.
            Assert.Equal(1, Yardim.PencereKapat(() => bas = tarihsaatisle.belli_bir_tarihe_ait_haftabası_tarihi(carsamba, FirstDayOfWeek.Monday)));
            Assert.Equal(1, Yardim.PencereKapat(() => son = tarihsaatisle.belli_bir_tarihe_ait_haftasonu_tarihi(carsamba, FirstDayOfWeek.Sunday)));
            Assert.Equal(new DateTime(2024, 3, 11, 10, 0, 0), bas);
            Assert.Equal(new DateTime(2024, 3, 16, 10, 0, 0), son);
            var pazar = new DateTime(2024, 3, 17, 15, 0, 0);
            // For Sunday the 17th, these helpers treat Sunday as the week's last day (day 7) and
            // drop the time.
            Assert.Equal(new DateTime(2024, 3, 11), tarihsaatisle.belirli_tarihin_haftabasi_ptesi_tarihi(pazar));
            Assert.Equal(new DateTime(2024, 3, 17), tarihsaatisle.belirli_tarihin_haftasonu_pazar_tarihi(pazar));
            Assert.Equal(7, tarihsaatisle.HaftaninKacinciGunuTarih(pazar));
            Assert.Equal(tarihsaatisle.HaftaninKacinciGunuTarih(DateTime.Today), tarihsaatisle.HaftaninKacinciGunu());
            Assert.Equal(11, tarihsaatisle.GetWeekForDateCurrentCulture(carsamba));
            // The two month-week methods are expected to give different numbers for the same date,
            // 5 and 3.
            Assert.Equal(5, tarihsaatisle.AyinKacinciHaftasiMethod2(carsamba));
            Assert.Equal(3, tarihsaatisle.AyinKacinciHaftasi(carsamba));
        }

        [Fact]
        public void Job5_PeriodStartsAndEnds()
        {
            Assert.Equal(new DateTime(2024, 2, 29), tarihsaatisle.belirli_tarihin_aybitis_tarihi(new DateTime(2024, 2, 10)));
            Assert.Equal(new DateTime(2023, 2, 28), tarihsaatisle.belirli_tarihin_aybitis_tarihi(2, 2023));
            Assert.Equal(new DateTime(2024, 2, 1), tarihsaatisle.belirli_tarihin_aybas_tarihi(new DateTime(2024, 2, 10)));
            Assert.Equal(new DateTime(2024, 11, 1), tarihsaatisle.belirli_tarihin_aybas_tarihi(11, 2024));
            Assert.Equal(new DateTime(2024, 1, 1), tarihsaatisle.belirli_YilinYilBasi_tarihi(2024));
            Assert.Equal(new DateTime(2024, 12, 31), tarihsaatisle.belirli_YilinYilSonu_tarihi(2024));
            Assert.Equal(new DateTime(2024, 6, 30), tarihsaatisle.belirli_tarihin_quarter_bitis_tarihi(new DateTime(2024, 5, 2)));
            Assert.Equal(new DateTime(2024, 10, 1), tarihsaatisle.belirli_tarihin_quarter_bas_tarihi(new DateTime(2024, 11, 2)));
            // The previous month of January crosses into the year before.
            Assert.Equal(new DateTime(2023, 12, 1), tarihsaatisle.belirli_tarihin_gecenaybas_tarihi(1, 2024));
            // The previous month of March 2024 ends on the 29th because 2024 is a leap year.
            Assert.Equal(new DateTime(2024, 2, 29), tarihsaatisle.belirli_tarihin_gecenaybitis_tarihi(3, 2024));
            Assert.Equal(new DateTime(2024, 3, 15), tarihsaatisle.tarihgetir("15", "3", "2024"));
            Assert.Equal("2024-03-05", tarihsaatisle.Sqltarihgetir20200101tireli(new DateTime(2024, 3, 5)));
            DateTime hatali = DateTime.MinValue;
            // Month 13 and year 0 each open exactly one window, and the result falls back to
            // DateTime.Today.
            Assert.Equal(1, Yardim.PencereKapat(() => hatali = tarihsaatisle.belirli_tarihin_aybitis_tarihi(13, 2024)));
            Assert.Equal(DateTime.Today, hatali);
            Assert.Equal(1, Yardim.PencereKapat(() => hatali = tarihsaatisle.belirli_YilinYilBasi_tarihi(0)));
            Assert.Equal(DateTime.Today, hatali);
        }
    }
}
