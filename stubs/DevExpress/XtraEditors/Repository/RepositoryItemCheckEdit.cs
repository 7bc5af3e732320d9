// Stand-in for part of the DevExpress WinForms suite: the settings of a check box editor (caption, checked/unchecked values).
using System;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption = string.Empty;

        public RepositoryItemCheckEdit()
        {
            ValueChecked = true;
            ValueUnchecked = false;
        }

        public override string EditorTypeName { get { return "CheckEdit"; } }

        public string Caption
        {
            get { return caption; }
            set { caption = value ?? string.Empty; OnPropertiesChanged(); }
        }

        /// <summary>The edit value that means checked, and the one that means unchecked.</summary>
        public object ValueChecked { get; set; }
        public object ValueUnchecked { get; set; }
        public object ValueGrayed { get; set; }
        public bool AllowGrayed { get; set; }
        public CheckStyles CheckStyle { get; set; }

        public event EventHandler CheckedChanged;

        protected internal void RaiseCheckedChanged(object sender, EventArgs e)
        {
            EventHandler handler = CheckedChanged;
            if (handler != null) handler(sender, e);
        }

        /// <summary>True when the value stands for checked.</summary>
        public bool IsChecked(object editValue)
        {
            if (Equals(editValue, ValueChecked)) return true;
            if (editValue is bool && ValueChecked is bool) return (bool)editValue == (bool)ValueChecked;
            return false;
        }

        protected override string FormatDisplayText(object editValue)
        {
            return IsChecked(editValue).ToString();
        }

        protected override BaseEdit CreateEditorInstance()
        {
            return new CheckEdit();
        }

        public override void Assign(RepositoryItem item)
        {
            RepositoryItemCheckEdit source = item as RepositoryItemCheckEdit;
            if (source != null)
            {
                caption = source.caption;
                ValueChecked = source.ValueChecked;
                ValueUnchecked = source.ValueUnchecked;
                ValueGrayed = source.ValueGrayed;
                AllowGrayed = source.AllowGrayed;
                CheckStyle = source.CheckStyle;
            }
            base.Assign(item);
        }
    }
}
