namespace Matching
{
    /// <summary>
    /// The column-analyzer settings an AnalysisSettingsControl carries for its host
    /// (AnalysisForm.Analyzer); the form only passes them through.
    /// </summary>
    public class AnalyzerSettingsData
    {
    }
}
