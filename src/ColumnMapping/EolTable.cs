/*
 * Static lookup tables that map string labels to integer indices. Each initialized dictionary
 * numbers its entries from 0 in declaration order, so looking up "CSV" in LineEndings gives 4. The
 * fields are static and not readonly, so any edit to them is seen by every caller.
 */
using System.Collections.Generic;

namespace ColumnMapping
{
	internal class EolTable
	{
		/// <summary>
		/// Twelve labels map to 0 through 11. The indexer throws KeyNotFoundException for an
		/// unknown label, and matching is case-sensitive, so "csv" is not found.
		/// </summary>
		internal static Dictionary<string, int> LineEndings = new Dictionary<string, int> 
															   { 
																	{"Excel", 0},
																	{"Excel 2007/Access 2007", 1},
																	{"Access", 2},
																	{"dBase", 3},
																	{"CSV", 4},
																	{"Text", 5},
																	{"XML File", 6},
																	{"SQL Server", 7},
																	{"MySQL", 8},
																	{"ODBC", 9},
																	{"DB2", 10},
																	{"All Supported Files", 11}
															   };

		internal static Dictionary<string, int> Delimiters = new Dictionary<string, int> 
															  { 
																{"Equals", 0},
																{"Soundex", 1},
																{"Refined Soundex", 2},
																{"LCS", 3},
																{"2-Gram Dice", 4},
																{"3-Gram Dice", 5}
															  };

		/// <summary>
		/// Labels run from "100%" down to "0%" and map to 0 through 10, so each step down of ten
		/// points adds one; for example, "70%" gives 3.
		/// </summary>
		internal static Dictionary<string, int> Quotes = new Dictionary<string, int> 
														   { 
																{"100%", 0},
																{"90%", 1},
																{"80%", 2},
																{"70%", 3},
																{"60%", 4},
																{"50%", 5},
																{"40%", 6},
																{"30%", 7},
																{"20%", 8},
																{"10%", 9},
																{"0%", 10}
														   };

		internal static Dictionary<string, int> Escapes = new Dictionary<string, int> 
														   { 
																{"N/A", 0},
																{"word(s), ignore punct.", 1},
																{"characters, ignore punct.", 2}
														   };

		internal static Dictionary<string, int> Separators = new Dictionary<string, int> 
														   { 
																{"N/A", 0},
																{"Master", 1}
														   };

		internal static Dictionary<string, int> Terminators = new Dictionary<string, int> 
														   { 
																{"Descending", 0},
																{"Ascending", 1}
														   };

		/// <summary>
		/// Headers and Footers have no initializer, so they stay null until assigned, and any
		/// lookup made before then throws NullReferenceException.
		/// </summary>
		internal static Dictionary<string, int> Headers;

		internal static Dictionary<string, int> Footers;
	}
}
