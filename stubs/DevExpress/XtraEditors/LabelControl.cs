// Stand-in for part of the DevExpress WinForms suite: the text label, a Windows Forms label with the suite's appearance settings.
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }

    /// <summary>
    /// This stub derives from the Windows Forms Label, whereas the suite's LabelControl is a
    /// custom-painted control of its own, so Label members and behavior show through here.
    /// </summary>
    public class LabelControl : Label
    {
        private static readonly ToolTip sharedToolTip = new ToolTip();
        private LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;
        private string toolTip = string.Empty;
        private bool allowHtmlString;
        private ImageAlignToText imageAlignToText;

        public LabelControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            LookAndFeel = new UserLookAndFeel(this);
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate { ApplyAppearance(); };
            base.AutoSize = true;
            BackColor = Color.Transparent;
        }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public AppearanceObject Appearance { get; private set; }

        /// <summary>
        /// Nothing in this stub draws a border, unlike the suite, where this setting sets the
        /// label's border.
        /// </summary>
        public BorderStyles BorderStyle { get; set; }

        public bool LineVisible { get; set; }

        /// <summary>When true the text may hold tags (&lt;b&gt;, &lt;href=...&gt;); they are left out of what is shown.</summary>
        public bool AllowHtmlString
        {
            get { return allowHtmlString; }
            set { allowHtmlString = value; Relayout(); }
        }

        /// <summary>Where Appearance.Image goes beside the text; None draws the image behind the text.</summary>
        public ImageAlignToText ImageAlignToText
        {
            get { return imageAlignToText; }
            set { imageAlignToText = value; Relayout(); }
        }

        /// <summary>Default and Horizontal size the label to its text; Vertical wraps the text in the given width; None keeps the size.</summary>
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set
            {
                autoSizeMode = value;
                base.AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
                Relayout();
            }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value ?? string.Empty; sharedToolTip.SetToolTip(this, toolTip); }
        }

        /// <summary>The text as shown: without tags when AllowHtmlString is set.</summary>
        protected string ShownText
        {
            // Tags are removed, not rendered: text that the suite would show as bold, colored or a
            // link appears here as plain text, and links cannot be clicked.
            get { return allowHtmlString ? Regex.Replace(Text ?? string.Empty, "<[^<>]*>", string.Empty) : Text; }
        }

        /// <summary>True when the label draws itself (image beside the text, or tagged text).</summary>
        private bool OwnDrawn
        {
            get { return allowHtmlString || (Appearance.Image != null && imageAlignToText != ImageAlignToText.None); }
        }

        private Size ImageSpace
        {
            get
            {
                Image image = Appearance.Image;
                if (image == null || imageAlignToText == ImageAlignToText.None) return Size.Empty;
                return new Size(image.Width + 4, image.Height);
            }
        }

        private void ApplyAppearance()
        {
            if (Appearance.Options.UseFont || Appearance.HasFont) Font = Appearance.Font;
            if (!Appearance.ForeColor.IsEmpty) ForeColor = Appearance.ForeColor;
            if (!Appearance.BackColor.IsEmpty) BackColor = Appearance.BackColor;
            TextAlign = Appearance.TextOptions.ToContentAlignment();
            Relayout();
        }

        private void Relayout()
        {
            Image = OwnDrawn ? null : Appearance.Image;
            if (Image != null) ImageAlign = Appearance.TextOptions.ToContentAlignment();
            FitHeight();
            if (base.AutoSize) Size = GetPreferredSize(Size.Empty);
            Invalidate();
        }

        private void FitHeight()
        {
            if (autoSizeMode != LabelAutoSizeMode.Vertical || Width <= 0) return;
            int textWidth = Math.Max(1, Width - ImageSpace.Width - Padding.Horizontal);
            Size needed = TextRenderer.MeasureText(ShownText, Font, new Size(textWidth, int.MaxValue), TextFormatFlags.WordBreak);
            int height = Math.Max(needed.Height, ImageSpace.Height) + Padding.Vertical;
            if (Height != height) Height = height;
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            if (!OwnDrawn) return base.GetPreferredSize(proposedSize);
            Size text = TextRenderer.MeasureText(ShownText, Font);
            return new Size(text.Width + ImageSpace.Width + Padding.Horizontal, Math.Max(text.Height, ImageSpace.Height) + Padding.Vertical);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitHeight();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitHeight();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (OwnDrawn)
            {
                Rectangle area = new Rectangle(Padding.Left, Padding.Top, Math.Max(0, Width - Padding.Horizontal), Math.Max(0, Height - Padding.Vertical));
                Image image = ImageSpace.IsEmpty ? null : Appearance.Image;
                if (image != null)
                {
                    int y = area.Top + (imageAlignToText == ImageAlignToText.LeftTop ? 0 : Math.Max(0, (area.Height - image.Height) / 2));
                    e.Graphics.DrawImage(image, area.Left, y, image.Width, image.Height);
                    area.X += ImageSpace.Width;
                    area.Width = Math.Max(0, area.Width - ImageSpace.Width);
                }
                TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.Left | (imageAlignToText == ImageAlignToText.LeftTop ? TextFormatFlags.Top : TextFormatFlags.VerticalCenter);
                if (Appearance.TextOptions.HAlignment == HorzAlignment.Center) flags |= TextFormatFlags.HorizontalCenter;
                else if (Appearance.TextOptions.HAlignment == HorzAlignment.Far) flags |= TextFormatFlags.Right;
                TextRenderer.DrawText(e.Graphics, ShownText, Font, area, Enabled ? ForeColor : SystemColors.GrayText, flags);
            }
            else
            {
                base.OnPaint(e);
            }
            if (!LineVisible) return;
            Size text = TextRenderer.MeasureText(ShownText, Font);
            int lineY = Height / 2;
            e.Graphics.DrawLine(SystemPens.ControlDark, text.Width + 4, lineY, Width, lineY);
        }
    }
}
