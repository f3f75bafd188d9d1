/*
 * Date and time helpers for a Turkish-language UI. One method sets the Windows clock through the
 * SetSystemTime API. Four month tables turn 1–12 into Turkish month names in different spellings,
 * and the week helpers use Visual Basic's DateAndTime.Weekday to find where a week starts. Month,
 * quarter and year boundaries are built as "day-month-year" text and parsed by Convert.ToDateTime
 * under the current culture, so they assume a culture that reads the day first. Each boundary
 * method catches any error, shows it through messageboxlarım.hata_mesaj and returns
 * DateTime.Today, which callers cannot tell apart from a real result.
 */
using Microsoft.VisualBasic;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Kutuphanem
{
    public class tarihsaatisle
    {
        /// <summary>
        /// Mirrors the Win32 SYSTEMTIME layout of eight 16-bit fields, marshalled in declaration
        /// order, so the fields must not be reordered or retyped.
        /// </summary>
        public struct SYSTEMTIME
        {
            public short Year;
            public short Month;
            public short DayOfWeek;
            public short Day;
            public short Hour;
            public short Minute;
            public short Second;
            public short Milliseconds;
        }

        /// <summary>
        /// Returns nonzero on success; Windows refuses the change unless the process holds the
        /// privilege to set the system time.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetSystemTime")]
        public static extern uint SetSystemTime(ref SYSTEMTIME lpSystemTime);

        #region kustom metodlar
        /// <summary>
        /// Sets the system clock from a DateTime. If any step throws, it shows an error box and
        /// returns false; false also when the system refuses the time.
        /// </summary>
        public static bool SistemSaatiniAyarla(DateTime yenizaman)
        {
            try
            {
                // SetSystemTime reads the fields as UTC.
                yenizaman = yenizaman.ToUniversalTime();
                tarihsaatisle.SYSTEMTIME datetimestamp = new SYSTEMTIME();
                // Every DateTime component fits in a short (the year is at most 9999), so these
                // conversions cannot overflow.
                datetimestamp.Day = Convert.ToInt16(yenizaman.Day);
                datetimestamp.Month = Convert.ToInt16(yenizaman.Month);
                datetimestamp.Year = Convert.ToInt16(yenizaman.Year);
                datetimestamp.Hour = Convert.ToInt16(yenizaman.Hour);
                datetimestamp.Minute = Convert.ToInt16(yenizaman.Minute);
                datetimestamp.Second = Convert.ToInt16(yenizaman.Second);

                // A zero result means the system refused the time. Milliseconds and DayOfWeek stay
                // zero.
                return tarihsaatisle.SetSystemTime(ref datetimestamp) != 0;
            }
            catch (Exception hatakoduislenecek)
            {
                // Any failure here is shown as an error box instead of being thrown to the caller.
                messageboxlarım.hata_mesaj("Hata Detayı : \n " + hatakoduislenecek.Message.ToString() + "", "Hata Oluştu Sistem Saati Güncelleme");
                return false;
            }
        }

        /// <summary>
        /// Uppercase Turkish month names: 8 gives "AĞUSTOS", and any value outside 1–12 falls
        /// through the switch, so 13 gives the empty string.
        /// </summary>
        public static string ayı_yazilisina_dondur(int ay)
        {
            string aystring = "";
            switch (ay)
            {
                case 1:
                    aystring = "OCAK";
                    break;
                case 2:
                    aystring = "ŞUBAT";
                    break;
                case 3:
                    aystring = "MART";
                    break;
                case 4:
                    aystring = "NİSAN";
                    break;
                case 5:
                    aystring = "MAYIS";
                    break;
                case 6:
                    aystring = "HAZİRAN";
                    break;
                case 7:
                    aystring = "TEMMUZ";
                    break;
                case 8:
                    aystring = "AĞUSTOS";
                    break;
                case 9:
                    aystring = "EYLÜL";
                    break;
                case 10:
                    aystring = "EKİM";
                    break;
                case 11:
                    aystring = "KASIM";
                    break;
                case 12:
                    aystring = "ARALIK";
                    break;
            }
            return aystring;
        }
        /// <summary>
        /// Same months in title case, e.g. 5 gives "Mayıs"; input outside 1–12 also returns the
        /// empty string.
        /// </summary>
        public static string ayı_yazilisina_dondurSql(int ay)
        {
            string aystring = "";
            switch (ay)
            {
                case 1:
                    aystring = "Ocak";
                    break;
                case 2:
                    aystring = "Şubat";
                    break;
                case 3:
                    aystring = "Mart";
                    break;
                case 4:
                    aystring = "Nisan";
                    break;
                case 5:
                    aystring = "Mayıs";
                    break;
                case 6:
                    aystring = "Haziran";
                    break;
                case 7:
                    aystring = "Temmuz";
                    break;
                case 8:
                    aystring = "Ağustos";
                    break;
                case 9:
                    aystring = "Eylül";
                    break;
                case 10:
                    aystring = "Ekim";
                    break;
                case 11:
                    aystring = "Kasım";
                    break;
                case 12:
                    aystring = "Aralık";
                    break;
            }
            return aystring;
        }

        /// <summary>
        /// Number, dot and abbreviation, with three letters for months 1–9 and two for 10–12, so
        /// every result is five characters long, e.g. 10 gives "10.Ek".
        /// </summary>
        public static string ayı_yazilisina_dondurNoKisaltmali(int ay)
        {
            string aystring = "";
            switch (ay)
            {
                case 1:
                    aystring = "1.Oca";
                    break;
                case 2:
                    aystring = "2.Şub";
                    break;
                case 3:
                    aystring = "3.Mar";
                    break;
                case 4:
                    aystring = "4.Nis";
                    break;
                case 5:
                    aystring = "5.May";
                    break;
                case 6:
                    aystring = "6.Haz";
                    break;
                case 7:
                    aystring = "7.Tem";
                    break;
                case 8:
                    aystring = "8.Ağu";
                    break;
                case 9:
                    aystring = "9.Eyl";
                    break;
                case 10:
                    aystring = "10.Ek";
                    break;
                case 11:
                    aystring = "11.Ka";
                    break;
                case 12:
                    aystring = "12.Ar";
                    break;
            }
            return aystring;
        }
        /// <summary>
        /// Zero-padded two-digit number, hyphen and name, e.g. 3 gives "03-Mart"; the padding makes
        /// these strings sort in month order as text.
        /// </summary>
        public static string ayı_yazilisina_dondurNumarali(int ay)
        {
            string aystring = "";
            switch (ay)
            {
                case 1:
                    aystring = "01-Ocak";
                    break;
                case 2:
                    aystring = "02-Şubat";
                    break;
                case 3:
                    aystring = "03-Mart";
                    break;
                case 4:
                    aystring = "04-Nisan";
                    break;
                case 5:
                    aystring = "05-Mayıs";
                    break;
                case 6:
                    aystring = "06-Haziran";
                    break;
                case 7:
                    aystring = "07-Temmuz";
                    break;
                case 8:
                    aystring = "08-Ağustos";
                    break;
                case 9:
                    aystring = "09-Eylül";
                    break;
                case 10:
                    aystring = "10-Ekim";
                    break;
                case 11:
                    aystring = "11-Kasım";
                    break;
                case 12:
                    aystring = "12-Aralık";
                    break;
            }
            return aystring;
        }
        public static DateTime belli_bir_tarihe_ait_haftabası_tarihi(DateTime tarih, FirstDayOfWeek haftabasi)
        {
            // Weekday gives the date's position 1–7 counted from haftabasi, and going back ara-1
            // days lands on the first day of that week. With Monday as start, a Thursday gives 4,
            // so AddDays(-3) returns the Monday before it. The time of day is kept.
            int ara = DateAndTime.Weekday(tarih, haftabasi);
            DateTime tarih1 = tarih.AddDays((-ara) + 1);
            // Shows the computed date through messageboxlarım.bilgi_mesaj on every call before
            // returning it.
            messageboxlarım.bilgi_mesaj(tarih1.ToString(), "bilgi");
            return tarih1;
        }
        public static DateTime belli_bir_tarihe_ait_haftasonu_tarihi(DateTime tarih, FirstDayOfWeek haftabasi)
        {
            int ara = DateAndTime.Weekday(tarih, haftabasi);
            // The week's end is its first day plus six days, e.g. a Thursday with a Monday start
            // gives the Sunday after it.
            DateTime tarih1 = tarih.AddDays((-ara) + 1).AddDays(6);
            messageboxlarım.bilgi_mesaj(tarih1.ToString(), "bilgi");
            return tarih1;
        }
        public static DateTime belirli_tarihin_haftabasi_ptesi_tarihi(DateTime tarih)
        {
            // Week start fixed to Monday, with the time stripped: a Sunday has Weekday 7, so it
            // moves back six days to the Monday before.
            return tarih.AddDays(-(DateAndTime.Weekday(tarih, FirstDayOfWeek.Monday) - 1)).Date;
        }
        public static DateTime belirli_tarihin_haftasonu_pazar_tarihi(DateTime tarih)
        {
            // Monday of the same week plus six days, so a Sunday maps to itself.
            return tarih.AddDays((-(DateAndTime.Weekday(tarih, FirstDayOfWeek.Monday) - 1)) + 6).Date;
        }
        public static DateTime belirli_tarihin_aybitis_tarihi(DateTime tarih)
        {
            try
            {
                // For 10 February 2024, DaysInMonth gives 29 and the text "29-2-2024" is then
                // parsed under the current culture.
                int aysonu = DateTime.DaysInMonth(tarih.Year, tarih.Month);
                return Convert.ToDateTime(aysonu.ToString() + "-" + tarih.Month.ToString() + "-" + tarih.Year.ToString());
            }
            catch
            {
                // Parse or range errors end here and yield today's date.
                messageboxlarım.hata_mesaj("Hatalı Giriş.", "belirli_tarihin_aybitis_tarihi");
                return DateTime.Today;
            }

        }
        public static DateTime belirli_tarihin_aybitis_tarihi(int ay, int yil)
        {
            try
            {
                // DaysInMonth throws for a month outside 1–12 or a year outside 1–9999, which
                // sends such input to the catch.
                int aysonu = DateTime.DaysInMonth(yil, ay);
                return Convert.ToDateTime(aysonu.ToString() + "-" + ay.ToString() + "-" + yil.ToString());
            }
            catch
            {
                messageboxlarım.hata_mesaj("Hatalı Giriş.", "belirli_tarihin_aybitis_tarihi");
                return DateTime.Today;
            }

        }
        public static DateTime belirli_YilinYilBasi_tarihi(int year)
        {
            try
            {
                // This call throws for a year outside 1–9999, so such input ends in the catch and
                // returns today's date.
                int aysonu = DateTime.DaysInMonth(year, 12);
                return Convert.ToDateTime("01-01" + "-" + year.ToString());
            }
            catch
            {
                messageboxlarım.hata_mesaj("Hatalı Giriş.", "belirli_YilinYilBasi_tarihi");
                return DateTime.Today;
            }

        }
        public static DateTime belirli_YilinYilSonu_tarihi(int year)
        {
            try
            {
                int aysonu = DateTime.DaysInMonth(year, 12);
                // December always has 31 days, so the text is "31-12-" followed by the year.
                return Convert.ToDateTime(aysonu.ToString() + "-12" + "-" + year.ToString());
            }
            catch
            {
                messageboxlarım.hata_mesaj("Hatalı Giriş.", "belirli_YilinYilSonu_tarihi");
                return DateTime.Today;
            }

        }
        public static DateTime belirli_tarihin_aybas_tarihi(DateTime tarih)
        {
            try
            {
                int aysonu = DateTime.DaysInMonth(tarih.Year, tarih.Month);
                // Always day "01" of the date's month, e.g. "01-7-2024" for any date in July 2024.
                return Convert.ToDateTime("01" + "-" + tarih.Month.ToString() + "-" + tarih.Year.ToString());
            }
            catch
            {
                messageboxlarım.hata_mesaj("Hatalı Giriş.", "belirli_tarihin_aybas_tarihi");
                return DateTime.Today;
            }

        }
        public static DateTime belirli_tarihin_aybas_tarihi(int ay, int yil)
        {
            try
            {
                // DaysInMonth rejects a month outside 1–12 before the text is built, so ay = 13
                // returns today's date after an error box.
                int aysonu = DateTime.DaysInMonth(yil, ay);
                return Convert.ToDateTime("01" + "-" + ay.ToString() + "-" + yil.ToString());
            }
            catch
            {
                messageboxlarım.hata_mesaj("Hatalı Giriş.", "belirli_tarihin_aybas_tarihi");
                return DateTime.Today;
            }

        }
        public static DateTime belirli_tarihin_quarter_bitis_tarihi(DateTime tarih)
        {
            try
            {
                // Months 1–3, 4–6, 7–9 and 10–12 map to the last day of March, June, September and
                // December; a date in May 2024 gives "30-06-2024".
                if (tarih.Month >= 1 & tarih.Month <= 3)
                {
                    return Convert.ToDateTime(DateTime.DaysInMonth(tarih.Year, 3).ToString() + "-03-" + tarih.Year.ToString());
                }
                if (tarih.Month >= 4 & tarih.Month <= 6)
                {
                    return Convert.ToDateTime(DateTime.DaysInMonth(tarih.Year, 6).ToString() + "-06-" + tarih.Year.ToString());
                }
                if (tarih.Month >= 7 & tarih.Month <= 9)
                {
                    return Convert.ToDateTime(DateTime.DaysInMonth(tarih.Year, 9).ToString() + "-09-" + tarih.Year.ToString());
                }
                if (tarih.Month >= 10 & tarih.Month <= 12)
                {
                    return Convert.ToDateTime(DateTime.DaysInMonth(tarih.Year, 12).ToString() + "-12-" + tarih.Year.ToString());
                }
                return DateTime.Today;

            }
            catch
            {
                messageboxlarım.hata_mesaj("Hatalı Giriş.", "belirli_tarihin_aybitis_tarihi");
                return DateTime.Today;
            }
        }
        public static DateTime belirli_tarihin_quarter_bas_tarihi(DateTime tarih)
        {
            try
            {
                // Same bands, mapped to the first day of January, April, July or October, e.g. any
                // August date gives "01-07-" followed by its year.
                if (tarih.Month >= 1 & tarih.Month <= 3)
                {
                    return Convert.ToDateTime("01-01-" + tarih.Year.ToString());
                }
                if (tarih.Month >= 4 & tarih.Month <= 6)
                {
                    return Convert.ToDateTime("01-04-" + tarih.Year.ToString());
                }
                if (tarih.Month >= 7 & tarih.Month <= 9)
                {
                    return Convert.ToDateTime("01-07-" + tarih.Year.ToString());
                }
                if (tarih.Month >= 10 & tarih.Month <= 12)
                {
                    return Convert.ToDateTime("01-10-" + tarih.Year.ToString());
                }
                return DateTime.Today;

            }
            catch
            {
                messageboxlarım.hata_mesaj("Hatalı Giriş.", "belirli_tarihin_quarter_bas_tarihi");
                return DateTime.Today;
            }
        }
        public static DateTime belirli_tarihin_gecenaybas_tarihi(int ay, int yil)
        {
            int gecenay = ay - 1;
            int gecenayyil = yil;
            // January wraps to December of the year before: ay = 1 with yil = 2024 gives
            // "01-12-2023". An ay of 0 or below gives an invalid month, which DaysInMonth rejects,
            // so the result is today's date.
            if (ay == 1) { gecenay = 12; gecenayyil = yil - 1; }
            try
            {

                int gecenaysonu = DateTime.DaysInMonth(gecenayyil, gecenay);
                return Convert.ToDateTime("01" + "-" + gecenay.ToString() + "-" + gecenayyil.ToString());

            }
            catch
            {
                messageboxlarım.hata_mesaj("Hatalı Giriş.", "belirli_tarihin_aybas_tarihi");
                return DateTime.Today;
            }

        }
        public static DateTime belirli_tarihin_gecenaybitis_tarihi(int ay, int yil)
        {
            int gecenay = ay - 1;
            int gecenayyil = yil;
            if (ay == 1) { gecenay = 12; gecenayyil = yil - 1; }
            try
            {

                int gecenaysonu = DateTime.DaysInMonth(gecenayyil, gecenay);
                // Last day of the previous month, e.g. ay = 3 with yil = 2024 gives "29-2-2024".
                return Convert.ToDateTime(gecenaysonu.ToString() + "-" + gecenay.ToString() + "-" + gecenayyil.ToString());

            }
            catch
            {
                messageboxlarım.hata_mesaj("Hatalı Giriş.", "belirli_tarihin_aybitis_tarihi");
                return DateTime.Today;
            }

        }

        /// <summary>
        /// Week number under the current thread culture's calendar, week rule and first weekday, so
        /// the same date can get different numbers under different cultures.
        /// </summary>
        public static int GetWeekForDateCurrentCulture(DateTime dt)
        {
            System.Globalization.CultureInfo cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Globalization.Calendar cal = cultureInfo.Calendar;
            return cal.GetWeekOfYear(dt, cultureInfo.DateTimeFormat.CalendarWeekRule, cultureInfo.DateTimeFormat.FirstDayOfWeek);
        }
        /// <summary>
        /// Uses only the year and month of dt. It subtracts the week numbers of the month's first
        /// and last days and adds one, giving how many calendar weeks the month touches; weeks 14
        /// and 18 give 5.
        /// </summary>
        public static int AyinKacinciHaftasiMethod2(DateTime dt)
        {
            DateTime FirstDateOfMonth = new DateTime(dt.Year, dt.Month, 1);
            DateTime curDateOfMonth = FirstDateOfMonth.AddMonths(1).AddDays(-1);

            //find week nos of FirstDateOfMonth and Current date
            int FirstDateWeekNo = GetWeekForDateCurrentCulture(FirstDateOfMonth);
            int curDateWeekNo = GetWeekForDateCurrentCulture(curDateOfMonth);
            return curDateWeekNo - FirstDateWeekNo + 1;
        }
        public static int AyinKacinciHaftasi(DateTime date)
        {
            DateTime FirstDateOfMonth = new DateTime(date.Year, date.Month, 1);
            // Moves forward until the next day is the culture's first weekday, which leaves the
            // date on the last day of its week; a date already there stays put.
            while (date.Date.AddDays(1).DayOfWeek != System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek)
                date = date.AddDays(1);
            // Counts whole weeks from the 1st to that week end, plus one. With Monday as first
            // weekday, take a month starting on a Wednesday and the date Thursday the 9th: it
            // moves to Sunday the 12th, 11 days / 7 truncates to 1, and the result is 2.
            return (int)Math.Truncate(date.Subtract(FirstDateOfMonth).TotalDays / 7f) + 1;
        }
        public static int HaftaninKacinciGunu()
        {
            // Monday counts as 1 and Sunday as 7, for today's date.
            return DateAndTime.Weekday(DateTime.Today, FirstDayOfWeek.Monday);
        }
        public static int HaftaninKacinciGunuTarih(DateTime tarih)
        {
            return DateAndTime.Weekday(tarih, FirstDayOfWeek.Monday);
        }
        #endregion
        public static DateTime tarihgetir(string gun, string ay, string yil)
        {
            // Joins the parts with hyphens and parses them under the current culture; unlike the
            // boundary methods, a bad value throws to the caller.
            return Convert.ToDateTime(gun + "-" + ay + "-" + yil);
        }//bu formatladır string metinden datetime a
        public static string Sqltarihgetir20200101tireli(DateTime tarih)
        {
            // Month and day each get "00" prepended and go through stringislem.Sagdan with length
            // 2. The parts are then joined as year-month-day with hyphens, and the year itself is
            // not padded.
            string gun = stringislem.Sagdan(("00" + tarih.Day.ToString()), 2);
            string ay = stringislem.Sagdan(("00" + tarih.Month.ToString()), 2);
            string yil = tarih.Year.ToString();
            return yil + "-" + ay + "-" + gun;
        }

    }
}
