using System.IO;

namespace App.Core
{
    /// <summary>
    /// Builds the full path of a program file from its folder, base name and extension
    /// (ProjectDocument.SaveToFile: the reserved user-data index file and its backup).
    /// </summary>
    public static class PathBuilder
    {
        // Projects are written with DataTable.WriteXml (ProjectDocument.SaveToFile), so the XML
        // extension is the standard one for that content.
        public const string DefaultExtension = ".xml";

        // The backup copy of the same file; ".bak" is the common extension for backups.
        public const string BackupExtension = ".bak";

        /// <summary>
        /// Joins folder and file name and appends the extension, adding the dot when it is missing.
        /// Example: ("C:\data", "index", "xml") gives "C:\data\index.xml".
        /// </summary>
        public static string Combine(string folder, string name, string extension)
        {
            string fileName = name;
            if (!string.IsNullOrEmpty(extension))
            {
                fileName += extension.StartsWith(".") ? extension : "." + extension;
            }
            return Path.Combine(folder, fileName);
        }
    }
}
