namespace Matching
{
    /// <summary>
    /// The output settings an AnalysisSettingsControl carries for its host (AnalysisForm.Output);
    /// the form only passes them through.
    /// </summary>
    public class OutputSettings
    {
    }
}
