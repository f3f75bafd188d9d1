/*
 * Static text helpers: SQL-string cleanup, text before or after a character, date and time
 * formatting, decimal-separator swaps and number-to-words in Turkish and English. Every uppercase
 * YaziyaCevir method formats the amount with F2 and swaps '.' for ','. Those that speak whole
 * units pad the integer part to 18 digits and read it in six three-digit groups, and those that
 * speak cents read the two fraction digits. sayıyı_yazıya_dondur reads a digit string in five
 * groups, passing each through birsorunu. sayıyı_yazıya_dondur_para splits at the first comma with
 * karekterekadar and karakterdensonrası and converts both halves with it. The class keeps no
 * fields, and only arayi_stringe_dondur reports errors, through messageboxlarım.hata_mesaj.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.IO;
using System.Linq;

namespace Kutuphanem
{
    public class stringislem
    {
        public static string sql_gecersiz_karekter_kal(string Girdi)
        {
            try
            {
                // Start 1 and count -1 make Strings.Replace scan the whole string and remove every
                // single quote. Any exception is swallowed and gives null.
                return Strings.Replace(Girdi, "'", "", 1, -1, Microsoft.VisualBasic.CompareMethod.Text);
            }
            catch (Exception ex)
            { 
                return null;
            }
        }

        public static string DosyaAdiTemizle(string DosyaAdi)
        {

            // Folds over the invalid file-name characters, deleting every occurrence of each in
            // turn. The set comes from Path.GetInvalidFileNameChars, so it differs between
            // operating systems. A null name throws, as nothing catches here.
            return Path.GetInvalidFileNameChars().Aggregate(DosyaAdi, (islem, karakter) => islem.Replace(karakter.ToString(), string.Empty));
        }

        public static string sql_gecersiz_karekter_kal_2(string Girdi)
        {
            try
            {
                // Quotes are deleted first, then each '[' and each ']' becomes a space, so "a[b]"
                // gives "a b ".
                return Strings.Replace(Strings.Replace(Strings.Replace(Girdi, "'", "", 1, -1, Microsoft.VisualBasic.CompareMethod.Text), "[", " ", 1, -1, Microsoft.VisualBasic.CompareMethod.Text), "]", " ", 1, -1, Microsoft.VisualBasic.CompareMethod.Text);

               
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public static string sql_zararlı_karekter_kal(string Girdi)
        {
            try
            {
                // CompareMethod.Text makes each match ignore case, and matches are not limited to
                // whole words, so "CREATED" loses "CREATE" and becomes "D". Input made only of
                // these words ends as an empty string.
                Girdi = Strings.Replace(Girdi, "DELETE", "", 1, -1, Microsoft.VisualBasic.CompareMethod.Text);
                Girdi = Strings.Replace(Girdi, "Delete", "", 1, -1, Microsoft.VisualBasic.CompareMethod.Text);
                Girdi = Strings.Replace(Girdi, "delete", "", 1, -1, Microsoft.VisualBasic.CompareMethod.Text);
                Girdi = Strings.Replace(Girdi, "DROP", "", 1, -1, Microsoft.VisualBasic.CompareMethod.Text);
                Girdi = Strings.Replace(Girdi, "Drop", "", 1, -1, Microsoft.VisualBasic.CompareMethod.Text);
                Girdi = Strings.Replace(Girdi, "drop", "", 1, -1, Microsoft.VisualBasic.CompareMethod.Text);
                Girdi = Strings.Replace(Girdi, "CREATE", "", 1, -1, Microsoft.VisualBasic.CompareMethod.Text);
                Girdi = Strings.Replace(Girdi, "Create", "", 1, -1, Microsoft.VisualBasic.CompareMethod.Text);
                Girdi = Strings.Replace(Girdi, "create", "", 1, -1, Microsoft.VisualBasic.CompareMethod.Text);

                string Cikti = Strings.Replace(Girdi, "create", "", 1, -1, Microsoft.VisualBasic.CompareMethod.Text);
                return Cikti;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        public static string karekterekadar(string Girdi, char Karekter)
        {
            //verilen string'in  , olan farak noktaya kadar olan kısmını bize gönderir.

            if (Girdi.ToString() == "")
            {
                return "";
            }

            try
            {
                // Returns the text before the first Karekter, so "12,50" with ',' gives "12". When
                // the character is absent, IndexOf gives -1, Substring throws, and the catch
                // returns the whole input.
                return Girdi.Substring(0, Girdi.IndexOf(Karekter));
            }
            catch
            {
                return Girdi;
            }
        }
        public static string karakterdensonrası(string Girdi, char Karekter)
        {
            //verilen string'in  , olan farak noktan sonrasını gönderir.

            if (Girdi.ToString() == "")
            {
                return "";
            }

            try
            {
                // IndexOf + 1 is the start of the tail, so "12,50" gives "50". When the character
                // is absent, -1 + 1 is 0 and the whole input comes back, not an empty string. A
                // caller that needs nothing after a missing character must test for it first, as
                // sayıyı_yazıya_dondur_para does.
                return Girdi.Substring(Girdi.IndexOf(Karekter) + 1);
            }
            catch
            {
                return null;
            }
        }
        public static string tarihtodbstr1(DateTime Girdi, string Ayrac)
        {
            // Prefixing "0" and keeping the right two characters zero-pads day and month: 7
            // becomes "07" and 17 stays "17". The year keeps its last four characters, so a
            // four-digit year is unchanged. The parts are joined in day, month, year order.
            return Strings.Right("0" + Girdi.Day.ToString(), 2) + Ayrac + Strings.Right("0" + Girdi.Month.ToString(), 2) + Ayrac + Strings.Right("0" + Girdi.Year.ToString(), 4);
        }
        public static string tarihtodbstr2(DateTime Girdi, string Ayrac)
        {
            // Same padding as tarihtodbstr1 in year, month, day order. With four-digit years,
            // strings of this shape sort as dates when compared as text.
            return Strings.Right("0" + Girdi.Year.ToString(), 4) + Ayrac + Strings.Right("0" + Girdi.Month.ToString(), 2) + Ayrac + Strings.Right("0" + Girdi.Day.ToString(), 2);
        }
        public static string Sagdan(string giren, int karektersayisi)
        {
            // Strings.Right and Strings.Left return the whole string when the count exceeds its
            // length, where Substring would throw.
            return Strings.Right(giren, karektersayisi);
        }
        public static string Soldan(string giren, int karektersayisi)
        {
            return Strings.Left(giren, karektersayisi);
        }
        public static string saat_to_sqlsaat1(DateTime Girdi, string Ayrac)
        {
            // Hour runs 0 to 23, so this writes a 24-hour hour, Ayrac, then minutes, both
            // zero-padded. Seconds are dropped.
            return Strings.Right("0" + Girdi.Hour.ToString(), 2) + Ayrac + Strings.Right("0" + Girdi.Minute.ToString(), 2);
        }
        public static string[] ConvertToStringArray(System.Array values) 
        { 
            string[] dizi;
            // Reads row index 1 and columns 1 to Length, so the input must be two-dimensional with
            // 1-based bounds and a single row. Length counts every element, so a second row would
            // push the column index past its bound. Null cells become "", and the result is
            // 0-based.
            dizi = new String[values.Length];
            for (int i = 1; i <= values.Length; i++)
            { 
                if (values.GetValue(1, i) == null)
                {
                    dizi[i - 1] = "";
                }
                else
                {
                    dizi[i - 1] = values.GetValue(1, i).ToString();
                }
            } 
            return dizi;
        }

        public static string tarihdonsqltarih(DateTime Girdi)
        {
            // Gives year-month-day joined by '-', with month and day zero-padded and the year
            // written unpadded.
            string Cikti = Girdi.Year.ToString() + "-" + Strings.Right("0" + Girdi.Month.ToString(), 2) + "-" + Strings.Right("0" + Girdi.Day.ToString(), 2);
            return Cikti;
        }

        public static string noktalıdoublevirguldonustur(string Girdi)
        {
            //     500,500.00 => 500.500,00

            if (Girdi.IndexOf(".") > 0)
            {
                // Only the first dot counts as the decimal point: commas before it become dots and
                // the fraction is kept as written, so "1,234.5" gives "1.234,5". A dot at index 0
                // fails the > 0 test and falls to the else branch.
                string Girdi1 = Girdi.Substring(0, Girdi.IndexOf("."));
                string Girdi2 = Girdi.Substring(Girdi.IndexOf(".") + 1);

                return Girdi1.Replace(",", ".") + "," + Girdi2;
            }
            else
            {
                // With no dot, every comma is taken as a thousands mark: "500,500" gives
                // "500.500".
                return Girdi.Replace(",", ".");

            }
        }

        public static string virgulludoublenoktalıdonus(string Girdi)
        {
            //     120.000,00 => 120,000.00

            if (Girdi.IndexOf(",") > 0)
            {
                // The first comma is the decimal mark and dots before it become commas, so
                // "1.234,5" gives "1,234.5". With no comma, every dot turns into a comma.
                string Girdi1 = Girdi.Substring(0, Girdi.IndexOf(","));
                string Girdi2 = Girdi.Substring(Girdi.IndexOf(",") + 1);

                return Girdi1.Replace(".", ",") + "." + Girdi2;
            }
            else
            {
                return Girdi.Replace(".", ",");

            }
        }
        public static string double_to_sqldecimal(string Girdi)
        {
            //     120.000,00 => 120000.00

            if (Girdi.IndexOf(",") > 0)
            {
                string Girdi1 = Girdi.Substring(0, Girdi.IndexOf(","));
                string Girdi2 = Girdi.Substring(Girdi.IndexOf(",") + 1);

                // Dots before the first comma are dropped and the comma becomes a dot, so
                // "120.000,00" gives "120000.00".
                return Girdi1.Replace(".", "") + "." + Girdi2;
            }
            else
            {
                // With no comma, every dot is taken as a grouping mark and removed, so "1.5" gives
                // "15".
                return Girdi.Replace(".", "");

            }
        }
        public static string YaziyaCevirYeni(decimal tutar)
        {
            int i;
            string Yazi;
            string SonTutar;
            string[] Birler = { "", "BİR", "İKİ", "ÜÇ", "DÖRT", "BEŞ", "ALTI", "YEDİ", "SEKİZ", "DOKUZ" };
            string[] Onlar = { "", "ON", "YİRMİ", "OTUZ", "KIRK", "ELLİ", "ALTMIŞ", "YETMİŞ", "SEKSEN", "DOKSAN" };
            string[] Binler = { "KATRİLYON", "TRİLYON", "MİLYAR", "MİLYON", "BİN", "" };
            int UzunTutar;
            string Cents;

            // F2 always writes two fraction digits, rounding to them. Swapping '.' for ',' lets
            // the IndexOf(',') calls find the separator whether the current culture writes a dot
            // or a comma.
            SonTutar = tutar.ToString("F2").Replace('.', ','); //iki hane hassasiyetle yazıya çevir, ve olası . değerlerini , şekline çevir
            Cents = SonTutar.Substring(SonTutar.IndexOf(',') + 1, 2); //kuruş değerini al
            SonTutar = SonTutar.Substring(0, SonTutar.IndexOf(',')); //tutarı al
            Yazi = "";
            int KurusOncesiUzunluk;
            UzunTutar = 6;  //en büyük tutar için bir sonraki değere çıkarttıkça artır
            // The integer part must have at most 18 digits and no sign. Padding lets the loop read
            // six fixed groups from the left, each taking the scale word Binler[i / 3]. A '-'
            // would land in a group, and Convert.ToInt32 cannot parse it.
            SonTutar = SonTutar.PadLeft(UzunTutar * 3, '0'); //tutarı normalleştirip üç haneli yap
            for ( i = 0; i < UzunTutar * 3; i += 3) //3.3666.324,99 gibi 3.5 değil 3'ten sonra virgülü olmadığı için küsurat olarak anlaşılmaması için 3 haneli grupluyorum
            {
                string Bolum = "";
                if (SonTutar.Substring(i, 1) != "0") Bolum += Birler[Convert.ToInt32(SonTutar.Substring(i, 1))] + "YÜZ";
                // This test runs before tens and ones are appended, so any group with hundreds
                // digit 1 reads "YÜZ".
                if (Bolum == "BİRYÜZ") Bolum = "YÜZ";
                Bolum += Onlar[Convert.ToInt32(SonTutar.Substring(i + 1, 1))];
                Bolum += Birler[Convert.ToInt32(SonTutar.Substring(i + 2, 1))];
                // A 000 group stays empty and gets no scale word, so 1000000 gives just
                // "BİRMİLYON".
                if (Bolum != "") Bolum += Binler[i / 3];
                // Only an exact 001 in the thousands slot matches, so 1000 reads "BİN" while
                // 1001000 reads "BİRMİLYONBİN".
                if (Bolum == "BİRBİN") Bolum = "BİN";
                Yazi += Bolum;
            }
            // Trace for 1250.75: cents are "75" and the integer part is padded to
            // 000000000000001250. Group 001 gives "BİRBİN", then "BİN", and group 250 gives
            // "İKİYÜZELLİ", so the result is "BİNİKİYÜZELLİ TL YETMİŞBEŞ Kr.".
            if (Yazi != "") Yazi += " TL ";
             // The length before the cents decides whether " Kr." is added: 12.00 gives "ONİKİ TL
             // ", 0.50 gives "ELLİ Kr." with no lira part, and zero gives an empty string.
             KurusOncesiUzunluk= Yazi.Length;
            if (Cents.Substring(0, 1) != "0") Yazi += Onlar[Convert.ToInt32(Cents.Substring(0, 1))];
            if (Cents.Substring(1, 1) != "0") Yazi += Birler[Convert.ToInt32(Cents.Substring(1, 1))];
            if (Yazi.Length > KurusOncesiUzunluk) Yazi += " Kr."; else Yazi = Yazi ?? ""; //uzun olan kısım kuruş (8,8) değil (8,80)
            return Yazi;
        }

        public static string YaziyaCevirYeniTRY(decimal tutar)
        {
            int i;
            string Yazi;
            string SonTutar;
            string[] Birler = { "", "BİR", "İKİ", "ÜÇ", "DÖRT", "BEŞ", "ALTI", "YEDİ", "SEKİZ", "DOKUZ" };
            string[] Onlar = { "", "ON", "YİRMİ", "OTUZ", "KIRK", "ELLİ", "ALTMIŞ", "YETMİŞ", "SEKSEN", "DOKSAN" };
            string[] Binler = { "KATRİLYON", "TRİLYON", "MİLYAR", "MİLYON", "BİN", "" };
            int UzunTutar;

            SonTutar = tutar.ToString("F2").Replace('.', ',');
            // Only the integer part of the F2 text is read, after rounding: 0.999 becomes "1.00"
            // and reads "BİR TL ". Cents are never spoken, and zero gives "".
            SonTutar = SonTutar.Substring(0, SonTutar.IndexOf(',')); //tutarı al
            Yazi = "";
            UzunTutar = 6;
            SonTutar = SonTutar.PadLeft(UzunTutar * 3, '0');
            for (i = 0; i < UzunTutar * 3; i += 3)
            {
                string Bolum = "";
                if (SonTutar.Substring(i, 1) != "0") Bolum += Birler[Convert.ToInt32(SonTutar.Substring(i, 1))] + "YÜZ";
                if (Bolum == "BİRYÜZ") Bolum = "YÜZ";
                Bolum += Onlar[Convert.ToInt32(SonTutar.Substring(i + 1, 1))];
                Bolum += Birler[Convert.ToInt32(SonTutar.Substring(i + 2, 1))];
                if (Bolum != "") Bolum += Binler[i / 3];
                if (Bolum == "BİRBİN") Bolum = "BİN";
                Yazi += Bolum;
            }
            if (Yazi != "") Yazi += " TL ";
            return Yazi;
        }
        public static string YaziyaCevirYeniKRS(decimal tutar)
        {
            string Yazi;
            string SonTutar;
            string Cents;
            string[] Birler = { "", "BİR", "İKİ", "ÜÇ", "DÖRT", "BEŞ", "ALTI", "YEDİ", "SEKİZ", "DOKUZ" };
            string[] Onlar = { "", "ON", "YİRMİ", "OTUZ", "KIRK", "ELLİ", "ALTMIŞ", "YETMİŞ", "SEKSEN", "DOKSAN" };
            string[] Binler = { "KATRİLYON", "TRİLYON", "MİLYAR", "MİLYON", "BİN", "" };

            SonTutar = tutar.ToString("F2").Replace('.', ',');
            Cents = SonTutar.Substring(SonTutar.IndexOf(',') + 1, 2); //kuruş değerini al
            Yazi = "";

            if (Cents.Substring(0, 1) != "0") Yazi += Onlar[Convert.ToInt32(Cents.Substring(0, 1))];
            if (Cents.Substring(1, 1) != "0") Yazi += Birler[Convert.ToInt32(Cents.Substring(1, 1))];
            // " Kr." is appended even when both digits are 0, so 5.00 gives just " Kr.".
            Yazi += " Kr.";
            return Yazi;
        }

        public static string YaziyaCevirYeniVirguldenOnce(decimal tutar) //virgülden önceki rakamları yazıya döndürür, kuruşsuz olarak
        {
            int i;
            string Yazi;
            string SonTutar;
            string[] Birler = { "", "BİR", "İKİ", "ÜÇ", "DÖRT", "BEŞ", "ALTI", "YEDİ", "SEKİZ", "DOKUZ" };
            string[] Onlar = { "", "ON", "YİRMİ", "OTUZ", "KIRK", "ELLİ", "ALTMIŞ", "YETMİŞ", "SEKSEN", "DOKSAN" };
            string[] Binler = { "KATRİLYON", "TRİLYON", "MİLYAR", "MİLYON", "BİN", "" };
            int UzunTutar;

            SonTutar = tutar.ToString("F2").Replace('.', ','); //iki hane hassasiyetle yazıya çevir, ve olası . değerlerini , şekline çevir
            SonTutar = SonTutar.Substring(0, SonTutar.IndexOf(',')); //tutarı al
            Yazi = "";
            UzunTutar = 6;  //en büyük tutar için bir sonraki değere çıkarttıkça artır
            SonTutar = SonTutar.PadLeft(UzunTutar * 3, '0'); //tutarı normalleştirip üç haneli yap
            for (i = 0; i < UzunTutar * 3; i += 3) //3.3666.324,99 gibi 3.5 değil 3'ten sonra virgülü olmadığı için küsurat olarak anlaşılmaması için 3 haneli grupluyorum
            {
                string Bolum = "";
                if (SonTutar.Substring(i, 1) != "0") Bolum += Birler[Convert.ToInt32(SonTutar.Substring(i, 1))] + "YÜZ";
                if (Bolum == "BİRYÜZ") Bolum = "YÜZ";
                Bolum += Onlar[Convert.ToInt32(SonTutar.Substring(i + 1, 1))];
                Bolum += Birler[Convert.ToInt32(SonTutar.Substring(i + 2, 1))];
                if (Bolum != "") Bolum += Binler[i / 3];
                if (Bolum == "BİRBİN") Bolum = "BİN";
                Yazi += Bolum;
            }
            // Unlike YaziyaCevirYeni, a zero integer part reads "SIFIR" and no currency word is
            // added, so 0.75 gives "SIFIR".
            if (Yazi == "")
            {
                Yazi = "SIFIR";
            }
            return Yazi;
        }

        public static string YaziyaCevirYeniVirguldenSonra(decimal tutar)  //virgülden sonraki rakamları yazıya döndürür
        {
            string Yazi;
            string SonTutar;
            string Cents;

            SonTutar = tutar.ToString("F2").Replace('.', ','); //iki hane hassasiyetle yazıya çevir, ve olası . değerlerini , şekline çevir
            Cents = SonTutar.Substring(SonTutar.IndexOf(',') + 1, 2); //kuruş değerini al
            string[] Birler = { "", "BİR", "İKİ", "ÜÇ", "DÖRT", "BEŞ", "ALTI", "YEDİ", "SEKİZ", "DOKUZ" };
            string[] Onlar = { "", "ON", "YİRMİ", "OTUZ", "KIRK", "ELLİ", "ALTMIŞ", "YETMİŞ", "SEKSEN", "DOKSAN" };
            string[] Binler = { "KATRİLYON", "TRİLYON", "MİLYAR", "MİLYON", "BİN", "" };

            Yazi = "";

            if (Cents.Substring(0, 1) != "0") Yazi += Onlar[Convert.ToInt32(Cents.Substring(0, 1))]; //kuruş değeri onluk rakamı sıfırdan büyük ise yaz
            if (Cents.Substring(1, 1) != "0") Yazi += Birler[Convert.ToInt32(Cents.Substring(1, 1))];//kuruş değeri birlik rakamı sıfırdan büyük ise yaz
            // Cents "00" read "SIFIR". "05" skips the zero tens digit and gives "BEŞ".
            if (Yazi == "")
            {
                Yazi = "SIFIR";
            }
            return Yazi;
        }


        public static string YaziyaCevirYeniVirguldenOnceEngls(decimal tutar, string VirguldenonceKarakteri)
        {
            int i;
            string Yazi;
            string SonTutar;
            string[] Birler = { "", "ONE", "TWO", "THREE", "FOUR", "FIVE", "SIX", "SEVEN", "EIGHT", "NINE" };
            string[] Onlar = { "", "TEN", "TWENTY", "THIRTY", "FORTY", "FIFTY", "SIXTY", "SEVENTY", "EIGHTY", "NINETY" };
            string[] OnBirler = { "TEN", "ELEVEN", "TWELVE", "THIRTEEN", "FOURTEEN", "FIFTEEN", "SIXTEEN", "SEVENTEEN", "EIGHTEEN", "NINETEEN" };
            string[] Binler = { "KATTRILLION", "TRILLION", "BILLION", "MILLION", "THOUSAND", "" };
            int UzunTutar;

            SonTutar = tutar.ToString("F2").Replace('.', ','); //iki hane hassasiyetle yazıya çevir, ve olası . değerlerini , şekline çevir
            SonTutar = SonTutar.Substring(0, SonTutar.IndexOf(',')); //tutarı al
            Yazi = "";
            UzunTutar = 6;  //en büyük tutar için bir sonraki değere çıkarttıkça artır
            SonTutar = SonTutar.PadLeft(UzunTutar * 3, '0'); //tutarı normalleştirip üç haneli yap
            for (i = 0; i < UzunTutar * 3; i += 3) //3.3666.324,99 gibi 3.5 değil 3'ten sonra virgülü olmadığı için küsurat olarak anlaşılmaması için 3 haneli grupluyorum
            {
                string Bolum = "";
                if (SonTutar.Substring(i, 1) != "0") Bolum += Birler[Convert.ToInt32(SonTutar.Substring(i, 1))] + "HUNDRED";
                if (Bolum == "ONEHUNDRED") Bolum = "HUNDRED";
                // A tens digit of 1 takes one OnBirler word indexed by the ones digit, so "13"
                // gives "THIRTEEN" and "10" gives "TEN". Words are joined without spaces: 1015
                // gives "THOUSANDFIFTEEN".
                if (SonTutar.Substring(i + 1, 1) == "1") Bolum += OnBirler[Convert.ToInt32(SonTutar.Substring(i + 2, 1))];
                else
                {
                    Bolum += Onlar[Convert.ToInt32(SonTutar.Substring(i + 1, 1))];
                    Bolum += Birler[Convert.ToInt32(SonTutar.Substring(i + 2, 1))];
                }
                if (Bolum != "") Bolum += Binler[i / 3];
                if (Bolum == "ONETHOUSAND") Bolum = "THOUSAND";
                Yazi += Bolum;
            }
            // The label is added only when words were written, so a zero integer part returns an
            // empty string.
            if (Yazi != "") Yazi = Yazi + " " + VirguldenonceKarakteri;

            return Yazi;
        }
        public static string YaziyaCevirYeniVirguldenSonraEngls(decimal tutar, string VirguldensonraKarakteri)
        {
            string Yazi;
            string SonTutar;
            string Cents;

            SonTutar = tutar.ToString("F2").Replace('.', ','); //iki hane hassasiyetle yazıya çevir, ve olası . değerlerini , şekline çevir
            Cents = SonTutar.Substring(SonTutar.IndexOf(',') + 1, 2); //kuruş değerini al
            string[] Birler = { "", "ONE", "TWO", "THREE", "FOUR", "FIVE", "SIX", "SEVEN", "EIGHT", "NINE" };
            string[] Onlar = { "", "TEN", "TWENTY", "THIRTY", "FORTY", "FIFTY", "SIXTY", "SEVENTY", "EIGHTY", "NINETY" };
            string[] OnBirler = { "TEN", "ELEVEN", "TWELVE", "THIRTEEN", "FOURTEEN", "FIFTEEN", "SIXTEEN", "SEVENTEEN", "EIGHTEEN", "NINETEEN" };
            string[] Binler = { "KATTRILLION", "TRILLION", "BILLION", "MILLION", "THOUSAND", "" };

            Yazi = "";

            // Cents 10 to 19 read as one OnBirler word, so "15" gives "FIFTEEN".
            if (Cents.Substring(0, 1) == "1") Yazi += OnBirler[Convert.ToInt32(Cents.Substring(1, 1))];
            else
            {
                if (Cents.Substring(0, 1) != "0") Yazi += Onlar[Convert.ToInt32(Cents.Substring(0, 1))]; //kuruş değeri onluk rakamı sıfırdan büyük ise yaz
                if (Cents.Substring(1, 1) != "0") Yazi += Birler[Convert.ToInt32(Cents.Substring(1, 1))];//kuruş değeri birlik rakamı sıfırdan büyük ise yaz
            }

            // The label is added even for "00", which gives a space followed by the label.
            Yazi = Yazi + " " + VirguldensonraKarakteri;

            return Yazi;
        }
        public static string YaziyaCevirYeni(decimal tutar, string DovizAna, string DovizKr)
        {
            int i;
            string Yazi;
            string SonTutar;
            string[] Birler = { "", "BİR", "İKİ", "ÜÇ", "DÖRT", "BEŞ", "ALTI", "YEDİ", "SEKİZ", "DOKUZ" };
            string[] Onlar = { "", "ON", "YİRMİ", "OTUZ", "KIRK", "ELLİ", "ALTMIŞ", "YETMİŞ", "SEKSEN", "DOKSAN" };
            string[] Binler = { "KATRİLYON", "TRİLYON", "MİLYAR", "MİLYON", "BİN", "" };
            int UzunTutar;
            string Cents;

            SonTutar = tutar.ToString("F2").Replace('.', ','); //iki hane hassasiyetle yazıya çevir, ve olası . değerlerini , şekline çevir
            Cents = SonTutar.Substring(SonTutar.IndexOf(',') + 1, 2); //kuruş değerini al
            SonTutar = SonTutar.Substring(0, SonTutar.IndexOf(',')); //tutarı al
            Yazi = "";
            UzunTutar = 6;  //en büyük tutar için bir sonraki değere çıkarttıkça artır
            SonTutar = SonTutar.PadLeft(UzunTutar * 3, '0'); //tutarı normalleştirip üç haneli yap
            for (i = 0; i < UzunTutar * 3; i += 3) //3.3666.324,99 gibi 3.5 değil 3'ten sonra virgülü olmadığı için küsurat olarak anlaşılmaması için 3 haneli grupluyorum
            {
                string Bolum = "";
                if (SonTutar.Substring(i, 1) != "0") Bolum += Birler[Convert.ToInt32(SonTutar.Substring(i, 1))] + "YÜZ";
                if (Bolum == "BİRYÜZ") Bolum = "YÜZ";
                Bolum += Onlar[Convert.ToInt32(SonTutar.Substring(i + 1, 1))];
                Bolum += Birler[Convert.ToInt32(SonTutar.Substring(i + 2, 1))];
                if (Bolum != "") Bolum += Binler[i / 3];
                if (Bolum == "BİRBİN") Bolum = "BİN";
                Yazi += Bolum;
            }
            // Reads like the single-argument YaziyaCevirYeni, with the caller's labels in place of
            // "TL" and "Kr.". With labels A and B, 3.05 gives "ÜÇ A BEŞ B".
            if (Yazi != "") Yazi = Yazi + " " + DovizAna + " ";
            int KurusOncesiUzunluk = Yazi.Length;
            if (Cents.Substring(0, 1) != "0") Yazi += Onlar[Convert.ToInt32(Cents.Substring(0, 1))]; //kuruş değeri onluk rakamı sıfırdan büyük ise yaz
            if (Cents.Substring(1, 1) != "0") Yazi += Birler[Convert.ToInt32(Cents.Substring(1, 1))];
            if (Yazi.Length > KurusOncesiUzunluk) Yazi = Yazi + " " + DovizKr; else Yazi = Yazi ?? ""; //uzun olan kısım kuruş (8,8) değil (8,80)
            return Yazi;
        }
        public static string sayıyı_yazıya_dondur(string sayi)
        {
            string[] yuzler = new string[10];
            string[] onlar = new string[10];
            string[] birler = new string[10];
            string[] kategori = new string[5];
            string[] parcala = new string[5];

            yuzler.SetValue("dokuzyüz", 9);
            yuzler.SetValue("sekizyüz", 8);
            yuzler.SetValue("yediyüz", 7);
            yuzler.SetValue("altıyüz", 6);
            yuzler.SetValue("beşyüz", 5);
            yuzler.SetValue("dörtyüz", 4);
            yuzler.SetValue("üçyüz", 3);
            yuzler.SetValue("ikiyüz", 2);
            yuzler.SetValue("yüz", 1);
            yuzler.SetValue("", 0);

            onlar.SetValue("doksan", 9);
            onlar.SetValue("seksen", 8);
            onlar.SetValue("yetmiş", 7);
            onlar.SetValue("altmış", 6);
            onlar.SetValue("elli", 5);
            onlar.SetValue("kırk", 4);
            onlar.SetValue("otuz", 3);
            onlar.SetValue("yirmi", 2);
            onlar.SetValue("on", 1);
            onlar.SetValue("", 0);

            birler.SetValue("dokuz", 9);
            birler.SetValue("sekiz", 8);
            birler.SetValue("yedi", 7);
            birler.SetValue("altı", 6);
            birler.SetValue("beş", 5);
            birler.SetValue("dört", 4);
            birler.SetValue("üç", 3);
            birler.SetValue("iki", 2);
            birler.SetValue("bir", 1);
            birler.SetValue("", 0);

            parcala.SetValue("", 0);
            parcala.SetValue("", 1);
            parcala.SetValue("", 2);
            parcala.SetValue("", 3);
            parcala.SetValue("", 4);


            int k;
            k = sayi.Length;

            // A length over 15 returns a Turkish error sentence, and a value ToInt64 rejects,
            // including "", returns the exception message. Callers get text either way. The digits
            // must be plain: a sign or space that ToInt64 accepts reaches Convert.ToInt16 below as
            // a lone character and throws.
            if (k > 15)
                return "Hata girilen değerin uzunluğu en fazla 15 olmalı";
            else
            {
                try
                {
                    long lg = Convert.ToInt64(sayi);

                }
                catch (Exception ex)
                {

                    return ex.Message.ToString();

                }
                string yazi;
                sayi = "000000000000000" + sayi;
                // Prefixing 15 zeros and starting at k keeps exactly the last 15 characters, so
                // "2005" (k = 4) becomes "000000000002005".
                sayi = sayi.Substring(k, 15);

                kategori.SetValue(sayi.Substring(0, 3), 0);
                kategori.SetValue(sayi.Substring(3, 3), 1);
                kategori.SetValue(sayi.Substring(6, 3), 2);
                kategori.SetValue(sayi.Substring(9, 3), 3);
                kategori.SetValue(sayi.Substring(12, 3), 4);

                // A scale word is set only for a non-zero group, and the last, units group never
                // gets one.
                if (kategori[0].ToString() != "000")
                    parcala.SetValue("trilyon", 0);
                if (kategori[1].ToString() != "000")
                    parcala.SetValue("milyar", 1);
                if (kategori[2].ToString() != "000")
                    parcala.SetValue("milyon", 2);
                if (kategori[3].ToString() != "000")
                    parcala.SetValue("bin", 3);

                yazi = "";
                // For "2005", group 002 gives "iki" plus "bin" and group 005 gives "beş", so the
                // result is "ikibinbeş". "1000" gives "birbin", which birsorunu turns into "bin".
                // "0" gives "".
                for (int i = 0; i < 5; i++)
                {
                    // The whole group (hundreds, tens, ones and the scale word) passes through
                    // birsorunu.
                    yazi = yazi + birsorunu(yuzler[Convert.ToInt16(kategori[i][0].ToString())] + onlar[Convert.ToInt16(kategori[i][1].ToString())] + birler[Convert.ToInt16(kategori[i][2].ToString())] + parcala[i]);
                }

                return yazi;
            }
        }
        /// <summary>
        /// Converts the parts before and after the first comma separately and joins them with the
        /// labels as given. "12,50" gives "onikianapara,ellikucukpara". A single cent digit reads
        /// as units, so ",5" gives "beş". A value with no comma has no minor-unit words.
        /// </summary>
        public static string sayıyı_yazıya_dondur_para(string sayi, string B_K, string anapara, string kucukpara)
        {
            string sonuc = "";
            // karekterekadar returns the whole input when there is no comma, so the integer part
            // is right with or without one.
            string girdiniz = karekterekadar(sayi, Convert.ToChar(","));

            // Without a comma there is no minor unit.
            string girdiniz2 = sayi.IndexOf(',') < 0 ? "0" : karakterdensonrası(sayi, Convert.ToChar(","));
 

            // Errors come back from sayıyı_yazıya_dondur as text and are joined in like words. An
            // empty integer part, as in ",5", brings back ToInt64's error message.
            girdiniz = sayıyı_yazıya_dondur(girdiniz);

            girdiniz2 = sayıyı_yazıya_dondur(girdiniz2);

            // Only "B" selects upper case, and ToUpper follows the current culture's casing rules.
            // Any other value keeps the lowercase words.
            if (B_K == "B")
            {
               sonuc = (girdiniz.ToUpper()) + anapara + "," + girdiniz2.ToUpper() + kucukpara;
               
            }
            else
            {
                sonuc = (girdiniz) + anapara + "," + girdiniz2 + kucukpara;
            }
            return sonuc;
        }

        public static DataTable yazıyı_DataTableDonustur(string girdi)
        {
            //1 aradaki boşlukları \t karakteri ile 2 satırdaki boşlukları \r\n ile değiştir

            if (girdi.ToString() == "")
            {
                // Empty input returns null. Null input throws at ToString, before the try.
                return null;
            }
            try
            {
                DataTable Cikti = new DataTable();
                // Rows split on CRLF only, so a lone LF stays inside a cell. A trailing CRLF
                // yields one more row holding a single empty cell.
                string[] rows = girdi.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                for (int i = 0; i < rows.Length; i++)
                {
                    string[] cell = rows[i].Split(new string[] { "\t" }, StringSplitOptions.None);
                    if (i == 0)
                    {
                        // The first row fixes the column count and names the columns "0Sutun",
                        // "1Sutun" and so on. A later row with more cells throws on the extra
                        // index and the catch returns null. A shorter row leaves the rest of its
                        // columns DBNull.
                        for (int a = 0; a < cell.Length; a++)
                        {
                            Cikti.Columns.Add(a.ToString() + "Sutun");
                        }
                    }
                    Cikti.Rows.Add();
                    for (int a = 0; a < cell.Length; a++)
                    {

                        Cikti.Rows[i][a] = cell[a];
                    }

                }
                return Cikti;
            }
            catch
            {
                return null;
            }
        }

        public static string[] yazıyı_araya_dondur(string girdi, string ayrac)
        {
            if (girdi.ToString() == "")
            {
                return null;
            }
            try
            {
                // Limit -1 returns every piece, and CompareMethod.Text matches the separator
                // regardless of case.
                return Strings.Split(girdi, ayrac, -1, Microsoft.VisualBasic.CompareMethod.Text);
            }
            catch
            {
                return null;
            }
        }

        public static string arayi_stringe_dondur(string[] array, string ayrac)
        {
            string sonuc = "";
            try
            {
                for (int i = 0; i < array.Length; i++)
                {
                    // Each element is followed by the separator, and the last one is cut off, so
                    // {"a","b"} with "," gives "a,b". Null elements add nothing.
                    sonuc = sonuc + array[i] + ayrac;
                }
                if (!string.IsNullOrEmpty(ayrac))
                {
                    // For an empty array with a non-empty separator, the Substring length goes
                    // negative. The catch then shows the message through
                    // messageboxlarım.hata_mesaj and returns null.
                    sonuc = sonuc.Substring(0, sonuc.Length - ayrac.Length);
                }
                return sonuc;
            }
            catch (Exception ex)
            {
                messageboxlarım.hata_mesaj(ex.Message, "Hata");
                return null;
            }
        }
         
        public static string birsorunu(string sorun)
        {
            string yerine;
            // Matches only the exact text "birbin", a thousands group of 001, so 1000 reads "bin".
            if (sorun == "birbin")
                yerine = "bin";
            else
                yerine = sorun;
            return yerine;

        }
    }
}
