// Stand-in for part of the DevExpress WinForms suite: the skinned form, here a plain Windows Forms form.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
    }
}
