using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace Kutuphanem
{
    /// <summary>
    /// Saves and restores form position, size and window state under HKEY_CURRENT_USER.
    /// </summary>
    public class Utilty
    {
        #region Registryden formun pozisyonunu getirme, çalıştırıldığında enson alınan pozisyonda açılması için
        
        /// <summary>
        /// Window form'un pozisyonunu bir önceki form kapandığındaki yere göre getirir. 
        /// boyutsakla true ise kapanmadaki boyutu da setler
        /// </summary>
        /// <param name="uygulamaAdi"></param>
        /// <param name="windform"></param>
        /// <returns></returns>
        public static bool FormAyarlariniRegedittenGetir(string uygulamaAdi, Form windform, bool boyutsakla)
        {
            // Registry key (folder) created for current user
            string registry_path = "Software\\" + uygulamaAdi + "\\" + windform.Name;
            // The key is Software\<uygulamaAdi>\<form name>. If it is missing, the method returns
            // false and the form is left unchanged.
            RegistryKey subKey = Registry.CurrentUser.OpenSubKey(registry_path);

            if (subKey != null)
            {
                // The casts require DWORD values, which is what SetValue with an int writes below.
                int left = (int)subKey.GetValue("Left", windform.Left);
                int top = (int)subKey.GetValue("Top", windform.Top);
                int width = (int)subKey.GetValue("Width", windform.Width);
                int height = (int)subKey.GetValue("Height", windform.Height);

                FormWindowState wsState = (FormWindowState)subKey.GetValue("WindowState", (int)windform.WindowState);
                // A saved position at or below zero on either axis, for example on a monitor left
                // of the primary one, resets the form to (10,10) without restoring its size.
                if ((left > 0) && (top > 0))
                {
                    windform.Location = new Point(left, top);
                    if (boyutsakla)
                    { windform.Size = new Size(width, height); }
                }
                else
                {
                    windform.Location = new Point(10, 10);
                }

                // A minimized state is restored as Normal so that the form never opens only on the
                // taskbar.
                if (wsState == FormWindowState.Minimized)
                    wsState = FormWindowState.Normal;

                windform.WindowState = wsState;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Windows Formlarının x,y eksenleri kapanırken registry'e yazılır ve bir sonraki form açılışında aktif edilir.
        /// </summary>
        /// <param name="uygulamaAdi">Programın Adı</param>
        /// <param name="windform">formun ismi</param>
        /// <param name="boyutsakla">form boyutlarınıda sakla true ise saklar</param>
        /// <returns></returns>
        public static bool FormAyarlariniRegeditteSakla(string uygulamaAdi, Form windform, bool boyutsakla)
        {
            // Registry key (path to create) created for current user
            string registry_path = "Software\\" + uygulamaAdi + "\\" + windform.Name;
            try
            {
                // Nothing is saved while the form is minimized, because Windows then reports
                // off-screen coordinates such as -32000.
                if (windform.WindowState != FormWindowState.Minimized)
                {
                    // CreateSubKey opens the key if it exists and creates it otherwise.
                    RegistryKey subKey = Registry.CurrentUser.CreateSubKey(registry_path);
                    {
                        if (windform.Width > 0 && windform.Height > 0)
                        {
                            subKey.SetValue("Left", windform.Left);
                            subKey.SetValue("Top", windform.Top);
                            if (boyutsakla)
                            {
                                subKey.SetValue("Width", windform.Width);
                                subKey.SetValue("Height", windform.Height);
                            }
                            subKey.SetValue("WindowState", (int)windform.WindowState);
                        }
                    }
                }
                // Returns true also when the form was minimized and nothing was written. Registry
                // errors return false.
                return true;
            }
            catch { return false; }
        }


        #endregion
    }
}
