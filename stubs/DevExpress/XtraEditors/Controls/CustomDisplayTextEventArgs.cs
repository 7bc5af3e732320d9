// Stand-in for part of the DevExpress WinForms suite: the event that lets a handler change the text shown for an editor's value.
using System;

namespace DevExpress.XtraEditors.Controls
{
    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText)
        {
            Value = value;
            DisplayText = displayText;
        }

        public object Value { get; private set; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);
}
