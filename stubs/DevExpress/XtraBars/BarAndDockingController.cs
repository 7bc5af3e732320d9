// Stand-in for part of the DevExpress WinForms suite: the shared look settings of bar managers.
using System.ComponentModel;

namespace DevExpress.XtraBars
{
    /// <summary>Shared by several bar managers; holds nothing the plain tool strips use.</summary>
    public class BarAndDockingController : Component
    {
        public BarAndDockingController()
        {
        }

        public BarAndDockingController(IContainer container)
        {
            container.Add(this);
        }
    }
}
