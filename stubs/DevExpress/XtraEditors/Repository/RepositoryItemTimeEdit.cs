// Stand-in for part of the DevExpress WinForms suite: the settings of a time editor.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
        public override string EditorTypeName { get { return "TimeEdit"; } }

        protected override BaseEdit CreateEditorInstance()
        {
            return new TimeEdit();
        }
    }
}
