/*
 * Holds one format spec per spec type, each with a fuzzy flag and a level, and ties the specs to a
 * matcher's output fields. AddSpec or LoadFromDataTable fill the set, and Apply groups the
 * matcher's output fields under the spec of the same type. Configure then sets checked, value,
 * score, flag and mark state on those fields. Validate and Configure both first check that every
 * spec type occurs among the output fields, and ToDataTable saves the specs in the form
 * LoadFromDataTable reads back.
 */
using Matching;
using cymetix.Data.Format;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace App.Editors
{
	public class FieldFormatSet
	{
		private const string KeyTag = "key";

		private const string FuzzyTag = "fuzzy";

		private const string FuzzyLevelTag = "fuzzyLevel";

		private MatchField selectedField;

		private bool isValid;

		/// <summary>
		/// AddSpec keeps the first spec added for a type, so later calls for the same type change
		/// nothing.
		/// </summary>
		private Dictionary<FieldFormatMapper.SpecTypes, FormatSpec> specs = new Dictionary<FieldFormatMapper.SpecTypes, FormatSpec>();

		public FieldFormatSet()
		{
		}

		public int SpecCount()
		{
			return this.specs.Count;
		}

		/// <summary>
		/// Fuzzy specs are wrapped in FuzzyOpen/FuzzyClose and, when their stored level is above 0,
		/// show it divided back by 100. Example: AddSpec(t, true, 0.85f) stores 85, printed as 0.85
		/// in LevelFormat.
		/// </summary>
		public string Describe()
		{
			StringBuilder stringBuilder = new StringBuilder();
			int num = 1;
			foreach (KeyValuePair<FieldFormatMapper.SpecTypes, FormatSpec> item in this.specs)
			{
				bool isFuzzy = item.Value.IsFuzzy;
				if (isFuzzy)
				{
					stringBuilder.Append(UiText.FuzzyOpen());
				}
				stringBuilder.Append(FieldFormatMapper.SpecType2String(item.Key));
				if (isFuzzy)
				{
					if (item.Value.FuzzyLevel > 0f)
					{
						stringBuilder.Append(UiText.LevelOpen());
						stringBuilder.Append((item.Value.FuzzyLevel / 100f).ToString(UiText.LevelFormat()));
						stringBuilder.Append(UiText.LevelClose());
					}
					stringBuilder.Append(UiText.FuzzyClose());
				}
				// num counts entries from 1, so a separator follows every entry but the last: with
				// three specs, only after the first and second.
				if (num < this.SpecCount())
				{
					stringBuilder.Append(UiText.SpecSeparator());
				}
				num++;
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Same layout as Describe, but each spec shows the names of the fields Apply assigned to
		/// it, joined by FieldSeparator, or NoFields when its list is empty.
		/// </summary>
		public string ListFieldNames()
		{
			StringBuilder stringBuilder = new StringBuilder();
			int num = 1;
			foreach (KeyValuePair<FieldFormatMapper.SpecTypes, FormatSpec> item in this.specs)
			{
				bool isFuzzy = item.Value.IsFuzzy;
				if (isFuzzy)
				{
					stringBuilder.Append(UiText.FuzzyOpen());
				}
				if (item.Value.Fields.Count > 0)
				{
					for (int i = 0; i < item.Value.Fields.Count; i++)
					{
						stringBuilder.Append(item.Value.Fields[i].Name);
						if (i < item.Value.Fields.Count - 1)
						{
							stringBuilder.Append(UiText.FieldSeparator());
						}
					}
				}
				else
				{
					stringBuilder.Append(UiText.NoFields());
				}
				if (isFuzzy)
				{
					stringBuilder.Append(UiText.FuzzyClose());
				}
				if (num < this.SpecCount())
				{
					stringBuilder.Append(UiText.SpecSeparator());
				}
				num++;
			}
			return stringBuilder.ToString();
		}

		public MatchField GetSelectedField()
		{
			return this.selectedField;
		}

		public void SetSelectedField(MatchField field)
		{
			this.selectedField = field;
		}

		public bool IsValid()
		{
			return this.isValid;
		}

		/// <summary>
		/// level comes in as a fraction and is stored times 100, so 0.85 becomes 85.
		/// </summary>
		public void AddSpec(FieldFormatMapper.SpecTypes type, bool fuzzy, float level)
		{
			FormatSpec existing;
			if (!this.specs.TryGetValue(type, out existing))
			{
				FormatSpec spec = new FormatSpec();
				spec.IsFuzzy = fuzzy;
				spec.FuzzyLevel = level * 100f;
				this.specs.Add(type, spec);
			}
		}

		private void ClearSpecFields()
		{
			foreach (KeyValuePair<FieldFormatMapper.SpecTypes, FormatSpec> item in this.specs)
			{
				item.Value.Fields = null;
			}
		}

		/// <summary>
		/// Clearing first means a spec whose type no output field has ends with a null Fields list
		/// rather than fields left over from an earlier matcher.
		/// </summary>
		public void Apply(FieldMatcher matcher)
		{
			this.ClearSpecFields();
			this.AssignFields(matcher);
		}

		/// <summary>
		/// Appends each output field, from index 0 up to but not including LastRecordIndex(), to
		/// the spec of its SpecType; fields whose type has no spec are ignored. Relies on
		/// ResetSpecFields having created the lists.
		/// </summary>
		private void AssignFields(FieldMatcher matcher)
		{
			this.ResetSpecFields(matcher);
			for (int i = 0; i < matcher.LastRecordIndex(); i++)
			{
				MatchField field = matcher.GetOutputField(i);
				FieldFormatMapper.SpecTypes key = field.SpecType();
				if (this.specs.ContainsKey(key))
				{
					FormatSpec spec = this.specs[key];
					spec.Fields.Add(field);
				}
			}
		}

		/// <summary>
		/// Gives a new empty list to each spec whose type occurs among the output fields, over the
		/// same index range AssignFields walks.
		/// </summary>
		private void ResetSpecFields(FieldMatcher matcher)
		{
			for (int i = 0; i < matcher.LastRecordIndex(); i++)
			{
				MatchField field = matcher.GetOutputField(i);
				FieldFormatMapper.SpecTypes key = field.SpecType();
				if (this.specs.ContainsKey(key))
				{
					FormatSpec spec = this.specs[key];
					spec.Fields = new List<MatchField>();
				}
			}
		}

		public bool Validate(FieldMatcher matcher)
		{
			this.isValid = this.CoversAllSpecs(matcher);
			return this.isValid;
		}

		/// <summary>
		/// Gathers the distinct spec types of the output fields and returns false at the first spec
		/// whose type is missing from them; an empty spec set yields true.
		/// </summary>
		private bool CoversAllSpecs(FieldMatcher matcher)
		{
			bool result = true;
			Dictionary<FieldFormatMapper.SpecTypes, bool> dictionary = new Dictionary<FieldFormatMapper.SpecTypes, bool>();
			for (int i = 0; i < matcher.LastRecordIndex(); i++)
			{
				FieldFormatMapper.SpecTypes key = matcher.GetOutputField(i).SpecType();
				bool value;
				if (!dictionary.TryGetValue(key, out value))
				{
					dictionary.Add(key, false);
				}
			}
			foreach (KeyValuePair<FieldFormatMapper.SpecTypes, FormatSpec> item in this.specs)
			{
				if (!dictionary.ContainsKey(item.Key))
				{
					result = false;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns false and leaves the fields untouched unless CoversAllSpecs passes. Otherwise it
		/// clears the checked state of every output field, then sets each spec's fields: fuzzy
		/// specs give SetCurrentValue(true) and the stored level as score, others
		/// SetCurrentFlag(true).
		/// </summary>
		public bool Configure(FieldMatcher matcher)
		{
			bool result = false;
			result = this.CoversAllSpecs(matcher);
			if (result)
			{
				for (int i = 0; i < matcher.LastRecordIndex(); i++)
				{
					matcher.GetOutputField(i).SpecType();
					matcher.GetOutputField(i).SetCurrentChecked(false);
				}
				// If a spec's fields include a merged CommonField, only the first such field is
				// set and nothing is marked. Example: fields A and B with B merged and fuzzy level
				// 80 leave only B with value true and score 80. Without a merged field, every
				// field is set, and each is also marked when there are two or more.
				foreach (KeyValuePair<FieldFormatMapper.SpecTypes, FormatSpec> item in this.specs)
				{
					bool hasMerged = false;
					int mergedIndex = -1;
					for (int j = 0; j < item.Value.Fields.Count; j++)
					{
						MatchField field = item.Value.Fields[j];
						if (field is CommonField)
						{
							CommonField commonField = field as CommonField;
							if (commonField.IsMerged)
							{
								hasMerged = true;
								mergedIndex = j;
								break;
							}
						}
					}
					for (int k = 0; k < item.Value.Fields.Count; k++)
					{
						if (hasMerged)
						{
							if (mergedIndex == k)
							{
								if (item.Value.IsFuzzy)
								{
									item.Value.Fields[k].SetCurrentValue(true);
									item.Value.Fields[k].SetScore(item.Value.FuzzyLevel);
								}
								else
								{
									item.Value.Fields[k].SetCurrentFlag(true);
								}
							}
						}
						else
						{
							if (item.Value.IsFuzzy)
							{
								item.Value.Fields[k].SetCurrentValue(true);
								item.Value.Fields[k].SetScore(item.Value.FuzzyLevel);
							}
							else
							{
								item.Value.Fields[k].SetCurrentFlag(true);
							}
							if (item.Value.Fields.Count > 1)
							{
								item.Value.Fields[k].SetCurrentMarked(true);
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// One row per spec: the type as int, the fuzzy flag, and the level as stored.
		/// </summary>
		public System.Data.DataTable ToDataTable()
		{
			System.Data.DataTable dataTable = new System.Data.DataTable(UiText.SpecTableName());
			dataTable.Columns.Add(new DataColumn(UiText.KeyColumn(), typeof(int), UiText.Blank(), MappingType.Element));
			dataTable.Columns.Add(new DataColumn(UiText.FuzzyColumn(), typeof(bool), UiText.Blank(), MappingType.Element));
			dataTable.Columns.Add(new DataColumn(UiText.FuzzyLevelColumn(), typeof(float), UiText.Blank(), MappingType.Element));
			foreach (KeyValuePair<FieldFormatMapper.SpecTypes, FormatSpec> item in this.specs)
			{
				DataRow dataRow = dataTable.NewRow();
				dataRow[UiText.KeyColumn()] = (int)item.Key;
				dataRow[UiText.FuzzyColumn()] = item.Value.IsFuzzy;
				// The level is saved already scaled, so LoadFromDataTable divides it by 100 before
				// passing it to AddSpec, which multiplies by 100 again.
				dataRow[UiText.FuzzyLevelColumn()] = item.Value.FuzzyLevel;
				dataTable.Rows.Add(dataRow);
			}
			return dataTable;
		}

		/// <summary>
		/// Rows go through AddSpec, so types already in the set, or repeated in the table, keep
		/// their first values. The casts unbox, so the columns must hold int, bool and float values
		/// as ToDataTable writes them.
		/// </summary>
		public void LoadFromDataTable(System.Data.DataTable table)
		{
			for (int i = 0; i < table.Rows.Count; i++)
			{
				DataRow dataRow = table.Rows[i];
				this.AddSpec((FieldFormatMapper.SpecTypes)dataRow[UiText.KeyColumn()], (bool)dataRow[UiText.FuzzyColumn()], (float)dataRow[UiText.FuzzyLevelColumn()] / 100f);
			}
		}
	}
}
