using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace Analysis
{
    /// <summary>
    /// The options of a project's result grids, saved in the project as a name/value table
    /// (ProjectDocument.SaveState, WriteOptions) and read back by Load. DataResources builds the
    /// result views from them.
    /// </summary>
    public class AnalysisPreferences
    {
        public enum Option
        {
            ShowGroupPanel,
            ShowIndicator,
            ColumnAutoWidth,
            MultiSelect,
            AllowEditing,
            AllowSorting,
            AllowFiltering,
            ColumnPanelRowHeight
        }

        public enum Column
        {
            Name,
            Value
        }

        private readonly Dictionary<Option, string> values = new Dictionary<Option, string>();

        public AnalysisPreferences()
        {
            SetFlag(Option.ShowGroupPanel, false);
            SetFlag(Option.ShowIndicator, true);
            SetFlag(Option.ColumnAutoWidth, false);
            SetFlag(Option.MultiSelect, true);
            SetFlag(Option.AllowEditing, true);
            SetFlag(Option.AllowSorting, true);
            SetFlag(Option.AllowFiltering, true);
            SetNumber(Option.ColumnPanelRowHeight, -1);
        }

        public bool GetFlag(Option option)
        {
            return bool.Parse(values[option]);
        }

        public void SetFlag(Option option, bool value)
        {
            values[option] = value.ToString(CultureInfo.InvariantCulture);
        }

        public int GetNumber(Option option)
        {
            return int.Parse(values[option], CultureInfo.InvariantCulture);
        }

        public void SetNumber(Option option, int value)
        {
            values[option] = value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// One row per option: its name and its value as invariant text.
        /// </summary>
        public DataTable ToTable()
        {
            DataTable table = new DataTable(GetType().Name);
            table.Columns.Add(new DataColumn(Column.Name.ToString(), typeof(string)));
            table.Columns.Add(new DataColumn(Column.Value.ToString(), typeof(string)));
            foreach (KeyValuePair<Option, string> item in values)
            {
                DataRow row = table.NewRow();
                row[Column.Name.ToString()] = item.Key.ToString();
                row[Column.Value.ToString()] = item.Value;
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// Takes the options from a table written by ToTable, then writes them to filePath as
        /// XML with its schema when a path is given (ProjectDocument.SaveOptionsTo). Rows of
        /// unknown options and values of the wrong form are skipped, so the option keeps its
        /// current value.
        /// </summary>
        public void Load(DataTable table, string filePath)
        {
            foreach (DataRow row in table.Rows)
            {
                Option option;
                string name = row[Column.Name.ToString()] as string;
                string value = row[Column.Value.ToString()] as string;
                if (name == null || value == null || !Enum.TryParse(name, out option) || !Enum.IsDefined(typeof(Option), option))
                {
                    continue;
                }
                bool flag;
                int number;
                if (option == Option.ColumnPanelRowHeight
                    ? int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)
                    : bool.TryParse(value, out flag))
                {
                    values[option] = value;
                }
            }
            if (!string.IsNullOrEmpty(filePath))
            {
                ToTable().WriteXml(filePath, XmlWriteMode.WriteSchema);
            }
        }
    }
}
