/*
 * Checks the string helpers under tr-TR: stripping characters and keywords from SQL text,
 * splitting around a character, date and number formats, amounts and numbers written out in
 * Turkish and English words, turning text into a DataTable or array and back, and one character
 * fix. Most expected strings are exact, so spaces the helpers leave behind are part of the checks.
 */
using System;
using System.Data;
using System.Globalization;
using System.Threading;
using Kutuphanem;
using Xunit;

namespace Tests
{
    public class MetinTests
    {
        /// <summary>
        /// The culture is set per test instance, so number and date formats use tr-TR.
        /// </summary>
        public MetinTests() { Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR"); }

        [Fact]
        public void Job1_SqlTextCleaning()
        {
            Assert.Equal("OBriens", stringislem.sql_gecersiz_karekter_kal("O'Brien's"));
            Assert.Equal("a b ", stringislem.sql_gecersiz_karekter_kal_2("a'[b]"));
            // Keywords are removed in any case, but the spaces and semicolons around them stay;
            // the trailing Create goes too.
            Assert.Equal("x;  table;  from; ", stringislem.sql_zararlı_karekter_kal("x; DROP table; dElEtE from; Create"));
            // Slash and NUL characters are dropped from the file name.
            Assert.Equal("rapor2024.txt", stringislem.DosyaAdiTemizle("rapor/2024\0.txt"));
            Assert.Null(stringislem.sql_gecersiz_karekter_kal(null));
        }

        [Fact]
        public void Job2_TextAndNumberFormatting()
        {
            // Returns the text up to the first separator. Without a separator the whole text comes
            // back, and empty stays empty. karakterdensonrası returns the part after the
            // separator.
            Assert.Equal("12", stringislem.karekterekadar("12,50", ','));
            Assert.Equal("abc", stringislem.karekterekadar("abc", ','));
            Assert.Equal("", stringislem.karekterekadar("", ','));
            Assert.Equal("50", stringislem.karakterdensonrası("12,50", ','));
            Assert.Equal("abc", stringislem.karakterdensonrası("abc", ','));
            var tarih = new DateTime(2024, 3, 5, 9, 5, 0);
            // The second argument is the separator between parts: day, month, year for
            // tarihtodbstr1, and year, month, day for tarihtodbstr2.
            Assert.Equal("05.03.2024", stringislem.tarihtodbstr1(tarih, "."));
            Assert.Equal("2024-03-05", stringislem.tarihtodbstr2(tarih, "-"));
            Assert.Equal("2024-03-05", stringislem.tarihdonsqltarih(tarih));
            Assert.Equal("09:05", stringislem.saat_to_sqlsaat1(tarih, ":"));
            Assert.Equal("ef", stringislem.Sagdan("abcdef", 2));
            Assert.Equal("ab", stringislem.Soldan("abcdef", 2));
            // A count longer than the text returns the whole text.
            Assert.Equal("ab", stringislem.Sagdan("ab", 5));
            // Dots and commas swap places, so thousands and decimal separators change roles.
            // virgulludoublenoktalıdonus swaps them the same way.
            Assert.Equal("500.500,00", stringislem.noktalıdoublevirguldonustur("500,500.00"));
            Assert.Equal("42,5000", stringislem.noktalıdoublevirguldonustur("42.5000"));
            Assert.Equal("500.5", stringislem.noktalıdoublevirguldonustur("500,5"));
            Assert.Equal("120,000.00", stringislem.virgulludoublenoktalıdonus("120.000,00"));
            Assert.Equal("12,5", stringislem.virgulludoublenoktalıdonus("12.5"));
            // Thousands dots are dropped and the decimal comma becomes a dot.
            Assert.Equal("120000.00", stringislem.double_to_sqldecimal("120.000,00"));
            Assert.Equal("120000", stringislem.double_to_sqldecimal("120.000"));
            // A 1-based two-dimensional array, like an Excel range. Empty cells become "" and
            // numbers become their text.
            Array hucreler = Array.CreateInstance(typeof(object), new[] { 1, 3 }, new[] { 1, 1 });
            hucreler.SetValue("a", 1, 1);
            hucreler.SetValue(5, 1, 3);
            Assert.Equal(new[] { "a", "", "5" }, stringislem.ConvertToStringArray(hucreler));
        }

        [Fact]
        public void Job3_AmountsAndNumbersInWords()
        {
            // Lira and kuruş are written in capital Turkish words with "TL" and "Kr.". A zero part
            // is left out, and zero gives an empty string.
            Assert.Equal("BİNİKİYÜZOTUZDÖRT TL ELLİALTI Kr.", stringislem.YaziyaCevirYeni(1234.56m));
            Assert.Equal("ELLİ Kr.", stringislem.YaziyaCevirYeni(0.5m));
            Assert.Equal("YÜZBİRBİN TL ", stringislem.YaziyaCevirYeni(101000m));
            Assert.Equal("BİRMİLYON TL ", stringislem.YaziyaCevirYeni(1000000m));
            Assert.Equal("", stringislem.YaziyaCevirYeni(0m));
            // The currency and subunit words can be passed in.
            Assert.Equal("ONİKİ USD BEŞ CENT", stringislem.YaziyaCevirYeni(12.05m, "USD", "CENT"));
            // 1.999 rounds to 2.00, so there is no kuruş part. KRS writes only the fraction, and a
            // whole number leaves only " Kr.".
            Assert.Equal("İKİ TL ", stringislem.YaziyaCevirYeniTRY(1.999m));
            Assert.Equal("YİRMİBEŞ Kr.", stringislem.YaziyaCevirYeniKRS(3.25m));
            Assert.Equal(" Kr.", stringislem.YaziyaCevirYeniKRS(5m));
            // VirguldenOnce and VirguldenSonra each write one side of the point, and give SIFIR
            // when that side is zero.
            Assert.Equal("ONBEŞ", stringislem.YaziyaCevirYeniVirguldenOnce(15.3m));
            Assert.Equal("SIFIR", stringislem.YaziyaCevirYeniVirguldenOnce(0.7m));
            Assert.Equal("BEŞ", stringislem.YaziyaCevirYeniVirguldenSonra(0.05m));
            Assert.Equal("SIFIR", stringislem.YaziyaCevirYeniVirguldenSonra(7m));
            Assert.Equal("THOUSANDTWOHUNDREDTHIRTYFOUR DOLLAR", stringislem.YaziyaCevirYeniVirguldenOnceEngls(1234m, "DOLLAR"));
            Assert.Equal("", stringislem.YaziyaCevirYeniVirguldenOnceEngls(0.5m, "DOLLAR"));
            Assert.Equal("FIFTY CENT", stringislem.YaziyaCevirYeniVirguldenSonraEngls(0.5m, "CENT"));
            Assert.Equal(" CENT", stringislem.YaziyaCevirYeniVirguldenSonraEngls(1m, "CENT"));
            // Thousand is written without ONE before it.
            Assert.Equal("THOUSANDFIFTEEN DOLLAR", stringislem.YaziyaCevirYeniVirguldenOnceEngls(1015m, "DOLLAR"));
            Assert.Equal("ELEVEN CENT", stringislem.YaziyaCevirYeniVirguldenSonraEngls(0.11m, "CENT"));

            // The lowercase writer takes digit text of at most 15 digits. Longer input returns an
            // error message, and non-numeric input returns the message of the conversion
            // exception.
            Assert.Equal("birmilyonikiyüzotuzdörtbinbeşyüzaltmışyedi", stringislem.sayıyı_yazıya_dondur("1234567"));
            Assert.Equal("Hata girilen değerin uzunluğu en fazla 15 olmalı", stringislem.sayıyı_yazıya_dondur("1234567890123456"));
            Assert.Equal(Record.Exception(() => Convert.ToInt64("x1")).Message, stringislem.sayıyı_yazıya_dondur("x1"));
            // "B" selects capitals and "K" lowercase. With no fraction, the subunit word is still
            // added after a comma.
            Assert.Equal("ONİKİTL,ELLİKR", stringislem.sayıyı_yazıya_dondur_para("12,50", "B", "TL", "KR"));
            Assert.Equal("onikiTL,elliKR", stringislem.sayıyı_yazıya_dondur_para("12,50", "K", "TL", "KR"));
            Assert.Equal("onikiTL,KR", stringislem.sayıyı_yazıya_dondur_para("12", "K", "TL", "KR"));
        }

        [Fact]
        public void Job3_ThousandIsBinNotBirbin()
        {
            Assert.Equal("bin", stringislem.sayıyı_yazıya_dondur("1000"));
            Assert.Equal("binbeşyüz", stringislem.sayıyı_yazıya_dondur("1500"));
            Assert.Equal("yirmibirbin", stringislem.sayıyı_yazıya_dondur("21000"));
            Assert.Equal("yüzbirbin", stringislem.sayıyı_yazıya_dondur("101000"));
            Assert.Equal("ikiyüzbirbin", stringislem.sayıyı_yazıya_dondur("201000"));
            Assert.Equal("ikimilyonbin", stringislem.sayıyı_yazıya_dondur("2001000"));
            // birsorunu drops "bir" only when the text starts with "birbin"; after yirmi or yüz
            // the "bir" stays.
            Assert.Equal("bin", stringislem.birsorunu("birbin"));
            Assert.Equal("yirmibirbin", stringislem.birsorunu("yirmibirbin"));
        }

        [Fact]
        public void Job4_TextToTableAndArrays()
        {
            // Rows split on CRLF and cells on tabs; columns are named by their index followed by
            // Sutun.
            DataTable tablo = stringislem.yazıyı_DataTableDonustur("a\tb\r\nc\td");
            Assert.Equal(new[] { "0Sutun", "1Sutun" }, new[] { tablo.Columns[0].ColumnName, tablo.Columns[1].ColumnName });
            Assert.Equal(new object[] { "c", "d" }, tablo.Rows[1].ItemArray);
            // Rows with differing cell counts, or empty text, give null.
            Assert.Null(stringislem.yazıyı_DataTableDonustur("a\r\nb\tc"));
            Assert.Null(stringislem.yazıyı_DataTableDonustur(""));
            // The separator matches regardless of case, so both X and x split.
            Assert.Equal(new[] { "a", "b", "c" }, stringislem.yazıyı_araya_dondur("aXbxc", "x"));
            Assert.Null(stringislem.yazıyı_araya_dondur("", "x"));
            Assert.Equal("a, b", stringislem.arayi_stringe_dondur(new[] { "a", "b" }, ", "));
            Assert.Equal("ab", stringislem.arayi_stringe_dondur(new[] { "a", "b" }, ""));
            string sonuc = "x";
            // An empty array gives null and shows one message box.
            Assert.Equal(1, Yardim.PencereKapat(() => sonuc = stringislem.arayi_stringe_dondur(new string[0], ", ")));
            Assert.Null(sonuc);
        }

        [Fact]
        public void Job19_NetsisTurkishCharacterFix()
        {
            // Netsis keeps Turkish text as code page 1252 bytes; on a Turkish machine (ANSI 1254) they read back as Turkish.
            Assert.Equal("İŞĞışğ ok", netsisgenel.turkcesorunu("ÝÞÐýþð ok"));
        }
    }
}
