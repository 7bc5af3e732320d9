using System;
using System.Reflection;
using System.Windows.Forms;
using App.Core;

namespace App.Editors
{
    /// <summary>
    /// The program's licence and trial state. No key is ever accepted (LicenseForm refuses every key), so the
    /// program runs as an unregistered evaluation copy: the trial runs from the first start for TrialDays days,
    /// and the trial limits apply (masked and cut rows, export disabled).
    /// </summary>
    public class ApplicationState
    {
        /// <summary>Length of the evaluation period in days.</summary>
        public const int TrialDays = 30;

        /// <summary>Rows shown or exported in full by an unregistered copy; later rows are masked or left out.</summary>
        public const int TrialRecordLimit = 100;

        /// <summary>Edition numbers as GetOsType/Edition/g report them; 2 is the restricted edition.</summary>
        public const int EvaluationEdition = 0;

        /// <summary>Edition flags set by a registration; an unregistered copy has neither.</summary>
        public static bool ebu;
        public static bool ebv;

        /// <summary>True when the splash closes on its own after its interval.</summary>
        public static bool AutoCloseSplash = true;

        /// <summary>A demo without trial end; not given to an unregistered copy.</summary>
        public static bool UnlimitedDemo;

        private static ApplicationState current;
        private DateTime firstRun;

        private static string StateKey
        {
            get { return "Software\\" + Application.ProductName; }
        }

        public static ApplicationState Current
        {
            get
            {
                if (current == null)
                {
                    Initialize();
                }
                return current;
            }
        }

        /// <summary>Loads the trial start from the user's registry, storing today on the first start.</summary>
        public static void Initialize()
        {
            if (current != null)
            {
                return;
            }
            ApplicationState state = new ApplicationState();
            object stored = CurrentUserRegistry.ReadCurrentUserValue(StateKey, "FirstRun", null);
            long ticks;
            if (stored == null || !long.TryParse(stored.ToString(), out ticks))
            {
                ticks = DateTime.Today.Ticks;
                CurrentUserRegistry.WriteCurrentUserValue(StateKey, "FirstRun", ticks.ToString());
            }
            state.firstRun = new DateTime(ticks);
            current = state;
        }

        public static bool IsRegistered
        {
            get { DateTime supportEnd; return Current.IsRegisteredUntil(out supportEnd); }
        }

        public static bool IsLicensed
        {
            get { return IsRegistered; }
        }

        public static bool IsDebug
        {
            get { return System.Diagnostics.Debugger.IsAttached; }
        }

        /// <summary>The name the copy is registered to; an unregistered copy shows the user's name.</summary>
        public static string GetLicenseeName()
        {
            return IsRegistered ? J() : Environment.UserName;
        }

        public static int GetOsType()
        {
            return Edition();
        }

        public static int Edition()
        {
            return EvaluationEdition;
        }

        public static int g()
        {
            return Edition();
        }

        /// <summary>The current edition's name.</summary>
        public static string J()
        {
            return Application.ProductName;
        }

        /// <summary>The edition an upgrade leads to.</summary>
        public static string I()
        {
            return Application.ProductName;
        }

        /// <summary>The major version, which names the program's folders.</summary>
        public static string F()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.Major.ToString();
        }

        public static int q()
        {
            return TrialRecordLimit;
        }

        public static int TrialRowLimit()
        {
            return q();
        }

        public static int GetTrialRecordLimit()
        {
            return q();
        }

        /// <summary>What an unregistered copy shows in place of values past the trial limit.</summary>
        public static string d()
        {
            return new string('*', 5);
        }

        public static string TrialNotice()
        {
            return d();
        }

        public int GetTrialDays()
        {
            return TrialDays;
        }

        public int GetDaysUsed()
        {
            int days = (int)(DateTime.Today - firstRun.Date).TotalDays;
            return Math.Max(0, Math.Min(TrialDays, days));
        }

        public int GetDaysRemaining()
        {
            return TrialDays - GetDaysUsed();
        }

        /// <summary>
        /// True while a registration holds; supportEnd is the end of its support. No key is ever accepted, so no
        /// registration holds.
        /// </summary>
        public bool IsRegisteredUntil(out DateTime supportEnd)
        {
            supportEnd = DateTime.MinValue;
            return false;
        }

        /// <summary>The evaluation period is over.</summary>
        public bool IsExpired()
        {
            return GetDaysRemaining() <= 0;
        }

        public bool IsTrialActive()
        {
            return !IsExpired();
        }
    }
}
