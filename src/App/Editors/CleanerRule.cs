/*
 * Holds one field's cleaning settings and type, and lets those settings be inherited along a chain
 * of parent rules. Setters always write this rule's own fields, but most getters read through
 * GetEffectiveRule, so a rule that inherits shows an ancestor's values until its inherit flag is
 * cleared. Each Apply...Spec method gives the passed FieldFormatMapper a type, then rebuilds this
 * rule's settings with ResetSettings followed by specific setters, so that reset-then-set order
 * matters. Several setters keep groups of flags exclusive: the case/digits flags, the
 * contains/starts/ends match mode, and use-default versus a non-empty default value.
 */
using Matching;
using DevExpress.XtraEditors;
using System.IO;
using App.Core;
using App.Grid;
using Analysis;
using cymetix.Data.Format;

namespace App.Editors
{
    public class CleanerRule
    {
        private bool useDefaultValue = false;
        private string defaultValue = "";
        private bool trimmed = false;
        private bool hidden = false;
        private string prefix = "";
        private string suffix = "";
        private bool sorted = false;
        private bool merged = false;
        private bool distinct = false;
        private bool reversed = false;
        private bool flagged = false;
        private bool highlighted = false;
        /// <summary>
        /// Each rule starts with its own replacements instance, but GetReplacements returns the
        /// effective rule's, so an inheriting rule hands back its ancestor's instance instead.
        /// </summary>
        private cymetix.Data.Format.WordReplacements replacements = new cymetix.Data.Format.WordReplacements(null, -1);
        /// <summary>
        /// Not inherited: GetSpecType returns this rule's own value even when the rule inherits its
        /// other settings.
        /// </summary>
        private FieldFormatMapper.SpecTypes specType;
        private string caption = "";
        private bool contains = false;
        /// <summary>
        /// The match mode starts as "starts with"; once any of the three mode setters is called
        /// with true, only that one of contains, startsWith and endsWith stays true.
        /// </summary>
        private bool startsWith = true;
        private bool endsWith = false;
        private bool truncated = false;
        private string label = "";

        /// <summary>
        /// GetName uses this only while it is not null; otherwise it falls back to the mapping's
        /// Name.
        /// </summary>
        private string name = null;
        private MatchField mapping = null;
        private bool active = false;
        private CleanerRule parent = null;
        /// <summary>
        /// Defaults to true, so a new rule that is given a parent reads all inherited settings from
        /// the parent chain until this is cleared.
        /// </summary>
        private bool inheritSettings = true;
        private bool uppercase = false;
        private bool lowercase = false;
        private bool capitalized = false;
        private bool digits = false;

        public CleanerRule()
        {
        }

        /// <summary>
        /// Diese Methode stellt die Standardwerte der Universal-Property-Gruppe mit systemunabhängigen Einstellungen wieder her.
        /// </summary>
        public void ResetSettings()
        {
            // Each call here passes false or an empty text, which never triggers the setters'
            // clearing side effects, so every call simply writes its own field. Type, caption,
            // match mode, flagged, truncated, label and replacements are left as they were.
            SetUppercase(false);
            SetPrefix(UiText.EmptyText);
            SetSuffix(UiText.EmptyText);
            SetHighlighted(false);
            SetActive(false);
            SetCapitalized(false);
            SetDigits(false);
            SetDistinct(false);
            SetTrimmed(false);
            SetMerged(false);
            SetUseDefaultValue(false);
            SetSorted(false);
            SetHidden(false);
            SetDefaultValue(UiText.EmptyText);
            SetReversed(false);
            SetLowercase(false);
            // A reset always leaves inheritance on, so a rule with a parent reads its parent's
            // values again; the Apply...Spec methods switch it off right after resetting.
            SetInheritSettings(true);
        }

