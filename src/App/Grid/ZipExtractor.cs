/*
 * Copies one named entry out of a zip archive into a target folder. ExtractFile scans every entry
 * and copies file entries whose name matches regardless of case. Before writing, IsInsideFolder
 * skips any entry whose resulting path would land outside the folder.
 */
#region

using System;
using System.IO;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

#endregion

namespace App.Grid
{
    public class ZipExtractor
    {
        /// <summary>
        /// Throws FileNotFoundException if the archive is missing. Returns true once the archive
        /// was opened and closed, even if nothing matched; extractedPath then stays empty.
        /// </summary>
        public static bool ExtractFile(string zipPath, string entryName, string targetFolder, string password, out string extractedPath)
        {
            bool result = false;

            extractedPath = "";
            if (File.Exists(zipPath))
            {
                ZipFile zip = null;
                try
                {
                    FileStream input = new FileStream(zipPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    zip = new ZipFile(input);

                    if (!string.IsNullOrEmpty(password))
                    {
                        zip.Password = password;
                    }

                    foreach (ZipEntry entry in zip)
                    {
                        if (entry.IsFile && entry.Name.ToLower() == entryName.ToLower())
                        {
                            // Built from the requested entryName, so "sub/a.txt" creates a sub
                            // folder under targetFolder, and repeated matches overwrite the same
                            // file.
                            string targetPath = Path.Combine(targetFolder, entryName);
                            if (!IsInsideFolder(targetFolder, targetPath))
                            {
                                continue;
                            }

                            byte[] buffer = new byte[4096];
                            Stream entryStream = zip.GetInputStream(entry);

                            string targetDirectory = Path.GetDirectoryName(targetPath);

                            if (targetDirectory.Length > 0)
                            {
                                Directory.CreateDirectory(targetDirectory);
                            }

                            using (FileStream output = File.Create(targetPath))
                            {
                                StreamUtils.Copy(entryStream, output, buffer);
                            }

                            extractedPath = targetPath;
                        }
                    }
                }
                finally
                {
                    if (zip != null)
                    {
                        // Owning the stream makes Close also close the FileStream opened above.
                        zip.IsStreamOwner = true;
                        zip.Close();

                        result = true;
                    }
                }

                return result;
            }

            throw new FileNotFoundException();
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            // An empty folder means the current directory. The trailing separator stops "C:\data2"
            // passing as inside "C:\data".
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }

            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
    }
}
