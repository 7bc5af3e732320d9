using System.Windows.Forms;
using App.Grid;
using App.Index;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Matching
{
    /// <summary>
    /// The report page of the rule-exploration form. It holds the project the form works on
    /// (AnalysisForm.Report reads it back from here), the project's grid panel, and shows the field
    /// format table of the project in a grid; A(bool) allows or forbids editing it.
    /// </summary>
    public class ReportPreview : XtraUserControl
    {
        private ProjectDocument document;
        private GridTabPanel panel;
        private FieldFormatTable formats;
        private readonly GridControl grid;
        private readonly GridView view;

        public ReportPreview()
        {
            this.grid = new GridControl();
            this.view = new GridView();
            this.SuspendLayout();
            this.grid.Dock = DockStyle.Fill;
            this.grid.MainView = this.view;
            this.view.GridControl = this.grid;
            this.Controls.Add(this.grid);
            this.ResumeLayout(false);
        }

        public ProjectDocument A()
        {
            return this.document;
        }

        public void A(ProjectDocument value)
        {
            this.document = value;
        }

        public GridTabPanel a()
        {
            return this.panel;
        }

        public void A(GridTabPanel value)
        {
            this.panel = value;
        }

        /// <summary>Shows the field format table; null empties the grid.</summary>
        public void A(FieldFormatTable value)
        {
            this.formats = value;
            if (value != null)
            {
                GridHelper.BindDataSource(this.grid, new global::App.Index.GridDataSource(value));
            }
            else
            {
                this.grid.DataSource = null;
                this.view.Columns.Clear();
            }
        }

        /// <summary>Allows or forbids editing the shown table.</summary>
        public void A(bool editable)
        {
            this.view.OptionsBehavior.Editable = editable;
        }
    }
}
