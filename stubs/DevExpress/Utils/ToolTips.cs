// Stand-in for part of the DevExpress WinForms suite: tool tips (super tips with items, and a controller that shows hints), shown with Windows Forms tool tips.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum ToolTipLocation { Default, BottomLeft, BottomCenter, BottomRight, TopLeft, TopCenter, TopRight, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom }

    public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning }

    public class BaseToolTipItem
    {
    }

    public class ToolTipItem : BaseToolTipItem
    {
        public ToolTipItem()
        {
            Text = string.Empty;
        }

        public string Text { get; set; }
        public Image Image { get; set; }
    }

    public class ToolTipTitleItem : ToolTipItem
    {
    }

    public class ToolTipSeparatorItem : BaseToolTipItem
    {
    }

    public class ToolTipItemCollection : List<BaseToolTipItem>
    {
        public ToolTipTitleItem AddTitle(string text)
        {
            ToolTipTitleItem item = new ToolTipTitleItem { Text = text };
            Add(item);
            return item;
        }
    }

    /// <summary>A tool tip made of several items (title, text lines).</summary>
    public class SuperToolTip
    {
        public SuperToolTip()
        {
            Items = new ToolTipItemCollection();
        }

        public ToolTipItemCollection Items { get; private set; }

        public bool IsEmpty { get { return Items.Count == 0; } }

        /// <summary>All text items joined line by line, as shown in a plain tool tip.</summary>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            foreach (BaseToolTipItem item in Items)
            {
                ToolTipItem textItem = item as ToolTipItem;
                if (textItem == null) continue;
                if (text.Length > 0) text.AppendLine();
                text.Append(textItem.Text);
            }
            return text.ToString();
        }
    }

    /// <summary>Shows hints (tool tips) on demand near the mouse pointer.</summary>
    public class ToolTipController : Component
    {
        private readonly ToolTip toolTip = new ToolTip();
        private IWin32Window shownOn;

        public ToolTipController()
        {
        }

        public ToolTipController(IContainer container) : this()
        {
            if (container != null) container.Add(this);
        }

        public int InitialDelay { get { return toolTip.InitialDelay; } set { toolTip.InitialDelay = value; } }
        public int AutoPopDelay { get { return toolTip.AutoPopDelay; } set { toolTip.AutoPopDelay = value; } }
        public bool Active { get { return toolTip.Active; } set { toolTip.Active = value; } }

        public void SetToolTip(Control control, string text)
        {
            toolTip.SetToolTip(control, text);
        }

        public void ShowHint(string text)
        {
            ShowHint(text, ToolTipLocation.Default);
        }

        public void ShowHint(string text, ToolTipLocation location)
        {
            ShowHint(text, location, Cursor.Position);
        }

        public void ShowHint(string text, ToolTipLocation location, Point screenPoint)
        {
            Form form = Form.ActiveForm;
            if (form == null || string.IsNullOrEmpty(text)) return;
            Point p = form.PointToClient(screenPoint);
            // Only the right-bottom, bottom-right and default locations (16 pixels down and right)
            // and the top-left and left-top ones (16 pixels up and left) move the point; every
            // other location shows the hint at the pointer itself, unlike DevExpress, which places
            // the hint by each location.
            switch (location)
            {
                case ToolTipLocation.RightBottom:
                case ToolTipLocation.BottomRight:
                case ToolTipLocation.Default:
                    p.Offset(16, 16);
                    break;
                case ToolTipLocation.TopLeft:
                case ToolTipLocation.LeftTop:
                    p.Offset(-16, -16);
                    break;
            }
            shownOn = form;
            toolTip.Show(text, form, p);
        }

        public void HideHint()
        {
            if (shownOn != null) toolTip.Hide(shownOn);
            shownOn = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
