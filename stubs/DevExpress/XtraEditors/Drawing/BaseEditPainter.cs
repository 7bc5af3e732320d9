// Stand-in for part of the DevExpress WinForms suite: draws an editor's value (its display text) in a cell, from its view info.
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing
{
    public class BaseEditPainter : ObjectPainter
    {
        public override void DrawObject(ObjectInfoArgs e)
        {
            BaseEditViewInfo info = e as BaseEditViewInfo;
            if (info == null || e.Cache == null) return;
            info.Appearance.FillRectangle(e.Cache, info.Bounds);
            info.Appearance.DrawString(e.Cache, info.DisplayText, info.Bounds);
        }
    }
}
