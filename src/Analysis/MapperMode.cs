/*
 * Three mapper modes, Strict, Relaxed and Manual, numbered 0 through 2.
 */
namespace Analysis
{
	public enum MapperMode
	{
		Strict,
		Relaxed,
		Manual
	}
}
