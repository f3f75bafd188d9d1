using System;
using System.Linq;
using System.Text;

namespace Kutuphanem
{
    public class sifreleme
    {
        public static string string_to_md5string(string sifrelenecek_string)
        {

            //create instance of the MD5CryptoServiceProvide class
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            //Compute the MD5 hash from the byte array
            byte[] bytesResult = md5.ComputeHash(ToByteArray(sifrelenecek_string));
            //Convert byte array to string
            string strResult = System.BitConverter.ToString(bytesResult);
            strResult = strResult.Replace("-", "-");
            return strResult;
        }
        private static byte[] ToByteArray(object value)
        {
            byte[] result = new byte[] { };
            //If user does not provide any value for the
            //string then return an empty byte array
            //Otherwise convert that string into unicode
            //encoding and return byte array
            string strSource = value as string;
            if (strSource != null)
            {
                result = new System.Text.UnicodeEncoding().GetBytes(strSource);
            }
            return result;
        }
        public static byte[] degeri_byte_donustur(object value)
        {
            byte[] result = new byte[] { };

            string strSource = value as string;
            if (strSource != null)
            {
                result = new System.Text.UnicodeEncoding().GetBytes(strSource);
            }
            return result;
        }
        public static string byte_to_string(byte[] donust_byte_degeri)
        {

            System.Text.ASCIIEncoding enkod = new System.Text.ASCIIEncoding();
            if (donust_byte_degeri != null) return enkod.GetString(donust_byte_degeri);
            return null;
        }
        public static string HashString(string Value)
        {
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            var data = System.Text.Encoding.ASCII.GetBytes(Value);
            data = md5.ComputeHash(data);
            String sh1 = "";
            for (int i = 0; i < data.Length; i++)
                sh1 += data[i].ToString("x2").ToLower();
            return sh1;
        }
        public static string gardalor_code_create(string sifre)
        {
            return null;
        }
    }
}
