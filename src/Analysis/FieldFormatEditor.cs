/*
 * Shows the field format mappers of one data source of the project in a grid and writes the user's
 * edits back into them. Setting SelectedIndex after Project rebinds the grid to that source's list
 * and builds the type drop-down. A cell edit updates the list, rebuilds the source and its grid,
 * then raises DataChanged and RowChanged for listeners. Two toolbar buttons rerun matching for the
 * source; the second first asks for confirmation and unselects. Header rows are drawn highlighted,
 * and their edits are discarded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using cymetix.Data.Format;
using App.Core;
using App.Grid;
using App.Index;
using ColumnMapping;
using Matching;

namespace Analysis
{
	/// <summary>
	/// Editor for the field formats of a data source
	/// </summary>
	public class FieldFormatEditor : DevExpress.XtraEditors.XtraUserControl
	{
		/// <summary>
		/// Project whose sources feed the grid; it stays null until Project is set, and the
		/// handlers dereference it without a check.
		/// </summary>
		private ProjectDocument myColumnsDesign = null;		// design of GridView
		private GridTabPanel myModuleInterface = null;	// link to process
		/// <summary>
		/// Index passed to Project.SourceAt by every handler; it is stored even while Project is
		/// null.
		/// </summary>
		private int switchIndex = 0;
		/// <summary>
		/// Used after type edits of string fields and after format column edits, so it must be
		/// assigned before such edits happen.
		/// </summary>
		private MergedFieldControl myMergedFieldControl = null;
		public FieldFormatEditor.ChangedHandler DataChanged;
		/// <summary>
		/// RowChanged is also handed to the source's A call for string type edits, and it fires
		/// whenever the focused row changes.
		/// </summary>
		public FieldFormatEditor.RowChangedHandler RowChanged;
		private IContainer components;
		private GridControl FormatGridControl;
		private ColumnGridView FormatGridView;
		private RepositoryItemCheckEdit repositoryItemCheckEdit1;
		private BarManager barManager1;
		private Bar bar2;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private BarButtonItem automatch;
		private BarButtonItem automatchnew;

		public delegate void ChangedHandler();
		public delegate void RowChangedHandler();

		/// <summary>
		/// Constructor
		/// </summary>
		public FieldFormatEditor()
		{
			InitializeComponent();
		}

		#region properties
		#region Designs
		/// <summary>
		/// Assigning the project does not rebind the grid; set SelectedIndex afterwards so the grid
		/// loads that source's formats.
		/// </summary>
		public ProjectDocument Project
		{
			get { return this.myColumnsDesign; }
			set { myColumnsDesign = value; }
		}
		#endregion

		/// <summary>
		/// Link to the mother module
		/// </summary>
		public GridTabPanel ActiveSet
		{
			get { return this.myModuleInterface; }
			set { this.myModuleInterface = value; }
		}

		/// <summary>
		/// With a project present, setting the index clears the old columns so the grid builds them
		/// anew from the new data source. It then hides columns and attaches the type editor by
		/// position, so the list must expose at least seven columns in a fixed order.
		/// </summary>
		public int SelectedIndex
		{
			get { return this.switchIndex; }
			set
			{
				this.switchIndex = value;
				if (this.Project != null)
				{
					this.FormatGridView.Columns.Clear();
					this.FormatGridControl.DataSource = new global::App.Index.GridDataSource(this.Project.SourceAt(switchIndex).b().FieldFormatMappersList);
					// hide some columns ...
					FormatGridView.Columns[1].Visible = false;
					FormatGridView.Columns[3].Visible = false;
					FormatGridView.Columns[6].Visible = false;
					// setup format
					this.setupFormatGridView();
					FormatGridView.Columns[FormatGridView.Columns.Count - 1].Width = 200;
				}
			}
		}

		public MergedFieldControl MergedFieldEditor
		{
			get { return this.myMergedFieldControl; }
			set { this.myMergedFieldControl = value; }
		}
		#endregion

		#region code to load data into gridviews
		/// <summary>
		/// Attaches a new combo box editor to column 2 and fills it with the type names in enum
		/// order. Position 11 is replaced by the patterns of all records in Project.Pages, and the
		/// loop returns at position 12, so no later enum value is offered. For example, with 15
		/// enum names the list holds names 0 to 10, followed by every page pattern.
		/// </summary>
		private void setupFormatGridView()
		{
			// setup even comboBoxRepository
			DevExpress.XtraEditors.Repository.RepositoryItemComboBox comboBoxRepository = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.FormatGridControl.RepositoryItems.Add(comboBoxRepository);
			// load values ... 
			this.FormatGridView.Columns[2].ColumnEdit = comboBoxRepository;
			for (int i = 0; i < Enum.GetNames(typeof(cymetix.Data.Format.FieldFormatMapper.SpecTypes)).Length; i++)
			{
				if (i == 12) return; // do not allow type 'Calc'
				if (i == 11)
				{
					// special handling for escape records
					for (int j = 0; j < this.Project.Pages.RecordCount; j++)
					{
						FieldItem escapeRecord = this.Project.Pages[j];
						// Each Pages record is cast to FilterBase, so a record of another type
						// makes the cast throw.
						comboBoxRepository.Items.Add(((FilterBase)escapeRecord).Pattern);
					}
				}
				else
				{
					comboBoxRepository.Items.Add(cymetix.Data.Format.FieldFormatMapper.SpecType2String((cymetix.Data.Format.FieldFormatMapper.SpecTypes)i));
				}
			}
		}

		/// <summary>
		/// Refresh the values of the Format GridView
		/// </summary>
		public void RefreshGrid(bool Unselect)
		{
			// Rebuilds the selected source's cleaner and then repaints the grid from the list, so
			// values changed by the rebuild become visible.
			IDataCleaner theBalance = this.Project.SourceAt(this.SelectedIndex).B();
			// unselect all
			theBalance.b().Rebuild();
			// refresh 
			this.FormatGridView.RefreshData();
		}
		#endregion

		#region Event Handling
		/// <summary>
		/// Reruns matching for the selected source under a wait cursor. The source's b call with
		/// the unselect flag comes first, then its grid is rebuilt and listeners are notified, and
		/// the format grid is refreshed last. The finally block restores the previous cursor even
		/// if a step throws.
		/// </summary>
		private void StartMatchNewBalance(bool unselectall)
		{
			System.Windows.Forms.Cursor oldCursor = System.Windows.Forms.Cursor.Current;
			try
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

				// get the currents balance
				DataSource theBalance = this.Project.SourceAt(this.SelectedIndex);
				// unselect all
				theBalance.b(unselectall);
				// rebuild the grid of the balance
				this.Project.RebuildGrid(this.SelectedIndex);
				// adjust delegates
				if (DataChanged != null) DataChanged();
				if (RowChanged != null) RowChanged();
				// finally, refresh formats
				this.RefreshGrid(true);
			}
			finally
			{
				// restore cursor
				System.Windows.Forms.Cursor.Current = oldCursor;
			};

		}

		// update one field
		private void FormatGridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			// ColumnHandle is the column's index in Columns, hidden columns included, so 2 and 4
			// refer to the same positions that setupFormatGridView and SelectedIndex address.
			int columnIndex = e.Column.ColumnHandle;
			// Row handles follow the view's sort and filter order; converting them to the data
			// source index keeps the list and the metadata aligned with the edited row.
			int dataSourceRowIndex = this.FormatGridView.GetDataSourceRowIndex(e.RowHandle);
			// get the list used for formatting
			FieldFormatMappersList formatList = this.Project.SourceAt(this.SelectedIndex).b().FieldFormatMappersList;
			// get one element
			FieldFormatMapper element = formatList[dataSourceRowIndex];
			// get form data
			IDataCleaner theBalance = this.Project.SourceAt(this.SelectedIndex).B();
			ColumnEntry  theFormatMapperMetaData = theBalance.b()[dataSourceRowIndex];
			// if the field is not to be written, only refresh
			if (theFormatMapperMetaData != null)
			{
				// Header lines are not fields and cannot be written, so their edit is discarded by
				// refreshing from the data source.
				if (theFormatMapperMetaData.Kind == ColumnEntry.EntryKind.Header)
				{
					this.FormatGridView.RefreshData();
				}
				else
				{
					// some other field ... 
					FieldFormatMapper.SpecTypes newtype = FieldFormatMapper.String2SpecType(e.Value.ToString());
					// handle specific colums
					if (columnIndex == 2)
					{ // type 
						// check if this is a "string" field ... if yes -> write to wordreplacement store
						if (this.Project.SourceAt(this.SelectedIndex).b().GetColumnDataType(dataSourceRowIndex) == typeof(string))
						{
							// use simple replacement ...
							this.Project.SourceAt(this.SelectedIndex).A(element.Name, newtype, this.ActiveSet, RowChanged, e.Value.ToString());
							// This branch writes only through the source's A call, not through
							// SetData or Rebuild, and it needs MergedFieldEditor to be set.
							myMergedFieldControl.WordReplacementsControl.Clear();
						}
						else
						{
							// field is not a string!
							// some other field ... 
							if (newtype == FieldFormatMapper.SpecTypes.CustomRegex)
							{
								// A custom regex is stored as the raw cell text, without SetData
								// or a rebuild; the grid rebuild and the events below still run.
								string syntax = e.Value.ToString();
								element.RegexDescription = syntax;
							}
							else
							{
								// Zip and every other type take the same steps: SetData must come
								// before Rebuild so that the rebuild reads the new value.
								if (newtype == FieldFormatMapper.SpecTypes.Zip)
								{ // that is a special handling for the zip fields
									// set new data (BEFORE!!!!) write ...!!
									formatList.SetData(e.Value, dataSourceRowIndex, columnIndex);
									// perform write
									theBalance.b().Rebuild();
								}
								else
								{
									// set new data (BEFORE!!!!) write ...!!
									formatList.SetData(e.Value, dataSourceRowIndex, columnIndex);
									// perform write
									theBalance.b().Rebuild();
								}
							}
						}
					}
					else if (columnIndex == 4)
					{ // format Col
						// set new data (BEFORE!!!!) write ...
						formatList.SetData(e.Value, dataSourceRowIndex, columnIndex);
						// perform write
						theBalance.b().Rebuild();
						// refresh the normalize stuff (in the DataFormater)
						myMergedFieldControl.OnFormatChanged(false, false, false);
					}
					// rebuild the grid
					this.Project.RebuildGrid(this.SelectedIndex);
					// Adjust
					if (DataChanged != null) DataChanged();
					if (RowChanged != null) RowChanged();
				}
			} // end of is used ...
			//do a refresh
			FormatGridView.RefreshData();

		}

		// adjust colors
		private void FormatGridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			// Int32.MinValue is the grid's invalid row handle, which has no row data, so such
			// cells keep their default drawing.
			if (e.RowHandle != System.Int32.MinValue)
			{
				FieldCollection outputFieldsList = this.Project.SourceAt(this.SelectedIndex).b().OutputFieldsList;
				FieldFormatMappersList formatList = this.Project.SourceAt(this.SelectedIndex).b().FieldFormatMappersList;
				// Get balance
				IDataCleaner theBalance = this.Project.SourceAt(this.SelectedIndex).B();
				this.Project.SourceAt(this.SelectedIndex).b();
				// Get the number of the equals
				int dataSourceRowIndex = this.FormatGridView.GetDataSourceRowIndex(e.RowHandle);
				// Rows beyond the output fields list keep their default appearance; the check also
				// keeps the A lookup below in range.
				if (dataSourceRowIndex < outputFieldsList.RecordCount)
				{
					string s = outputFieldsList.A(dataSourceRowIndex).Name;
					formatList.DataFormatter.DataCleaner.B().C().A(s);
					// check...
					ColumnEntry  theFormatMapperMetaData = theBalance.b()[dataSourceRowIndex];
					if (theFormatMapperMetaData != null)
					{
						// Header rows are drawn dark gray with white bold text, matching the rows
						// whose edits the change handler discards.
						if (theFormatMapperMetaData.Kind == ColumnEntry.EntryKind.Header)
						{
							e.Appearance.BackColor = System.Drawing.Color.DarkGray;
							e.Appearance.ForeColor = System.Drawing.Color.White;
							e.Appearance.Font = new Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
						}
					}
				}
			}
		}

		// refresh use control
		private void FormatGridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			if (RowChanged != null) RowChanged();
		}

		private void automatchClick(object sender, ItemClickEventArgs e)
		{
			// Plain automatch keeps the current selection by passing false.
			this.StartMatchNewBalance(false);
		}

		private void automatchNewClick(object sender, ItemClickEventArgs e)
		{
			// Rematching with unselection runs only when the user answers Yes to the warning; No
			// leaves the source untouched.
			if (DevExpress.XtraEditors.XtraMessageBox.Show(UiText.abT(), UiText.Eb(),
				MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
				this.StartMatchNewBalance(true);
		}
		#endregion

		/// <summary>
		/// managed resource cleanup
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container owns the bar manager, so it is released only on an explicit
			// Dispose and not from a finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Builds the grid, toolbar and dock controls, and wires the three grid events and the two
		/// toolbar button handlers; control names and captions come from UiText.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FieldFormatEditor));
			this.FormatGridControl = new DevExpress.XtraGrid.GridControl();
			this.FormatGridView = new ColumnGridView();
			this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
			this.bar2 = new DevExpress.XtraBars.Bar();
			this.automatch = new DevExpress.XtraBars.BarButtonItem();
			this.automatchnew = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			((System.ComponentModel.ISupportInitialize)(this.FormatGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.FormatGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// FormatGridControl
			// 
			this.FormatGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FormatGridControl.Location = new System.Drawing.Point(0, 47);
			this.FormatGridControl.MainView = this.FormatGridView;
			this.FormatGridControl.Name = UiText.abt();
			this.FormatGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemCheckEdit1});
			this.FormatGridControl.Size = new System.Drawing.Size(688, 290);
			this.FormatGridControl.TabIndex = 4;
			this.FormatGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.FormatGridView});
			// 
			// FormatGridView
			// 
			this.FormatGridView.GridControl = this.FormatGridControl;
			this.FormatGridView.Name = UiText.abU();
			this.FormatGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.FormatGridView.OptionsView.ShowGroupPanel = false;
			this.FormatGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.FormatGridView_CustomDrawCell);
			this.FormatGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.FormatGridView_FocusedRowChanged);
			this.FormatGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.FormatGridView_CellValueChanged);
			// 
			// repositoryItemCheckEdit1
			// 
			this.repositoryItemCheckEdit1.AutoHeight = false;
			this.repositoryItemCheckEdit1.Name = UiText.Fe();
			// 
			// barManager1
			// 
			this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
			this.bar2});
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.Form = this;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
			this.automatch,
			this.automatchnew});
			this.barManager1.MaxItemId = 2;
			// 
			// bar2
			// 
			this.bar2.BarName = UiText.aT();
			this.bar2.DockCol = 0;
			this.bar2.DockRow = 0;
			this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(this.automatch),
			new DevExpress.XtraBars.LinkPersistInfo(this.automatchnew)});
			this.bar2.OptionsBar.AllowRename = true;
			this.bar2.OptionsBar.UseWholeRow = true;
			this.bar2.Text = UiText.aT();
			// 
			// automatch
			// 
			this.automatch.Caption = UiText.abu();
			this.automatch.Glyph = ((System.Drawing.Image)(resources.GetObject(UiText.abV())));
			this.automatch.Id = 0;
			this.automatch.Name = UiText.abv();
			this.automatch.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.automatch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.automatchClick);
			// 
			// automatchnew
			// 
			this.automatchnew.Caption = UiText.abW();
			this.automatchnew.Glyph = ((System.Drawing.Image)(resources.GetObject(UiText.abw())));
			this.automatchnew.Id = 1;
			this.automatchnew.Name = UiText.abX();
			this.automatchnew.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.automatchnew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.automatchNewClick);
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
			this.barDockControlTop.Size = new System.Drawing.Size(688, 47);
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControlBottom.Location = new System.Drawing.Point(0, 337);
			this.barDockControlBottom.Size = new System.Drawing.Size(688, 0);
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControlLeft.Location = new System.Drawing.Point(0, 47);
			this.barDockControlLeft.Size = new System.Drawing.Size(0, 290);
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControlRight.Location = new System.Drawing.Point(688, 47);
			this.barDockControlRight.Size = new System.Drawing.Size(0, 290);
			// 
			// FieldFormatEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.FormatGridControl);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = UiText.abx();
			this.Size = new System.Drawing.Size(688, 337);
			((System.ComponentModel.ISupportInitialize)(this.FormatGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.FormatGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
