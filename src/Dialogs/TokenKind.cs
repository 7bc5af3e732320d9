/*
 * Ten token categories numbered 0 to 9; Word is the default.
 */
namespace Dialogs
{
	internal enum TokenKind
	{
		Word,
		Number,
		Symbol,
		Space,
		Punctuation,
		Quote,
		Bracket,
		Operator,
		Newline,
		Comment
	}
}
