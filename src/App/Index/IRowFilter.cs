/*
 * Predicate that decides whether a row is active for a given column position.
 */
using System;

namespace App.Index
{
	public interface IRowFilter
	{
		bool IsRowActive(int rowId, int columnPosition);
	}

}
