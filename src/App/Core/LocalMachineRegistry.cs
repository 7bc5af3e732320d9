using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;

namespace App.Core
{
	/// <summary>
	/// Reads and writes values under HKEY_LOCAL_MACHINE.
	/// </summary>
	public class LocalMachineRegistry
	{
		#region Constructor & Destructor

		public LocalMachineRegistry()
		{
		}
		#endregion

		#region Methods

		/// <summary>
		/// Read from Local Machine
		/// </summary>
		/// <param name="keyChain">Key name</param>
		/// <param name="subKeyName">Value name</param>
		/// <param name="defaultValue">Default value</param>
		/// <returns>Value </returns>
		public static object ReadLocalMachineValue(string keyChain, string subKeyName, object defaultValue)
		{
			RegistryKey key = null;

			try
			{
				// If the key is missing, OpenSubKey returns null and GetValue throws. Any
				// exception returns defaultValue, as does a missing value name.
				key = Registry.LocalMachine.OpenSubKey(keyChain);
				return key.GetValue(subKeyName, defaultValue);
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// write to Local Machine
		/// </summary>
		/// <param name="keyChain">Key name</param>
		/// <param name="subKeyName">Value name</param>
		/// <param name="setValue">Set value</param>
		public static void WriteLocalMachineValue(string keyChain, string subKeyName, object setValue)
		{
			RegistryKey key = null;

			// Failures are passed on to the caller, so it can tell whether the value was written.
			try
			{
				// CreateSubKey opens the key or creates it. Writing under HKEY_LOCAL_MACHINE
				// usually needs elevated rights.
				key = Registry.LocalMachine.CreateSubKey(keyChain);
				key.SetValue(subKeyName, setValue);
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
		public static string[] ListLocalMachineValueNames(string keyName)
		{
			RegistryKey key = null;

			// If the key is missing, OpenSubKey returns null and the next line throws to the
			// caller.
			key = Registry.LocalMachine.OpenSubKey(keyName);

			return key.GetValueNames();
		}

		/// <summary>
		/// Get value count
		/// </summary>
		/// <param name="keyName">Key name</param>
		/// <returns>value count</returns>
		public static int CountLocalMachineValues(string keyName)
		{
			RegistryKey key = null;

			// If the key is missing, OpenSubKey returns null and the next line throws to the
			// caller.
			key = Registry.LocalMachine.OpenSubKey(keyName);

			return key.ValueCount;
		}
		#endregion
	}
}
