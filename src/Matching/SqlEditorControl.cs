using System.Windows.Forms;
using ColumnMapping;
using DevExpress.XtraEditors;

namespace Matching
{
    /// <summary>
    /// A captioned editor for the SQL script an export runs on its target before or after the rows
    /// are copied (ExportWorker). DatabaseType is the kind of the target the script is written for.
    /// </summary>
    public class SqlEditorControl : XtraUserControl
    {
        private readonly GroupControl group;
        private readonly MemoEdit editor;
        private DataSourceType databaseType = DataSourceType.Excel;

        public SqlEditorControl()
        {
            this.group = new GroupControl();
            this.editor = new MemoEdit();
            this.group.SuspendLayout();
            this.SuspendLayout();
            this.editor.Dock = DockStyle.Fill;
            this.editor.Properties.WordWrap = false;
            this.editor.Properties.AcceptsTab = true;
            this.editor.Font = new System.Drawing.Font(FontFamily, 9F);
            this.group.Dock = DockStyle.Fill;
            this.group.Controls.Add(this.editor);
            this.Controls.Add(this.group);
            this.group.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private static System.Drawing.FontFamily FontFamily
        {
            get { return System.Drawing.FontFamily.GenericMonospace; }
        }

        public string Caption
        {
            get { return this.group.Text; }
            set { this.group.Text = value; }
        }

        public string SqlText
        {
            get { return this.editor.Text; }
            set { this.editor.Text = value; }
        }

        public DataSourceType DatabaseType
        {
            get { return this.databaseType; }
            set { this.databaseType = value; }
        }
    }
}
