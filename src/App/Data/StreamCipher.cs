namespace App.Data
{
    using System.IO;
    using System.Security.Cryptography;

    /// <summary>
    /// The symmetric cipher of the shared data files (*.archive, read by TableLoader): AES-256 in
    /// CBC mode with PKCS7 padding under the fixed CipherKey. An archive starts with the 16-byte
    /// IV, followed by the encrypted (gzipped XML) content.
    /// </summary>
    public static class StreamCipher
    {
        public static readonly byte[] CipherKey = new byte[]
        {
            0x82, 0x95, 0xD0, 0x29, 0xA0, 0x6C, 0xFD, 0x16, 0x70, 0x8E, 0x57, 0x44, 0xC2, 0x6D, 0x5D, 0xFF,
            0x53, 0x61, 0xC9, 0xE2, 0xD9, 0xE2, 0x26, 0x65, 0xDF, 0xF6, 0x81, 0x1D, 0xD3, 0xA1, 0xA0, 0x02
        };

        private const int IvLength = 16;

        /// <summary>
        /// Decrypts the rest of the input into a new stream positioned at 0. With a null iv the
        /// IV is read from the start of the input. A wrong key or a damaged file throws
        /// CryptographicException. The input is closed.
        /// </summary>
        public static MemoryStream Decrypt(Stream input, byte[] key, byte[] iv)
        {
            if (iv == null)
            {
                iv = new byte[IvLength];
                int read = 0;
                while (read < IvLength)
                {
                    int length = input.Read(iv, read, IvLength - read);
                    if (length == 0)
                    {
                        throw new CryptographicException("The data ends before its IV.");
                    }
                    read += length;
                }
            }
            MemoryStream result = new MemoryStream();
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform decryptor = aes.CreateDecryptor(key, iv))
                using (CryptoStream cryptoStream = new CryptoStream(input, decryptor, CryptoStreamMode.Read))
                {
                    cryptoStream.CopyTo(result);
                }
            }
            result.Position = 0L;
            return result;
        }
    }
}
