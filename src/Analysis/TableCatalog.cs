/*
 * Keeps a key-value config read from the tail of a protected file and checks the rest of that file
 * against a SHA-512 checksum held in that config. VerifyFileIntegrity also sets the static
 * CachedKey from the stored checksum, and CopyBackupFiles uses it as a folder name, so
 * verification has to run first.
 */
namespace Analysis
{
	using System;
	using System.IO;
	using System.Security.Cryptography;
	using App.Core;
	using Dialogs;

	internal class TableCatalog
	{
		private KeyValueList config = new KeyValueList();

		private string folder;

		private string fileName;

		private string label;

		/// <summary>
		/// Shared by all instances; left unchanged when verification throws before reaching it.
		/// </summary>
		private static string cachedKey;

		public TableCatalog()
		{
		}

		public TableCatalog(string folder, string fileName, string label)
		{
			this.folder = folder;
			this.fileName = fileName;
			this.label = label;
		}

		private static string ChecksumKey
		{
			get
			{
				return UiText.aBz();
			}
		}

		private static string SignatureKey
		{
			get
			{
				return UiText.abA();
			}
		}

		public static string BackupFolderName
		{
			get
			{
				return UiText.abB();
			}
		}

		public static string DataFileName
		{
			get
			{
				return UiText.abb();
			}
		}

		public KeyValueList Config
		{
			get
			{
				return this.config;
			}
			set
			{
				this.config = value;
			}
		}

		public string StoredChecksum
		{
			get
			{
				return this.config.A(TableCatalog.ChecksumKey);
			}
			set
			{
				this.config.A(TableCatalog.ChecksumKey, value);
			}
		}

		public string Signature
		{
			get
			{
				return this.config.A(TableCatalog.SignatureKey);
			}
			set
			{
				this.config.A(TableCatalog.SignatureKey, value);
			}
		}

		public static string CachedKey
		{
			get
			{
				return TableCatalog.cachedKey;
			}
		}

		/// <summary>
		/// Walks back over backslashes only, and at the third one from the end takes the prefix
		/// before it. Example: C:\a\b\c\d\f.x gives C:\a\b, and DataFileName there is copied,
		/// overwriting, into C:\a\b under UiText.abC() and CachedKey. A path with fewer than three
		/// backslashes copies nothing.
		/// </summary>
		public void CopyBackupFiles(string filePath)
		{
			string path = UiText.abC();
			string path2 = Path.GetDirectoryName(filePath);
			int num = 0;
			for (int i = filePath.Length - 1; i >= 0; i--)
			{
				char c = filePath[i];
				if (c == '\\')
				{
					if (num == 2)
					{
						path2 = filePath.Substring(0, i);
						string sourceFileName = Path.Combine(path2, TableCatalog.DataFileName);
						string text = Path.Combine(path2, path);
						text = Path.Combine(text, TableCatalog.CachedKey);
						if (!Directory.Exists(text))
						{
							Directory.CreateDirectory(text);
						}
						string destFileName = Path.Combine(text, TableCatalog.DataFileName);
						File.Copy(sourceFileName, destFileName, true);
					}
					num++;
				}
			}
		}

		/// <summary>
		/// Reads the file from its end: a 16-byte trailer that q.a turns into a block whose first 8
		/// bytes give the config length n, then n bytes that q.a and CharacterSets.A turn into
		/// config text, then the payload. Example: 1000 bytes with n = 100 gives payload 0-883,
		/// config 884-983 and trailer 984-999. Only the payload is hashed, and any exception gives
		/// false.
		/// </summary>
		public bool VerifyFileIntegrity(string filePath)
		{
			bool result = false;
			try
			{
				byte[] array = File.ReadAllBytes(filePath);
				byte[] array2 = new byte[16];
				Array.Copy(array, array.Length - 16, array2, 0, 16);
				byte[] array3 = q.a(array2);
				long num = BitConverter.ToInt64(array3, 0);
				byte[] array4 = new byte[num];
				Array.Copy(array, array.Length - 16 - num, array4, 0L, num);
				byte[] array5 = q.a(array4);
				string text = CharacterSets.A(array5);
				this.config.LoadFromString(text);
				byte[] array6 = new byte[array.Length - 16 - num];
				Array.Copy(array, 0L, array6, 0L, array.Length - 16 - num);
				byte[] array7 = new SHA512Managed().ComputeHash(array6);
				string actualChecksum = CharacterSets.A(array7);
				result = (string.CompareOrdinal(this.StoredChecksum, actualChecksum) == 0);
				// The key is set even when the checksums differ.
				TableCatalog.cachedKey = q.a(this.StoredChecksum, -469875, 651234, -3685274);
				TableCatalog.cachedKey = TableCatalog.cachedKey.Substring(0, 10);
				TableCatalog.cachedKey = CharacterSets.a(TableCatalog.cachedKey);
			}
			catch
			{
			}
			return result;
		}
	}
}
