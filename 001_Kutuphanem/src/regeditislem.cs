using System.Windows.Forms;
using System.Data;
using Microsoft.Win32;



namespace Kutuphanem
{
    public class regeditislem
    {


        /// <summary>
        /// Registeryden path adresindeki key keyname'deki deperi geri döndürür
        /// Ex: HKEY_LOCAL_MACHINE/SOFTWARE/Microsoft/Office/ Path 'ten Word adresi Winward Key'i ile alınabilir.
        /// Yazarken Yine Local_machine/Software.. ile yazılıyor. deyer stringtipinde geliyor.
        /// </summary>
        /// <param name="reg_yolu"></param>
        /// <param name="reg_adi"></param>
        /// <returns></returns>
        public static string reg_oku(string reg_yolu, string reg_adi)
        {
            // A missing key or value throws NullReferenceException. Non-string values are returned
            // through ToString.
            return Microsoft.Win32.Registry.CurrentUser.OpenSubKey(reg_yolu).GetValue(reg_adi).ToString();
        }        
        public static string reg_oku_local(string reg_yolu, string reg_adi)
        {
            return Microsoft.Win32.Registry.LocalMachine.OpenSubKey(reg_yolu).GetValue(reg_adi).ToString();
        }


        /// <summary>
        /// Registerye klasör açıp key değerlerini basar.
        /// </summary>
        /// <param name="reg_yolu"></param>
        /// <param name="reg_adi"></param>
        /// <param name="deger"></param>
        public static void reg_yaz(string reg_yolu, string reg_adi, string deger)
        {
            
            // The value is stored as a string (REG_SZ). The returned key is not closed here.
            RegistryKey regyeri = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(reg_yolu);
            regyeri.SetValue(reg_adi, deger);
        }
        /// <summary>
        /// Registerye klasör açıp key değerlerini basar.
        /// </summary>
        /// <param name="reg_yolu"></param>
        /// <param name="reg_adi"></param>
        /// <param name="deger"></param>
        public static void reg_yaz_local(string reg_yolu, string reg_adi, string deger)
        {
            // Writing under HKEY_LOCAL_MACHINE needs administrator rights.
            RegistryKey regyeri = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(reg_yolu);
            regyeri.SetValue(reg_adi, deger);
        }


        public static void regsil(string reg_yolu, string klasor) {

            RegistryKey regyeri = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(reg_yolu, true);
            // Deletes klasor and everything below it. A missing subkey throws ArgumentException,
            // and a missing reg_yolu throws NullReferenceException.
            regyeri.DeleteSubKeyTree(klasor);
            regyeri.Close();

        }
        public static void regsil_lacal(string reg_yolu, string klasor)
        {
            RegistryKey regyeri = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(reg_yolu, true);
            regyeri.DeleteSubKeyTree(klasor);
            regyeri.Close();
        }


    }
}
