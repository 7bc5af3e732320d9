// Stand-in for part of the DevExpress WinForms suite: the event raised before an editor's value changes, which a handler may cancel.
using System.ComponentModel;

namespace DevExpress.XtraEditors.Controls
{
    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; private set; }
        public object NewValue { get; set; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);
}
