/*
 * Provides four pieces: a filter that accepts text when a PredefinedStringTypes lookup returns any
 * entries, a reader that calls a ScoredField's g, a and D methods in a fixed order for a given
 * slot, a class that hands out 107 bitmaps by key, and a user control wrapping a DevExpress grid.
 * ExistenceFilter plugs into FilterBase by overriding Matches and filling its protected pattern
 * field. ImageResources shares one lazily created static ResourceManager and one optional culture
 * across all of its image properties. DataGridPanel builds its grid once in the constructor and
 * rebinds it, dropping old columns, whenever DataSource is set.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using App.Core;
using App.Grid;
using App.Index;
using Matching;

namespace App.Core
{
    /// <summary>
    /// The match test depends only on what stringTypes.a returns for the text; the pattern given to
    /// the constructor is kept in FilterBase's pattern field and exposed through the Pattern
    /// property.
    /// </summary>
    public class ExistenceFilter : FilterBase
    {
        // Fields
        private readonly PredefinedStringTypes stringTypes;
        /// <summary>
        /// Fixed at construction since it is readonly; Matches gives the same answer whatever its
        /// value.
        /// </summary>
        public readonly bool isEnabled;

        // Methods
        public ExistenceFilter(string pattern, PredefinedStringTypes types, bool enabled) {
            // Writes the inherited protected field directly, so this is the same value
            // FilterBase.Pattern later returns and can replace.
            this.pattern = pattern;
            // Stored once; the readonly field cannot be reassigned, so every Matches call goes
            // through what was passed here.
            this.stringTypes = types;
            this.isEnabled = enabled;
        }
        /// <summary>
        /// Returns true when the collection from stringTypes.a(text) has at least one element: a
        /// count of 2 gives true, a count of 0 gives false. A null text is passed straight on to a,
        /// so how null is handled is decided there.
        /// </summary>
        public override bool Matches(string text) {
            bool result = this.stringTypes.a(text).Count > 0;
            return result;
        }
    }
}

namespace App.Data
{
    /// <summary>
    /// All four fields are readonly and set only in the constructor, so a reader keeps the same
    /// target, slot, index and mode for its whole life.
    /// </summary>
    public class SnapshotReader
    {
        // Nested Types
        public enum SnapshotMode
        {
            /// <summary>
            /// With no explicit values, None is 0, Partial is 1 and Full is 2, so a
            /// default-initialized SnapshotMode is None.
            /// </summary>
            None,
            Partial,
            Full
        }

        // Fields
        public readonly int slot;
        public readonly SnapshotMode mode;
        /// <summary>
        /// index and mode are kept for callers; ReadValue uses only target and slot.
        /// </summary>
        public readonly int index;
        public readonly ScoredField target;

        // Methods
        public SnapshotReader(ScoredField field, int index, int slot, SnapshotMode mode)
        {
            // The constructor takes index before slot while the fields list slot first, so callers
            // must not swap the two int arguments; the compiler cannot catch that mix-up.
            this.target = field;
            this.index = index;
            this.slot = slot;
            this.mode = mode;
        }
        /// <summary>
        /// Calls g, then a(slot), then D, then a(num) on target, and returns what D returned. The
        /// result of g is held in num and handed back to a after D, so D always runs between the
        /// two a calls.
        /// </summary>
        public MatchField.MatchAlgo ReadValue {
            get {
                // num is taken before a(slot) runs, so it holds g's result from before this read.
                int num = this.target.g();
                this.target.a(this.slot);
                // D runs after a(slot), so the value returned depends on that call having happened
                // first.
                MatchField.MatchAlgo result = this.target.D();
                // Must stay after D: moving it above would make D run after a(num) instead of
                // after a(slot).
                this.target.a(num);
                return result;
            }
        }
    }
}

namespace App.Data
{
    /// <summary>
    /// DebuggerNonUserCode makes the debugger treat these members as non-user code, so stepping
    /// passes over them. Every member is static, and the internal constructor does nothing, so all
    /// bitmaps come through the one shared ResourceManager.
    /// </summary>
    [DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class ImageResources
    {
        // Fields
        private static System.Resources.ResourceManager resourceManager;
        /// <summary>
        /// Starts null; while null, GetObject looks resources up under the thread's current UI
        /// culture. Setting Culture changes the lookup for every image property at once.
        /// </summary>
        private static CultureInfo culture;

        // Methods
        internal ImageResources() {
        }

        // Properties
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            // Created on first access and reused afterwards; the base name comes from UiText.aFC()
            // and the resources are read from the assembly that contains ImageResources.
            get {
                if (object.ReferenceEquals(ImageResources.resourceManager, null)) {
                    System.Resources.ResourceManager manager = new System.Resources.ResourceManager(UiText.aFC(), typeof(ImageResources).Assembly);
                    ImageResources.resourceManager = manager;
                }
                return ImageResources.resourceManager;
            }
        }
        /// <summary>
        /// Assigning null returns lookups to the current UI culture; assigning a specific culture
        /// makes GetObject try that culture's resources first and fall back to the neutral
        /// resources when an entry is not found there.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture {
            get {
                return ImageResources.culture;
            }
            set {
                ImageResources.culture = value;
            }
        }

        /// <summary>
        /// Each image property follows this shape: look up the object stored under the key returned
        /// by a UiText method, using the culture field, then cast it to Bitmap. A missing entry
        /// makes GetObject return null, which the cast passes through as null.
        /// </summary>
        internal static Bitmap ImageResource001 {
            get {
                // Goes through the ResourceManager property rather than the field, so the first
                // image requested also creates the shared manager.
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFc(), ImageResources.culture);
                // The explicit cast throws InvalidCastException if the entry under this key holds
                // something other than a Bitmap.
                return (Bitmap)@object;
            }
        }
        /// <summary>
        /// Keyed by UiText.aFD(); apart from the key it is identical to ImageResource001, including
        /// the null result for a missing entry.
        /// </summary>
        internal static Bitmap ImageResource002 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFD(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource003 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFd(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource004 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFE(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource005 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFe(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource006 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFF(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource007 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFf(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource008 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFG(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource009 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFg(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        /// <summary>
        /// Each getter does a fresh GetObject lookup on every read instead of storing the bitmap in
        /// a field, so this class holds no image between calls.
        /// </summary>
        internal static Bitmap ImageResource010 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFH(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource011 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFh(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource012 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFI(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource013 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFi(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource014 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFJ(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource015 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFj(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource016 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFK(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource017 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFk(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource018 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFL(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        /// <summary>
        /// Passes the culture field directly; it holds the same value the Culture property exposes,
        /// so a null culture here means lookup under the current UI culture.
        /// </summary>
        internal static Bitmap ImageResource019 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFl(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource020 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFM(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource021 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFm(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource022 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFN(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource023 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFn(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource024 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFO(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource025 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFo(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource026 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFP(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource027 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFp(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource028 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFQ(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        /// <summary>
        /// Keyed by UiText.aFq(); the key is resolved only at run time, so renaming or removing the
        /// matching resource entry makes this return null instead of failing at compile time.
        /// </summary>
        internal static Bitmap ImageResource029 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFq(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource030 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFR(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource031 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFr(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource032 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFS(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource033 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFs(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource034 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFT(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource035 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFt(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource036 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFU(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource037 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFu(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource038 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFV(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        /// <summary>
        /// Can be read before Culture is ever set; the lookup then uses the current UI culture.
        /// </summary>
        internal static Bitmap ImageResource039 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFv(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource040 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFW(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource041 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFw(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource042 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFX(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource043 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFx(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource044 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFY(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource045 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFy(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource046 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFZ(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource047 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aFz(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        /// <summary>
        /// From here the key methods come from UiText.af* instead of UiText.aF*; each property
        /// still has its own method, so two properties return the same image only if their methods
        /// return equal keys.
        /// </summary>
        internal static Bitmap ImageResource048 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afA(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource049 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afa(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource050 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afB(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource051 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afb(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource052 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afC(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource053 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afc(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource054 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afD(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource055 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afd(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource056 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afE(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        /// <summary>
        /// An entry under UiText.afe() of another type, such as a string, makes the cast throw,
        /// while a missing entry yields null without an exception.
        /// </summary>
        internal static Bitmap ImageResource057 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afe(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource058 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afF(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource059 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aff(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource060 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afG(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource061 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afg(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource062 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afH(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource063 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afh(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource064 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afI(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource065 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afi(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        /// <summary>
        /// Reading this creates the shared ResourceManager if no earlier image or ResourceManager
        /// access has done so.
        /// </summary>
        internal static Bitmap ImageResource066 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afJ(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource067 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afj(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource068 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afK(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource069 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afk(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource070 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afL(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource071 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afl(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource072 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afM(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource073 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afm(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource074 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afN(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource075 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afn(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        /// <summary>
        /// Keyed by UiText.afO(); the Bitmap comes straight from GetObject, with no resizing or
        /// conversion in this class.
        /// </summary>
        internal static Bitmap ImageResource076 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afO(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource077 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afo(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource078 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afP(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource079 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afp(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource080 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afQ(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource081 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afq(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource082 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afR(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource083 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afr(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource084 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afS(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource085 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afs(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        /// <summary>
        /// Keyed by UiText.afT(); changing Culture between two reads of this property can return
        /// bitmaps from different culture resources.
        /// </summary>
        internal static Bitmap ImageResource086 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afT(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource087 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aft(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource088 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afU(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource089 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afu(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource090 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afV(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource091 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afv(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource092 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afW(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource093 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afw(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource094 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afX(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource095 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afx(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        /// <summary>
        /// Keyed by UiText.afY(); adding another image needs only another property of this same
        /// shape with its own key method.
        /// </summary>
        internal static Bitmap ImageResource096 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afY(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource097 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afy(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource098 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afZ(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource099 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.afz(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        /// <summary>
        /// From here to the last property, the key methods come from UiText.aG*.
        /// </summary>
        internal static Bitmap ImageResource100 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aGA(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource101 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aGa(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource102 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aGB(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource103 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aGb(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource104 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aGC(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource105 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aGc(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        internal static Bitmap ImageResource106 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aGD(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
        /// <summary>
        /// The last image property, keyed by UiText.aGd(); it behaves like ImageResource001.
        /// </summary>
        internal static Bitmap ImageResource107 {
            get {
                object @object = ImageResources.ResourceManager.GetObject(UiText.aGd(), ImageResources.culture);
                return (Bitmap)@object;
            }
        }
    }
}

namespace App.Core
{
    /// <summary>
    /// An XtraUserControl filled by one GridControl whose main and only registered view is a
    /// ColumnGridView; setting DataSource rebinds that grid.
    /// </summary>
    public class DataGridPanel : XtraUserControl
    {
        // Fields
        private global::App.Index.GridDataSource dataSource;
        private IContainer components;
        private GridControl gridControl;
        /// <summary>
        /// Set as gridControl.MainView and also added to its ViewCollection; InitializeComponent
        /// makes both links.
        /// </summary>
        private ColumnGridView gridView;

        // Methods
        public DataGridPanel() {
            // Must run before DataSource is set, because the setter uses gridView and gridControl,
            // which stay null until this call creates them.
            this.InitializeComponent();
        }

        // Properties
        public global::App.Index.GridDataSource DataSource {
            get {
                return this.dataSource;
            }
            set {
                this.dataSource = value;
                // Clears the columns before rebinding so that none built for the previous source
                // remain; with an empty column list, the view builds its columns from the new
                // source's fields. Setting null clears the columns and unbinds, leaving an empty
                // grid.
                this.gridView.Columns.Clear();
                // Binds the field's value, so after a set, DataSource and the grid point at the
                // same object.
                this.gridControl.DataSource = this.dataSource;
            }
        }

        // Methods
        protected override void Dispose(bool disposing) {
            // components is disposed only when disposing is true and it is non-null; base.Dispose
            // runs in every case and also disposes child controls such as gridControl.
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the grid and view between BeginInit/SuspendLayout and
        /// EndInit/ResumeLayout(false) so that all property changes apply in one batch. The grid
        /// docks to fill the 730x620 panel. ColumnAutoWidth is off, so columns keep their own
        /// widths and the view scrolls horizontally when they are wider than the panel.
        /// AutoScaleMode.Font with 6x13 base dimensions rescales the control when the font size
        /// differs, and the control names come from UiText methods.
        /// </summary>
        private void InitializeComponent() {
            this.gridControl = new GridControl();
            this.gridView = new ColumnGridView();
            this.gridControl.BeginInit();
            this.gridView.BeginInit();
            base.SuspendLayout();
            this.gridControl.Dock = DockStyle.Fill;
            this.gridControl.EmbeddedNavigator.Name = UiText.BQ();
            this.gridControl.Location = new Point(0, 0);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = UiText.aET();
            this.gridControl.Size = new Size(730, 620);
            this.gridControl.TabIndex = 4;
            this.gridControl.ViewCollection.AddRange(new BaseView[] {
                                                                 this.gridView
                                                             });
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = UiText.aEt();
            this.gridView.OptionsView.ColumnAutoWidth = false;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.gridControl);
            base.Name = UiText.ahQ();
            base.Size = new Size(730, 620);
            this.gridControl.EndInit();
            this.gridView.EndInit();
            base.ResumeLayout(false);
        }
    }
}
