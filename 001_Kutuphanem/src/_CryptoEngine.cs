/*
 * Encrypts and decrypts strings with TripleDES, using a key built from SecurityKey and exchanging
 * Base64 text. Both methods derive the key bytes the same way: the MD5 hash of the UTF-8 key when
 * useHashing is true, otherwise the raw UTF-8 bytes. Decryption therefore succeeds only with the
 * same key and the same useHashing choice used to encrypt. Decrypt turns any failure into an empty
 * string and can also show an error box.
 */
using System;
using System.Text;

using System.Security.Cryptography;

namespace Kutuphanem
{
    public class _CryptoEngine
    {
        public string SecurityKey
        {
            get;
            set;
        }

        public _CryptoEngine(string SecKey)
        {
            this.SecurityKey = SecKey;
        }

        public string Encrypt(string toEncrypt, bool useHashing)
        {
            //declarations
            byte[] securityKeyBytes;

            byte[] toEncryptByte = UTF8Encoding.UTF8.GetBytes(toEncrypt);

            if (useHashing)
            {
                MD5CryptoServiceProvider Hasher = new MD5CryptoServiceProvider();
                // MD5 yields 16 bytes, a valid TripleDES key length whatever the length of the
                // passphrase.
                securityKeyBytes = Hasher.ComputeHash(UTF8Encoding.UTF8.GetBytes(this.SecurityKey));
                Hasher.Clear();
            }
            else
            {
                // Without hashing, the UTF-8 key must be 16 or 24 bytes or setting Key throws, and
                // Encrypt lets that exception reach the caller.
                securityKeyBytes = UTF8Encoding.UTF8.GetBytes(this.SecurityKey);
            }

            TripleDESCryptoServiceProvider TdesProvider = new TripleDESCryptoServiceProvider();

            TdesProvider.Key = securityKeyBytes;

            // ECB mode uses no IV, so the output is only the cipher blocks. PKCS7 pads to the
            // 8-byte block size, so an empty string still produces one block.
            TdesProvider.Mode = CipherMode.ECB;

            TdesProvider.Padding = PaddingMode.PKCS7;

            ICryptoTransform crpTransform = TdesProvider.CreateEncryptor();

            byte[] resAry = crpTransform.TransformFinalBlock(toEncryptByte, 0, toEncryptByte.Length);
            TdesProvider.Clear();
            return Convert.ToBase64String(resAry, 0, resAry.Length);
        }
        public string Decrypt(string cipherString, bool useHashing, bool hatagoster)
        {
            try
            {

                //declarations
                byte[] securityKeyBytes;

                // Invalid Base64, a wrong key or a mismatched useHashing all surface as exceptions
                // caught below.
                byte[] toEncryptArray = Convert.FromBase64String(cipherString);

                if (useHashing)
                {
                    MD5CryptoServiceProvider Hasher = new MD5CryptoServiceProvider();
                    securityKeyBytes = Hasher.ComputeHash(UTF8Encoding.UTF8.GetBytes(this.SecurityKey));
                    Hasher.Clear();
                }
                else
                {
                    securityKeyBytes = UTF8Encoding.UTF8.GetBytes(this.SecurityKey);
                }

                TripleDESCryptoServiceProvider TdesProvider = new TripleDESCryptoServiceProvider();

                TdesProvider.Key = securityKeyBytes;

                TdesProvider.Mode = CipherMode.ECB;

                TdesProvider.Padding = PaddingMode.PKCS7;

                ICryptoTransform crpTransform = TdesProvider.CreateDecryptor();

                byte[] resAry = crpTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                TdesProvider.Clear();
                return UTF8Encoding.UTF8.GetString(resAry);
            }
            catch (Exception ex) {
                if (hatagoster)
                {
                    messageboxlarım.hata_mesaj(ex.Message, "Decrypt Hatası");
                }
                // This is the same value that a valid cipher of an empty string decrypts to.
                return "";
            }
        }
    }
}