        /// <summary>
        /// Diese Methode nimmt in der Universal-Property-Gruppe vorgenommene Einstellungen so zurück, dass der Feld-Spezifikationstyp seines zugrunde liegenden Feld/Datei-Format-Mappers den ähnlichsten Spezifikationstyp in Bezug auf seine Feldbezeichnung annimmt.
        /// </summary>
        public void DetectSpecType()
        {
            SetSpecType(FieldFormatMapper.SpecTypes.Undefined);
            // The guess is based on GetName, so it uses the explicit name or, when none is set,
            // the mapping's name.
            FieldFormatMapper.SpecTypes specType = FieldFormatMapper.GetMostSimilarTypeByName(GetName());
            SetSpecType(specType);
        }

        /// <summary>
        /// Diese Methode setzt den Spezifikationstyp der übergebenen Feld/Datei-Format-Mapper-Instanz zurück, entfernt deren direkte Unterfelder und stellt die Standardwerte wieder her.
        /// </summary>
        /// <param name="ffm"></param>
        public void ClearMapping(FieldFormatMapper ffm)
        {
            // This changes the passed mapper's type, not this rule's own spec type field.
            ffm.SpecType = FieldFormatMapper.SpecTypes.Undefined;
            ffm.RemoveDirectSubFields();
            ResetSettings();
        }

        /// <summary>
        /// Diese Methode ändert die Universal-Property-Gruppen-Einstellungen der übergebenen Feld/Datei-Format-Mapper-Mapper-Instanz auf ein Adress-Administrationsprofil.
        /// </summary>
        /// <param name="ffm"></param>
        public void ApplyAddressSpec(FieldFormatMapper ffm)
        {
            ffm.SpecType = FieldFormatMapper.SpecTypes.Address;
            // The address profile detaches the mapper from its parent mapper and loads its word
            // replacements from a file in the logs folder.
            ffm.UseParentMapper = false;
            string str = Path.Combine(StoragePaths.GetLogsFolder(), UiText.AddressReplacementsFile());
            ffm.WordReplacements.Load(str);

            ResetSettings();
            // Inheritance is switched off before the profile values are set, so the getters return
            // these values and not an ancestor's.
            SetInheritSettings(false);
            SetTrimmed(true);
            SetHidden(true);
            SetUseDefaultValue(true);
        }

        /// <summary>
        /// Diese Methode ändert die Universal-Property-Gruppen-Einstellungen der übergebenen Feld/Datei-Format-Mapper-Mapper-Instanz auf ein Firmenadministrationsprofil.
        /// </summary>
        /// <param name="ffm"></param>
        public void ApplyCompanySpec(FieldFormatMapper ffm)
        {
            ffm.SpecType = FieldFormatMapper.SpecTypes.Company;
            ffm.UseParentMapper = false;
            string str = Path.Combine(StoragePaths.GetLogsFolder(), UiText.CompanyReplacementsFile());
            // The company replacement list is loaded into the visualizer, then all its words are
            // marked and the visualizer is resynced.
            ffm.WordReplacements.WordsVisualizator.Load(str);
            ffm.WordReplacements.WordsVisualizator.MarkAllForDeletion();
            ffm.WordReplacements.WordsVisualizator.Resync();

            ResetSettings();
            SetActive(true);
            SetInheritSettings(false);
            SetTrimmed(true);
            SetHidden(true);
            SetUseDefaultValue(true);
            SetPrefix(UiText.CompanyPrefix());
        }

        /// <summary>
        /// Diese Methode ändert die Universal-Property-Gruppen-Einstellungen der übergebenen Feld/Datei-Format-Mapper-Mapper-Instanz auf ein Telefonfeldprofil.
        /// </summary>
        /// <param name="ffm"></param>
        public void ApplyTelephoneSpec(FieldFormatMapper ffm)
        {
            ffm.SpecType = FieldFormatMapper.SpecTypes.Telephone;

            ResetSettings();
            SetActive(true);
            SetInheritSettings(false);
            SetPrefix(UiText.TelephonePrefix());
            SetUseDefaultValue(true);
        }

        /// <summary>
        /// Diese Methode ändert die Universal-Property-Gruppen-Einstellungen der übergebenen Feld/Datei-Format-Mapper-Mapper-Instanz auf ein Nachnamenprofil.
        /// </summary>
        /// <param name="ffm"></param>
        public void ApplyLastNameSpec(FieldFormatMapper ffm)
        {
            ffm.SpecType = FieldFormatMapper.SpecTypes.LastName;

            ResetSettings();
            SetInheritSettings(false);
            // SetDigits(true) also clears uppercase, lowercase and capitalized, which the reset
            // just above has already set to false.
            SetDigits(true);
            SetDistinct(true);
            SetTrimmed(true);
            SetHidden(true);
            SetUseDefaultValue(true);
        }

