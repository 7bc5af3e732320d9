// Stand-in for part of the DevExpress WinForms suite: the base bar item, shown as Windows Forms tool strip items.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    /// <summary>Appearances of an item in its states; only Normal is applied here.</summary>
    public class BarItemAppearances
    {
        public BarItemAppearances()
        {
            Normal = new AppearanceObject();
        }

        public AppearanceObject Normal { get; private set; }
    }

    /// <summary>
    /// A command placed on bars and menus through links. Every link shows as its own tool strip
    /// item; the item keeps them all in step with its caption, glyph, hint, state and visibility.
    /// </summary>
    public class BarItem : Component
    {
        private readonly List<ToolStripItem> views = new List<ToolStripItem>();
        private string caption = "";
        private bool enabled = true;
        private BarItemVisibility visibility;
        private Image glyph;
        private string hint;
        private BarItemPaintStyle paintStyle;
        private BarItemLinkAlignment alignment;

        public BarItem()
        {
            Appearance = new AppearanceObject();
            ItemAppearance = new BarItemAppearances();
            Appearance.Changed += delegate { UpdateViews(); };
            ItemAppearance.Normal.Changed += delegate { UpdateViews(); };
        }

        public event ItemClickEventHandler ItemClick;

        internal BarManager Manager { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public int ImageIndex { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles Border { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public AppearanceObject Appearance { get; private set; }
        public BarItemAppearances ItemAppearance { get; private set; }

        public string Caption
        {
            get { return caption; }
            set { caption = value ?? ""; UpdateViews(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; UpdateViews(); }
        }

        public BarItemVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; UpdateViews(); }
        }

        public Image Glyph
        {
            get { return glyph; }
            set { glyph = value; UpdateViews(); }
        }

        public string Hint
        {
            get { return hint; }
            set { hint = value; UpdateViews(); }
        }

        public BarItemPaintStyle PaintStyle
        {
            get { return paintStyle; }
            set { paintStyle = value; UpdateViews(); }
        }

        public BarItemLinkAlignment Alignment
        {
            get { return alignment; }
            set { alignment = value; UpdateViews(); }
        }

        /// <summary>Makes a new tool strip item showing this bar item, for a toolbar or a menu.</summary>
        internal ToolStripItem CreateView(bool inMenu)
        {
            ToolStripItem view = CreateToolStripItem(inMenu);
            view.Tag = this;
            views.Add(view);
            ApplyTo(view);
            return view;
        }

        /// <summary>Forgets the views among the given items, before a bar or menu rebuilds them.</summary>
        internal static void ReleaseViews(ToolStripItemCollection items)
        {
            foreach (ToolStripItem view in items)
            {
                BarItem owner = view.Tag as BarItem;
                if (owner != null)
                {
                    owner.views.Remove(view);
                }
            }
        }

        protected IEnumerable<ToolStripItem> Views
        {
            get { return views; }
        }

        protected virtual ToolStripItem CreateToolStripItem(bool inMenu)
        {
            ToolStripItem view = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            view.Click += delegate { OnClick(); };
            return view;
        }

        /// <summary>Runs when a view of the item is clicked.</summary>
        protected virtual void OnClick()
        {
            RaiseItemClick();
        }

        protected void RaiseItemClick()
        {
            ItemClickEventHandler handler = ItemClick;
            if (handler != null)
            {
                handler(this, new ItemClickEventArgs(this));
            }
        }

        protected void UpdateViews()
        {
            foreach (ToolStripItem view in views)
            {
                ApplyTo(view);
            }
        }

        protected virtual void ApplyTo(ToolStripItem view)
        {
            view.Text = caption;
            view.Image = glyph;
            view.Enabled = enabled;
            view.Visible = visibility == BarItemVisibility.Always || visibility == BarItemVisibility.OnlyInRuntime;
            view.ToolTipText = string.IsNullOrEmpty(hint) ? caption : hint;
            view.Alignment = alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
            if (view is ToolStripMenuItem || paintStyle == BarItemPaintStyle.CaptionGlyph || glyph == null)
            {
                view.DisplayStyle = glyph == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
            }
            else
            {
                view.DisplayStyle = paintStyle == BarItemPaintStyle.Caption ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.Image;
            }
            if (ItemAppearance.Normal.Options.UseFont)
            {
                view.Font = ItemAppearance.Normal.Font;
            }
            else if (Appearance.Options.UseFont)
            {
                view.Font = Appearance.Font;
            }
            if (Appearance.Options.UseForeColor)
            {
                view.ForeColor = Appearance.ForeColor;
            }
        }
    }

    /// <summary>A link of an item onto a bar or a sub menu; BeginGroup puts a separator before it.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; set; }
        public bool BeginGroup { get; set; }
    }

    /// <summary>The links of a bar or sub item; every change rebuilds what the owner shows.</summary>
    public class LinksInfo : System.Collections.ObjectModel.Collection<LinkPersistInfo>
    {
        private readonly Action changed;

        internal LinksInfo(Action changed)
        {
            this.changed = changed;
        }

        public void AddRange(LinkPersistInfo[] links)
        {
            foreach (LinkPersistInfo link in links)
            {
                Items.Add(link);
            }
            changed();
        }

        protected override void InsertItem(int index, LinkPersistInfo item)
        {
            base.InsertItem(index, item);
            changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            changed();
        }

        /// <summary>Fills a tool strip item list with a fresh view of every link.</summary>
        internal void FillInto(ToolStripItemCollection target, bool inMenu)
        {
            BarItem.ReleaseViews(target);
            target.Clear();
            foreach (LinkPersistInfo link in this)
            {
                if (link.Item == null)
                {
                    continue;
                }
                if (link.BeginGroup && target.Count > 0)
                {
                    target.Add(new ToolStripSeparator());
                }
                target.Add(link.Item.CreateView(inMenu));
            }
        }
    }
}
