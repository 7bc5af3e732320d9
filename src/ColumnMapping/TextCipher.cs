using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ColumnMapping
{
    /// <summary>
    /// Reversible encryption of the secret part of a saved connection string (ExportTarget
    /// EncodeSecret/DecodeSecret): AES with the program's fixed key, a fresh IV per call, and the
    /// IV plus cipher text written as base64 so the result can stand in a project file.
    /// </summary>
    public static class TextCipher
    {
        // The fixed application key. Changing it makes secrets saved before unreadable.
        private static readonly byte[] Key = new byte[]
        {
            0x3A, 0x91, 0x5C, 0x07, 0xE4, 0x28, 0xB6, 0x1F, 0x72, 0xD9, 0x40, 0x8E, 0x15, 0xAB, 0x63, 0xC2,
            0x0D, 0x57, 0xF8, 0x34, 0x9B, 0x6E, 0x21, 0xC7, 0x85, 0x4A, 0xE0, 0x19, 0x7C, 0xB3, 0x52, 0xFD
        };

        private const int IvLength = 16;

        public static string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                aes.GenerateIV();
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                using (MemoryStream output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] plain = Encoding.UTF8.GetBytes(text);
                        crypto.Write(plain, 0, plain.Length);
                        crypto.FlushFinalBlock();
                        return Convert.ToBase64String(output.ToArray());
                    }
                }
            }
        }

        public static string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            byte[] data = Convert.FromBase64String(text);
            if (data.Length < IvLength)
            {
                throw new CryptographicException();
            }
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                byte[] iv = new byte[IvLength];
                Array.Copy(data, iv, IvLength);
                aes.IV = iv;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                using (MemoryStream input = new MemoryStream(data, IvLength, data.Length - IvLength))
                using (CryptoStream crypto = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (StreamReader reader = new StreamReader(crypto, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
