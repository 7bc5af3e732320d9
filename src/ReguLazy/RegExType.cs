namespace ReguLazy
{
    /// <summary>
    /// What kind of text a NameParser reads.
    /// </summary>
    public enum RegExType
    {
        FullName
    }
}
