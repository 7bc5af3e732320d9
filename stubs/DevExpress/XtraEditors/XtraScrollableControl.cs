// Stand-in for part of the DevExpress WinForms suite: a container that scrolls its content, a Windows Forms scrollable control.
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl()
        {
            AutoScroll = true;
            LookAndFeel = new UserLookAndFeel(this);
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate
            {
                if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor;
            };
        }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public AppearanceObject Appearance { get; private set; }
    }
}
