/*
 * Wraps a WordReplacementsControl under a label that shows the selected field's name. Setting
 * FieldFormatMapper loads that mapper's name and WordReplacements into the label and the word
 * panel. It then calls OnMapperChanged with the mapper's MapperToUse, or with null when the field
 * is cleared. The constructor subscribes to the word panel's format, words and filter
 * notifications and relays each one, unchanged, through the public delegate of the same kind;
 * nothing is relayed while that delegate is null. Setting Project passes the project to the word
 * panel, and a null project also clears the selected field.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Matching;

namespace cymetix.Data.Format
{
    /// <summary>
    /// The panel beside the formatted data that holds the word replacements (WordReplacementsControl)
    /// of the selected field. A field that shares its settings shows the replacements of the
    /// mapper it uses (MapperToUse), and OnMapperChanged names that mapper. The word panel's
    /// notifications are passed on through the same-named members here.
    /// </summary>
    public class MergedFieldControl : CommonFormatSubControl
    {
        /// <summary>
        /// The three flags come from the word panel and are relayed untouched.
        /// </summary>
        public delegate void FormatChangedDelegate(bool removeUnexistingSubFields, bool dataGridViewRefreshOnly, bool forced);
        public delegate void MapperChangedDelegate(FieldFormatMapper mapperToUse);
        public delegate void WordsChangedDelegate(bool toRefresh);

        private System.ComponentModel.IContainer components = null;
        private LabelControl fieldNameLabelControl;
        private WordReplacementsControl wordReplacementsControl;
        private FieldFormatMapper fieldFormatMapper;

        /// <summary>
        /// These are public delegate fields, not events: assigning one with = replaces any handler
        /// already attached.
        /// </summary>
        public FormatChangedDelegate OnFormatChanged;
        public MapperChangedDelegate OnMapperChanged;
        public WordsChangedDelegate OnWordsChanged;
        public WordReplacementsControl.FilterChangedDelegate FilterChanged;

        public MergedFieldControl()
        {
            InitializeComponent();
            // The word panel is created in InitializeComponent and lives inside this control, so
            // these subscriptions are made once and kept.
            wordReplacementsControl.OnFormatChanged += new WordReplacementsControl.FormatChangedDelegate(formatChanged);
            wordReplacementsControl.OnWordsChanged += new WordReplacementsControl.WordsChangedDelegate(wordsChanged);
            wordReplacementsControl.FilterChanged += new WordReplacementsControl.FilterChangedDelegate(filterChanged);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.fieldNameLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.wordReplacementsControl = new WordReplacementsControl();
            this.SuspendLayout();
            // 
            // fieldNameLabelControl
            // 
            this.fieldNameLabelControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.fieldNameLabelControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.fieldNameLabelControl.Location = new System.Drawing.Point(0, 0);
            this.fieldNameLabelControl.Name = "fieldNameLabelControl";
            this.fieldNameLabelControl.Size = new System.Drawing.Size(389, 20);
            this.fieldNameLabelControl.TabIndex = 0;
            this.fieldNameLabelControl.Text = "";
            // 
            // wordReplacementsControl
            // 
            this.wordReplacementsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wordReplacementsControl.Location = new System.Drawing.Point(0, 20);
            this.wordReplacementsControl.Name = "wordReplacementsControl";
            this.wordReplacementsControl.Size = new System.Drawing.Size(389, 400);
            this.wordReplacementsControl.TabIndex = 1;
            // 
            // MergedFieldControl
            // 
            this.Controls.Add(this.wordReplacementsControl);
            this.Controls.Add(this.fieldNameLabelControl);
            this.Name = "MergedFieldControl";
            this.Size = new System.Drawing.Size(389, 420);
            this.ResumeLayout(false);
        }

        public WordReplacementsControl WordReplacementsControl
        {
            get { return wordReplacementsControl; }
        }

        /// <summary>
        /// The selected field. Its replacements (those of the mapper it uses) go to the word panel
        /// and OnMapperChanged is told that mapper; null empties the panel.
        /// </summary>
        public FieldFormatMapper FieldFormatMapper
        {
            get
            {
                return fieldFormatMapper;
            }
            set
            {
                fieldFormatMapper = value;
                // Stays null when the field is cleared, so listeners are told null in that case.
                FieldFormatMapper mapperToUse = null;
                if (fieldFormatMapper != null)
                {
                    // Only OnMapperChanged receives MapperToUse; the label and the word panel are
                    // filled from fieldFormatMapper itself.
                    mapperToUse = fieldFormatMapper.MapperToUse;
                    fieldNameLabelControl.Text = fieldFormatMapper.Name;
                    wordReplacementsControl.Replacements = fieldFormatMapper.WordReplacements;
                }
                else
                {
                    fieldNameLabelControl.Text = "";
                    wordReplacementsControl.Replacements = null;
                }
                // This is raised after the panel is loaded, including when the value is null or
                // unchanged.
                if (OnMapperChanged != null)
                {
                    OnMapperChanged(mapperToUse);
                }
            }
        }

        public override ProjectDocument Project
        {
            get
            {
                return base.Project;
            }
            set
            {
                base.Project = value;
                // The word panel gets the project first; the field is cleared only when the
                // project is null.
                wordReplacementsControl.Project = value;
                if (value == null)
                {
                    // This goes through the property setter, so the label and panel are emptied
                    // and OnMapperChanged(null) is raised.
                    FieldFormatMapper = null;
                }
            }
        }

        public BarAndDockingController BarAndDockingController
        {
            set
            {
                // Write-only: sets the controller of the word panel's BarManager and keeps no copy
                // here.
                wordReplacementsControl.BarManager.Controller = value;
            }
        }

        /// <summary>
        /// False while the shown replacement list has changes not saved to a file.
        /// </summary>
        public bool SavedWordsReplacements
        {
            // Read straight from the word panel each time.
            get { return wordReplacementsControl.Saved; }
        }

        private void formatChanged(bool removeUnexistingSubFields, bool dataGridViewRefreshOnly, bool forced)
        {
            if (OnFormatChanged != null)
            {
                // This is relayed only when a handler is attached; otherwise the notification is
                // dropped.
                OnFormatChanged(removeUnexistingSubFields, dataGridViewRefreshOnly, forced);
            }
        }

        private void wordsChanged(bool toRefresh)
        {
            if (OnWordsChanged != null)
            {
                // Same pattern as formatChanged: the flag is passed on as received.
                OnWordsChanged(toRefresh);
            }
        }

        private void filterChanged(bool filterOn, string word)
        {
            if (FilterChanged != null)
            {
                // The filter state and word are passed on as received from the word panel.
                FilterChanged(filterOn, word);
            }
        }
    }
}
