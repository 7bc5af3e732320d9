/*
 * Loads a source archive in three passes, each passing UserName and Password to ZipExtractor,
 * which extracts one entry to a temporary file. The file is streamed with XmlReader and then
 * deleted. Reload clears the lists and runs LoadFields and LoadHeadings. LoadContent is called
 * separately and sets isLoaded. LoadFields builds one Q per listed sheet entry. LoadHeadings
 * builds styleFlags, which marks each style that uses a date-like number format. LoadContent
 * collects text items into content, which GetContentLine reads by index. Subclasses reach this
 * state through the public fields list and the protected isLoaded and hasContent flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using App.Grid;

namespace ColumnMapping
{
	public class DataSourceBase : IDisposable
	{
		public DataSourceBase()
		{
		}

		/// <summary>
		/// Loads fields and headings at once. The SourceName setter, by contrast, reloads only when
		/// the file exists.
		/// </summary>
		public DataSourceBase(string sourceName, string userName, string password)
		{
			this.sourceName = sourceName;
			this.UserName = userName;
			this.Password = password;
			this.Reload();
		}

		public string UserName
		{
			get
			{
				return this.userName;
			}
			set
			{
				this.userName = value;
			}
		}

		public string Password
		{
			get
			{
				return this.password;
			}
			set
			{
				this.password = value;
			}
		}

		public virtual string SourceTitle
		{
			get
			{
				return this.sourceName;
			}
		}

		/// <summary>
		/// Reloads only when the name changes and the file exists: an export target may not exist
		/// yet.
		/// </summary>
		public virtual string SourceName
		{
			set
			{
				bool flag = this.sourceName != value;
				if (flag)
				{
					this.sourceName = value;
					if (File.Exists(value))
					{
						this.Reload();
					}
				}
			}
		}

		public void Reload()
		{
			// What an earlier source loaded is dropped, so the lists hold this source's alone.
			this.fields.Clear();
			this.styleFlags.Clear();
			this.content.Clear();
			// Reload does not read content itself. Clearing isLoaded makes a later caller run
			// LoadContent again for the new source.
			this.isLoaded = false;
			this.LoadFields();
			this.LoadHeadings();
		}

		public void LoadFields()
		{
			string file;
			// Parsing happens only when ExtractFile returns true. Otherwise fields stays empty.
			bool flag = ZipExtractor.ExtractFile(this.sourceName, UiText.aRt(), this.Password, this.UserName, out file);
			if (flag)
			{
				using (XmlReader xmlReader = XmlReader.Create(file))
				{
					while (!xmlReader.EOF)
					{
						xmlReader.Read();
						// Finds the element that holds the sheet list. The inner loop reads its
						// children.
						bool flag2 = xmlReader.IsStartElement() && xmlReader.Name == UiText.aRU();
						if (flag2)
						{
							// Gives each sheet a 1-based position in document order, so the first
							// entry gets 1 and the second gets 2.
							int num = 1;
							while (!xmlReader.EOF)
							{
								xmlReader.Read();
								// The first node with any other name, such as the list's closing
								// tag or a whitespace node with an empty name, ends the list.
								bool flag3 = xmlReader.Name != UiText.aRu();
								if (flag3)
								{
									break;
								}
								// A sheet written as start and end tag is one entry, not two.
								if (xmlReader.NodeType == XmlNodeType.EndElement)
								{
									continue;
								}
								// Passes the attribute value, which is null when the attribute is
								// absent, to Q together with the position.
								string text = xmlReader[UiText.EV()];
								Q item = new Q(this, text, num);
								num++;
								this.fields.Add(item);
							}
						}
					}
				}
				// Runs after the using block has closed the reader, so the temporary file is no
				// longer open when it is deleted.
				File.Delete(file);
			}
		}

		/// <summary>
		/// Lower-cases the code so the check ignores case. Returns true only when all three marker
		/// strings are present; the first one missing gives false.
		/// </summary>
		private bool IsDateFormat(string formatCode)
		{
			bool result = true;
			string text = formatCode.ToLower();
			bool flag = !text.Contains(UiText.aRV());
			if (flag)
			{
				result = false;
			}
			else
			{
				bool flag2 = !text.Contains(UiText.aiJ());
				if (flag2)
				{
					result = false;
				}
				else
				{
					bool flag3 = !text.Contains(UiText.akD());
					if (flag3)
					{
						result = false;
					}
				}
			}
			return result;
		}

		public void LoadHeadings()
		{
			// Maps a number-format id to its format code. The first code seen for an id is kept
			// and later duplicates are ignored.
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			string file;
			bool flag = ZipExtractor.ExtractFile(this.sourceName, UiText.aRv(), this.Password, this.UserName, out file);
			if (flag)
			{
				using (XmlReader xmlReader = XmlReader.Create(file))
				{
					StringBuilder stringBuilder = new StringBuilder();
					while (!xmlReader.EOF)
					{
						xmlReader.MoveToContent();
						xmlReader.Read();
						// First section: number-format entries, read one sibling at a time while
						// the name matches.
						bool flag2 = xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == UiText.aRW();
						if (flag2)
						{
							xmlReader.Read();
							while (xmlReader.Name == UiText.aRx())
							{
								string text = xmlReader[UiText.aRw()];
								string text2 = xmlReader[UiText.aRX()];
								bool flag3 = !dictionary.ContainsKey(text);
								if (flag3)
								{
									dictionary.Add(text, text2);
								}
								xmlReader.Read();
							}
						}
						// Second section: style entries. Each entry appends exactly one flag, so a
						// style's flag sits at that style's position, which is the index IsFlagged
						// looks up.
						bool flag4 = xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == UiText.aRY();
						if (flag4)
						{
							xmlReader.Read();
							// Nodes deeper than depth 2, which lie inside a style entry, are
							// stepped over so the loop continues to the next style.
							while (xmlReader.Name == UiText.aRy() || xmlReader.Depth > 2)
							{
								bool flag5 = xmlReader.Name == UiText.aRy();
								if (flag5)
								{
									string text3 = xmlReader[UiText.aRw()];
									string applyFormat = xmlReader[UiText.aRZ()];
									this.styleFlags.Add(false);
									bool flag6 = applyFormat == UiText.CI() && text3 != null;
									if (flag6)
									{
										int num;
										int.TryParse(text3, out num);
										// Ids 14 through 22 count as dates without a lookup: id 14
										// flags true, while id 23 falls through to the dictionary.
										// An id that does not parse leaves num at 0, so it also
										// goes to the lookup by its text.
										bool flag7 = num >= 14 && num <= 22;
										if (flag7)
										{
											this.styleFlags[this.styleFlags.Count - 1] = true;
										}
										else
										{
											string text4;
											bool flag8 = dictionary.TryGetValue(text3, out text4) && this.IsDateFormat(text4);
											if (flag8)
											{
												this.styleFlags[this.styleFlags.Count - 1] = true;
											}
										}
									}
									xmlReader.Read();
								}
								else
								{
									xmlReader.ReadStartElement();
									xmlReader.Read();
								}
							}
						}
					}
					bool flag9 = stringBuilder.Length > 0;
					if (flag9)
					{
						string item = stringBuilder.ToString();
						this.content.Add(item);
					}
				}
				File.Delete(file);
			}
		}

		public bool LoadContent()
		{
			// Nothing sets this to true, so the method returns false on every path.
			bool result = false;
			string file;
			bool flag = ZipExtractor.ExtractFile(this.sourceName, UiText.aRz(), this.Password, this.UserName, out file);
			if (flag)
			{
				// An empty path means no content. isLoaded is still set, so the load is not
				// attempted again, but nothing is read.
				this.hasContent = !string.IsNullOrEmpty(file);
				bool flag2 = this.hasContent;
				if (flag2)
				{
					using (XmlReader xmlReader = XmlReader.Create(file))
					{
						StringBuilder stringBuilder = new StringBuilder();
						while (!xmlReader.EOF)
						{
							// Reading a text element's content already moves on to the next node,
							// which is read here only when it is not the next text element.
							if (xmlReader.MoveToContent() != XmlNodeType.Element || xmlReader.Name != UiText.arA())
							{
								xmlReader.Read();
							}
							// When the reader returns to depth 1, the text gathered from the
							// previous item's nested elements is emitted as a single entry.
							bool flag3 = xmlReader.Depth == 1 && stringBuilder.Length > 0;
							if (flag3)
							{
								string item = stringBuilder.ToString();
								this.content.Add(item);
								stringBuilder.Length = 0;
							}
							bool flag4 = xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == UiText.arA();
							if (flag4)
							{
								string text = xmlReader.ReadElementContentAsString();
								// Depth is checked after the read has moved past the element. At
								// depth 1, pending nested text replaces this text as the emitted
								// entry. Deeper, the text is appended to a multi-part entry.
								bool flag5 = xmlReader.Depth == 1;
								if (flag5)
								{
									bool flag6 = stringBuilder.Length > 0;
									if (flag6)
									{
										text = stringBuilder.ToString();
										stringBuilder.Length = 0;
									}
									this.content.Add(text);
								}
								else
								{
									stringBuilder.Append(text);
								}
							}
						}
						// Text still pending at the end of the file becomes the last entry.
						bool flag7 = stringBuilder.Length > 0;
						if (flag7)
						{
							string item2 = stringBuilder.ToString();
							this.content.Add(item2);
						}
					}
					File.Delete(file);
					this.isLoaded = true;
				}
				else
				{
					this.isLoaded = true;
				}
			}
			return result;
		}

		/// <summary>
		/// index must be below the number of content entries. No bounds check is made here.
		/// </summary>
		public string GetContentLine(int index)
		{
			return this.content[index];
		}

		public bool IsFlagged(string id)
		{
			bool result = false;
			int i;
			// id must parse as an integer from 0 up to the style count minus one. Anything else,
			// including null, gives false. For example, with 3 styles "2" returns the third flag
			// and "3" returns false.
			bool flag = int.TryParse(id, out i) && i >= 0 && i < this.styleFlags.Count;
			if (flag)
			{
				result = this.styleFlags[i];
			}
			return result;
		}

		/// <summary>
		/// Disposes each Q in fields. The list itself keeps its entries.
		/// </summary>
		public void Dispose()
		{
			for (int i = 0; i < this.fields.Count; i++)
			{
				this.fields[i].Dispose();
			}
		}

		protected bool isLoaded;

		public readonly List<Q> fields = new List<Q>();

		private List<string> content = new List<string>();

		/// <summary>
		/// One entry per style, true where that style uses a date format.
		/// </summary>
		private readonly List<bool> styleFlags = new List<bool>();

		/// <summary>
		/// Starts true. LoadContent sets it from whether a non-empty entry path came back.
		/// </summary>
		protected bool hasContent = true;

		private string userName;

		private string password;

		private string sourceName;
	}
}
