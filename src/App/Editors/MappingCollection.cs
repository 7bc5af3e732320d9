/*
 * Keeps the list of named field items behind an editable grid, exposed through ITableData with
 * rows as list positions and columns as ItemField values. The constructor adds a fixed set of
 * predefined items, then appends items read from an XML file in the config folder. SaveEntries
 * writes only items whose isFromDefault flag is set, and LoadEntries drops those same items before
 * rebuilding from the file. CollectMatches combines these items with entries from a
 * PredefinedStringTypes lookup. BusyGate is a separate static flag that callers can poll.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using System.IO;
using System.Data;
using Matching;
using Analysis;
using App.Core;
using App.Grid;

namespace App.Editors
{
    public class MappingCollection : ITableData
    {
        /// <summary>
        /// Grid column order; ColumnCount is the number of members, three.
        /// </summary>
        public enum ItemField
        {
            Name,
            Enabled,
            Value
        }

        /// <summary>
        /// Column names of the XML store table; the Children column holds one nested DataTable per
        /// stored item.
        /// </summary>
        public enum StoreColumn
        {
            Label,
            Children,
            Source
        }

        private readonly PredefinedStringTypes predefinedTypes = null;
        private readonly List<FieldItem> items = new List<FieldItem>();

        public MappingCollection(PredefinedStringTypes term)
        {
            // CollectMatches calls into this lookup without a null check, so it must be given an
            // instance.
            this.predefinedTypes = term;
            // Predefined items are added first, so they always come before loaded and user-added
            // items in the list.
            this.AddPredefinedItems();
            this.LoadEntries();
        }

        private string GetStorePath()
        {
            return Path.Combine(StoragePaths.GetConfigFolder(), UiText.FieldItemsFile());
        }

        public FieldItem this[int index]
        {
            get
            {
                return this.items[index];
            }
        }

        public FieldItem FindEntry(string columnName)
        {
            FieldItem ret = null;
            for (int i = 0; i < this.items.Count; i++)
            {
                FieldItem cC = this.items[i];
                // Exact, case-sensitive comparison; the first item with that pattern wins, and
                // null is returned when none has it.
                if (((FilterBase)cC).Pattern == columnName)
                {
                    ret = cC;
                    break;
                }
            }
            return ret;
        }

        private void AddPredefinedItems()
        {
            // Thirteen predefined items, each built from a UiText key and text plus a filter
            // option.
            this.items.Add(new FieldItem(UiText.PredefinedItem01Key(), UiText.PredefinedItem01Text(), FieldItem.FilterOption.Option0));
            this.items.Add(new FieldItem(UiText.PredefinedItem02Key(), UiText.PredefinedItem02Text(), FieldItem.FilterOption.Option1));
            this.items.Add(new FieldItem(UiText.PredefinedItem03Key(), UiText.PredefinedItem03Text(), FieldItem.FilterOption.Option7));
            this.items.Add(new FieldItem(UiText.PredefinedItem04Key(), UiText.PredefinedItem04Text(), FieldItem.FilterOption.Option7));
            this.items.Add(new FieldItem(UiText.PredefinedItem05Key(), UiText.PredefinedItem05Text(), FieldItem.FilterOption.Option2));
            this.items.Add(new FieldItem(UiText.PredefinedItem06Key(), UiText.PredefinedItem06Text(), FieldItem.FilterOption.Option7));
            this.items.Add(new FieldItem(UiText.PredefinedItem07Key(), UiText.PredefinedItem07Text(), FieldItem.FilterOption.Option7));
            this.items.Add(new FieldItem(UiText.PredefinedItem08Key(), UiText.PredefinedItem08Text(), FieldItem.FilterOption.Option7));
            this.items.Add(new FieldItem(UiText.PredefinedItem09Key(), UiText.PredefinedItem09Text(), FieldItem.FilterOption.Option7));
            this.items.Add(new FieldItem(UiText.PredefinedItem10Key(), UiText.PredefinedItem10Text(), FieldItem.FilterOption.Option4));
            this.items.Add(new FieldItem(UiText.PredefinedItem11Key(), UiText.PredefinedItem11Text(), FieldItem.FilterOption.Option7));
            this.items.Add(new FieldItem(UiText.PredefinedItem12Key(), UiText.PredefinedItem12Text(), FieldItem.FilterOption.Option7));
            this.items.Add(new FieldItem(UiText.PredefinedItem13Key(), UiText.PredefinedItem13Text(), FieldItem.FilterOption.Option7));
        }

        public List<FilterBase> CollectMatches(string columnName)
        {
            List<FilterBase> ret = new List<FilterBase>();
            List<ExistenceFilter> projectColumns = this.predefinedTypes.FindEntries(columnName);
            // The lookup may return null, in which case only the list's own items are checked.
            if (projectColumns != null)
            {
                for (int i = 0; i < projectColumns.Count; i++)
                {
                    ret.Add((FilterBase)projectColumns[i]);
                }
            }
            for (int i = 0; i < this.items.Count; i++)
            {
                FilterBase t = this.items[i];
                // Every matching item is added, in list order, after the lookup's entries.
                if (t.Matches(columnName) == true)
                {
                    ret.Add(t);
                }
            }
            return ret;
        }


        public FieldItem AddEntry()
        {
            string cN = UiText.NewItemName();
            string name = cN;
            FieldItem t = new FieldItem(FieldItem.FilterOption.Option9);
            // Tries the base name, then the base name with 1, 2 and so on appended: if "X" and
            // "X1" are taken, the loop checks "X", then "X1", then "X2" and uses "X2".
            for (int i = 1; i < Int32.MaxValue; i++)
            {
                FieldItem cC = this.FindEntry(name);
                if (cC == null)
                {
                    ((FilterBase)t).Pattern = name;
                    break;
                }
                name = cN + i.ToString();
            }
            // The new item is always appended at the end of the list.
            this.items.Add(t);
            return t;
        }

        public void RemoveEntry(int index)
        {
            this.items.RemoveAt(index);
        }

        private DataTable CreateStoreTable()
        {
            DataTable ret = new DataTable(UiText.FieldItemsTableName());
            // The same schema is used for writing and reading, so stored rows map back to the same
            // columns.
            DataColumn col = new DataColumn(StoreColumn.Label.ToString(), typeof(string), UiText.EmptyText, MappingType.Element);
            ret.Columns.Add(col);
            col = new DataColumn(StoreColumn.Children.ToString(), typeof(DataTable), UiText.EmptyText, MappingType.Element);
            ret.Columns.Add(col);
            col = new DataColumn(StoreColumn.Source.ToString(), typeof(string), UiText.EmptyText, MappingType.Element);
            ret.Columns.Add(col);
            return ret;
        }

        public void SaveEntries()
        {
            DataTable dt = this.CreateStoreTable();
            for (int i = 0; i < this.items.Count; i++)
            {
                FieldItem t = this.items[i];
                // Items without this flag, including every predefined item, are never written.
                if (t.isFromDefault == true)
                {
                    DataRow row = dt.NewRow();
                    row[StoreColumn.Label.ToString()] = ((FilterBase)t).Pattern;
                    row[StoreColumn.Children.ToString()] = t.Pattern().ToDataTable();
                    row[StoreColumn.Source.ToString()] = t.GetFileName();
                    dt.Rows.Add(row);
                }
            }
            // Replaces the whole file on each save; the second argument is the hierarchy flag,
            // needed for the nested Children tables.
            dt.WriteXml(GetStorePath(), true);
        }

        private void RemoveStoredEntries()
        {
            // Walks backward so that RemoveAt does not shift indexes not yet visited.
            for (int i = this.items.Count - 1; i >= 0; i--)
            {
                FieldItem t = this.items[i];
                if (t.isFromDefault == true)
                {
                    this.items.RemoveAt(i);
                }
            }
        }

        public void LoadEntries()
        {
            // Without a store file nothing changes and the list keeps what it has.
            if (System.IO.File.Exists(GetStorePath()))
            {
                try
                {
                    // The removal happens before the read, so if reading fails the catch below
                    // leaves the flagged items removed and only the rows handled before the
                    // failure added.
                    this.RemoveStoredEntries();
                    DataTable dt = this.CreateStoreTable();
                    dt.ReadXml(GetStorePath());
                    foreach (DataRow row in dt.Rows)
                    {
                        // AddEntry supplies a unique temporary name, which the stored label then
                        // replaces; stored labels are not checked against names already in the
                        // list.
                        FieldItem t = this.AddEntry();
                        ((FilterBase)t).Pattern = (string)row[StoreColumn.Label.ToString()];
                        t.Pattern().LoadTable((DataTable)row[StoreColumn.Children.ToString()]);
                        t.Pattern((string)row[StoreColumn.Source.ToString()]);
                    }
                }
                catch { }
            }
        }

        public object GetData(int row, int column)
        {
            object ret = null;
            FieldItem t = this.items[row];
            // Column indexes beyond the enum leave the result null.
            switch ((ItemField)column)
            {
                case ItemField.Name:
                    ret = ((FilterBase)t).Pattern;
                    break;
                case ItemField.Enabled:
                    // The Enabled column shows the isFromDefault flag.
                    ret = t.isFromDefault;
                    break;
                case ItemField.Value:
                    ret = t.GetFileBaseName();
                    break;
            }
            return ret;
        }

        public void SetData(object value, int row, int column)
        {
            FieldItem t = this.items[row];
            switch ((ItemField)column)
            {
                case ItemField.Name:
                    string columnName = (string)value;
                    FieldItem ot = this.FindEntry(columnName);
                    // A rename is accepted when the name is unused or already belongs to this
                    // item; otherwise a message is shown and the name stays as it was.
                    if (ot == null || ot == t)
                    {
                        ((FilterBase)t).Pattern = columnName;
                    }
                    else
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show(UiText.DuplicateItemNameMessage());
                    }
                    break;
                // Writes to the Enabled column are ignored.
                case ItemField.Value:
                    t.Pattern((string)value);
                    break;
            }
        }

        public int RecordCount
        {
            get
            {
                return this.items.Count;
            }
        }

        public int ColumnCount
        {
            get
            {
                return Enum.GetValues(typeof(ItemField)).Length;
            }
        }

        public string GetColumnName(int index)
        {
            string ret = null;
            switch ((ItemField)index)
            {
                case ItemField.Name:
                    ret = UiText.NameCaption();
                    break;
                case ItemField.Enabled:
                    ret = UiText.DefaultItemCaption();
                    break;
                case ItemField.Value:
                    ret = UiText.FileNameCaption();
                    break;
                default:
                    // Any other index gets a generic caption with the index appended.
                    ret = UiText.ColumnCaption() + index.ToString();
                    break;
            }
            return ret;
        }
    }

    /// <summary>
    /// Process-wide busy flag that threads can wait on.
    /// </summary>
    public static class BusyGate
    {
        public static volatile bool IsBusy = false;
        public static object SyncRoot = null;

        public static void WaitWhileBusy()
        {
            // Polls every 10 ms with no timeout and returns at once when the flag is already
            // false; the flag is volatile so each check reads its current value.
            while (IsBusy)
            {
                System.Threading.Thread.Sleep(10);
            }
        }
    }

}
