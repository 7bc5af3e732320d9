/*
 * Drives a grid that maps fields of the selected source onto the project's other sources and
 * chooses how each field is formatted. Assigning the document picks the primary source, passes the
 * secondary list to be gathered, resets and auto-detects the primary's string rules, then scores
 * similar field names per secondary source. Rows are the primary's rules: column 0 is the name,
 * then one mapped-name column per secondary source, then the FieldColumnKind settings.
 * TryApplyFormats pushes edited settings into each source's mappers, refreshes the formatters and
 * syncs output fields by field name.
 */
using System;
using System.Collections.Generic;

using DevExpress.XtraEditors;

using cymetix.Aids;
using cymetix.Data.Format;
using Matching;
using App.Grid;
using App.Core;
using App.Data;
using App.Editors;

using SpecTypes = cymetix.Data.Format.FieldFormatMapper.SpecTypes;

namespace App.Index
{
  public class FieldFormatTable : ITableData
  {
    private ProjectDocument document;
    private GridTabPanel panel;
    private DataSource primaryTable;
    public PredefinedStringTypes.FieldSettings Settings;
    /// <summary>
    /// Initialized here because the DataSource setter, run from the constructor, hands this list to
    /// SourcesExcludingSelected.
    /// </summary>
    private List<DataSource> secondaryTables = new List<DataSource>();

    public FieldFormatTable(ProjectDocument document, GridTabPanel panel)
    {
      this.DataSource = document;
      this.Panel = panel;
    }

    public ProjectDocument DataSource
    {
      get
      {
        return document;
      }
      // A non-null document recomputes the primary and secondary sources and reruns detection and
      // name matching. Setting null keeps the previous tables.
      set
      {
        document = value;
        if (document != null)
        {
          PrimaryTable = DataSource.FindSelectedSource();
          DataSource.SourcesExcludingSelected(SecondaryTables);
          IdentifyFields();
          MatchSecondaryFields();
        }
      }
    }

    private GridTabPanel Panel
    {
      get
      {
        return panel;
      }
      set
      {
        panel = value;
      }
    }

    public DataSource PrimaryTable
    {
      get
      {
        return primaryTable;
      }
      set
      {
        primaryTable = value;
      }
    }

    public List<DataSource> SecondaryTables
    {
      get
      {
        return secondaryTables;
      }
      set
      {
        secondaryTables = value;
      }
    }

    /// <summary>
    /// Collects the string-typed column names of the primary and of each secondary source, then
    /// pairs similar names with MatchHelper. Each pair's distance is stored on the secondary rule
    /// named by I2Name, and names with no rule are skipped. Nothing happens without a primary
    /// source.
    /// </summary>
    private void MatchSecondaryFields()
    {
      if (PrimaryTable != null)
      {
        List<string> primaryNames = new List<string>();
        for (int i = 0; i < PrimaryTable.Reader.Rules.FieldCount; i++)
        {
          if (PrimaryTable.Formatter.GetColumnDataType(i) == typeof(string))
          {
            primaryNames.Add(PrimaryTable.Formatter.OutputFieldsList.GetField(i).Name);
          }
        }

        for (int t = 0; t < SecondaryTables.Count; t++)
        {
          DataSource table = SecondaryTables[t];
          List<string> tableNames = new List<string>();
          for (int i = 0; i < table.Reader.Rules.FieldCount; i++)
          {
            if (table.Formatter.GetColumnDataType(i) == typeof(string))
            {
              tableNames.Add(table.Formatter.OutputFieldsList.GetField(i).Name);
            }
          }

          List<MatchResult> pairs = MatchHelper.FindSimilarFields(primaryNames, tableNames);
          foreach (MatchResult pair in pairs)
          {
            CleanerRule rule = table.Reader.Rules.GetRule(pair.I2Name);
            if (rule != null)
            {
              rule.SetDistance(pair.Distance);
            }
          }
        }
      }
    }

    private SpecTypes GetSpecType(string name)
    {
      SpecTypes type = SpecTypes.Undefined;
      return type;
    }

