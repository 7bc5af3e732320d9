namespace Matching
{
    /// <summary>
    /// Reports a project document chosen in AnalysisSettingsControl back to the form that hosts it.
    /// </summary>
    public delegate void AnalysisCallback(ProjectDocument document);
}
