// Stand-in for part of the DevExpress WinForms suite: menu items and popup menus, shown as a Windows Forms context menu.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public DXMenuItem() : this(string.Empty)
        {
        }

        public DXMenuItem(string caption) : this(caption, null, null)
        {
        }

        public DXMenuItem(string caption, EventHandler click) : this(caption, click, null)
        {
        }

        public DXMenuItem(string caption, EventHandler click, Image image)
        {
            Caption = caption;
            Image = image;
            Enabled = true;
            Visible = true;
            if (click != null) Click += click;
        }

        public string Caption { get; set; }
        public Image Image { get; set; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public bool BeginGroup { get; set; }
        public object Tag { get; set; }

        public event EventHandler Click;

        /// <summary>Raises Click, as when the user picks the item.</summary>
        public void GenerateClickEvent()
        {
            EventHandler handler = Click;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>The Windows Forms menu item that shows this item.</summary>
        public virtual ToolStripItem CreateToolStripItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Caption, Image);
            item.Enabled = Enabled;
            item.Visible = Visible;
            item.Click += delegate { GenerateClickEvent(); };
            return item;
        }
    }

    public class DXMenuItemCollection : List<DXMenuItem>
    {
    }

    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem() : this(string.Empty)
        {
        }

        public DXSubMenuItem(string caption) : base(caption)
        {
            Items = new DXMenuItemCollection();
        }

        public DXMenuItemCollection Items { get; private set; }

        public override ToolStripItem CreateToolStripItem()
        {
            ToolStripMenuItem item = (ToolStripMenuItem)base.CreateToolStripItem();
            AddItems(item.DropDownItems);
            return item;
        }

        protected void AddItems(ToolStripItemCollection target)
        {
            foreach (DXMenuItem child in Items)
            {
                if (child.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(child.CreateToolStripItem());
            }
        }
    }

    public class DXPopupMenu : DXSubMenuItem
    {
        /// <summary>Shows the menu at a point of the given control.</summary>
        public void ShowPopup(Control control, Point point)
        {
            ContextMenuStrip strip = new ContextMenuStrip();
            AddItems(strip.Items);
            strip.Closed += delegate { strip.BeginInvoke(new MethodInvoker(strip.Dispose)); };
            strip.Show(control, point);
        }
    }
}
