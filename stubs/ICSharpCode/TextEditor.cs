// Stand-in for ICSharpCode.TextEditor (the code editor control SourceEditorPanel shows a script
// in): a plain multi-line TextBox with the members the panel calls. There is no syntax colouring;
// the highlighting strategy is only held, named after the file extension it was picked for.
using System.IO;
using System.Windows.Forms;

namespace ICSharpCode.TextEditor
{
	public class TextEditorControl : TextBox
	{
		private readonly Document.IDocument document = new Document.DefaultDocument();
		private string fileName;

		public TextEditorControl()
		{
			Multiline = true;
			AcceptsTab = true;
			AcceptsReturn = true;
			WordWrap = false;
			ScrollBars = ScrollBars.Both;
			Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9f);
		}

		public Document.IDocument Document
		{
			get { return document; }
		}

		/// <summary>The file the text belongs to (only held).</summary>
		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}

		public bool IsReadOnly
		{
			get { return ReadOnly; }
			set { ReadOnly = value; }
		}

		/// <summary>Applies changed options: here only the read-only state of the document.</summary>
		public void OptionsChanged()
		{
			ReadOnly = document.ReadOnly;
			Invalidate();
		}
	}
}

namespace ICSharpCode.TextEditor.Document
{
	public interface IHighlightingStrategy
	{
		string Name { get; }
	}

	public interface IDocument
	{
		IHighlightingStrategy HighlightingStrategy { get; set; }
		bool ReadOnly { get; set; }
	}

	public class DefaultDocument : IDocument
	{
		public IHighlightingStrategy HighlightingStrategy { get; set; }
		public bool ReadOnly { get; set; }
	}

	public class DefaultHighlightingStrategy : IHighlightingStrategy
	{
		private readonly string name;

		public DefaultHighlightingStrategy(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}
	}

	public class HighlightingManager
	{
		private static readonly HighlightingManager manager = new HighlightingManager();

		public static HighlightingManager Manager
		{
			get { return manager; }
		}

		/// <summary>A strategy named after the file's extension (or "Default" without one).</summary>
		public IHighlightingStrategy FindHighlighterForFile(string fileName)
		{
			string extension = string.IsNullOrEmpty(fileName) ? string.Empty : Path.GetExtension(fileName);
			return new DefaultHighlightingStrategy(string.IsNullOrEmpty(extension) ? "Default" : extension.TrimStart('.'));
		}
	}
}
