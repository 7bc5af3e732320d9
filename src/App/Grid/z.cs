namespace App.Grid
{
    /// <summary>
    /// Hidden strings of the grid area: the two field pattern names that mark a cell as not valid
    /// (App.Index.Cell.IsValid). Like UiText, each member returns its own name.
    /// </summary>
    public static class z
    {
        public static string A()
        {
            return "A";
        }

        public static string a()
        {
            return "a";
        }
    }
}
