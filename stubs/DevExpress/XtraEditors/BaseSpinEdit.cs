// Stand-in for part of the DevExpress WinForms suite: the base of the editors with up/down buttons (SpinEdit, TimeEdit); the buttons and the Up/Down keys step the value.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public abstract class BaseSpinEdit : ButtonEdit
    {
        private readonly EditorButton[] spinButtons = { new EditorButton(ButtonPredefines.SpinUp), new EditorButton(ButtonPredefines.SpinDown) };

        /// <summary>Steps the value one step up (1) or down (-1).</summary>
        protected abstract void Spin(int direction);

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            ShowValue();
        }

        protected override IList<EditorButton> GetShownButtons()
        {
            return spinButtons;
        }

        protected override void OnClickButton(EditorButton button)
        {
            base.OnClickButton(button);
            if (Properties.ReadOnly) return;
            if (button.Kind == ButtonPredefines.SpinUp) Spin(1);
            else if (button.Kind == ButtonPredefines.SpinDown) Spin(-1);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || Properties.ReadOnly) return;
            if (e.KeyCode == Keys.Up) { Spin(1); e.Handled = true; }
            else if (e.KeyCode == Keys.Down) { Spin(-1); e.Handled = true; }
        }
    }
}
