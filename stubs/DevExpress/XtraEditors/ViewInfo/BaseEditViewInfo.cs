// Stand-in for part of the DevExpress WinForms suite: what is needed to draw an editor's value without an editor control (a grid cell).
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseEditViewInfo : StyleObjectInfoArgs
    {
        public BaseEditViewInfo(RepositoryItem item)
        {
            Item = item;
            Appearance = new AppearanceObject();
            Appearance.Assign(item.Appearance);
        }

        public RepositoryItem Item { get; private set; }

        public object EditValue { get; set; }

        /// <summary>The value's text as the item shows it.</summary>
        public string DisplayText { get { return Item.GetDisplayText(EditValue); } }
    }
}
