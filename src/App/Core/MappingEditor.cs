using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Matching;

namespace App.Core
{
	/// <summary>
	/// The mapping page of the mapping panel: two editable lists of value mappings, the primary
	/// set (values taken as known) and the secondary set (corrections), each with buttons to add
	/// an empty row and to remove the focused row. The sets are this editor's own; the panel's
	/// host hands them to every match setting.
	/// </summary>
	public class MappingEditor : XtraUserControl
	{
		private readonly MappingSet primaryMapping = new MappingSet();
		private readonly MappingSet secondaryMapping = new MappingSet();
		private readonly GridControl primaryGrid = new GridControl();
		private readonly GridControl secondaryGrid = new GridControl();
		private readonly ColumnGridView primaryView = new ColumnGridView();
		private readonly ColumnGridView secondaryView = new ColumnGridView();

		public MappingEditor()
		{
			SplitContainerControl split = new SplitContainerControl();
			split.Dock = DockStyle.Fill;
			split.Horizontal = true;
			split.Panel1.Controls.Add(CreatePart(primaryGrid, primaryView, primaryMapping));
			split.Panel2.Controls.Add(CreatePart(secondaryGrid, secondaryView, secondaryMapping));
			Controls.Add(split);
		}

		private Control CreatePart(GridControl grid, ColumnGridView view, MappingSet mapping)
		{
			GroupControl group = new GroupControl();
			group.Dock = DockStyle.Fill;
			grid.Dock = DockStyle.Fill;
			grid.MainView = view;
			view.GridControl = grid;
			view.OptionsView.ShowGroupPanel = false;
			grid.DataSource = new global::App.Index.GridDataSource(mapping);

			PanelControl buttons = new PanelControl();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 30;
			SimpleButton add = new SimpleButton();
			add.Text = "+";
			add.Width = 26;
			add.Dock = DockStyle.Left;
			add.Click += delegate(object sender, EventArgs e) { AddRow(mapping, view); };
			SimpleButton remove = new SimpleButton();
			remove.Text = "-";
			remove.Width = 26;
			remove.Dock = DockStyle.Left;
			remove.Click += delegate(object sender, EventArgs e) { RemoveRow(mapping, view); };
			buttons.Controls.Add(remove);
			buttons.Controls.Add(add);

			group.Controls.Add(grid);
			group.Controls.Add(buttons);
			return group;
		}

		private static void AddRow(MappingSet mapping, ColumnGridView view)
		{
			mapping.Add(string.Empty, string.Empty);
			view.RefreshData();
		}

		private static void RemoveRow(MappingSet mapping, ColumnGridView view)
		{
			if (view.FocusedRowHandle != GridControl.InvalidRowHandle && view.RowCount > 0)
			{
				mapping.RemoveAt(view.GetDataSourceRowIndex(view.FocusedRowHandle));
				view.RefreshData();
			}
		}

		/// <summary>
		/// The values taken as known.
		/// </summary>
		public MappingSet PrimaryMapping
		{
			get { return primaryMapping; }
		}

		/// <summary>
		/// The corrections: each value and what it is to be replaced by.
		/// </summary>
		public MappingSet SecondaryMapping
		{
			get { return secondaryMapping; }
		}
	}
}