    /// <summary>
    /// String-typed primary rules are reset before the search runs. The results of MatchingFinder
    /// are then applied to this table.
    /// </summary>
    private void IdentifyFields()
    {
      if (PrimaryTable != null)
      {
        int i;
        CleanerRule rule;
        for (i = 0; i < PrimaryTable.Reader.Rules.FieldCount; i++)
        {
          rule = PrimaryTable.Reader.Rules.GetRule(i);
          if (PrimaryTable.Formatter.GetColumnDataType(i) == typeof(string))
          {
            rule.Reset();
          }
        }

        MatchingFinder matcher = new MatchingFinder(PrimaryTable.Reader, DataSource, 1000);
        matcher.Search();
        matcher.ApplyTo(this);
      }
    }

    /// <summary>
    /// Address, Company, LastName, Email, Others and Telephone delegate to the rule, and Email also
    /// gets the table, rule index and panel. FirstName, FullName, Zip and State only set the
    /// mapper's SpecType, and any other type leaves the mapper unchanged.
    /// </summary>
    private void ApplySpecType(CleanerRule rule, SpecTypes type, FieldFormatMapper mapper, int index, DataSource table)
    {
      if (type == SpecTypes.Address)
      {
        rule.ApplyAddressSpec(mapper);
        return;
      }
      if (type == SpecTypes.Company)
      {
        rule.ApplyCompanySpec(mapper);
        return;
      }
      if (type == SpecTypes.FirstName)
      {
        mapper.SpecType = SpecTypes.FirstName;
        return;
      }
      if (type == SpecTypes.FullName)
      {
        mapper.SpecType = SpecTypes.FullName;
        return;
      }
      if (type == SpecTypes.LastName)
      {
        rule.ApplyLastNameSpec(mapper);
        return;
      }
      if (type == SpecTypes.Email)
      {
        rule.ApplyEmailSpec(mapper, table, index, Panel);
        return;
      }
      if (type == SpecTypes.Others)
      {
        rule.ApplyOthersSpec(mapper);
        return;
      }
      if (type == SpecTypes.Telephone)
      {
        rule.ApplyTelephoneSpec(mapper);
        return;
      }
      if (type == SpecTypes.Zip)
      {
        mapper.SpecType = SpecTypes.Zip;
        return;
      }
      if (type == SpecTypes.State)
      {
        mapper.SpecType = SpecTypes.State;
        return;
      }
    }

    /// <summary>
    /// Counts primary rules marked Matched or Written. RecordCount is 0 without a primary source,
    /// giving 0.
    /// </summary>
    public int CountFlaggedRecords()
    {
      int count = 0;
      for (int i = 0; i < RecordCount; i++)
      {
        CleanerRule rule = PrimaryTable.Reader.Rules.GetRule(i);
        if (rule.Matched || rule.Written)
        {
          count++;
        }
      }
      return count;
    }

    /// <summary>
    /// Returns false after a message when no rule is Matched or Written. Otherwise it copies each
    /// primary rule's regex description, Special flag and spec type into its mapper. It does the
    /// same for each secondary rule found under the primary rule's name, so secondary sources
    /// follow the primary's settings.
    /// </summary>
    public bool TryApplyFormats()
    {
      bool result = false;
      if (this.CountFlaggedRecords() == 0)
      {
        DevExpress.XtraEditors.XtraMessageBox.Show(Localization.Parse("{$BCICFFTW_TEXT_NOFIELDSWRITING$}"));
      }
      else
      {
        for (int i = 0; i < PrimaryTable.Reader.Rules.RecordCount; i++)
        {
          CleanerRule rule = PrimaryTable.Reader.Rules.GetRule(i);
          SpecTypes type = PrimaryTable.Reader.Rules.GetRule(i).SpecType;
          FieldFormatMapper mapper = PrimaryTable.Formatter.FieldFormatMappersList[rule.Name];
          mapper.RegexDescription = rule.RegexDescription;
          mapper.Special = rule.Special;
          this.ApplySpecType(rule, type, mapper, i, PrimaryTable);
        }

        for (int t = 0; t < SecondaryTables.Count; t++)
        {
          DataSource table = SecondaryTables[t];

          // A primary rule with no counterpart in this secondary source is skipped.
          for (int i = 0; i < PrimaryTable.Reader.Rules.RecordCount; i++)
          {
            string name = PrimaryTable.Reader.Rules.GetRule(i).Name;
            CleanerRule tableRule = table.Reader.Rules.FindRule(name);
            if (tableRule != null)
            {
              SpecTypes type = PrimaryTable.Reader.Rules.GetRule(i).SpecType;
              FieldFormatMapper mapper = table.Formatter.FieldFormatMappersList[tableRule.Name];
              CleanerRule primaryRule = PrimaryTable.Reader.Rules.GetRule(i);
              mapper.RegexDescription = primaryRule.RegexDescription;
              mapper.Special = primaryRule.Special;
              this.ApplySpecType(tableRule, type, mapper, i, table);
            }
          }
        }
        // Formatters are refreshed only after all mappers are changed, and output fields are
        // synced after that, so syncing sees the new formatting.
        DataSource.ValidateFieldCounts();
        primaryTable.Formatter.Refresh();

        for (int t = 0; t < SecondaryTables.Count; t++)
        {
          DataSource table = SecondaryTables[t];
          table.Formatter.Refresh();
        }

        this.SyncOutputFields(PrimaryTable);
        for (int t = 0; t < SecondaryTables.Count; t++)
        {
          DataSource table = SecondaryTables[t];
          this.SyncOutputFields(table);
        }
        this.MarkUnmatchedFields();
        result = true;
      }
      return result;
    }

