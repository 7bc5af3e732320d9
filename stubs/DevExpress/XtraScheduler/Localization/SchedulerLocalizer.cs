// Stand-in for part of the DevExpress WinForms suite: the scheduler's localization namespace, which the code imports but uses nothing from.
namespace DevExpress.XtraScheduler.Localization
{
    /// <summary>Present so that the namespace, imported by the preview panel, exists.</summary>
    public static class SchedulerLocalizer
    {
    }
}
