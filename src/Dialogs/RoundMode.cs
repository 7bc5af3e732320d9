/*
 * Five rounding choices; Nearest is zero and therefore the default.
 */
namespace Dialogs
{
	internal enum RoundMode
	{
		Nearest,
		NearestEven,
		Up,
		Down,
		Truncate
	}
}
