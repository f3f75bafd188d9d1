/*
 * Snaps sayi to a multiple of kat: mode 1 gives the multiple at or below it, mode 2 the one at or
 * above it, and 0 or any other value the nearest.
 */
namespace Kutuphanem
{
   public class matematik_islem
    {
       [System.ComponentModel.Description("yuvarlama")]
        public static double sayiyi_katina_tam_böl(double sayi, double kat, int yuvarlama_0_normal_1_asagi_2_yukari)
        {
            double sonuc = 0;

            double sayi2 = 0;
            sayi2 = sayi / kat;
            // ToString("#0") rounds the quotient to a whole number before scaling back. For sayi
            // 17 and kat 5, 3.4 becomes 3 and then 15, and mode 2 then adds 5 for 20.
            sonuc = kat * (System.Convert.ToDouble(sayi2.ToString("#0")));

            if (yuvarlama_0_normal_1_asagi_2_yukari == 1)
            {
                if (sonuc > sayi)
                {
                    sonuc = sonuc - kat;
                }
            }
            else if (yuvarlama_0_normal_1_asagi_2_yukari == 2)
            {
                if (sonuc < sayi)
                {
                    sonuc = sonuc + kat;
                }
            }

            return sonuc;
        }
    }
}
