/*
 * Single-member enum; Keys is value zero, so every default equals Keys.
 */
namespace App.Editors
{
	internal enum KeyType
	{
		Keys
	}
}
