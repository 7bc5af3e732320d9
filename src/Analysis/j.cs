namespace Analysis
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using Dialogs;
	using Matching;

	/// <summary>
	/// Splits a field value into the tokens the finder indexes. Exact values give their words
	/// (with the acronym option, the letters of their acronym); fuzzy values give their character
	/// pairs, so values that differ in a letter or two still share most of them.
	/// </summary>
	public static class j
	{
		/// <summary>
		/// Returns the tokens of text and leaves text as its words joined by single spaces. The
		/// weight scales nothing here: the finder applies it to the token counts.
		/// </summary>
		public static List<string> A(ref string text, float weight, MatchField.MatchAlgo algo, bool acronym)
		{
			List<string> words = Words(text);
			text = string.Join(" ", words.ToArray());
			List<string> tokens = new List<string>();
			if (algo == MatchField.MatchAlgo.Fuzzy)
			{
				tokens = Pairs(text);
			}
			else if (acronym)
			{
				string letters = words.Count > 1 ? CharacterSets.C(text) : text;
				for (int i = 0; i < letters.Length; i++)
				{
					string token = letters[i].ToString();
					if (!char.IsWhiteSpace(letters[i]) && !tokens.Contains(token))
					{
						tokens.Add(token);
					}
				}
			}
			else
			{
				for (int i = 0; i < words.Count; i++)
				{
					if (!tokens.Contains(words[i]))
					{
						tokens.Add(words[i]);
					}
				}
			}
			return tokens;
		}

		/// <summary>
		/// Counts the tokens of text; length gets the number of characters they hold.
		/// </summary>
		public static int A(ref string text, float weight, MatchField.MatchAlgo algo, out int length)
		{
			List<string> tokens = A(ref text, weight, algo, false);
			length = 0;
			for (int i = 0; i < tokens.Count; i++)
			{
				length += tokens[i].Length;
			}
			return tokens.Count;
		}

		private static List<string> Words(string text)
		{
			List<string> words = new List<string>();
			StringBuilder word = new StringBuilder();
			string value = text ?? "";
			for (int i = 0; i <= value.Length; i++)
			{
				if (i < value.Length && char.IsLetterOrDigit(value[i]))
				{
					word.Append(char.ToLowerInvariant(value[i]));
				}
				else if (word.Length > 0)
				{
					words.Add(word.ToString());
					word.Length = 0;
				}
			}
			return words;
		}

		/// <summary>
		/// The distinct character pairs of the text padded by one space each side (so a short value
		/// gives pairs too), spaces inside left out.
		/// </summary>
		private static List<string> Pairs(string text)
		{
			string padded = " " + text.Replace(" ", "") + " ";
			List<string> tokens = new List<string>();
			for (int i = 0; i + 1 < padded.Length; i++)
			{
				string pair = padded.Substring(i, 2);
				if (!tokens.Contains(pair))
				{
					tokens.Add(pair);
				}
			}
			return tokens;
		}
	}
}
