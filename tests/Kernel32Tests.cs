/*
 * Tests two helpers built on Windows API calls: IniFile, which writes and reads values in an ini
 * file, and setting the system clock. The clock test names a log file in an environment variable.
 * Each set time is appended there as UTC text, and the checks read that file rather than the
 * clock.
 */
using System;
using System.IO;
using System.Linq;
using Kutuphanem;
using Xunit;

namespace Tests
{
    public class Kernel32Tests
    {
        [Fact]
        public void Job12_IniFilesWrittenAndRead()
        {
            string klasor = Yardim.Klasor();
            // path chooses the file; without it the helper writes test.ini in the current
            // directory.
            var ini = new IniFile { path = Path.Combine(klasor, "ayar.ini") };
            ini.IniWriteValue("Sunucu", "Adres", "127.0.0.1");
            ini.IniWriteValue("Kullanici", "Ad", "ali");
            ini.IniWriteValue("sunucu", "PORT", "21");
            // Section and key names match without regard to case, so the "sunucu" write lands in
            // the Sunucu section.
            Assert.Equal("127.0.0.1", ini.IniReadValue("SUNUCU", "adres"));
            Assert.Equal("21", ini.IniReadValue("Sunucu", "Port"));
            Assert.Equal("ali", ini.IniReadValue("Kullanici", "Ad"));
            Assert.Equal("", ini.IniReadValue("Kullanici", "Yok"));
            Assert.Equal("", ini.IniReadValue("Yok", "Ad"));
            // A null value removes the key, and a null key removes the whole section; other
            // sections stay.
            ini.IniWriteValue("Sunucu", "Adres", null);
            Assert.Equal("", ini.IniReadValue("Sunucu", "Adres"));
            ini.IniWriteValue("Sunucu", null, null);
            Assert.Equal("", ini.IniReadValue("Sunucu", "Port"));
            Assert.Equal("ali", ini.IniReadValue("Kullanici", "Ad"));
            ini.IniWriteValue("Uzun", "Deger", new string('x', 300));
            // Reads are capped at 254 characters.
            Assert.Equal(254, ini.IniReadValue("Uzun", "Deger").Length);

            string onceki = Environment.CurrentDirectory;
            try
            {
                // The current directory is process-wide, so it is restored in finally.
                Environment.CurrentDirectory = klasor;
                var varsayilan = new IniFile();
                varsayilan.IniWriteValue("A", "B", "C");
                Assert.Equal("C", varsayilan.IniReadValue("A", "B"));
                Assert.True(File.Exists(Path.Combine(klasor, "test.ini")));
            }
            finally { Environment.CurrentDirectory = onceki; }
        }

        [Fact]
        public void Job6_SystemClockRecordedNotChanged()
        {
            string kayit = Path.Combine(Yardim.Klasor(), "saat.txt");
            Environment.SetEnvironmentVariable("KERNEL32_SETSYSTEMTIME_LOG", kayit);
            var zamanlar = new[] { new DateTime(2024, 3, 7, 14, 30, 10, DateTimeKind.Local), new DateTime(2024, 3, 8, 0, 30, 59, DateTimeKind.Local) };
            foreach (DateTime zaman in zamanlar) Assert.True(tarihsaatisle.SistemSaatiniAyarla(zaman));
            // The log holds one line per call, each the local time converted to UTC as yyyy-MM-dd
            // HH:mm:ss.
            Assert.Equal(zamanlar.Select(z => z.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss")), File.ReadAllLines(kayit));
            // A time the system refuses (before 1601) is not reported as set.
            Assert.False(tarihsaatisle.SistemSaatiniAyarla(new DateTime(1500, 1, 1, 12, 0, 0)));
        }
    }
}
