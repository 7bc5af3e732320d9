// Stand-in for part of the DevExpress WinForms suite: the appearance settings (colours, font, text layout) a control or element is drawn with.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }

    public enum VertAlignment { Default, Top, Center, Bottom }

    public enum WordWrap { Default, Wrap, NoWrap }

    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }

    public enum DefaultBoolean { True, False, Default }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseImage { get; set; }
    }

    public class TextOptions
    {
        private HorzAlignment hAlignment;
        private VertAlignment vAlignment;
        private WordWrap wordWrap;
        private Trimming trimming;

        /// <summary>Raised when an option changes.</summary>
        public event EventHandler Changed;

        public HorzAlignment HAlignment { get { return hAlignment; } set { hAlignment = value; OnChanged(); } }
        public VertAlignment VAlignment { get { return vAlignment; } set { vAlignment = value; OnChanged(); } }
        public WordWrap WordWrap { get { return wordWrap; } set { wordWrap = value; OnChanged(); } }
        public Trimming Trimming { get { return trimming; } set { trimming = value; OnChanged(); } }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>The string format these options describe, for drawing text.</summary>
        public StringFormat GetStringFormat()
        {
            StringFormat format = new StringFormat();
            format.Alignment = ToAlignment(HAlignment, StringAlignment.Near);
            format.LineAlignment = ToAlignment(VAlignment == VertAlignment.Top ? HorzAlignment.Near : VAlignment == VertAlignment.Bottom ? HorzAlignment.Far : HorzAlignment.Center, StringAlignment.Center);
            if (WordWrap != WordWrap.Wrap) format.FormatFlags |= StringFormatFlags.NoWrap;
            // Every trimming other than None, including Character, Word, EllipsisWord and
            // EllipsisPath, becomes EllipsisCharacter in this stub. DevExpress instead maps each
            // Trimming value to the StringTrimming value of the same name.
            format.Trimming = Trimming == Trimming.None ? StringTrimming.None : StringTrimming.EllipsisCharacter;
            return format;
        }

        private static StringAlignment ToAlignment(HorzAlignment a, StringAlignment byDefault)
        {
            switch (a)
            {
                case HorzAlignment.Near: return StringAlignment.Near;
                case HorzAlignment.Center: return StringAlignment.Center;
                case HorzAlignment.Far: return StringAlignment.Far;
                default: return byDefault;
            }
        }

        public ContentAlignment ToContentAlignment()
        {
            int col = HAlignment == HorzAlignment.Center ? 1 : HAlignment == HorzAlignment.Far ? 2 : 0;
            int row = VAlignment == VertAlignment.Top ? 0 : VAlignment == VertAlignment.Bottom ? 2 : 1;
            return (ContentAlignment)(1 << (row * 4 + col));
        }
    }

    public class AppearanceObject
    {
        private Font font;
        private Color foreColor = Color.Empty;
        private Color backColor = Color.Empty;
        private Color backColor2 = Color.Empty;
        private Color borderColor = Color.Empty;
        private Image image;

        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions();
            TextOptions.Changed += delegate { OnChanged(); };
            GradientMode = LinearGradientMode.Horizontal;
        }

        /// <summary>Raised when a setting changes, so the owner can show it.</summary>
        public event EventHandler Changed;

        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }

        public Font Font
        {
            get { return font ?? Control.DefaultFont; }
            set { font = value; Options.UseFont = value != null; OnChanged(); }
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; Options.UseForeColor = !value.IsEmpty; OnChanged(); }
        }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; Options.UseBackColor = !value.IsEmpty; OnChanged(); }
        }

        public Color BackColor2
        {
            get { return backColor2; }
            set { backColor2 = value; OnChanged(); }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Options.UseBorderColor = !value.IsEmpty; OnChanged(); }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; Options.UseImage = value != null; OnChanged(); }
        }

        public LinearGradientMode GradientMode { get; set; }

        /// <summary>True when a font was set here (not the default one).</summary>
        public bool HasFont { get { return font != null; } }

        public void Reset()
        {
            font = null; image = null;
            foreColor = backColor = backColor2 = borderColor = Color.Empty;
            Options = new AppearanceOptions();
            TextOptions = new TextOptions();
            TextOptions.Changed += delegate { OnChanged(); };
            OnChanged();
        }

        public void Assign(AppearanceObject source)
        {
            if (source == null) return;
            font = source.font; foreColor = source.foreColor; backColor = source.backColor;
            backColor2 = source.backColor2; borderColor = source.borderColor; image = source.image;
            GradientMode = source.GradientMode;
            TextOptions.HAlignment = source.TextOptions.HAlignment;
            TextOptions.VAlignment = source.TextOptions.VAlignment;
            TextOptions.WordWrap = source.TextOptions.WordWrap;
            TextOptions.Trimming = source.TextOptions.Trimming;
            OnChanged();
        }

        /// <summary>Draws text in this appearance's font, colour and alignment.</summary>
        public void DrawString(GraphicsCache cache, string text, Rectangle bounds)
        {
            Color color = foreColor.IsEmpty ? SystemColors.ControlText : foreColor;
            using (StringFormat format = TextOptions.GetStringFormat())
            {
                cache.Graphics.DrawString(text ?? string.Empty, Font, cache.GetSolidBrush(color), bounds, format);
            }
        }

        /// <summary>Fills the background in this appearance's colour(s).</summary>
        public void FillRectangle(GraphicsCache cache, Rectangle bounds)
        {
            if (backColor.IsEmpty || bounds.Width <= 0 || bounds.Height <= 0) return;
            Brush brush = backColor2.IsEmpty ? cache.GetSolidBrush(backColor) : cache.GetGradientBrush(bounds, backColor, backColor2, GradientMode);
            cache.Graphics.FillRectangle(brush, bounds);
        }

        protected void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
