using App.Editors;

namespace App.Index
{
    /// <summary>
    /// Tells whether the running edition is the restricted one, which offers fewer export kinds.
    /// </summary>
    public static class FeatureCheck
    {
        /// <summary>The edition number ApplicationState reports for the restricted edition.</summary>
        public const int RestrictedEdition = 2;

        public static bool IsRestricted()
        {
            return ApplicationState.GetOsType() == RestrictedEdition;
        }
    }
}
