/*
 * Works out the folders the application reads and writes: a per-user base and a machine-wide base
 * built from special folders, fixed subfolders under them, and three overridable locations (data,
 * root, temp). The overrides live in static fields and are loaded once, at type initialization,
 * from an XML-backed DataTable whose row positions map to path kinds. SaveSetting writes those
 * rows back to disk and LoadSetting reads them, falling back to a default folder for each kind.
 * CreateAllDirectories creates the folders on disk, and ResolveSettingsFile picks, once, between a
 * machine-wide and a per-user settings folder by probing write access.
 */
namespace Analysis
{
    using System;
    using System.Data;
    using System.IO;
    using System.Windows.Forms;
    using App.Editors;

    public static class StoragePaths
    {
        /// <summary>
        /// Used by GetDataFolder only when it is non-empty and names an existing directory. It
        /// starts as null, which counts as unset.
        /// </summary>
        public static string DataFolderOverride;
        /// <summary>
        /// Overrides live only in memory until SaveSetting persists them. The three setters store
        /// the path without checking it.
        /// </summary>
        public static string RootFolderOverride = "";
        public static string TempFolderOverride = "";
        /// <summary>
        /// Caches the result of ResolveSettingsFile. Once set, it is never recomputed for the life
        /// of the process.
        /// </summary>
        private static string settingsFolder = "";
        private static DataTable settingsTable = null;
        /// <summary>
        /// Static initializers run in textual order, so this call comes after the override fields
        /// receive their defaults. If this field moved above them, their initializers would wipe
        /// out the values just loaded from the settings file.
        /// </summary>
        private static bool settingsLoaded = InitializeSettingsTable();

        public static string GetAppFolderName()
        {
            return (UiText.aDt() + ApplicationState.F());
        }

        public static string GetUserDataFolder()
        {
            // The trailing UiText.hl() lets callers append subfolder names directly without adding
            // a separator.
            return (Environment.GetFolderPath(Environment.SpecialFolder.Personal) + UiText.hl() + GetAppFolderName() + UiText.hl());
        }

        public static string GetCommonDataFolder()
        {
            return (Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + UiText.hl() + GetAppFolderName() + UiText.hl());
        }

        public static string GetExecutableFolder()
        {
            string executablePath = Application.ExecutablePath;
            string directoryName = Path.GetDirectoryName(executablePath);
            return directoryName;
        }

        public static string GetRootFolder()
        {
            // The override wins only if the directory exists at the moment of the call. A path
            // saved earlier whose folder has since been removed quietly falls back to this
            // default.
            string str = GetUserDataFolder() + FileNames.IndexFileName();
            if (!string.IsNullOrEmpty(RootFolderOverride) && Directory.Exists(RootFolderOverride))
            {
                str = RootFolderOverride;
            }
            return str;
        }

        public static void SetRootFolder(string path)
        {
            RootFolderOverride = path;
        }

        public static string GetPrivateDataFolder()
        {
            return (GetUserDataFolder() + FileNames.LogFileName());
        }

        public static string GetLogsFolder()
        {
            // Each subfolder getter below simply appends a FileNames part to one of the two base
            // folders. The results follow the code rather than the method names.
            return (GetUserDataFolder() + FileNames.ConfigFileName());
        }

        public static string GetDataFolder()
        {
            string str = GetUserDataFolder() + FileNames.BackupFileName();
            if (!string.IsNullOrEmpty(DataFolderOverride) && Directory.Exists(DataFolderOverride))
            {
                str = DataFolderOverride;
            }
            return str;
        }

        public static void SetDataFolder(string path)
        {
            DataFolderOverride = path;
        }

        public static string GetCacheFolder()
        {
            return (GetUserDataFolder() + FileNames.TempFileName());
        }

        public static string GetCommonAppFolder()
        {
            return (GetCommonDataFolder() + FileNames.DatabaseFileName());
        }

        public static string GetDocumentsFolder()
        {
            return (GetUserDataFolder() + FileNames.LockFileName());
        }

        public static string GetSharedDataFolder()
        {
            return (GetCommonDataFolder() + FileNames.ManifestFileName());
        }

