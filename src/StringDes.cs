/*
 * Encrypts and decrypts strings with DES, turning ciphertext into Base64 text and back. Both
 * methods derive the key and IV from the first eight characters of the shared static key. Text
 * encrypted under one key value therefore decrypts only while Key still holds that same value.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace AutoUpdate
{
    public sealed class StringDes
    {
        /// <summary>
        /// Must hold at least eight characters, or Substring in both methods throws.
        /// </summary>
        private static string key = "YOUR_KEY";

        private StringDes()
        {
        }

        /// <summary>
        /// 获取密钥
        /// </summary>
        public static string Key
        {
            set
            {
                key = value;
            }

            get
            {
                return key;
            }
        }
        

        /// <summary> 
        /// DES加密文字
        /// </summary> 
        /// <param name="encryptString">原始密码</param> 
        /// <returns>加密后字符串</returns> 
        public static string DesEncrypt(string encryptString)
        {
           byte[] bKeys = Encoding.UTF8.GetBytes(key.Substring(0, 8));
           // The IV is the same byte array as the key, so decryption has to derive it the same
           // way.
           byte[] bIVs = bKeys; 
           byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);

           using (DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider())
           {
               MemoryStream mStream = new MemoryStream();
               CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(bKeys, bIVs), CryptoStreamMode.Write);
               cStream.Write(inputByteArray, 0, inputByteArray.Length);
               // FlushFinalBlock writes the padded last block; without it, mStream would lack the
               // tail of the ciphertext.
               cStream.FlushFinalBlock();

               return Convert.ToBase64String(mStream.ToArray());
           }
        }

        /// <summary> 
        /// DES解密字符串
        /// </summary> 
        /// <param name="decryptString">加密格式密码</param> 
        /// <returns>解密后密码</returns>
        public static string DesDecrypt(string decryptString)
        {
           byte[] bKeys = Encoding.UTF8.GetBytes(key.Substring(0, 8));
           byte[] bIVs = bKeys; 

           // Input must be valid Base64 as produced by DesEncrypt, or FromBase64String throws.
           byte[] inputByteArray = Convert.FromBase64String(decryptString);

           using (DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider())
           {
               MemoryStream mStream = new MemoryStream();
               CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(bKeys, bIVs), CryptoStreamMode.Write);
               cStream.Write(inputByteArray, 0, inputByteArray.Length);
               cStream.FlushFinalBlock();

               return Encoding.UTF8.GetString(mStream.ToArray());
           }
        }
    }
}
