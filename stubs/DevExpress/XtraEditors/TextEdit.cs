// Stand-in for part of the DevExpress WinForms suite: the one-line text editor, a Windows Forms text box inside the editor.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Puts a Windows Forms text box inside the editor and keeps the two in step. Setting EditValue
    /// or Text shows an accepted value through GetEditText, with updatingBox set so the box's
    /// TextChanged does not parse it back. Typing passes the box text through ParseEditText to
    /// SetEditValue, and a refused value restores the current text with the caret at the end.
    /// Property changes copy read-only, length, password, casing, font, colors and alignment onto
    /// the box, with a MaxLength of 0 or less giving 32767.
    /// </summary>
    public class TextEdit : BaseEdit
    {
        private bool updatingBox;

        public TextEdit()
        {
            Box = CreateTextBox();
            Box.Dock = DockStyle.Fill;
            Box.TextChanged += OnBoxTextChanged;
            Box.KeyDown += delegate(object sender, KeyEventArgs e) { OnKeyDown(e); };
            Box.KeyPress += delegate(object sender, KeyPressEventArgs e) { OnKeyPress(e); };
            Box.KeyUp += delegate(object sender, KeyEventArgs e) { OnKeyUp(e); };
            Box.Click += delegate { OnClick(EventArgs.Empty); };
            Box.DoubleClick += delegate { OnDoubleClick(EventArgs.Empty); };
            Box.GotFocus += delegate { OnGotFocus(EventArgs.Empty); };
            Box.LostFocus += delegate { OnLostFocus(EventArgs.Empty); };
            Box.Validating += delegate(object sender, System.ComponentModel.CancelEventArgs e) { OnValidating(e); };
            Box.Leave += delegate { OnLeave(EventArgs.Empty); };
            Controls.Add(Box);
            Size = new Size(100, 20);
            BackColor = SystemColors.Window;
        }

        /// <summary>The Windows Forms text box that takes the typing.</summary>
        protected TextBox Box { get; private set; }

        protected virtual TextBox CreateTextBox()
        {
            return new TextBoxMaskBox(this) { BorderStyle = BorderStyle.Fixed3D };
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemTextEdit();
        }

        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }

        public override string Text
        {
            get { return Box == null ? "" : Box.Text; } // null while the base constructor asks
            set { EditValue = value; }
        }

        public override object EditValue
        {
            get { return base.EditValue; }
            set { if (SetEditValue(value)) ShowValue(); }
        }

        /// <summary>True when the editor or its text box has the focus.</summary>
        public new bool Focused { get { return base.Focused || Box.Focused; } }

        public int SelectionStart { get { return Box.SelectionStart; } set { Box.SelectionStart = value; } }
        public int SelectionLength { get { return Box.SelectionLength; } set { Box.SelectionLength = value; } }
        public string SelectedText { get { return Box.SelectedText; } set { Box.SelectedText = value; } }

        public void SelectAll()
        {
            Box.SelectAll();
        }

        public void Select(int start, int length)
        {
            Box.Select(start, length);
        }

        public void DeselectAll()
        {
            Box.DeselectAll();
        }

        public void Copy() { Box.Copy(); }
        public void Cut() { Box.Cut(); }
        public void Paste() { Box.Paste(); }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (!Box.Focused) Box.Focus();
        }

        /// <summary>Puts the value's text into the box.</summary>
        protected void ShowValue()
        {
            string text = EditValue == null || EditValue is DBNull ? string.Empty : GetEditText(EditValue);
            if (Box.Text == text) return;
            updatingBox = true;
            try { Box.Text = text; }
            finally { updatingBox = false; }
        }

        /// <summary>The text the box shows for a value.</summary>
        protected virtual string GetEditText(object value)
        {
            return Properties.EditFormat.GetDisplayText(value);
        }

        /// <summary>The value the typed text stands for.</summary>
        protected virtual object ParseEditText(string text)
        {
            return text;
        }

        private void OnBoxTextChanged(object sender, EventArgs e)
        {
            if (!updatingBox) SetEditValue(ParseEditText(Box.Text));
        }

        protected override void OnEditValueRefused()
        {
            ShowValue();
            Box.SelectionStart = Box.TextLength;
        }

        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            RepositoryItemTextEdit p = base.Properties as RepositoryItemTextEdit;
            if (p == null || Box == null) return;
            Box.ReadOnly = p.ReadOnly;
            Box.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
            Box.PasswordChar = p.PasswordChar;
            Box.UseSystemPasswordChar = p.UseSystemPasswordChar;
            Box.CharacterCasing = p.CharacterCasing;
            if (p.Appearance.Options.UseFont) Box.Font = p.Appearance.Font;
            if (p.Appearance.Options.UseForeColor) Box.ForeColor = p.Appearance.ForeColor;
            if (p.Appearance.Options.UseBackColor && p.Appearance.BackColor != Color.Transparent) Box.BackColor = p.Appearance.BackColor;
            Box.TextAlign = p.Appearance.TextOptions.HAlignment == DevExpress.Utils.HorzAlignment.Far ? HorizontalAlignment.Right
                : p.Appearance.TextOptions.HAlignment == DevExpress.Utils.HorzAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
        }
    }
}
