// Stand-in for part of the DevExpress WinForms suite: the bar manager, which puts a form's bars into its dock controls as tool strips.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public class BarCollection : OwnedCollection<Bar>
    {
        internal BarCollection(BarManager manager) : base(bar => bar.Manager = manager)
        {
        }
    }

    public class BarItems : OwnedCollection<BarItem>
    {
        internal BarItems(BarManager manager) : base(item => item.Manager = manager)
        {
        }
    }

    /// <summary>
    /// Owns the bars and items of a form. When initialisation ends (EndInit) every bar's tool strip
    /// is put into the dock control of its side, rows in DockRow order, and the dock controls take
    /// the height (or width) of what they hold.
    /// </summary>
    public class BarManager : Component, ISupportInitialize
    {
        private bool initializing;

        public BarManager()
        {
            Bars = new BarCollection(this);
            Items = new BarItems(this);
            DockControls = new List<BarDockControl>();
            RepositoryItems = new List<RepositoryItem>();
        }

        public BarManager(IContainer container) : this()
        {
            container.Add(this);
        }

        public BarCollection Bars { get; private set; }
        public BarItems Items { get; private set; }
        public List<BarDockControl> DockControls { get; private set; }
        public List<RepositoryItem> RepositoryItems { get; private set; }
        public Control Form { get; set; }
        public int MaxItemId { get; set; }
        public BarAndDockingController Controller { get; set; }
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            PlaceBars();
        }

        /// <summary>Puts each bar's tool strip where its DockStyle says.</summary>
        protected virtual void PlaceBars()
        {
            if (initializing)
            {
                return;
            }
            // A strip docked Top that is added last sits highest, so rows are added from the last
            // to the first.
            foreach (Bar bar in Bars.OrderByDescending(b => b.DockRow).ThenByDescending(b => b.DockCol))
            {
                bar.Arrange();
                Control host = FindDockControl(bar.DockStyle) ?? Form;
                if (host != null && bar.Strip.Parent != host)
                {
                    host.Controls.Add(bar.Strip);
                }
            }
            foreach (BarDockControl dock in DockControls)
            {
                dock.FitToBars();
            }
        }

        private BarDockControl FindDockControl(BarDockStyle style)
        {
            DockStyle wanted = style == BarDockStyle.Bottom ? DockStyle.Bottom
                : style == BarDockStyle.Left ? DockStyle.Left
                : style == BarDockStyle.Right ? DockStyle.Right : DockStyle.Top;
            return DockControls.FirstOrDefault(d => d.Dock == wanted);
        }
    }
}
