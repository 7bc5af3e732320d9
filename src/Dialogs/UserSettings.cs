/*
 * Per-user state: recent files, window location, last path and filter; SettingsPath combines the
 * StoragePaths config folder with the file name from UiText.ajf().
 */
using System.Drawing;
using System.IO;
using Analysis;

namespace Dialogs
{
    public class UserSettings
    {
        public string[] RecentFiles = new string[0];
        public Point WindowLocation = new Point(100, 100);
        string settingsPath = "";
        public string LastPath = "";
        public string LastFilter = "";
        public UserSettings()
        {
        }
        public string SettingsPath
        {
            get { return Path.Combine(StoragePaths.GetConfigFolder(), UiText.ajf()); }
            set { settingsPath = value; }
        }
    }
}
