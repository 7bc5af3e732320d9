using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Matching;

namespace Dialogs
{
	/// <summary>
	/// The match-details page of the merger window: the document's merge-field list
	/// (ProjectDocument.Navigator, one row per output field with its prepared and final flags),
	/// editable in a grid, with buttons to move the focused field up or down the merge order.
	/// Without a document the grid is empty.
	/// </summary>
	public class ItemMerger : XtraUserControl
	{
		private readonly GridControl grid = new GridControl();
		private readonly ColumnGridView view = new ColumnGridView();
		private readonly SimpleButton upButton = new SimpleButton();
		private readonly SimpleButton downButton = new SimpleButton();
		private ProjectDocument document;

		public ItemMerger()
		{
			grid.Dock = DockStyle.Fill;
			grid.MainView = view;
			view.GridControl = grid;
			view.OptionsView.ShowGroupPanel = false;

			PanelControl buttons = new PanelControl();
			buttons.Dock = DockStyle.Right;
			buttons.Width = 42;
			upButton.Text = "\u25B2";
			upButton.SetBounds(8, 8, 26, 26);
			upButton.Click += new EventHandler(OnUpClick);
			downButton.Text = "\u25BC";
			downButton.SetBounds(8, 40, 26, 26);
			downButton.Click += new EventHandler(OnDownClick);
			buttons.Controls.Add(upButton);
			buttons.Controls.Add(downButton);

			Controls.Add(grid);
			Controls.Add(buttons);
		}

		public ProjectDocument GetDocument()
		{
			return document;
		}

		/// <summary>
		/// Shows the merge-field list of the document, reloaded from its current sources.
		/// </summary>
		public void SetDocument(ProjectDocument value)
		{
			document = value;
			RowMergeModel model = document != null ? document.Navigator() : null;
			if (model != null)
			{
				model.Reload();
				grid.DataSource = new global::App.Index.GridDataSource(model);
			}
			else
			{
				grid.DataSource = null;
			}
		}

		private void Move(bool up)
		{
			RowMergeModel model = document != null ? document.Navigator() : null;
			if (model == null || view.FocusedRowHandle == GridControl.InvalidRowHandle || view.RowCount == 0)
			{
				return;
			}
			int index = view.GetDataSourceRowIndex(view.FocusedRowHandle);
			if (up ? model.MoveUp(index) : model.MoveDown(index))
			{
				view.RefreshData();
				view.FocusedRowHandle = up ? view.FocusedRowHandle - 1 : view.FocusedRowHandle + 1;
			}
		}

		private void OnUpClick(object sender, EventArgs e)
		{
			Move(true);
		}

		private void OnDownClick(object sender, EventArgs e)
		{
			Move(false);
		}
	}
}
