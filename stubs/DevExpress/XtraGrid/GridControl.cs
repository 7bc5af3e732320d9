// Stand-in for part of the DevExpress WinForms suite: the grid control. It hosts a Windows Forms
// DataGridView that shows the rows of DataSource as its MainView lays them out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class GridControl : UserControl, ISupportInitialize
    {
        /// <summary>The handle of "no row".</summary>
        public const int InvalidRowHandle = int.MinValue;

        private object dataSource;
        private BaseView mainView;
        private int initCount;

        public GridControl()
        {
            ViewCollection = new GridViewCollection();
            RepositoryItems = new GridRepositoryItemCollection();
            LevelTree = new GridLevelTree();
            EmbeddedNavigator = new GridEmbeddedNavigator();
            Host = new GridControlHost(this);
            Host.Dock = DockStyle.Fill;
            Controls.Add(Host);
        }

        internal GridControlHost Host { get; private set; }

        public GridViewCollection ViewCollection { get; private set; }

        /// <summary>The views of this grid (the same list as ViewCollection).</summary>
        public GridViewCollection Views { get { return ViewCollection; } }

        /// <summary>In-place editors the columns use.</summary>
        public GridRepositoryItemCollection RepositoryItems { get; private set; }

        public GridLevelTree LevelTree { get; private set; }

        public GridEmbeddedNavigator EmbeddedNavigator { get; private set; }

        /// <summary>The bar manager whose menus the grid's editors use.</summary>
        public object MenuManager { get; set; }

        /// <summary>An IList, an IListSource (DataTable, DataSet table, DataView) or an IList that is also an ITypedList.</summary>
        [DefaultValue(null)]
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                foreach (BaseView view in ViewCollection.ToArray()) view.OnDataSourceChanged();
            }
        }

        /// <summary>The view shown.</summary>
        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                if (mainView == value) return;
                mainView = value;
                if (value != null && !ViewCollection.Contains(value)) ViewCollection.Add(value);
                Host.Attach(value as ColumnView);
                if (value != null && value.GridControl != this) value.GridControl = this;
            }
        }

        internal void AttachView(BaseView view)
        {
            if (!ViewCollection.Contains(view)) ViewCollection.Add(view);
            if (mainView == null) MainView = view;
        }

        internal void DetachView(BaseView view)
        {
            ViewCollection.Remove(view);
            if (mainView == view)
            {
                mainView = null;
                Host.Attach(null);
            }
        }

        public void BeginInit()
        {
            initCount++;
        }

        public void EndInit()
        {
            if (initCount > 0) initCount--;
            if (initCount == 0 && mainView != null) mainView.LayoutChanged();
        }

        internal bool IsInitializing { get { return initCount > 0; } }
    }

    public class GridViewCollection : IEnumerable<BaseView>
    {
        private readonly List<BaseView> views = new List<BaseView>();

        public int Count { get { return views.Count; } }

        public BaseView this[int index] { get { return views[index]; } }

        public void Add(BaseView view)
        {
            if (view != null && !views.Contains(view)) views.Add(view);
        }

        public void AddRange(BaseView[] range)
        {
            foreach (BaseView view in range) Add(view);
        }

        public void Remove(BaseView view)
        {
            views.Remove(view);
        }

        public bool Contains(BaseView view)
        {
            return views.Contains(view);
        }

        internal BaseView[] ToArray()
        {
            return views.ToArray();
        }

        public IEnumerator<BaseView> GetEnumerator()
        {
            return views.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return views.GetEnumerator();
        }
    }

    /// <summary>The record navigator a grid can show under its rows (not shown here).</summary>
    public class GridEmbeddedNavigator
    {
        public GridEmbeddedNavigator()
        {
            Name = string.Empty;
        }

        public string Name { get; set; }
    }
}
