/*
 * Compresses or decompresses a whole stream with GZip, copying it through a 64 KB buffer. Each
 * call rewinds the input, so the input must be seekable, and returns a new MemoryStream positioned
 * at the start that holds the full result.
 */
namespace App.Data
{
    using System.IO;
    using System.IO.Compression;

    public class GZipHelper
    {
        // 64 KB
        private const int BufferSize = 0x10000;

        public static MemoryStream Compress(Stream input)
        {
            input.Position = 0L; // Reset position

            byte[] buffer = new byte[BufferSize];
            using (MemoryStream result = new MemoryStream())
            {
                // leaveOpen is true so that disposing the GZipStream, which writes the GZip
                // footer, leaves result open for ToArray.
                using (GZipStream gzStream = new GZipStream(result, CompressionMode.Compress, true))
                {
                    while (true)
                    {
                        int length = input.Read(buffer, 0, BufferSize);
                        if (length == 0)
                        {
                            break;
                        }
                        gzStream.Write(buffer, 0, length);
                    }
                }
                // Copying to a new array-backed stream returns data that is complete and
                // positioned at zero.
                return new MemoryStream(result.ToArray());
            }
        }

        public static MemoryStream Decompress(Stream input)
        {
            input.Position = 0L; // Reset position

            using (MemoryStream outputStream = new MemoryStream())
            {
                // leaveOpen is false, so the input stream is disposed along with the GZipStream.
                using (GZipStream gzStream = new GZipStream(input, CompressionMode.Decompress, false))
                {
                    byte[] buffer = new byte[BufferSize];
                    while (true)
                    {
                        int length = gzStream.Read(buffer, 0, BufferSize);
                        if (length == 0)
                        {
                            break;
                        }
                        outputStream.Write(buffer, 0, length);
                    }
                    return new MemoryStream(outputStream.ToArray());
                }
            }
        }
    }
}
