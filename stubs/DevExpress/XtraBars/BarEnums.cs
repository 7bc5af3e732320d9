// Stand-in for part of the DevExpress WinForms suite: the bar enumerations and the item click event.
using System;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

    [Flags]
    public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }

    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }

    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }

    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }

    public enum BarItemLinkAlignment { Default, Left, Right }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        /// <summary>The item that was clicked or changed.</summary>
        public BarItem Item { get; private set; }
    }
}
