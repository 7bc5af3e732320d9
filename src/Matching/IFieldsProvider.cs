/*
 * Contract for any type that exposes a FieldCollection through a read-only Fields property.
 */
using App.Index;

namespace Matching
{
	public interface IFieldsProvider
	{
		FieldCollection Fields { get; }
	}
}
