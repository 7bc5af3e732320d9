// Stand-in for part of the DevExpress WinForms suite: the two-panel split container (with panel captions and panel hiding), a Windows Forms split container.
using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors
{
    public enum SplitFixedPanel { None, Panel1, Panel2 }

    public enum SplitPanelVisibility { Both, Panel1, Panel2 }

    public class SplitContainerControl : SplitContainer
    {
        private SplitPanelVisibility panelVisibility = SplitPanelVisibility.Both;
        private int pendingPosition;

        public SplitContainerControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
            Orientation = Orientation.Vertical;
        }

        public UserLookAndFeel LookAndFeel { get; private set; }

        /// <summary>True: panels side by side (vertical splitter); false: one above the other.</summary>
        public bool Horizontal
        {
            get { return Orientation == Orientation.Vertical; }
            set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        }

        /// <summary>Size of the first panel; a position that does not fit yet is applied once the control is large enough.</summary>
        public int SplitterPosition
        {
            get { return pendingPosition > 0 ? pendingPosition : SplitterDistance; }
            set
            {
                pendingPosition = value;
                ApplyPosition();
            }
        }

        private void ApplyPosition()
        {
            if (pendingPosition <= 0) return;
            int size = Orientation == Orientation.Vertical ? Width : Height;
            if (pendingPosition < Panel1MinSize || pendingPosition > size - Panel2MinSize - SplitterWidth) return;
            SplitterDistance = pendingPosition;
            pendingPosition = 0;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ApplyPosition();
        }

        public new SplitFixedPanel FixedPanel
        {
            get { return base.FixedPanel == System.Windows.Forms.FixedPanel.Panel1 ? SplitFixedPanel.Panel1 : base.FixedPanel == System.Windows.Forms.FixedPanel.Panel2 ? SplitFixedPanel.Panel2 : SplitFixedPanel.None; }
            set { base.FixedPanel = value == SplitFixedPanel.Panel1 ? System.Windows.Forms.FixedPanel.Panel1 : value == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2 : System.Windows.Forms.FixedPanel.None; }
        }

        /// <summary>Which panels show; hiding one lets the other fill the control.</summary>
        public SplitPanelVisibility PanelVisibility
        {
            get { return panelVisibility; }
            set
            {
                panelVisibility = value;
                Panel1Collapsed = value == SplitPanelVisibility.Panel2;
                Panel2Collapsed = value == SplitPanelVisibility.Panel1;
            }
        }

        public void SwapPanels()
        {
            Control[] first = new Control[Panel1.Controls.Count];
            Panel1.Controls.CopyTo(first, 0);
            Control[] second = new Control[Panel2.Controls.Count];
            Panel2.Controls.CopyTo(second, 0);
            Panel1.Controls.Clear();
            Panel2.Controls.Clear();
            Panel1.Controls.AddRange(second);
            Panel2.Controls.AddRange(first);
        }
    }
}
