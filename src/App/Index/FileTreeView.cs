using System.Windows.Forms;

namespace App.Index
{
	/// <summary>
	/// The tree of a script set: one node per file, under it one node per script its last check
	/// found. Setting the set (b_) or checking it again (RefreshTree) rebuilds the tree; null shows
	/// nothing.
	/// </summary>
	public class FileTreeView : TreeView
	{
		private ColumnMapping.R scripts;

		public ColumnMapping.R b_
		{
			get { return scripts; }
			set
			{
				scripts = value;
				RefreshTree();
			}
		}

		public void RefreshTree()
		{
			BeginUpdate();
			Nodes.Clear();
			if (scripts != null)
			{
				for (int i = 0; i < scripts.B(); i++)
				{
					string path = scripts.A(i).Path;
					TreeNode file = Nodes.Add(string.IsNullOrEmpty(path) ? "#" + (i + 1).ToString() : System.IO.Path.GetFileName(path));
					foreach (string name in scripts.A(i).Scripts)
					{
						file.Nodes.Add(name);
					}
				}
				ExpandAll();
			}
			EndUpdate();
		}
	}
}
