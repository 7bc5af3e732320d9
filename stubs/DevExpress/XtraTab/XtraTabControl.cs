// Stand-in for part of the DevExpress WinForms suite: the tab control and its pages, a Windows Forms tab control that switches pages and raises SelectedPageChanging/SelectedPageChanged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top, Bottom, Left, Right }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public XtraTabPage PrevPage { get; private set; }
        public XtraTabPage Page { get; private set; }
    }

    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page)
        {
        }

        public bool Cancel { get; set; }
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    /// <summary>
    /// This page is a Windows Forms TabPage only in this stub. The suite's page is not a TabPage,
    /// so the TabPage members it inherits here do not exist on the real one.
    /// </summary>
    public class XtraTabPage : TabPage
    {
        private bool pageVisible = true;

        public XtraTabPage()
        {
            UseVisualStyleBackColor = true;
            Appearance = new AppearanceObject();
        }

        public XtraTabPage(string text) : this()
        {
            Text = text;
        }

        public AppearanceObject Appearance { get; private set; }

        /// <summary>
        /// The image is only held here and never drawn, whereas the suite shows it in the page's
        /// tab header.
        /// </summary>
        public Image Image { get; set; }

        public bool PageEnabled { get; set; } = true;

        public string Tooltip { get { return ToolTipText; } set { ToolTipText = value; } }

        /// <summary>The control this page belongs to (kept while the page is hidden).</summary>
        public XtraTabControl TabControl { get; internal set; }

        /// <summary>Whether the page's tab shows; a hidden page stays in TabPages.</summary>
        public bool PageVisible
        {
            get { return pageVisible; }
            set
            {
                if (pageVisible == value) return;
                pageVisible = value;
                if (TabControl != null) TabControl.SyncPages();
            }
        }
    }

    /// <summary>All pages of a tab control, the hidden ones too, in order.</summary>
    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        private readonly XtraTabControl owner;
        private readonly List<XtraTabPage> pages = new List<XtraTabPage>();

        internal XtraTabPageCollection(XtraTabControl owner)
        {
            this.owner = owner;
        }

        internal List<XtraTabPage> List { get { return pages; } }

        public int Count { get { return pages.Count; } }

        public XtraTabPage this[int index] { get { return pages[index]; } }

        public XtraTabPage Add(string text)
        {
            XtraTabPage page = new XtraTabPage(text);
            Add(page);
            return page;
        }

        public void Add(XtraTabPage page)
        {
            Insert(pages.Count, page);
        }

        public void AddRange(XtraTabPage[] newPages)
        {
            foreach (XtraTabPage page in newPages) Insert(pages.Count, page);
        }

        public void Insert(int index, XtraTabPage page)
        {
            if (pages.Contains(page)) return;
            pages.Insert(index, page);
            page.TabControl = owner;
            owner.SyncPages();
        }

        public void Remove(XtraTabPage page)
        {
            if (!pages.Remove(page)) return;
            page.TabControl = null;
            owner.SyncPages();
        }

        public void RemoveAt(int index)
        {
            Remove(pages[index]);
        }

        public void Clear()
        {
            foreach (XtraTabPage page in pages) page.TabControl = null;
            pages.Clear();
            owner.SyncPages();
        }

        public int IndexOf(XtraTabPage page)
        {
            return pages.IndexOf(page);
        }

        public bool Contains(XtraTabPage page)
        {
            return pages.Contains(page);
        }

        public IEnumerator<XtraTabPage> GetEnumerator()
        {
            return pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return pages.GetEnumerator();
        }
    }

    /// <summary>
    /// This control is a Windows Forms TabControl in this stub. The suite's XtraTabControl paints
    /// its own headers and does not derive from TabControl, so the members it inherits here are not
    /// part of the real class.
    /// </summary>
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private readonly XtraTabPageCollection pages;
        private XtraTabPage shownPage;
        private bool syncing;
        private TabHeaderLocation headerLocation = TabHeaderLocation.Top;

        public XtraTabControl()
        {
            pages = new XtraTabPageCollection(this);
            LookAndFeel = new UserLookAndFeel(this);
            // AppearancePage and LookAndFeel are only held. This control never reads them, while
            // the suite paints its headers and pages with them.
            AppearancePage = new AppearanceObject();
        }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public AppearanceObject AppearancePage { get; private set; }

        public event TabPageChangedEventHandler SelectedPageChanged;

        public event TabPageChangingEventHandler SelectedPageChanging;

        public new XtraTabPageCollection TabPages { get { return pages; } }

        public TabHeaderLocation HeaderLocation
        {
            get { return headerLocation; }
            set
            {
                headerLocation = value;
                Alignment = value == TabHeaderLocation.Bottom ? TabAlignment.Bottom : value == TabHeaderLocation.Left ? TabAlignment.Left : value == TabHeaderLocation.Right ? TabAlignment.Right : TabAlignment.Top;
            }
        }

        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { if (value != null && value.PageVisible && base.TabPages.Contains(value)) SelectedTab = value; }
        }

        /// <summary>Index in TabPages (hidden pages counted) of the selected page.</summary>
        public int SelectedTabPageIndex
        {
            get { return SelectedTabPage == null ? -1 : pages.IndexOf(SelectedTabPage); }
            set { if (value >= 0 && value < pages.Count) SelectedTabPage = pages[value]; }
        }

        /// <summary>
        /// These do nothing here, whereas the suite defers layout updates between BeginInit and
        /// EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Makes the Windows Forms tabs match the visible pages, in order.</summary>
        internal void SyncPages()
        {
            XtraTabPage selected = SelectedTabPage;
            syncing = true;
            try
            {
                List<XtraTabPage> visible = pages.List.FindAll(p => p.PageVisible);
                for (int i = base.TabPages.Count - 1; i >= 0; i--)
                {
                    XtraTabPage page = base.TabPages[i] as XtraTabPage;
                    if (page == null || !visible.Contains(page)) base.TabPages.RemoveAt(i);
                }
                for (int i = 0; i < visible.Count; i++)
                {
                    int at = base.TabPages.IndexOf(visible[i]);
                    if (at == i) continue;
                    if (at >= 0) base.TabPages.RemoveAt(at);
                    base.TabPages.Insert(i, visible[i]);
                }
                if (selected != null && visible.Contains(selected) && SelectedTab != selected) SelectedTab = selected;
            }
            finally { syncing = false; }
            RaiseChangedIfNew();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            XtraTabPage page = e.Control as XtraTabPage;
            if (page != null && !syncing && !pages.Contains(page)) pages.Add(page);
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            if (e.Cancel || syncing) return;
            XtraTabPage next = e.TabPage as XtraTabPage;
            if (next != null && !next.PageEnabled)
            {
                e.Cancel = true;
                return;
            }
            TabPageChangingEventHandler handler = SelectedPageChanging;
            if (handler == null) return;
            TabPageChangingEventArgs args = new TabPageChangingEventArgs(shownPage, next);
            handler(this, args);
            e.Cancel = args.Cancel;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!syncing) RaiseChangedIfNew();
        }

        private void RaiseChangedIfNew()
        {
            XtraTabPage current = SelectedTabPage;
            if (current == shownPage) return;
            XtraTabPage previous = shownPage;
            shownPage = current;
            TabPageChangedEventHandler handler = SelectedPageChanged;
            if (handler != null) handler(this, new TabPageChangedEventArgs(previous, current));
        }
    }
}
