// Stand-in for part of the DevExpress WinForms suite: the bordered panel and the panel with a caption (group), as Windows Forms panels.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Frames;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles borderStyle = BorderStyles.Default;

        public PanelControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            LookAndFeel = new UserLookAndFeel(this);
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate { ApplyAppearance(); };
        }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public AppearanceObject Appearance { get; private set; }

        public Image ContentImage { get; set; }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; Invalidate(); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void ApplyAppearance()
        {
            if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor;
            if (Appearance.Options.UseForeColor) ForeColor = Appearance.ForeColor;
            if (Appearance.Options.UseFont) Font = Appearance.Font;
            Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (ContentImage != null) e.Graphics.DrawImage(ContentImage, Point.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (borderStyle == BorderStyles.NoBorder) return;
            FrameHelper.DrawFrame(e.Graphics, ClientRectangle, Appearance.Options.UseBorderColor ? Appearance.BorderColor : SystemColors.ControlDark);
        }
    }

    /// <summary>A panel with a caption bar at its top; Text is the caption.</summary>
    public class GroupControl : PanelControl
    {
        private bool showCaption = true;

        public GroupControl()
        {
            AppearanceCaption = new AppearanceObject();
            AppearanceCaption.Changed += delegate { UpdateCaptionSpace(); };
            UpdateCaptionSpace();
        }

        public AppearanceObject AppearanceCaption { get; private set; }

        public bool ShowCaption
        {
            get { return showCaption; }
            set { showCaption = value; UpdateCaptionSpace(); }
        }

        [Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        protected int CaptionHeight
        {
            get { return showCaption ? (AppearanceCaption.Options.UseFont ? AppearanceCaption.Font : Font).Height + 6 : 0; }
        }

        private void UpdateCaptionSpace()
        {
            Padding = new Padding(2, CaptionHeight + 2, 2, 2);
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            UpdateCaptionSpace();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!showCaption) return;
            Rectangle caption = new Rectangle(1, 1, Math.Max(0, Width - 2), CaptionHeight);
            using (Brush back = new SolidBrush(AppearanceCaption.Options.UseBackColor ? AppearanceCaption.BackColor : SystemColors.ControlLight))
            {
                e.Graphics.FillRectangle(back, caption);
            }
            Font font = AppearanceCaption.Options.UseFont ? AppearanceCaption.Font : Font;
            Color color = AppearanceCaption.Options.UseForeColor ? AppearanceCaption.ForeColor : ForeColor;
            caption.Inflate(-4, 0);
            TextRenderer.DrawText(e.Graphics, Text, font, caption, color, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }
}
