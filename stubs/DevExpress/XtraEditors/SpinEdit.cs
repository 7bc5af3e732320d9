// Stand-in for part of the DevExpress WinForms suite: the number editor with up/down buttons (Value within MinValue..MaxValue).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class SpinEdit : ButtonEdit
    {
        private readonly EditorButton[] spinButtons = { new EditorButton(ButtonPredefines.SpinUp), new EditorButton(ButtonPredefines.SpinDown) };

        public SpinEdit()
        {
            EditValue = 0m;
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemSpinEdit();
        }

        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }

        /// <summary>Raised when Value changes.</summary>
        public event EventHandler ValueChanged;

        public decimal Value
        {
            get { return ToDecimal(EditValue); }
            set { EditValue = Properties.CheckValue(value); }
        }

        private static decimal ToDecimal(object value)
        {
            if (value == null || value is DBNull) return 0m;
            try { return Convert.ToDecimal(value, CultureInfo.CurrentCulture); }
            catch (FormatException) { return 0m; }
            catch (InvalidCastException) { return 0m; }
            catch (OverflowException) { return 0m; }
        }

        protected override object ParseEditText(string text)
        {
            decimal value;
            if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out value)) return Properties.CheckValue(value);
            return EditValue;
        }

        protected override string GetEditText(object value)
        {
            decimal number = ToDecimal(value);
            return Properties.IsFloatValue ? number.ToString(CultureInfo.CurrentCulture) : decimal.Round(number).ToString("0", CultureInfo.CurrentCulture);
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            EventHandler handler = ValueChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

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
            if (button.Kind == ButtonPredefines.SpinUp) Value = Value + Properties.Increment;
            else if (button.Kind == ButtonPredefines.SpinDown) Value = Value - Properties.Increment;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || Properties.ReadOnly) return;
            if (e.KeyCode == Keys.Up) { Value = Value + Properties.Increment; e.Handled = true; }
            else if (e.KeyCode == Keys.Down) { Value = Value - Properties.Increment; e.Handled = true; }
        }
    }
}
