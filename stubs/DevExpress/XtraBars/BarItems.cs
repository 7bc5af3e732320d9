// Stand-in for part of the DevExpress WinForms suite: the kinds of bar items (button, check, static text, sub menu, editor, toolbar list).
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    /// <summary>A push button; with ButtonStyle Check a click toggles Down.</summary>
    public class BarButtonItem : BarItem
    {
        private bool down;

        public BarButtonStyle ButtonStyle { get; set; }
        public bool ActAsDropDown { get; set; }
        public int GroupIndex { get; set; }

        /// <summary>Pressed state; pressing one button of a group (GroupIndex not 0) releases the others.</summary>
        public bool Down
        {
            get { return down; }
            set
            {
                down = value;
                UpdateViews();
                if (down && GroupIndex != 0 && Manager != null)
                {
                    foreach (BarItem item in Manager.Items)
                    {
                        BarButtonItem other = item as BarButtonItem;
                        if (other != null && other != this && other.GroupIndex == GroupIndex && other.Down)
                        {
                            other.Down = false;
                        }
                    }
                }
            }
        }

        protected override void OnClick()
        {
            if (ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown)
            {
                // A click always flips Down here, so the pressed button of a group can be released
                // again; in DevExpress a pressed button of a group stays pressed on a click unless
                // AllowAllUp is set.
                Down = !Down;
            }
            base.OnClick();
        }

        /// <summary>
        /// The pressed state shows as the Checked mark of a Windows Forms tool strip button or menu
        /// item in this stub, whereas DevExpress paints its bars and their items itself without
        /// tool strips.
        /// </summary>
        protected override void ApplyTo(ToolStripItem view)
        {
            base.ApplyTo(view);
            SetChecked(view, down);
        }

        internal static void SetChecked(ToolStripItem view, bool value)
        {
            ToolStripButton button = view as ToolStripButton;
            if (button != null)
            {
                button.Checked = value;
            }
            ToolStripMenuItem menuItem = view as ToolStripMenuItem;
            if (menuItem != null)
            {
                menuItem.Checked = value;
            }
        }
    }

    /// <summary>A two-state item; a click flips Checked and raises CheckedChanged, then ItemClick.</summary>
    public class BarCheckItem : BarItem
    {
        private bool isChecked;

        public event ItemClickEventHandler CheckedChanged;

        public int GroupIndex { get; set; }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                UpdateViews();
                if (isChecked && GroupIndex != 0 && Manager != null)
                {
                    // Checking one item of a group (GroupIndex not 0) unchecks the others.
                    foreach (BarItem item in Manager.Items)
                    {
                        BarCheckItem other = item as BarCheckItem;
                        if (other != null && other != this && other.GroupIndex == GroupIndex)
                        {
                            other.Checked = false;
                        }
                    }
                }
                ItemClickEventHandler handler = CheckedChanged;
                if (handler != null)
                {
                    handler(this, new ItemClickEventArgs(this));
                }
            }
        }

        protected override void OnClick()
        {
            Checked = !Checked;
            base.OnClick();
        }

        protected override void ApplyTo(ToolStripItem view)
        {
            base.ApplyTo(view);
            BarButtonItem.SetChecked(view, isChecked);
        }
    }

    /// <summary>A text shown on a bar, as a tool strip label.</summary>
    public class BarStaticItem : BarItem
    {
        public StringAlignment TextAlignment { get; set; }
        public int LeftIndent { get; set; }
        public int RightIndent { get; set; }
        public int Width { get; set; }

        protected override ToolStripItem CreateToolStripItem(bool inMenu)
        {
            ToolStripLabel view = new ToolStripLabel();
            view.Click += delegate { OnClick(); };
            return view;
        }

        protected override void ApplyTo(ToolStripItem view)
        {
            base.ApplyTo(view);
            view.DisplayStyle = Glyph == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
            view.TextAlign = TextAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight
                : TextAlignment == StringAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            view.Padding = new Padding(LeftIndent, 0, RightIndent, 0);
            if (Width > 0)
            {
                view.AutoSize = false;
                view.Width = Width;
            }
        }
    }

    /// <summary>A sub menu: a drop-down button on a bar, a menu item with children inside a menu.</summary>
    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            LinksPersistInfo = new LinksInfo(RefreshChildren);
        }

        public LinksInfo LinksPersistInfo { get; private set; }

        protected override ToolStripItem CreateToolStripItem(bool inMenu)
        {
            ToolStripDropDownItem view = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            view.Click += delegate { OnClick(); };
            FillChildren(view);
            return view;
        }

        protected virtual void FillChildren(ToolStripDropDownItem view)
        {
            LinksPersistInfo.FillInto(view.DropDownItems, true);
        }

        private void RefreshChildren()
        {
            foreach (ToolStripItem view in Views)
            {
                FillChildren((ToolStripDropDownItem)view);
            }
        }
    }

    /// <summary>An editor on a bar: a text box showing EditValue; typing changes EditValue.</summary>
    public class BarEditItem : BarItem
    {
        private object editValue;
        private bool updating;

        public event EventHandler EditValueChanged;

        public RepositoryItem Edit { get; set; }
        public int EditHeight { get; set; }
        public int Width { get; set; }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                editValue = value;
                UpdateViews();
                EventHandler handler = EditValueChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// This stub always shows a plain Windows Forms text box and ignores Edit and EditHeight,
        /// whereas DevExpress shows the kind of editor the Edit repository item describes. Typed
        /// text is stored in EditValue as a string.
        /// </summary>
        protected override ToolStripItem CreateToolStripItem(bool inMenu)
        {
            ToolStripTextBox view = new ToolStripTextBox();
            // Under Mono the host's finalizer disposes its text box on the finalizer thread, where
            // the box's layout fails at the program's end; the box goes with its bar when disposed.
            GC.SuppressFinalize(view);
            view.TextChanged += delegate
            {
                if (!updating)
                {
                    EditValue = view.Text;
                }
            };
            return view;
        }

        protected override void ApplyTo(ToolStripItem view)
        {
            updating = true;
            try
            {
                view.Enabled = Enabled;
                view.Visible = Visibility == BarItemVisibility.Always || Visibility == BarItemVisibility.OnlyInRuntime;
                view.ToolTipText = string.IsNullOrEmpty(Hint) ? Caption : Hint;
                if (Width > 0)
                {
                    ((ToolStripTextBox)view).Size = new Size(Width, view.Height);
                }
                string text = editValue == null ? "" : editValue.ToString();
                if (view.Text != text)
                {
                    view.Text = text;
                }
            }
            finally
            {
                updating = false;
            }
        }
    }

    /// <summary>A menu listing the manager's bars; choosing one shows or hides it.</summary>
    public class BarToolbarsListItem : BarItem
    {
        protected override ToolStripItem CreateToolStripItem(bool inMenu)
        {
            ToolStripDropDownItem view = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            view.DropDownItems.Add(new ToolStripSeparator());
            view.DropDownOpening += delegate { FillBars(view); };
            return view;
        }

        private void FillBars(ToolStripDropDownItem view)
        {
            view.DropDownItems.Clear();
            if (Manager == null)
            {
                return;
            }
            foreach (Bar bar in Manager.Bars)
            {
                Bar target = bar;
                ToolStripMenuItem entry = new ToolStripMenuItem(string.IsNullOrEmpty(bar.Text) ? bar.BarName : bar.Text);
                entry.Checked = bar.Visible;
                entry.Click += delegate { target.Visible = !target.Visible; };
                view.DropDownItems.Add(entry);
            }
        }
    }
}
