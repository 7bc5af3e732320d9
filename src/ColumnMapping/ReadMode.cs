/*
 * Three read modes numbered 0 to 2; Strict is the default.
 */
namespace ColumnMapping
{
	public enum ReadMode
	{
		Strict,
		Lenient,
		Raw
	}
}
