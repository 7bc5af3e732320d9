// Stand-in for part of the DevExpress WinForms suite: the event data passed when a report's designer window has opened.
using System;

namespace DevExpress.XtraReports.UserDesigner
{
    public class DesignerLoadedEventArgs : EventArgs
    {
    }
}
