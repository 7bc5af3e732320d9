// Stand-in for part of the DevExpress WinForms suite: the skinned user control, here a plain Windows Forms user control.
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
        public XtraUserControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
        }

        public UserLookAndFeel LookAndFeel { get; private set; }
    }
}
