/*
 * Two field selectors, Name and Filter, with values 0 and 1.
 */
namespace Analysis
{
	internal enum MapperField
	{
		Name,
		Filter
	}
}
