// Stand-in for part of the DevExpress WinForms suite: the skinned form, here a plain Windows Forms form.
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public XtraForm()
        {
            LookAndFeel = new UserLookAndFeel(this);
        }

        public UserLookAndFeel LookAndFeel { get; private set; }
    }
}
