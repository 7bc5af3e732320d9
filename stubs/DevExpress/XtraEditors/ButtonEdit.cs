// Stand-in for part of the DevExpress WinForms suite: a text editor with buttons at its right side that raise ButtonPressed/ButtonClick.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ButtonEdit : TextEdit
    {
        private readonly FlowLayoutPanel buttonPanel;
        private readonly List<Button> shownButtons = new List<Button>();

        /// <summary>
        /// In this stub the editor buttons are Windows Forms Button controls in a panel docked at
        /// the right, whereas DevExpress paints its buttons inside the editor itself.
        /// </summary>
        public ButtonEdit()
        {
            buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };
            Controls.Add(buttonPanel);
            Controls.SetChildIndex(buttonPanel, 1);
            ShowButtons();
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemButtonEdit();
        }

        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }

        public event ButtonPressedEventHandler ButtonClick
        {
            add { Properties.ButtonClick += value; }
            remove { Properties.ButtonClick -= value; }
        }

        public event ButtonPressedEventHandler ButtonPressed
        {
            add { Properties.ButtonPressed += value; }
            remove { Properties.ButtonPressed -= value; }
        }

        /// <summary>Presses and clicks a button, as the user does.</summary>
        public void PerformClick(EditorButton button)
        {
            if (button == null || !button.Enabled) return;
            OnPressButton(button);
            OnClickButton(button);
        }

        protected virtual void OnPressButton(EditorButton button)
        {
            Properties.RaiseButtonPressed(this, new ButtonPressedEventArgs(button));
        }

        protected virtual void OnClickButton(EditorButton button)
        {
            Properties.RaiseButtonClick(this, new ButtonPressedEventArgs(button));
        }

        /// <summary>The buttons to show; a kind of editor may add a button of its own when none is set.</summary>
        protected virtual IList<EditorButton> GetShownButtons()
        {
            return Properties.Buttons;
        }

        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            RepositoryItemButtonEdit p = base.Properties as RepositoryItemButtonEdit;
            if (p == null || Box == null) return;
            Box.ReadOnly = p.ReadOnly || p.TextEditStyle != TextEditStyles.Standard;
            if (buttonPanel != null) ShowButtons();
        }

        private void ShowButtons()
        {
            foreach (Button b in shownButtons) b.Dispose();
            shownButtons.Clear();
            buttonPanel.Controls.Clear();
            foreach (EditorButton editorButton in GetShownButtons())
            {
                if (!editorButton.Visible) continue;
                EditorButton target = editorButton;
                Button b = new Button
                {
                    Text = target.DisplayText,
                    Image = target.Image,
                    Enabled = target.Enabled,
                    Width = target.Width > 0 ? target.Width : 20,
                    Height = 20,
                    Margin = Padding.Empty,
                    TabStop = false,
                    FlatStyle = FlatStyle.System,
                };
                // Any button kind other than SpinUp, Ellipsis or Glyph that has no caption or
                // image is drawn here as a down arrow. DevExpress draws its own glyph for each
                // predefined kind.
                if (string.IsNullOrEmpty(target.Caption) && target.Image == null && target.Kind != ButtonPredefines.Ellipsis && target.Kind != ButtonPredefines.Glyph)
                {
                    b.Text = string.Empty;
                    b.Paint += delegate(object sender, PaintEventArgs e) { DrawArrow(e.Graphics, ((Control)sender).ClientRectangle, target.Kind == ButtonPredefines.SpinUp, ((Control)sender).Enabled); };
                }
                b.MouseDown += delegate(object sender, MouseEventArgs e) { if (e.Button == MouseButtons.Left && target.Enabled) OnPressButton(target); };
                b.Click += delegate { if (target.Enabled) OnClickButton(target); };
                shownButtons.Add(b);
                buttonPanel.Controls.Add(b);
            }
        }

        /// <summary>A small filled triangle in the middle of a button, pointing up or down.</summary>
        private static void DrawArrow(Graphics g, Rectangle bounds, bool up, bool enabled)
        {
            int cx = bounds.Left + bounds.Width / 2;
            int cy = bounds.Top + bounds.Height / 2;
            Point[] points = up
                ? new[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 2) }
                : new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) };
            g.FillPolygon(enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText, points);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            foreach (Button b in shownButtons) b.Height = Math.Max(1, ClientSize.Height);
        }
    }
}
