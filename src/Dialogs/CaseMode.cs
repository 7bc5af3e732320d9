/*
 * Seven case modes; Preserve is zero, the default when unset.
 */
namespace Dialogs
{
	internal enum CaseMode
	{
		Preserve,
		Lower,
		Upper,
		Title,
		Sentence,
		Toggle,
		Invert
	}
}
