// Stand-in for part of the DevExpress WinForms suite: the number editor with up/down buttons (Value within MinValue..MaxValue).
using System;
using System.Globalization;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Value reads EditValue as a decimal, 0 when null or unconvertible, and stores it through
    /// Properties.CheckValue. Unparsable typed text keeps the old value, and spinning adds or
    /// subtracts Increment.
    /// </summary>
    public class SpinEdit : BaseSpinEdit
    {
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

        protected override void Spin(int direction)
        {
            Value = direction > 0 ? Value + Properties.Increment : Value - Properties.Increment;
        }
    }
}
