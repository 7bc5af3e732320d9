/*
 * Four column kinds numbered 0 to 3 in declaration order.
 */
namespace App.Grid
{
	internal enum ColumnKind
	{
		Id,
		Caption,
		Color,
		Image
	}
}
