// Stand-in for part of the DevExpress WinForms suite: push buttons (plain and toggle), with a Windows Forms button inside.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Wraps a Windows Forms Button that fills the control, passing its clicks, mouse, key and
    /// focus events on as this control's own and moving received focus to it. Appearance applies a
    /// back color only when fully opaque. ImageLocation maps only MiddleCenter, MiddleRight and
    /// TopCenter; any other value, such as BottomCenter, puts the image middle left before the
    /// text, unlike in DevExpress. CheckButton flips Checked on each click, or always sets it when
    /// GroupIndex is above zero. Checking a grouped button unchecks that group's other CheckButtons
    /// in the same parent.
    /// </summary>
    public enum ImageLocation { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }

    public class BaseButton : BaseControl, IButtonControl
    {
        private BorderStyles borderStyle = BorderStyles.Default;

        public BaseButton()
        {
            Inner = new Button { Dock = DockStyle.Fill, UseVisualStyleBackColor = true };
            Inner.Click += delegate { OnInnerClick(); };
            Inner.MouseDown += delegate(object sender, MouseEventArgs e) { OnMouseDown(e); };
            Inner.MouseUp += delegate(object sender, MouseEventArgs e) { OnMouseUp(e); };
            Inner.KeyDown += delegate(object sender, KeyEventArgs e) { OnKeyDown(e); };
            Inner.GotFocus += delegate { OnGotFocus(EventArgs.Empty); };
            Inner.LostFocus += delegate { OnLostFocus(EventArgs.Empty); };
            Controls.Add(Inner);
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate { ApplyAppearance(); };
            Size = new Size(75, 23);
        }

        /// <summary>The Windows Forms button that takes the clicks.</summary>
        protected Button Inner { get; private set; }

        public AppearanceObject Appearance { get; private set; }

        public BorderStyles ButtonStyle { get; set; }

        /// <summary>NoBorder shows the button flat without a frame.</summary>
        public BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                Inner.FlatStyle = value == BorderStyles.NoBorder ? FlatStyle.Flat : FlatStyle.Standard;
                Inner.FlatAppearance.BorderSize = value == BorderStyles.NoBorder ? 0 : 1;
            }
        }

        public bool AllowFocus
        {
            get { return Inner.TabStop; }
            set { Inner.TabStop = value; TabStop = value; }
        }

        public DialogResult DialogResult
        {
            get { return Inner.DialogResult; }
            set { Inner.DialogResult = value; }
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Inner.Text = value; }
        }

        public void NotifyDefault(bool value)
        {
            Inner.NotifyDefault(value);
        }

        public void PerformClick()
        {
            if (CanSelect || (Visible && Enabled)) Inner.PerformClick();
        }

        protected virtual void OnInnerClick()
        {
            OnClick(EventArgs.Empty);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (!Inner.Focused) Inner.Focus();
        }

        protected virtual void ApplyAppearance()
        {
            if (Appearance.Options.UseFont) Inner.Font = Appearance.Font;
            if (Appearance.Options.UseForeColor) Inner.ForeColor = Appearance.ForeColor;
            if (Appearance.Options.UseBackColor && Appearance.BackColor.A == 255) Inner.BackColor = Appearance.BackColor;
        }
    }

    public class SimpleButton : BaseButton
    {
        private ImageLocation imageLocation = ImageLocation.Default;
        private ImageList imageList;
        private int imageIndex = -1;

        public Image Image
        {
            get { return Inner.Image; }
            set { Inner.Image = value; ShowImage(); }
        }

        public ImageList ImageList
        {
            get { return imageList; }
            set { imageList = value; Inner.ImageList = value; ShowImage(); }
        }

        public int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; Inner.ImageIndex = value; ShowImage(); }
        }

        public ImageLocation ImageLocation
        {
            get { return imageLocation; }
            set { imageLocation = value; ShowImage(); }
        }

        private void ShowImage()
        {
            switch (imageLocation)
            {
                case ImageLocation.MiddleCenter:
                    Inner.ImageAlign = ContentAlignment.MiddleCenter;
                    Inner.TextImageRelation = TextImageRelation.Overlay;
                    break;
                case ImageLocation.MiddleRight:
                    Inner.ImageAlign = ContentAlignment.MiddleRight;
                    Inner.TextImageRelation = TextImageRelation.TextBeforeImage;
                    break;
                case ImageLocation.TopCenter:
                    Inner.ImageAlign = ContentAlignment.TopCenter;
                    Inner.TextImageRelation = TextImageRelation.ImageAboveText;
                    break;
                default:
                    Inner.ImageAlign = ContentAlignment.MiddleLeft;
                    Inner.TextImageRelation = TextImageRelation.ImageBeforeText;
                    break;
            }
        }
    }

    /// <summary>A button that stays pressed when clicked (Checked), and releases on the next click.</summary>
    public class CheckButton : SimpleButton
    {
        private bool isChecked;

        public event EventHandler CheckedChanged;

        public int GroupIndex { get; set; }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                Inner.FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard;
                if (value && GroupIndex > 0 && Parent != null)
                {
                    foreach (Control sibling in Parent.Controls)
                    {
                        CheckButton other = sibling as CheckButton;
                        if (other != null && other != this && other.GroupIndex == GroupIndex) other.Checked = false;
                    }
                }
                EventHandler handler = CheckedChanged;
                if (handler != null) handler(this, EventArgs.Empty);
            }
        }

        protected override void OnInnerClick()
        {
            Checked = GroupIndex > 0 ? true : !Checked;
            base.OnInnerClick();
        }
    }
}
