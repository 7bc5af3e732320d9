using System.Globalization;
using System.Resources;

/// <summary>
/// The program's resource strings (R.resx beside this file): the MySQL scripts the export and
/// connection dialogs run, the script delimiters, and the connection dialog's messages.
/// </summary>
public static class R
{
    private static ResourceManager resourceManager;

    public static ResourceManager ResourceManager
    {
        get
        {
            if (resourceManager == null)
            {
                resourceManager = new ResourceManager("R", typeof(R).Assembly);
            }
            return resourceManager;
        }
    }

    public static CultureInfo Culture { get; set; }

    private static string Get(string name)
    {
        return ResourceManager.GetString(name, Culture);
    }

    /// <summary>A script line that ends a statement (already lower case).</summary>
    public static string MySqlDelimiter { get { return Get("MySqlDelimiter"); } }

    /// <summary>The token a script is split on besides line breaks.</summary>
    public static string MySqlDelimiters { get { return Get("MySqlDelimiters"); } }

    public static string MySql_CreateTable { get { return Get("MySql_CreateTable"); } }

    public static string MySql_CreateIndex { get { return Get("MySql_CreateIndex"); } }

    public static string MySql_CeateViews { get { return Get("MySql_CeateViews"); } }

    public static string MySql_GetDBName { get { return Get("MySql_GetDBName"); } }

    public static string _Server__cannot_be_blank_ { get { return Get("_Server__cannot_be_blank_"); } }

    public static string _Database__cannot_be_blank_ { get { return Get("_Database__cannot_be_blank_"); } }

    public static string Connection_established_successfully { get { return Get("Connection_established_successfully"); } }
}
