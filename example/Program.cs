/*
 * Sets the thread culture to Turkish, then writes one console line for each of a few library
 * calls, all given fixed inputs so the output is the same on every run.
 */
using System;
using System.Globalization;
using System.Threading;
using Kutuphanem;
using Kutuphanem.Matematiksel;

// A short look at the library: amounts in words, a period boundary, combinations, rounding.
class Program
{
    static void Main()
    {
        // With tr-TR, ToShortDateString writes the day first with dots between the parts, as the
        // date lines below print.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
        Console.WriteLine("1234,56 TL yazıyla : " + stringislem.YaziyaCevirYeni(1234.56m));
        DateTime bugun = new DateTime(2024, 5, 15);
        Console.WriteLine("Çeyrek başı/sonu  : " + tarihsaatisle.belirli_tarihin_quarter_bas_tarihi(bugun).ToShortDateString()
            + " - " + tarihsaatisle.belirli_tarihin_quarter_bitis_tarihi(bugun).ToShortDateString());
        Console.WriteLine("Ayın son günü     : " + tarihsaatisle.belirli_tarihin_aybitis_tarihi(bugun).ToShortDateString());
        Console.Write("3'ün 2'li kombinasyonları:");
        foreach (string[] ikili in new Combination<string>(new[] { "a", "b", "c" }, 2))
            Console.Write(" " + string.Join("", ikili));
        Console.WriteLine();
        Console.WriteLine("17, 5'in katına   : " + matematik_islem.sayiyi_katina_tam_böl(17, 5, 0));
    }
}
