// Stand-in for part of the DevExpress WinForms suite: the base of the suite's controls (look-and-feel, tool tips, initialization), a plain Windows Forms control.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class BaseControl : Control, ISupportInitialize
    {
        private static readonly ToolTip sharedToolTip = new ToolTip();
        private string toolTip = string.Empty;
        private SuperToolTip superTip;
        private int initCount;

        public BaseControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            LookAndFeel = new UserLookAndFeel(this);
            ToolTipTitle = string.Empty;
        }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value ?? string.Empty; UpdateToolTip(); }
        }

        public string ToolTipTitle { get; set; }

        public ToolTipIconType ToolTipIconType { get; set; }

        public SuperToolTip SuperTip
        {
            get { return superTip; }
            set { superTip = value; UpdateToolTip(); }
        }

        public ToolTipController ToolTipController { get; set; }

        /// <summary>True between BeginInit and EndInit (the designer is setting properties).</summary>
        protected bool IsInitializing { get { return initCount > 0; } }

        public virtual void BeginInit()
        {
            initCount++;
        }

        public virtual void EndInit()
        {
            if (initCount > 0) initCount--;
            if (initCount == 0) OnEndInit();
        }

        protected virtual void OnEndInit()
        {
        }

        /// <summary>
        /// Here one Windows Forms ToolTip is shared by all controls, and ToolTipController,
        /// ToolTipTitle and ToolTipIconType are ignored. A SuperTip shows only as its ToString
        /// text, whereas DevExpress shows its tips through a ToolTipController with title, icon and
        /// formatted super tips.
        /// </summary>
        private void UpdateToolTip()
        {
            string text = toolTip;
            if (string.IsNullOrEmpty(text) && superTip != null) text = superTip.ToString();
            sharedToolTip.SetToolTip(this, text);
            foreach (Control child in Controls) sharedToolTip.SetToolTip(child, text);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (!string.IsNullOrEmpty(toolTip) || superTip != null) UpdateToolTip();
        }
    }
}
