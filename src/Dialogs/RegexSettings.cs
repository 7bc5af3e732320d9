/*
 * Serializable set of editor preferences, held as public fields with their defaults.
 */
using System;
using System.Drawing;

namespace Dialogs
{
    [Serializable]
    public class RegexSettings
    {
        // Fields
        public bool SaveToFile;
        public bool Verbose;
        public bool ShowMatches;
        public bool AutoRun;
        public string AssemblyFile = "TheRegexAssembly.dll";
        public string ClassName = "TheRegexClass";
        public string RegexName = "TheRegex";
        public bool TrackChanges = true;
        public string Prefix = "";
        public string Suffix = "";
        public string Header = "";
        public bool ConfirmOnExit = true;
        public bool ShowToolbar = true;
        public bool ShowStatusBar = true;
        public bool WrapLines = true;
        public int WindowWidth = 470;
        public int WindowHeight = 150;
        /// <summary>
        /// Window dimensions appear both as WindowWidth/WindowHeight and as WindowSize, with
        /// different defaults; nothing in this class ties them together.
        /// </summary>
        public Size WindowSize = new Size(800, 400);

        public RegexSettings()
        {
        }
    }
}