        /// <summary>
        /// Diese Methode ändert die Universal-Property-Gruppen-Einstellungen der übergebenen Feld/Datei-Format-Mapper-Mapper-Instanz auf ein diverses Feldprofil.
        /// </summary>
        /// <param name="ffm"></param>
        public void ApplyOthersSpec(FieldFormatMapper ffm)
        {
            ffm.SpecType = FieldFormatMapper.SpecTypes.Others;

            ResetSettings();
            SetActive(true);
            SetInheritSettings(false);
            SetTrimmed(true);
            SetHidden(true);
            SetUseDefaultValue(true);
        }

        /// <summary>
        /// Diese Methode ändert die Universal-Property-Gruppen-Einstellungen der übergebenen Feld/Datei-Format-Mapper-Mapper-Instanz auf ein E-Mailfeldprofil und übernimmt die Änderung in die übergebene Ansicht.
        /// </summary>
        /// <param name="ffm"></param>
        /// <param name="table"></param>
        /// <param name="indexColumn"></param>
        /// <param name="pb"></param>
        public void ApplyEmailSpec(FieldFormatMapper ffm, DataSource table, int indexColumn, GridTabPanel pb)
        {
            ffm.SpecType = FieldFormatMapper.SpecTypes.Email;

            ResetSettings();
            SetInheritSettings(false);
            SetHighlighted(true);
            SetTrimmed(true);
            SetHidden(true);
            SetUseDefaultValue(true);

            // The view is optional; without it only the mapper and this rule change and no record
            // change is applied.
            if (pb != null)
            {
                pb.ApplyRecordChange(table, ffm.Name, true, true);
            }
        }

        public string GetName()
        {
            return name != null ? name : this.GetMapping().Name;
        }

        public void SetName(string value)
        {
            // Once a mapping is set, this call is ignored and the name always comes from the
            // mapping.
            if (this.GetMapping() == null)
            {
                this.name = value;
            }
        }

        public MatchField GetMapping()
        {
            return mapping;
        }

        public void SetMapping(MatchField value)
        {
            mapping = value;
        }

