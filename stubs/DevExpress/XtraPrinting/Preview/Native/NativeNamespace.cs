// Stand-in for part of the DevExpress WinForms suite: the preview's internal namespace, which the code imports but uses nothing from.
namespace DevExpress.XtraPrinting.Preview.Native
{
    /// <summary>Present so that the namespace, imported by the preview panel, exists.</summary>
    public static class NativeNamespace
    {
    }
}
