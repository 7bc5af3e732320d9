/*
 * Seven pairing kinds numbered 0 to 6 in declaration order.
 */
namespace Dialogs
{
	internal enum PairKind
	{
		Exact,
		ExactIgnoreCase,
		Partial,
		PartialIgnoreCase,
		Phonetic,
		PhoneticIgnoreCase,
		Numeric
	}
}