        public static string GetConfigFolder()
        {
            return (GetUserDataFolder() + FileNames.HistoryFileName());
        }

        public static string GetBackupFolder()
        {
            return (GetUserDataFolder() + FileNames.StateFileName());
        }

        public static string GetProfileFolder()
        {
            return (GetUserDataFolder() + FileNames.MetaFileName());
        }

        public static string GetTempFolder()
        {
            string str = GetUserDataFolder() + FileNames.SnapshotFileName();
            if (!string.IsNullOrEmpty(TempFolderOverride) && Directory.Exists(TempFolderOverride))
            {
                str = TempFolderOverride;
            }
            return str;
        }

        public static void SetTempFolder(string path)
        {
            TempFolderOverride = path;
        }

        public static string GetSettingsFolder()
        {
            return (GetUserDataFolder() + FileNames.ExportFileName());
        }

        /// <summary>
        /// The three profile getters nest under GetProfileFolder, so they move with it.
        /// </summary>
        public static string GetProfileIndexFolder()
        {
            return (GetProfileFolder() + FileNames.ImportFileName());
        }

        public static string GetProfileDataFolder()
        {
            return (GetProfileFolder() + FileNames.QueueFileName());
        }

        public static string GetProfileCacheFolder()
        {
            return (GetProfileFolder() + FileNames.IndexBackupFileName());
        }

        /// <summary>
        /// Despite its name, this returns a folder path, which CreateAllDirectories passes to
        /// EnsureDirectory. The choice is made on the first call and reused afterwards.
        /// </summary>
        public static string ResolveSettingsFile()
        {
            if (string.IsNullOrEmpty(settingsFolder))
            {
                string probeName = UiText.aDU();
                string path = GetCommonDataFolder() + FileNames.SettingsFileName();
                string str3 = GetUserDataFolder() + FileNames.SettingsFileName();
                // A failure to create the machine-wide folder is ignored here; the write probe
                // below then fails and the per-user folder is chosen instead.
                try
                {
                    EnsureDirectory(path);
                }
                catch
                {
                }
                // Unlike the call above, an exception here is not caught and propagates to the
                // caller, leaving settingsFolder unset.
                EnsureDirectory(str3);
                // Any existing file named probeName in that folder is overwritten and then deleted
                // by the probe.
                if (CanWriteInFolder(path, probeName))
                {
                    settingsFolder = path;
                }
                else
                {
                    settingsFolder = str3;
                }
            }
            return settingsFolder;
        }

        public static string GetStateFolder()
        {
            return (GetUserDataFolder() + FileNames.CatalogFileName());
        }

        public static string GetArchiveFolder()
        {
            return (GetUserDataFolder() + FileNames.ArchiveFileName());
        }

        private static string GetSettingsTablePath()
        {
            // The XML file that InitializeSettingsTable reads and SaveSetting writes sits inside
            // the state folder.
            return Path.Combine(GetStateFolder(), UiText.aDu());
        }

        private static bool CanWriteInFolder(string folder, string fileName)
        {
            string path = Path.Combine(folder, fileName);
            return CanWriteFile(path);
        }

