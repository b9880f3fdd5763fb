/*
 * Encrypts and decrypts strings with Triple DES, using one shared provider built from the fixed
 * key and IV below. Strings become UTF-16 little-endian bytes before encryption, and decrypted
 * bytes are turned back into a string the same way, with NUL characters trimmed. Every call
 * creates a fresh encryptor or decryptor from that shared provider.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using log4net;

namespace welsaRio.Util
{
    class CryptoUtil
    {
        private static byte[] IDB_KEY = {0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F, 0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18};
        private static byte[] IDB_IV = {0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08};
        private static TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider()
        {
            Key = IDB_KEY,
            IV = IDB_IV
        };


        public static String EncodeToBase64(string toEncode) {
            byte[] toEncodeAsBytes = System.Text.Encoding.Unicode.GetBytes(toEncode);
            return Convert.ToBase64String(toEncodeAsBytes);
        }

        public static String DecodeFromBase64(string encodedData) {
            byte[] encodedDataAsBytes = Convert.FromBase64String(encodedData);
            return System.Text.Encoding.Unicode.GetString(encodedDataAsBytes);
        }

        public static byte[] Encrypt(String str)
        {
            // Base64-encoding and then decoding returns the UTF-16LE bytes of the string, e.g.
            // "ab" gives 61 00 62 00, and those bytes are what gets encrypted.
            byte[] bytes = Convert.FromBase64String(EncodeToBase64(str));
            return Encrypt(bytes);
        }

        public static byte[] Encrypt(byte[] bytes)
        {
            using (var outStream = new MemoryStream())
            using (var cryptStream = new CryptoStream(outStream, tdes.CreateEncryptor(), CryptoStreamMode.Write)) 
            {
                cryptStream.Write(bytes, 0, bytes.Length);
                // Closing the CryptoStream writes the final padded block; ToArray still works on
                // the closed MemoryStream.
                cryptStream.Close();
                return outStream.ToArray();
            }
        }

        public static string EncryptToString(String str)
        {
            byte[] encryptedStr = Encrypt(str);

            return Convert.ToBase64String(encryptedStr);
        }

        public static byte[] Decrypt(byte[] bytes)
        {
            using (var inStream = new MemoryStream(bytes))
            using (var cryptStream = new CryptoStream(inStream, tdes.CreateDecryptor(), CryptoStreamMode.Read))
            {
                // The plaintext is never longer than the ciphertext, so a buffer of ciphertext
                // length can hold it. Tail bytes left unused stay zero, and DecryptToString trims
                // them off.
                var bytesRead = new byte[bytes.Length];
                cryptStream.Read(bytesRead, 0, bytesRead.Length);
                cryptStream.Close();
                return bytesRead;
            }
        }

        public static String DecryptToString(byte[] bytes) {
            byte[] decryptedBytes = Decrypt(bytes);
            String str = DecodeFromBase64(Convert.ToBase64String(decryptedBytes));
            return str.Trim('\0');
        }
    }
}
