// Stand-in for part of the DevExpress WinForms suite: the base of the views a grid control shows.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl gridControl;
        private int lockCount;

        protected BaseView()
        {
            Name = string.Empty;
        }

        public string Name { get; set; }

        /// <summary>The grid control that owns (and, as its MainView, shows) this view.</summary>
        public GridControl GridControl
        {
            get { return gridControl; }
            set
            {
                if (gridControl == value) return;
                GridControl old = gridControl;
                gridControl = value;
                if (old != null) old.DetachView(this);
                if (value != null) value.AttachView(this);
                OnGridControlChanged();
            }
        }

        /// <summary>True while this view is the one the user works in: the main view of a grid
        /// that holds the keyboard focus.</summary>
        public bool IsFocusedView
        {
            get { return gridControl != null && gridControl.MainView == this && gridControl.ContainsFocus; }
        }

        /// <summary>The hosted grid that shows this view, null while it is not shown.</summary>
        internal GridControlHost Host
        {
            get { return gridControl != null && gridControl.MainView == this ? gridControl.Host : null; }
        }

        public event EventHandler GotFocus;
        public event EventHandler LostFocus;
        public event EventHandler DoubleClick;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseMove;

        public void BeginInit()
        {
            BeginUpdate();
        }

        public void EndInit()
        {
            EndUpdate();
        }

        public virtual void BeginUpdate()
        {
            lockCount++;
        }

        public virtual void EndUpdate()
        {
            if (lockCount > 0) lockCount--;
            if (lockCount == 0) LayoutChanged();
        }

        protected bool IsLocked { get { return lockCount > 0; } }

        /// <summary>Re-reads the rows from the data source and shows them again.</summary>
        public abstract void RefreshData();

        /// <summary>Applies the current columns and options to the shown grid.</summary>
        public virtual void LayoutChanged()
        {
        }

        protected virtual void OnGridControlChanged()
        {
        }

        /// <summary>Called by the grid control when its DataSource changes.</summary>
        internal virtual void OnDataSourceChanged()
        {
        }

        internal void RaiseGotFocus() { EventHandler h = GotFocus; if (h != null) h(this, EventArgs.Empty); }
        internal void RaiseLostFocus() { EventHandler h = LostFocus; if (h != null) h(this, EventArgs.Empty); }
        internal void RaiseDoubleClick(EventArgs e) { EventHandler h = DoubleClick; if (h != null) h(this, e); }
        internal void RaiseMouseDown(MouseEventArgs e) { MouseEventHandler h = MouseDown; if (h != null) h(this, e); }
        internal void RaiseMouseMove(MouseEventArgs e) { MouseEventHandler h = MouseMove; if (h != null) h(this, e); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && gridControl != null) GridControl = null;
            base.Dispose(disposing);
        }
    }
}
