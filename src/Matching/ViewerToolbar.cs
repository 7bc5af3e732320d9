using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Matching
{
    /// <summary>
    /// The button row at the foot of each page of the rule-exploration form: an open (run) button
    /// (boo), a reset (run again) button (bop) and a close button. Each calls its handler: bos,
    /// bor and boq. A(bool) and a(bool) show or hide the reset and the open button; C() disables
    /// the row while work runs and b() enables it again.
    /// </summary>
    public class ViewerToolbar : XtraUserControl
    {
        public delegate void ToolbarOpenHandler();

        public delegate void ToolbarResetHandler();

        public delegate void ToolbarCommand();

        public ToolbarOpenHandler bos;

        public ToolbarResetHandler bor;

        public ToolbarCommand boq;

        /// <summary>The open (run) button.</summary>
        public readonly SimpleButton boo;

        /// <summary>The reset (run again) button.</summary>
        public readonly SimpleButton bop;

        private readonly SimpleButton closeButton;

        public ViewerToolbar()
        {
            this.boo = new SimpleButton();
            this.bop = new SimpleButton();
            this.closeButton = new SimpleButton();
            this.SuspendLayout();
            this.closeButton.Dock = DockStyle.Right;
            this.closeButton.Text = UiText.CancelText();
            this.closeButton.Click += new EventHandler(this.OnCloseClick);
            this.bop.Dock = DockStyle.Left;
            this.bop.Width = 120;
            this.bop.Click += new EventHandler(this.OnResetClick);
            this.boo.Dock = DockStyle.Left;
            this.boo.Width = 120;
            this.boo.Click += new EventHandler(this.OnOpenClick);
            this.Controls.Add(this.bop);
            this.Controls.Add(this.boo);
            this.Controls.Add(this.closeButton);
            this.Height = 25;
            this.ResumeLayout(false);
        }

        /// <summary>Shows or hides the reset button.</summary>
        public void A(bool visible)
        {
            this.bop.Visible = visible;
        }

        /// <summary>Shows or hides the open button.</summary>
        public void a(bool visible)
        {
            this.boo.Visible = visible;
        }

        /// <summary>Disables the buttons while work runs.</summary>
        public void C()
        {
            this.Enabled = false;
        }

        /// <summary>Enables the buttons again.</summary>
        public void b()
        {
            this.Enabled = true;
        }

        private void OnOpenClick(object sender, EventArgs e)
        {
            if (this.bos != null)
            {
                this.bos();
            }
        }

        private void OnResetClick(object sender, EventArgs e)
        {
            if (this.bor != null)
            {
                this.bor();
            }
        }

        private void OnCloseClick(object sender, EventArgs e)
        {
            if (this.boq != null)
            {
                this.boq();
            }
        }
    }
}