    /// <summary>
    /// For each grid row, finds the primary output field under its output name and clears its
    /// selections if any secondary column shows the null text. One such source is enough.
    /// </summary>
    private void MarkUnmatchedFields()
    {
      for (int i = 0; i < RecordCount; i++)
      {
        string name = (string)GetData(i, 0);
        name = DataFormatter.ChangeNameForOutputFieldIfNeeded(name);
        MatchField field = PrimaryTable.Formatter.OutputFieldsList.GetField(name);
        for (int t = 0; t < SecondaryTables.Count; t++)
        {
          if ((string)this.GetData(i, t + 1) == Localization.Parse("{$TEXT_NULL$}"))
          {
            field.ClearSelections();
            break;
          }
        }
      }
    }

    /// <summary>
    /// For each primary rule with a counterpart in the given table, copies the rule's Matched,
    /// UseRegex and Written flags onto the primary output field of that name. When the table is
    /// secondary, it also maps the table's field to it. Passing the primary source sets the flags
    /// and sub-fields but maps nothing.
    /// </summary>
    private void SyncOutputFields(DataSource table)
    {
      table.Formatter.Refresh();
      for (int i = 0; i < PrimaryTable.Reader.Rules.RecordCount; i++)
      {
        CleanerRule primaryRule = primaryTable.Reader.Rules.GetRule(i);
        CleanerRule rule;
        string name = PrimaryTable.Reader.Rules.GetRule(i).Name;
        MatchField field = PrimaryTable.Formatter.OutputFieldsList.GetField(name);
        // The primary table uses the rule at the same index. A secondary table is searched by the
        // primary rule's name and may yield null.
        if (table == PrimaryTable)
        {
          rule = table.Reader.Rules.GetRule(i);
        }
        else
        {
          string ruleName = PrimaryTable.Reader.Rules.GetRule(i).Name;
          rule = table.Reader.Rules.FindRule(ruleName);
        }
        if (rule != null)
        {
          FieldFormatMapper mapper = table.Formatter.FieldFormatMappersList[rule.Name];
          MatchField tableField = table.Formatter.OutputFieldsList.GetField(rule.Name);
          if (field != null)
          {
            field.SetCurrentFlag(primaryRule.Matched);
            field.SetPending(primaryRule.UseRegex);
            field.SetCurrentValue(primaryRule.Written);
            if (field.HasSelectedRecord())
            {
              if (tableField != null)
              {
                // The main field of a name type is unchecked and set pending, then the following
                // output fields are visited while they are SubFormattedField. Example: a main
                // field at index 4 in a list of 7 visits 5 and 6, stopping earlier at the first
                // plain field.
                if (mapper.SpecType == SpecTypes.FirstName || mapper.SpecType == SpecTypes.FullName)
                {
                  field.SetCurrentChecked(false);
                  field.SetPending(true);
                  int offset = 1;
                  int start = primaryTable.Formatter.OutputFieldsList.GetIndexFromName(field.Name);
                  while (true)
                  {
                    if (primaryTable.Formatter.OutputFieldsList.RecordCount <= start + offset)
                    {
                      break;
                    }
                    int subIndex = start + offset;
                    offset++;
                    if (!(primaryTable.Formatter.OutputFieldsList.GetField(subIndex) is SubFormattedField))
                    {
                      break;
                    }
                    MatchField subField = primaryTable.Formatter.OutputFieldsList.GetField(subIndex);
                    // The gender sub-field is unchecked and set pending, and the common-name
                    // sub-field is checked; other sub-fields keep their check state.
                    if (subField.Name == FirstNameField.GenderName)
                    {
                      subField.SetCurrentChecked(false);
                      subField.SetPending(true);
                    }
                    else
                    {
                      if (subField.Name == FirstNameField.CommonName)
                      {
                        subField.SetCurrentChecked(true);
                      }
                    }
                    table.Formatter.OutputFieldsList.GetField(subField.Name).Level();
                    // A sub-field's output value holds only when it has a selected record and the
                    // primary rule is Written.
                    subField.SetCurrentValue(subField.HasSelectedRecord() && primaryRule.Written);
                    tableField = table.Formatter.OutputFieldsList.GetField(subField.Name);
                    // In a secondary table, common-name and gender sub-fields map to those fixed
                    // names, and other sub-fields map to the main field's name.
                    if (table != PrimaryTable)
                    {
                      if (subField.Name == FirstNameField.CommonName)
                      {
                        table.Formatter.OutputFieldsList.MapField(tableField, FirstNameField.CommonName);
                      }
                      else
                      {
                        if (subField.Name == FirstNameField.GenderName)
                        {
                          table.Formatter.OutputFieldsList.MapField(tableField, FirstNameField.GenderName);
                        }
                        else
                        {
                          table.Formatter.OutputFieldsList.MapField(tableField, field.Name);
                        }
                      }
                    }
                  }
                }
                else
                {
                  if (table != PrimaryTable)
                  {
                    table.Formatter.OutputFieldsList.MapField(tableField, field.Name);
                  }
                }
              }
            }
            else
            {
              // With no selected record, the secondary field is mapped without the sub-field
              // handling.
              if (table != PrimaryTable)
              {
                table.Formatter.OutputFieldsList.MapField(tableField, field.Name);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Acts only when forced or when the rule has no spec type yet (0). A name containing the
    /// localized zip text becomes Zip with a fixed description; any other name goes through
    /// String2SpecType and also becomes the description.
    /// </summary>
    public void SetSpecTypeFromName(string name, int index, bool force)
    {
      CleanerRule rule = PrimaryTable.Reader.Rules.GetRule(index);
      if (force || rule.SpecType == 0)
      {
        string text = name;
        if (text.ToLower().Contains(Localization.Parse("{$TEXT_ZIP$}")))
        {
          rule.SetSpecType(SpecTypes.Zip);
          rule.SetDescription(Localization.Parse("{$BCICFFTW_TEXT_ZIPCODE5$}"));
          return;
        }
        rule.SetSpecType(FieldFormatMapper.String2SpecType(text));
        rule.SetDescription(text);
      }
    }

    /// <summary>
    /// Clears Written, Matched and UseRegex on every primary rule, then sets Written by scope. None
    /// leaves all cleared; Basic writes name, contact, address and zip types; Extended writes
    /// Address, Company and Zip; Full writes only Address and Zip, through the check after the
    /// switch. Example: a Company rule is written under Extended only.
    /// </summary>
    public void ApplyScope(ScopeMode mode)
    {
      if (PrimaryTable != null)
      {
        for (int i = 0; i < PrimaryTable.Reader.Rules.RecordCount; i++)
        {
          CleanerRule rule = PrimaryTable.Reader.Rules.GetRule(i);
          rule.SetWritten(false);
          rule.SetMatched(false);
          rule.SetUseRegex(false);
          switch (mode)
          {
            case ScopeMode.None:
              continue;
            case ScopeMode.Basic:
              if (rule.SpecType != SpecTypes.Address && rule.SpecType != SpecTypes.CommonName && rule.SpecType != SpecTypes.Email && rule.SpecType != SpecTypes.FirstName && rule.SpecType != SpecTypes.FullName && rule.SpecType != SpecTypes.Gender && rule.SpecType != SpecTypes.LastName && rule.SpecType != SpecTypes.Prefix && rule.SpecType != SpecTypes.Telephone && rule.SpecType != SpecTypes.Zip)
              {
                continue;
              }
              rule.SetWritten(true);
              continue;
            case ScopeMode.Extended:
              if (rule.SpecType != SpecTypes.Address && rule.SpecType != SpecTypes.Company && rule.SpecType != SpecTypes.Zip)
              {
                continue;
              }
              rule.SetWritten(true);
              continue;
            case ScopeMode.Full:
              break;
            // An unknown mode leaves the rule cleared.
            default:
              continue;
          }
          if (rule.SpecType == SpecTypes.Address || rule.SpecType == SpecTypes.Zip)
          {
            rule.SetWritten(true);
          }
        }
      }
    }

    /// <summary>
    /// Column 0 shows the primary rule's name, and columns 1..N show the matching secondary rule's
    /// name or the null text. Higher columns shift by N+1 onto FieldColumnKind: with two secondary
    /// sources, ColumnCount is 9 and column 5 becomes 2, Flag, showing Matched.
    /// </summary>
    public object GetData(int rowHandle, int field)
    {
      object obj;
      CleanerRule rule = PrimaryTable.Reader.Rules.GetRule(rowHandle);
      if (field == 0)
      {
        obj = rule.Name;
      }
      else
      {
        if (field > 0 && field <= SecondaryTables.Count)
        {
          CleanerRule match = SecondaryTables[field - 1].Reader.Rules.FindRule(rule.Name);
          obj = ((match != null) ? match.Name : Localization.Parse("{$TEXT_NULL$}"));
        }
        else
        {
          field -= this.ColumnCount - System.Enum.GetNames(typeof(FieldColumnKind)).Length;
          CleanerRule current = PrimaryTable.Reader.Rules.GetRule(rowHandle);
          SpecTypes type;
          switch ((FieldColumnKind)field)
          {
            // Undefined and 0 both show the null text, and a custom regex shows its own
            // description instead of a type name.
            case FieldColumnKind.SpecType:
              type = current.SpecType;
              obj = Localization.Parse("{$TEXT_NULL$}");
              if (type == SpecTypes.Undefined)
              {
                break;
              }
              if (type == SpecTypes.CustomRegex)
              {
                obj = current.RegexDescription;
                break;
              }
              obj = ((type == 0) ? Localization.Parse("{$TEXT_NULL$}") : FieldFormatMapper.SpecType2String(type));
              break;
            case FieldColumnKind.Flag:
              obj = rule.Matched;
              break;
            case FieldColumnKind.FirstValue:
              obj = rule.UseRegex;
              break;
            case FieldColumnKind.SecondFlag:
              obj = rule.Written;
              break;
            // Special is shown only for FirstName, FullName, Zip and Email rules; other types show
            // false.
            case FieldColumnKind.Special:
              obj = false;
              if (rule.SpecType == SpecTypes.FirstName || rule.SpecType == SpecTypes.FullName || rule.SpecType == SpecTypes.Zip || rule.SpecType == SpecTypes.Email)
              {
                obj = rule.Special;
              }
              break;
            // Each special-capable type shows the description of its special action, and other
            // types show the null text.
            case FieldColumnKind.Description:
              obj = Localization.Parse("{$TEXT_NULL$}");
              if (rule.SpecType == SpecTypes.FirstName || rule.SpecType == SpecTypes.FullName)
              {
                obj = FieldFormatMappersList.SpecialFieldDescriptions.IdentifyGender;
                break;
              }
              if (rule.SpecType == SpecTypes.Email)
              {
                obj = FieldFormatMappersList.SpecialFieldDescriptions.AutoCleanEmails;
                break;
              }
              if (rule.SpecType == SpecTypes.Zip)
              {
                obj = FieldFormatMappersList.SpecialFieldDescriptions.ExtractZipCodes;
                break;
              }
              break;
            default:
              obj = null;
              break;
          }
        }
      }
      return obj;
    }

    /// <summary>
    /// Column 0 is not editable. In a secondary column, the rule FindRule returns for the primary
    /// name gets the null text as its mapped name. The rule named by the value then takes the
    /// primary name; if no rule has that name, the mapping is only cleared.
    /// </summary>
    public void SetData(object data, int row, int column)
    {
      CleanerRule rule = PrimaryTable.Reader.Rules.GetRule(row);
      if (column != 0)
      {
        if (column > 0 && column <= SecondaryTables.Count)
        {
          DataSource table = SecondaryTables[column - 1];
          string name = (string)data;
          CleanerRule oldRule = table.Reader.Rules.FindRule(rule.Name);
          if (oldRule != null)
          {
            oldRule.SetMappedName(Localization.Parse("{$TEXT_NULL$}"));
          }
          CleanerRule newRule = table.Reader.Rules.GetRule(name);
          if (newRule != null)
          {
            newRule.SetMappedName(rule.Name);
            return;
          }
        }
        else
        {
          // Uses the same shift as GetData. The SpecType edit forces the type from the entered
          // name, the bool columns set the matching rule flag, and Description is read-only.
          column -= ColumnCount - System.Enum.GetNames(typeof(FieldColumnKind)).Length;
          switch ((FieldColumnKind)column)
          {
            case FieldColumnKind.SpecType:
              this.SetSpecTypeFromName((string)data, row, true);
              break;
            case FieldColumnKind.Flag:
              PrimaryTable.Reader.Rules.GetRule(row).SetMatched((bool)data);
              break;
            case FieldColumnKind.FirstValue:
              PrimaryTable.Reader.Rules.GetRule(row).SetUseRegex((bool)data);
              break;
            case FieldColumnKind.SecondFlag:
              PrimaryTable.Reader.Rules.GetRule(row).SetWritten((bool)data);
              break;
            case FieldColumnKind.Special:
              PrimaryTable.Reader.Rules.GetRule(row).SetSpecial((bool)data);
              break;
            default:
              break;
          }
        }
      }
    }

    public int RecordCount
    {
      get
      {
        int count = 0;
        if (PrimaryTable != null)
        {
          count = PrimaryTable.Reader.Rules.RecordCount;
        }
        return count;
      }
    }

    /// <summary>
    /// One name column for the primary, one per secondary source, then the six settings columns; 0
    /// without a document.
    /// </summary>
    public int ColumnCount
    {
      get
      {
        int count = 0;
        if (DataSource != null)
        {
          count = SecondaryTables.Count + 1 + System.Enum.GetNames(typeof(FieldColumnKind)).Length;
        }
        return count;
      }
    }

    /// <summary>
    /// Headers follow the GetData layout. Column 0 falls back to a generic caption without a
    /// primary source, and an index past the settings columns gets the About caption.
    /// </summary>
    public string GetColumnName(int index)
    {
      string name;
      if (index == 0)
      {
        name = ((PrimaryTable != null) ? PrimaryTable.DisplayName : Localization.Parse("{$BCICFFTW_TEXT_ICFILE$}"));
      }
      else
      {
        if (index > 0 && index <= SecondaryTables.Count)
        {
          name = SecondaryTables[index - 1].DisplayName;
        }
        else
        {
          index -= this.ColumnCount - System.Enum.GetNames(typeof(FieldColumnKind)).Length;
          switch ((FieldColumnKind)index)
          {
            case FieldColumnKind.SpecType:
              name = Localization.Parse("{$BCICFFTW_TEXT_FIELDTYPE$}");
              break;
            case FieldColumnKind.Flag:
              name = Localization.Parse("{$BCICFFTW_TEXT_OUTPUTNAME$}");
              break;
            case FieldColumnKind.FirstValue:
              name = Localization.Parse("{$BCICFFTW_TEXT_CUSTOMREGEX$}");
              break;
            case FieldColumnKind.SecondFlag:
              name = Localization.Parse("{$TEXT_OUTPUT$}");
              break;
            case FieldColumnKind.Special:
              name = Localization.Parse("{$BCICFFTW_TEXT_SPECIAL$}");
              break;
            case FieldColumnKind.Description:
              name = Localization.Parse("{$BCICFFTW_TEXT_DESCRIPTION$}");
              break;
            default:
              name = Localization.Parse("{$BCICFFTW_TEXT_ABOUT$}");
              break;
          }
        }
      }
      return name;
    }

    public enum ScopeMode
    {
      None,
      Basic,
      Extended,
      Full
    }

    public enum FieldColumnKind
    {
      SpecType,
      FirstValue,
      Flag,
      SecondFlag,
      Special,
      Description
    }
  }
}