        /// <summary>
        /// Probes write access by creating and then deleting a file. Returns false without trying
        /// when the folder is absent, and false when the write fails.
        /// </summary>
        private static bool CanWriteFile(string filePath)
        {
            bool flag = false;
            string directoryName = Path.GetDirectoryName(filePath);
            if (Directory.Exists(directoryName))
            {
                try
                {
                    File.WriteAllText(filePath, UiText.aDV());
                    flag = true;
                }
                catch
                {
                }
                finally
                {
                    // The file is removed whenever it exists, even after a failed or partial
                    // write, so the probe leaves nothing behind. A delete failure is ignored.
                    if (File.Exists(filePath))
                    {
                        try
                        {
                            File.Delete(filePath);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            return flag;
        }

        private static void EnsureDirectory(string path)
        {
            // Directory.CreateDirectory also creates any missing parent folders. Its exceptions
            // are not caught, so they reach the caller.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Folders are created in sequence and the first failure stops the rest, while those
        /// already created remain. GetCommonAppFolder is not among them.
        /// </summary>
        public static void CreateAllDirectories()
        {
            EnsureDirectory(GetRootFolder());
            EnsureDirectory(GetPrivateDataFolder());
            EnsureDirectory(GetLogsFolder());
            EnsureDirectory(GetDataFolder());
            EnsureDirectory(GetCacheFolder());
            EnsureDirectory(GetDocumentsFolder());
            EnsureDirectory(GetSharedDataFolder());
            EnsureDirectory(GetConfigFolder());
            EnsureDirectory(GetBackupFolder());
            EnsureDirectory(GetProfileFolder());
            EnsureDirectory(GetTempFolder());
            // DataCache is pointed at the temp folder only after that folder has been created, so
            // the two stay in step even when TempFolderOverride applies.
            DataCache.DefaultFolder = GetTempFolder();
            EnsureDirectory(GetSettingsFolder());
            EnsureDirectory(GetProfileIndexFolder());
            EnsureDirectory(GetProfileDataFolder());
            EnsureDirectory(GetProfileCacheFolder());
            EnsureDirectory(ResolveSettingsFile());
            EnsureDirectory(GetStateFolder());
            EnsureDirectory(GetArchiveFolder());
        }

        /// <summary>
        /// Returns true when the settings file is absent and false only when reading it throws. In
        /// that case no override is assigned, because the assignments follow ReadXml.
        /// </summary>
        public static bool InitializeSettingsTable()
        {
            bool flag = true;
            if (settingsTable == null)
            {
                settingsTable = new DataTable(UiText.aDv());
                // The table has a single string column, and every setting lives in column 0 of its
                // own row.
                settingsTable.Columns.Add(new DataColumn(UiText.aDW(), typeof(string), UiText.BQ(), MappingType.Element));
            }
            if (File.Exists(GetSettingsTablePath()))
            {
                try
                {
                    settingsTable.ReadXml(GetSettingsTablePath());
                    for (int i = 0; i < settingsTable.Rows.Count; i++)
                    {
                        // Row position decides meaning: row 0 feeds DataFolderOverride, row 1
                        // RootFolderOverride, row 3 TempFolderOverride, and row 2 and any later
                        // rows are skipped here. An empty (DBNull) row, as SaveSetting pads with,
                        // gives no override.
                        string str = settingsTable.Rows[i][0] as string;
                        if (i == 0)
                        {
                            DataFolderOverride = str;
                            continue;
                        }
                        if (i == 1)
                        {
                            RootFolderOverride = str;
                            continue;
                        }
                        if (i == 3)
                        {
                            TempFolderOverride = str;
                        }
                    }
                }
                catch
                {
                    flag = false;
                }
            }
            return flag;
        }

        /// <summary>
        /// Empties the folder recursively but keeps the folder itself. It returns false if anything
        /// is left behind; for example, one locked file makes both its parent and every ancestor
        /// report false.
        /// </summary>
        public static bool ClearDirectory(string path)
        {
            bool flag = true;
            foreach (string str in Directory.GetDirectories(path))
            {
                if (ClearDirectory(str))
                {
                    // A subfolder is removed only after its own contents were fully cleared.
                    // Errors from listing or deleting directories are not caught here.
                    Directory.Delete(str);
                    continue;
                }
                flag = false;
            }
            foreach (string str2 in Directory.GetFiles(path))
            {
                try
                {
                    File.Delete(str2);
                }
                catch
                {
                }
                // Success is judged by whether the file is still there afterwards, not by the
                // exception swallowed above.
                if (File.Exists(str2))
                {
                    flag = false;
                }
            }
            return flag;
        }

        public static void SaveSetting(string value, PathVariant variant, ColumnMapping.DataSourceType sourceType)
        {
            if (settingsTable == null)
            {
                InitializeSettingsTable();
            }
            // The row index is the enum value: Primary 0, Secondary 1, Fallback 3, and Personal 2
            // plus the integer value of sourceType, so Personal with value 0 writes row 2.
            int num = (int) variant;
            if (variant == PathVariant.Personal)
            {
                num += (int) sourceType;
            }
            // Rows are padded up to the target index, so writing row 3 into an empty table first
            // adds rows 0 to 2.
            while (settingsTable.Rows.Count <= num)
            {
                settingsTable.Rows.Add(settingsTable.NewRow());
            }
            settingsTable.Rows[num][0] = value;
            try
            {
                // The whole table is rewritten on each save. A write failure is ignored, so the
                // in-memory value stays while the file keeps its old content.
                settingsTable.WriteXml(GetSettingsTablePath());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Uses the same row index rule as SaveSetting. It reads only the in-memory table, which is
        /// loaded once, and does not look at the override fields.
        /// </summary>
        public static string LoadSetting(PathVariant variant, ColumnMapping.DataSourceType sourceType)
        {
            string defaultPath = UiText.BQ();
            if (settingsTable == null)
            {
                InitializeSettingsTable();
            }
            int num = (int) variant;
            if (variant == PathVariant.Personal)
            {
                num += (int) sourceType;
            }
            if (settingsTable.Rows.Count > num)
            {
                object obj2 = settingsTable.Rows[num][0];
                if ((obj2 != null) && (obj2 != DBNull.Value))
                {
                    defaultPath = obj2.ToString();
                }
            }
            // The fallback applies both when the row is missing and when it holds an empty string.
            // Personal falls back to one common folder whatever the sourceType.
            if (string.IsNullOrEmpty(defaultPath))
            {
                PathVariant x = variant;
                switch (x)
                {
                    case PathVariant.Personal:
                        defaultPath = GetCommonAppFolder();
                        break;
                    
                    case PathVariant.Primary:
                        defaultPath = GetDataFolder();
                        break;
                    
                    case PathVariant.Secondary:
                        defaultPath = GetRootFolder();
                        break;
                    
                    default:
                        // Any value outside the four named members leaves defaultPath unchanged.
                        if (x == PathVariant.Fallback)
                        {
                            defaultPath = GetTempFolder();
                        }
                        break;
                }
            }
            return defaultPath;
        }

        /// <summary>
        /// These integer values double as row numbers in the settings table.
        /// InitializeSettingsTable hard-codes rows 0, 1 and 3, so reordering the members changes
        /// which stored path each kind reads.
        /// </summary>
        public enum PathVariant
        {
            Primary,
            Secondary,
            Personal,
            Fallback
        }

        /// <summary>
        /// Supplies the path parts that the folder getters append to the base folders. Every member
        /// returns text from UiText, and SettingsFileName also inserts ApplicationState.J().
        /// </summary>
        public struct FileNames
        {
            public static string DatabaseFileName()
            {
                return UiText.aDw();
            }

            public static string IndexFileName()
            {
                return UiText.aDX();
            }

            public static string LogFileName()
            {
                return UiText.aDx();
            }

            public static string ConfigFileName()
            {
                return UiText.aDY();
            }

            public static string BackupFileName()
            {
                return UiText.aDy();
            }

            public static string TempFileName()
            {
                return UiText.aDZ();
            }

            public static string LockFileName()
            {
                return UiText.aDz();
            }

            public static string ManifestFileName()
            {
                return UiText.adA();
            }

            public static string HistoryFileName()
            {
                return UiText.ada();
            }

            public static string StateFileName()
            {
                return UiText.adB();
            }

            public static string MetaFileName()
            {
                return UiText.adb();
            }

            public static string SnapshotFileName()
            {
                return UiText.adC();
            }

            public static string ExportFileName()
            {
                return UiText.adc();
            }

            public static string ImportFileName()
            {
                return UiText.adD();
            }

            public static string QueueFileName()
            {
                return UiText.add();
            }

            public static string IndexBackupFileName()
            {
                return UiText.adE();
            }

            public static string SettingsFileName()
            {
                // Unlike the other parts, this one ends in UiText.hl(), the same text
                // GetUserDataFolder appends after each level.
                return (UiText.ade() + ApplicationState.J() + UiText.hl());
            }

            public static string CatalogFileName()
            {
                return UiText.adF();
            }

            public static string ArchiveFileName()
            {
                return UiText.adf();
            }
        }
    }
}
