using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;

namespace App.Core
{
	/// <summary>
	/// Reads and writes values under HKEY_CURRENT_USER.
	/// </summary>
	public class CurrentUserRegistry
	{
		#region Constructor & Destructor

		public CurrentUserRegistry()
		{
		}
		#endregion

		#region Methods

		/// <summary>
		/// Read from Current user
		/// </summary>
		/// <param name="keyChain">Key name</param>
		/// <param name="subKeyName">Value name</param>
		/// <param name="defaultValue">Default value</param>
		/// <returns>Value </returns>
		public static object ReadCurrentUserValue(string keyChain, string subKeyName, object defaultValue)
		{
			RegistryKey key = null;

			try
			{
				// If the key is missing, OpenSubKey returns null and GetValue throws. Any
				// exception returns defaultValue, as does a missing value name.
				key = Registry.CurrentUser.OpenSubKey(keyChain);
				return key.GetValue(subKeyName, defaultValue);
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// write to Current User
		/// </summary>
		/// <param name="keyChain">Key name</param>
		/// <param name="subKeyName">Value name</param>
		/// <param name="setValue">Set value</param>
		public static void WriteCurrentUserValue(string keyChain, string subKeyName, object setValue)
		{
			RegistryKey key = null;

			// Failures are swallowed, so the caller cannot tell whether the value was written.
			try
			{
				key = Registry.CurrentUser.CreateSubKey(keyChain);
				key.SetValue(subKeyName, setValue);
			}
			catch(Exception)
			{
			}
			finally
			{
				// The key is closed on every path, including after a failed write.
				if (key!=null)
				{
					key.Close();
				}
			}
		}

		/// <summary>
		/// Get array of value names
		/// </summary>
		/// <param name="keyName">Key name</param>
		/// <returns>list of value names</returns>
		public static string[] ListCurrentUserValueNames(string keyName)
		{
			RegistryKey key = null;

			// If the key is missing, OpenSubKey returns null and the next line throws to the
			// caller.
			key = Registry.CurrentUser.OpenSubKey(keyName);

			return key.GetValueNames();
		}

		/// <summary>
		/// Get value count
		/// </summary>
		/// <param name="keyName">Key name</param>
		/// <returns>value count</returns>
		public static int CountCurrentUserValues(string keyName)
		{
			RegistryKey key = null;

			// If the key is missing, OpenSubKey returns null and the next line throws to the
			// caller.
			key = Registry.CurrentUser.OpenSubKey(keyName);

			return key.ValueCount;
		}
		#endregion
	}
}
