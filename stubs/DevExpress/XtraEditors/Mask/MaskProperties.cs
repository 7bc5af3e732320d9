// Stand-in for part of the DevExpress WinForms suite: an editor's input mask settings, held as given (no masked input is enforced).
namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }

    public class MaskProperties
    {
        public MaskProperties()
        {
            EditMask = string.Empty;
        }

        public string EditMask { get; set; }
        public MaskType MaskType { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }
        public bool IgnoreMaskBlank { get; set; }
        public bool SaveLiteral { get; set; }
        public char PlaceHolder { get; set; }

        public void Assign(MaskProperties source)
        {
            EditMask = source.EditMask;
            MaskType = source.MaskType;
            UseMaskAsDisplayFormat = source.UseMaskAsDisplayFormat;
            IgnoreMaskBlank = source.IgnoreMaskBlank;
            SaveLiteral = source.SaveLiteral;
            PlaceHolder = source.PlaceHolder;
        }
    }
}
