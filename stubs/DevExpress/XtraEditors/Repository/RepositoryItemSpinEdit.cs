// Stand-in for part of the DevExpress WinForms suite: the settings of a number spin editor (range, step, whole or float numbers).
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemSpinEdit()
        {
            Increment = 1m;
            IsFloatValue = true;
        }

        public override string EditorTypeName { get { return "SpinEdit"; } }

        /// <summary>Upper bound; when MinValue and MaxValue are both 0 there is no bound.</summary>
        public decimal MaxValue { get; set; }
        public decimal MinValue { get; set; }
        public decimal Increment { get; set; }
        public bool IsFloatValue { get; set; }

        /// <summary>The value kept within MinValue..MaxValue, and whole when IsFloatValue is false.</summary>
        public decimal CheckValue(decimal value)
        {
            if (!IsFloatValue) value = decimal.Round(value);
            if (MinValue != 0m || MaxValue != 0m)
            {
                if (value < MinValue) value = MinValue;
                if (value > MaxValue) value = MaxValue;
            }
            return value;
        }

        protected override BaseEdit CreateEditorInstance()
        {
            return new SpinEdit();
        }

        public override void Assign(RepositoryItem item)
        {
            RepositoryItemSpinEdit source = item as RepositoryItemSpinEdit;
            if (source != null)
            {
                MaxValue = source.MaxValue;
                MinValue = source.MinValue;
                Increment = source.Increment;
                IsFloatValue = source.IsFloatValue;
            }
            base.Assign(item);
        }
    }
}
