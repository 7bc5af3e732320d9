// Stand-in for part of the DevExpress WinForms suite: the splitter that resizes the docked control before it, a Windows Forms splitter.
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors
{
    public class SplitterControl : Splitter
    {
        public SplitterControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
        }

        public UserLookAndFeel LookAndFeel { get; private set; }
    }
}
