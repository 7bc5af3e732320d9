// Stand-in for part of the DevExpress WinForms suite: the look-and-feel (skin/style) settings a form or control carries; here only held and copied.
using System;
using System.ComponentModel;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }

    public class UserLookAndFeel
    {
        private static UserLookAndFeel defaultLookAndFeel;

        public UserLookAndFeel(object owner)
        {
            Owner = owner;
            Style = LookAndFeelStyle.Skin;
            SkinName = string.Empty;
            UseDefaultLookAndFeel = true;
        }

        /// <summary>The look-and-feel every control uses unless told otherwise.</summary>
        public static UserLookAndFeel Default
        {
            get
            {
                if (defaultLookAndFeel == null) defaultLookAndFeel = new UserLookAndFeel(null) { UseDefaultLookAndFeel = false };
                return defaultLookAndFeel;
            }
        }

        public object Owner { get; private set; }
        public LookAndFeelStyle Style { get; set; }
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; }
        public bool UseWindowsXPTheme { get; set; }

        /// <summary>The settings in force: the default ones unless this one is set apart.</summary>
        public UserLookAndFeel ActiveLookAndFeel
        {
            get { return UseDefaultLookAndFeel && this != Default ? Default : this; }
        }

        public void Assign(UserLookAndFeel source)
        {
            if (source == null) return;
            Style = source.Style;
            SkinName = source.SkinName;
            UseDefaultLookAndFeel = source.UseDefaultLookAndFeel;
            UseWindowsXPTheme = source.UseWindowsXPTheme;
        }

        public void SetSkinStyle(string skinName)
        {
            SkinName = skinName;
            Style = LookAndFeelStyle.Skin;
            UseDefaultLookAndFeel = false;
        }
    }

    /// <summary>A component placed on a form to set the application-wide look-and-feel.</summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel()
        {
        }

        public DefaultLookAndFeel(IContainer container) : this()
        {
            if (container != null) container.Add(this);
        }

        public UserLookAndFeel LookAndFeel { get { return UserLookAndFeel.Default; } }
    }
}
