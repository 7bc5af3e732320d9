using System.Collections.Generic;
using System.Globalization;
using System.Text;
using App.Core;
using App.Editors;
using App.Index;
using ColumnMapping;
using cymetix.Data.Format;
using Dialogs;
using DevExpress.XtraGrid;

namespace Matching
{
	/// <summary>
	/// The cleaner a project source creates once its rows are loaded: it serves the rows the
	/// ReaderDataSource cached, each text value passed through the cleaning rule of its field
	/// (trim, case, digits dropped, default for empty values), as the table its grid shows and its
	/// formatter reads.
	/// </summary>
	public class DataCleaner : IDataCleaner
	{
		/// <summary>
		/// Change flags the format view reads and clears.
		/// </summary>
		public class CleanerConfiguration
		{
			public bool regExChanged;
		}

		/// <summary>
		/// The cleaner's rule settings; C() is the rule list, one rule per column.
		/// </summary>
		public class CleanerRules
		{
			private readonly DataCleaner owner;

			public CleanerRules(DataCleaner owner)
			{
				this.owner = owner;
			}

			public FieldMapper C()
			{
				return owner.Rules;
			}
		}

		private readonly DataSource parent;
		private readonly ReaderDataSource reader;
		private readonly SourceLayout layout = new SourceLayout();
		private readonly List<DataFormatter> consumers = new List<DataFormatter>();
		private readonly CleanerConfiguration configuration = new CleanerConfiguration();
		private readonly CleanerRules rules;
		private ColumnMap columnMap;
		private MatchSettingList matchSettings;
		private GridControl gridControl;
		private GridViewAdapter view;

		public DataCleaner(DataSource parent, ReaderDataSource reader)
		{
			this.parent = parent;
			this.reader = reader;
			this.rules = new CleanerRules(this);
		}

		public DataSource Parent
		{
			get { return parent; }
		}

		public DataSource Definition
		{
			get { return parent; }
		}

		public SourceLayout Layout
		{
			get { return layout; }
		}

		public FieldCollection Fields
		{
			get { return reader.Fields; }
		}

		public int FieldCount
		{
			get { return reader.FieldCount; }
		}

		public FieldMapper Rules
		{
			get { return reader.Mapper; }
		}

		public GridControl GridControl
		{
			get
			{
				CreateGrid();
				return gridControl;
			}
		}

		public ColumnGridView GridView
		{
			get { return View; }
		}

		public GridViewAdapter View
		{
			get
			{
				CreateGrid();
				return view;
			}
		}

		private void CreateGrid()
		{
			if (gridControl == null)
			{
				gridControl = new GridControl();
				view = new GridViewAdapter(gridControl);
				gridControl.MainView = view;
			}
		}

		public void SetIndex(int index)
		{
			View.Name = typeof(DataCleaner).Name + index.ToString();
		}

		public void RegisterConsumer(DataFormatter consumer)
		{
			if (!consumers.Contains(consumer))
			{
				consumers.Add(consumer);
			}
		}

		/// <summary>
		/// Rebuilds the output of every formatter reading this cleaner.
		/// </summary>
		public void RefreshConsumers()
		{
			foreach (DataFormatter consumer in consumers)
			{
				consumer.Refresh();
			}
		}

		public ITableData GetInputData()
		{
			return this;
		}

		public CleanerConfiguration getDataCleanerConfiguration()
		{
			return configuration;
		}

		public DataFormatter C()
		{
			return parent.Data;
		}

		public ITableData D()
		{
			return reader;
		}

		public CleanerRules B()
		{
			return rules;
		}

		public ColumnMap ColumnMap
		{
			get
			{
				if (columnMap == null)
				{
					columnMap = new ColumnMap(this);
				}
				return columnMap;
			}
		}

		public ColumnMap b()
		{
			return ColumnMap;
		}

		/// <summary>
		/// The cleaner's columns are the source's fields in order, one rule each, so an input
		/// column is read through the rule of the same index.
		/// </summary>
		public int MapInputField(int inputFieldIndex)
		{
			return inputFieldIndex;
		}

		/// <summary>
		/// Made on first use, one setting per field of the loaded rows.
		/// </summary>
		public MatchSettingList MatchSettings
		{
			get
			{
				if (matchSettings == null)
				{
					matchSettings = new MatchSettingList(this);
				}
				return matchSettings;
			}
		}

		/// <summary>
		/// An index outside the fields (no focused row) selects nothing.
		/// </summary>
		public void Select(int index)
		{
			if (index >= 0 && index < MatchSettings.Count)
			{
				MatchSettings.ValueAt(index).Compute();
			}
		}

		#region ITableData

		public int RecordCount
		{
			get { return reader.RecordCount; }
		}

		public int ColumnCount
		{
			get { return reader.ColumnCount; }
		}

		public string GetColumnName(int column)
		{
			return reader.GetColumnName(column);
		}

		public object GetData(int row, int column)
		{
			object value = reader.GetData(row, column);
			CleanerRule rule = column < Rules.RecordCount ? Rules.GetRule(column) : null;
			if (rule != null && (value == null || value is string))
			{
				value = Clean((string)value, rule);
			}
			return value;
		}

		/// <summary>
		/// The loaded rows are read-only here, as in the reader.
		/// </summary>
		public void SetData(object value, int row, int column)
		{
			reader.SetData(value, row, column);
		}

		#endregion

		private static string Clean(string text, CleanerRule rule)
		{
			if (text != null)
			{
				if (rule.GetTrimmed())
				{
					text = text.Trim();
				}
				if (rule.GetDigits())
				{
					StringBuilder kept = new StringBuilder();
					foreach (char c in text)
					{
						if (!char.IsDigit(c))
						{
							kept.Append(c);
						}
					}
					text = kept.ToString();
				}
				if (rule.GetUppercase())
				{
					text = text.ToUpper();
				}
				else if (rule.GetLowercase())
				{
					text = text.ToLower();
				}
				else if (rule.GetCapitalized())
				{
					text = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text.ToLower());
				}
			}
			if (string.IsNullOrEmpty(text) && rule.GetUseDefaultValue())
			{
				text = rule.GetDefaultValue();
			}
			return text;
		}
	}
}
