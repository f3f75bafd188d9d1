/*
 * Encodes the string with code page 1252 and decodes the resulting bytes with Encoding.Default.
 */
using System.Text;

namespace Kutuphanem
{
    public class netsisgenel
    {
        public static string turkcesorunu(string girdi)
        {
            return System.Text.Encoding.Default.GetString(System.Text.Encoding.GetEncoding(1252).GetBytes(girdi));
        }
    }
}
