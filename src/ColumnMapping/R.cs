using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ColumnMapping
{
	/// <summary>
	/// A set of script files edited in the script panel. Each file holds named scripts: a script
	/// starts at a line "script NAME", and the comment lines ("//") right after it describe it;
	/// the script runs to the next "script" line. Check (E) reads every file, lists the scripts
	/// found and keeps the faults it met (a) until the next check.
	/// </summary>
	public class R
	{
		/// <summary>
		/// One script file: its text, and the path it is saved to (none for a file made in memory).
		/// </summary>
		public class File
		{
			private readonly string path;
			private readonly List<string> scripts = new List<string>();
			private string text;

			public File(string path, string text)
			{
				this.path = path;
				this.text = text;
			}

			public string Path
			{
				get { return path; }
			}

			public string Text
			{
				get { return text; }
			}

			/// <summary>The names of the scripts the last check found in this file.</summary>
			public List<string> Scripts
			{
				get { return scripts; }
			}

			/// <summary>
			/// Takes the new text and saves it to the file's path, when it has one.
			/// </summary>
			public void B(string value)
			{
				text = value != null ? value : string.Empty;
				if (!string.IsNullOrEmpty(path))
				{
					System.IO.File.WriteAllText(path, text, Encoding.UTF8);
				}
			}
		}

		private const string ScriptKeyword = "script";
		private const string CommentMark = "//";

		private readonly List<File> files = new List<File>();
		private readonly List<string> names = new List<string>();
		private readonly Dictionary<string, string> descriptions = new Dictionary<string, string>();
		private string errors = string.Empty;
		private string selected;

		/// <summary>
		/// Reads the script files at the paths; a path with no file yet starts empty.
		/// </summary>
		public R(params string[] paths)
		{
			foreach (string path in paths)
			{
				string text = System.IO.File.Exists(path) ? System.IO.File.ReadAllText(path) : string.Empty;
				files.Add(new File(path, text));
			}
		}

		/// <summary>The number of files.</summary>
		public int B()
		{
			return files.Count;
		}

		/// <summary>The file at that position.</summary>
		public File A(int index)
		{
			return files[index];
		}

		/// <summary>The texts of the files, in order.</summary>
		public string[] b()
		{
			string[] texts = new string[files.Count];
			for (int i = 0; i < files.Count; i++)
			{
				texts[i] = files[i].Text;
			}
			return texts;
		}

		/// <summary>
		/// Checks every file and lists its scripts. A file without scripts, a "script" line
		/// without a name, a name used twice and text before a file's first script are faults.
		/// </summary>
		public bool E()
		{
			names.Clear();
			descriptions.Clear();
			StringBuilder faults = new StringBuilder();
			for (int f = 0; f < files.Count; f++)
			{
				string[] lines = files[f].Text.Replace("\r\n", "\n").Split('\n');
				files[f].Scripts.Clear();
				string current = null;
				bool describing = false;
				int found = 0;
				for (int i = 0; i < lines.Length; i++)
				{
					string line = lines[i].Trim();
					string[] words = line.Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
					if (words.Length > 0 && words[0] == ScriptKeyword)
					{
						found++;
						current = words.Length > 1 ? words[1].Trim() : string.Empty;
						describing = true;
						if (current.Length == 0)
						{
							faults.AppendLine(string.Format("{0}({1})", FileLabel(f), i + 1));
						}
						else if (descriptions.ContainsKey(current))
						{
							faults.AppendLine(string.Format("{0}({1}): {2}", FileLabel(f), i + 1, current));
						}
						else
						{
							names.Add(current);
							descriptions.Add(current, string.Empty);
							files[f].Scripts.Add(current);
						}
					}
					else if (line.StartsWith(CommentMark))
					{
						if (describing && !string.IsNullOrEmpty(current) && descriptions.ContainsKey(current))
						{
							string comment = line.Substring(CommentMark.Length).Trim();
							descriptions[current] = descriptions[current].Length == 0 ? comment : descriptions[current] + Environment.NewLine + comment;
						}
					}
					else if (line.Length > 0)
					{
						describing = false;
						if (current == null)
						{
							faults.AppendLine(string.Format("{0}({1})", FileLabel(f), i + 1));
						}
					}
				}
				if (found == 0)
				{
					faults.AppendLine(FileLabel(f));
				}
			}
			errors = faults.ToString();
			return errors.Length == 0;
		}

		private string FileLabel(int index)
		{
			string path = files[index].Path;
			return string.IsNullOrEmpty(path) ? "#" + (index + 1).ToString() : System.IO.Path.GetFileName(path);
		}

		/// <summary>The faults of the last check, one a line (file and line number).</summary>
		public string a()
		{
			return errors;
		}

		/// <summary>The names of the scripts found by the last check.</summary>
		public object[] F()
		{
			return names.ToArray();
		}

		/// <summary>Makes the named script the current one.</summary>
		public void a(string name)
		{
			selected = name;
		}

		/// <summary>The current script's name, or null.</summary>
		public string Selected
		{
			get { return selected; }
		}

		/// <summary>The description of the named script, or empty when there is none.</summary>
		public string A(string name)
		{
			string description;
			if (name != null && descriptions.TryGetValue(name, out description))
			{
				return description;
			}
			return string.Empty;
		}
	}
}
