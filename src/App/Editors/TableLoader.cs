/*
 * Loads a DataTable from a file whose bytes are encrypted GZip data: it decrypts them,
 * decompresses them, then reads them as XML.
 */
namespace App.Editors
{
    using App.Data;
    using System.Data;
    using System.IO;

    public class TableLoader
    {
        public static void LoadTable(DataTable table, string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                using (MemoryStream decrypted = StreamCipher.Decrypt(stream, StreamCipher.CipherKey, null))
                {
                    using (MemoryStream result = GZipHelper.Decompress(decrypted))
                    {
                        // Closes the file before parsing, since the decrypted data is already in a
                        // memory stream.
                        stream.Close();
                        table.ReadXml(result);
                    }
                }
            }
        }
    }
}