        public bool GetActive()
        {
            return active;
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        /// <summary>
        /// Picks the rule whose settings the getters read: this rule if it has no parent or does
        /// not inherit; otherwise the walk up the parents. Example: child (inherits) -&gt; p1
        /// (inherits) -&gt; p2 (does not inherit) -&gt; p3 gives p2; if every ancestor inherits,
        /// the topmost one is returned.
        /// </summary>
        private CleanerRule GetEffectiveRule()
        {
            if (GetParent() == null)
                return this;

            if (inheritSettings)
            {
                // Providerinstanz im übergeordneten ProviderUni aufsuchen.
                CleanerRule parent = GetParent();
                CleanerRule result = parent;
                while (parent != null)
                {
                    result = parent;
                    // The walk stops at the first ancestor that keeps its own settings; that
                    // ancestor is the result even though it has a parent.
                    if (!result.inheritSettings)
                        break;
                    parent = parent.GetParent();
                }
                return result;
            }
            // The rule has a parent but keeps its own settings.
            return this;
        }

        public CleanerRule GetParent()
        {
            return parent;
        }

        public void SetParent(CleanerRule value)
        {
            parent = value;
        }

        public bool GetInheritSettings()
        {
            return this.inheritSettings;
        }

        public void SetInheritSettings(bool value)
        {
            this.inheritSettings = value;
        }

        public bool GetUppercase()
        {
            return this.GetEffectiveRule().uppercase;
        }

        public void SetUppercase(bool value)
        {
            // Passing false only clears this flag; passing true also clears the other case flags
            // and digits, so SetCapitalized(true) followed by SetUppercase(true) leaves uppercase
            // true and capitalized false.
            this.uppercase = value;
            if (this.uppercase)
            {
                // The other flags are cleared on this rule's own fields only, never on the rule
                // whose values the getters may be reading.
                capitalized = false;
                lowercase = false;
                digits = false;
            }
        }

        public bool GetLowercase()
        {
            return this.GetEffectiveRule().lowercase;
        }

        public void SetLowercase(bool value)
        {
            this.lowercase = value;
            if (this.lowercase)
            {
                uppercase = false;
                this.capitalized = false;
                this.digits = false;
            }
        }

        public bool GetCapitalized()
        {
            return this.GetEffectiveRule().capitalized;
        }

        public void SetCapitalized(bool value)
        {
            this.capitalized = value;
            if (this.capitalized)
            {
                this.uppercase = false;
                this.lowercase = false;
                this.digits = false;
            }
        }

        public bool GetDigits()
        {
            return this.GetEffectiveRule().digits;
        }

        public void SetDigits(bool value)
        {
            this.digits = value;
            if (this.digits)
            {
                this.uppercase = false;
                this.lowercase = false;
                this.capitalized = false;
            }
        }

        public bool GetUseDefaultValue()
        {
            return this.GetEffectiveRule().useDefaultValue;
        }

        public void SetUseDefaultValue(bool value)
        {
            this.useDefaultValue = value;
            if (this.useDefaultValue == true)
            {
                // Turning the default on clears the stored default text.
                this.defaultValue = UiText.EmptyText;
            }
        }

        public string GetDefaultValue()
        {
            return this.GetEffectiveRule().defaultValue;
        }

        public void SetDefaultValue(string value)
        {
            this.defaultValue = value;
            // Together with SetUseDefaultValue this makes the two exclusive:
            // SetUseDefaultValue(true) then SetDefaultValue("N/A") gives false and "N/A", while
            // the reverse order gives true and an empty text.
            if (this.defaultValue != UiText.EmptyText)
            {
                // Aufruf einer set-Methode ändert den Wert auf false.
                // Der Wert für "defaultValue" wurde aber vorher im privaten Feld schon zugewiesen.
                this.useDefaultValue = false;
            }
        }

        public bool GetTrimmed()
        {
            return this.GetEffectiveRule().trimmed;
        }

        public void SetTrimmed(bool value)
        {
            this.trimmed = value;
        }

        public bool GetHidden()
        {
            return this.GetEffectiveRule().hidden;
        }

        public void SetHidden(bool value)
        {
            this.hidden = value;
        }

        public string GetPrefix()
        {
            return this.GetEffectiveRule().prefix;
        }

        public void SetPrefix(string value)
        {
            this.prefix = value;
        }

        public string GetSuffix()
        {
            return this.GetEffectiveRule().suffix;
        }

        public void SetSuffix(string value)
        {
            this.suffix = value;
        }

        public bool GetSorted()
        {
            return this.GetEffectiveRule().sorted;
        }

        public void SetSorted(bool value)
        {
            this.sorted = value;
        }

        public bool GetMerged()
        {
            return this.GetEffectiveRule().merged;
        }

        public void SetMerged(bool value)
        {
            this.merged = value;
        }

        public bool GetDistinct()
        {
            return this.GetEffectiveRule().distinct;
        }

        public void SetDistinct(bool value)
        {
            this.distinct = value;
        }

        public bool GetReversed()
        {
            return this.GetEffectiveRule().reversed;
        }

        public void SetReversed(bool value)
        {
            this.reversed = value;
        }

        public bool GetFlagged()
        {
            // Unlike most getters, this one reads this rule's own field, not the inherited one.
            return flagged;
        }

        public void SetFlagged(bool value)
        {
            this.flagged = value;
        }

        public bool GetHighlighted()
        {
            return this.GetEffectiveRule().highlighted;
        }

        public void SetHighlighted(bool value)
        {
            this.highlighted = value;
        }

        public cymetix.Data.Format.WordReplacements GetReplacements()
        {
            return this.GetEffectiveRule().replacements;
        }

        public void SetReplacements(cymetix.Data.Format.WordReplacements value)
        {
            this.replacements = value;
        }

        public FieldFormatMapper.SpecTypes GetSpecType()
        {
            return this.specType;
        }

        public void SetSpecType(FieldFormatMapper.SpecTypes value)
        {
            this.specType = value;
        }

        public string GetCaption()
        {
            return this.caption;
        }

        public void SetCaption(string value)
        {
            this.caption = value;
        }

        /// <summary>
        /// Whether the rule's field gets a header line of its own after its value line in the
        /// cleaning grid (ColumnMap): it does when the rule has a caption to show there.
        /// </summary>
        public bool C()
        {
            return !string.IsNullOrEmpty(this.caption);
        }

        public bool GetContains()
        {
            return this.contains;
        }

        public void SetContains(bool value)
        {
            this.contains = value;
            // Contains is exclusive with the other two modes; both are cleared directly.
            if (this.contains == true)
            {
                this.startsWith = false;
                this.endsWith = false;
            }
        }

        public bool GetStartsWith()
        {
            return this.startsWith;
        }

        public void SetStartsWith(bool value)
        {
            this.startsWith = value;
            // The nested calls pass false, so they do not recurse back here; passing false leaves
            // the other two modes as they were, which can leave all three false.
            if (this.startsWith == true)
            {
                this.SetEndsWith(false);
                this.SetContains(false);
            }
        }

        public bool GetEndsWith()
        {
            return this.endsWith;
        }

        public void SetEndsWith(bool value)
        {
            this.endsWith = value;
            if (this.endsWith == true)
            {
                this.SetStartsWith(false);
                this.SetContains(false);
            }
        }

        public bool GetTruncated()
        {
            return this.truncated;
        }

        public void SetTruncated(bool value)
        {
            this.truncated = value;
        }

        public string GetLabel()
        {
            return this.label;
        }

        public void SetLabel(string value)
        {
            this.label = value;
        }

        // The members below are what the field-matching grid (App.Index.FieldFormatTable) reads
        // and sets: the rule's name and type as properties, the chosen type's description (the
        // predefined regex name for a CustomRegex type), its flags, the name of the primary field
        // it is mapped to, and the name distance to it.
        private string description = "";
        private bool special = false;
        private bool matched = false;
        private bool useRegex = false;
        private bool written = false;
        private string mappedName = null;
        /// <summary>
        /// Written only through SetDistance; Reset does not clear it, nor the mapped name.
        /// </summary>
        private double distance = 0;

        public string Name
        {
            // Same result as GetName, including the fallback to the mapping's name.
            get { return GetName(); }
        }

        public FieldFormatMapper.SpecTypes SpecType
        {
            get { return GetSpecType(); }
        }

        /// <summary>
        /// Returns whatever SetDescription last stored, an empty text after Reset.
        /// </summary>
        public string RegexDescription
        {
            get { return description; }
        }

        public void SetDescription(string value)
        {
            this.description = value;
        }

        public bool Special
        {
            get { return special; }
        }

        public void SetSpecial(bool value)
        {
            this.special = value;
        }

        public bool Matched
        {
            get { return matched; }
        }

        public void SetMatched(bool value)
        {
            this.matched = value;
        }

        public bool UseRegex
        {
            get { return useRegex; }
        }

        public void SetUseRegex(bool value)
        {
            this.useRegex = value;
        }

        public bool Written
        {
            get { return written; }
        }

        public void SetWritten(bool value)
        {
            this.written = value;
        }

        public string GetMappedName()
        {
            return mappedName;
        }

        public void SetMappedName(string value)
        {
            this.mappedName = value;
        }

        public void SetDistance(double value)
        {
            this.distance = value;
        }

        /// <summary>
        /// Back to an untyped rule before the field types are guessed again: the cleaning settings
        /// (ResetSettings), the type, its description and the flags. Name, mapping and parent stay.
        /// </summary>
        public void Reset()
        {
            ResetSettings();
            SetSpecType(FieldFormatMapper.SpecTypes.Undefined);
            this.description = "";
            this.special = false;
            this.matched = false;
            this.useRegex = false;
            this.written = false;
        }
    }
}
