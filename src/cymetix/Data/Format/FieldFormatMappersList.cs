/*
 * Keeps the ordered set of per-field format mappers for a project and presents it as an editable
 * grid through ITableData. Mappers come in through Add, either one per input column from
 * GenerateFields or by name from a saved table in FromTable. A list holds them in row order and a
 * dictionary finds them by name. ToTable and FromTable turn the set into a DataTable and back,
 * while GetData and SetData map each grid column, by its EditNames ordinal, onto one mapper
 * property; Add, Clear and each SetData edit mark the project unsaved.
 */
using System;
using System.Collections.Generic;
using cymetix.Data;
using System.Data;
using Matching;
using App.Index;
using Dialogs;

namespace cymetix.Data.Format
{
	public class FieldFormatMappersList : ITableData, IRowFilter
	{
		/// <summary>
		/// Supplies the input tables on demand; InputData returns null when no handler is attached.
		/// </summary>
		public delegate ITableData[] GetInputDataDelegate();

		/// <summary>
		/// The ordinals double as grid column indexes in GetData, SetData and GetColumnName, so
		/// their order must match editNamesStrings.
		/// </summary>
		public enum EditNames
		{
			FieldName,
			UseParentMapper,
			SpecType,
			Formatted,
			Special,
			SpecialDescription,
			RegEx,
		}


		/// <summary>
		/// Texts shown in the SpecialDescription column, picked by the mapper's SpecType.
		/// </summary>
		public class SpecialFieldDescriptions
		{
			public static string IdentifyGender { get { return "Identify gender"; } }
			public static string AutoCleanEmails { get { return "Automatically clean all email addresses"; } }
			public static string ExtractZipCodes { get { return "If possible extract zip code from this and other fields"; } }
		}


		/// <summary>
		/// Column names of the storage table; ToTable writes and FromTable reads the same names.
		/// </summary>
		private class StorageFieldNames
		{
			public static string UseParentMapper { get { return "UseParentMapper"; } }
			public static string IsGlobal { get { return "IsGlobal"; } }
			public static string InputFieldIndex { get { return "InputFieldIndex"; } }
			public static string Name { get { return "Name"; } }
			public static string WorldReplacementsName { get { return "WorldReplacementsName"; } }
			public static string FormatSettings { get { return "FormatSettings"; } }
			public static string SpecTypeName { get { return "SpecTypeName"; } }
			public static string Special { get { return "Special"; } }
			public static string RegEx { get { return "RegEx"; } }
		}

		/// <summary>
		/// Display captions indexed by EditNames ordinal; for example EditNames.SpecType (2) shows
		/// "Select Type".
		/// </summary>
		private static string[] editNamesStrings = {	
			"Field Name",
			"Shared Settings",
			"Select Type",
			"Formatted",
			"Special",
			"Special Description",
			"RegEx",
		};
		
		public FieldFormatMapper this[int index]
		{
			get { return formattedFieldsList[index]; }
		}

		/// <summary>
		/// Returns null for a null or unknown name instead of throwing.
		/// </summary>
		public FieldFormatMapper this[string fieldName]
		{
			get
			{
				FieldFormatMapper retVal = null;

				if(fieldName != null)
				{
					formattedFieldsDictionary.TryGetValue(fieldName, out retVal);
				}
                
				return retVal;
			}
		}
		/// <summary>
		/// The list and the dictionary hold the same mappers; only Add and Clear change them, and
		/// they change both together.
		/// </summary>
		private List<FieldFormatMapper> formattedFieldsList = new List<FieldFormatMapper>();
		private Dictionary<string, FieldFormatMapper> formattedFieldsDictionary = new Dictionary<string, FieldFormatMapper>();
		private DataFormatter dataFormatter;
		private ProjectDocument project;

		private FieldFormatMappersList parentFieldFormatMappersList;
		/// <summary>
		/// When false, MasterAddressFormatMapper reads as null although the stored mapper is kept.
		/// </summary>
		private bool mergeAddressFields = true;
		private FieldFormatMapper masterAddressFormatMapper;

		/// <summary>
		/// Public multicast delegate; the constructor adds its handler rather than replacing
		/// existing ones.
		/// </summary>
		public GetInputDataDelegate OnGetInputData;

		public FieldFormatMappersList(ProjectDocument project, DataFormatter dataFormatter, GetInputDataDelegate onGetInputData, FieldFormatMappersList parentFieldFormatMappersList)
		{
			this.project = project;
			this.dataFormatter = dataFormatter;
			OnGetInputData += onGetInputData;
			this.parentFieldFormatMappersList = parentFieldFormatMappersList;
		}

		public DataFormatter DataFormatter
		{
			get { return dataFormatter; }
		}

		public ProjectDocument Project
		{
			get { return project; }
		}

		public ITableData[] InputData
		{
			get
			{
				ITableData[] retVal = null;

				if( OnGetInputData != null )
				{
					retVal = OnGetInputData();
				}
				return retVal;
			}
		}

		public FieldFormatMappersList ParentFieldFormatMappersList
		{
			get { return parentFieldFormatMappersList; }
			set { parentFieldFormatMappersList = value; }
		}
		
		public int Count
		{
			get { return formattedFieldsList.Count; }
		}

		public bool MergeAddressFields
		{
			get { return mergeAddressFields; }
			set { mergeAddressFields = value; }
		}

		public FieldFormatMapper MasterAddressFormatMapper
		{
			get { return MergeAddressFields == false ? null : masterAddressFormatMapper; }
			set { masterAddressFormatMapper = value; }
		}

		/// <summary>
		/// Names must be unique: a second mapper with the same Name makes Dictionary.Add throw
		/// after the list has already taken it. The mapper is linked back to this list before its
		/// word replacements are built.
		/// </summary>
		public void Add( FieldFormatMapper fieldFormatMapper )
		{
			formattedFieldsList.Add(fieldFormatMapper);
			formattedFieldsDictionary.Add(fieldFormatMapper.Name, fieldFormatMapper);
			fieldFormatMapper.ParentList = this;
			fieldFormatMapper.CreateWordReplacements();
			Project.IsSaved = false;
		}

		public void Clear()
		{
			formattedFieldsList.Clear();
			formattedFieldsDictionary.Clear();
			Project.IsSaved = false;
		}

		/// <summary>
		/// Rebuilds the set from scratch, one mapper per column of the formatter's input data, with
		/// InputFieldIndex equal to the column position; for three input columns this gives rows 0,
		/// 1 and 2. False goes where FromTable passes the stored IsGlobal flag.
		/// </summary>
		public void GenerateFields()
		{
			Clear();

			for (int i = 0; i < DataFormatter.InputData.ColumnCount; i++)
			{
				FieldFormatMapper fieldFormatMapper = new FieldFormatMapper(Project, DataFormatter.InputData.GetColumnName(i), false);
				fieldFormatMapper.InputFieldIndex = i;
				Add(fieldFormatMapper);
			}
		}

		/// <summary>
		/// An index past the last row counts as formatted, as does the row named like the project
		/// table; other rows report their UseParentMapper flag.
		/// </summary>
		public bool ToFormatItem( int index )
		{
			bool retVal = false;

			if (index >= RecordCount)
			{
				retVal = true;
			}
			else if (this[index].Name == ProjectDocument.ProjectTableNames.ProjectTableName) 
			{
				retVal = true;
			}
			else
			{
				retVal = this[index].UseParentMapper;
			}
			
			return retVal;
		}

		/// <summary>
		/// Nested DataTable columns hold each mapper's own format settings and regex steps.
		/// </summary>
		private DataTable createStorageTable()
		{
			DataTable table = new DataTable("FieldFormatMapperList");
			DataColumn column;

			column = new DataColumn(StorageFieldNames.UseParentMapper, typeof(System.Boolean), "", MappingType.Element);
			table.Columns.Add(column);

			column = new DataColumn(StorageFieldNames.IsGlobal, typeof(System.Boolean), "", MappingType.Element);
			table.Columns.Add(column);

			column = new DataColumn(StorageFieldNames.InputFieldIndex, typeof(System.Int32), "", MappingType.Element);
			table.Columns.Add(column);

			column = new DataColumn(StorageFieldNames.Name, typeof(System.String), "", MappingType.Element); 
			table.Columns.Add(column);

			column = new DataColumn(StorageFieldNames.WorldReplacementsName, typeof(System.String), "", MappingType.Element);
			table.Columns.Add(column);

			column = new DataColumn(StorageFieldNames.FormatSettings, typeof(System.Data.DataTable), "", MappingType.Element);
			table.Columns.Add(column);

			column = new DataColumn(StorageFieldNames.SpecTypeName, typeof(System.String), "", MappingType.Element);
			table.Columns.Add(column);

			column = new DataColumn(StorageFieldNames.Special, typeof(System.Boolean), "", MappingType.Element);
			table.Columns.Add(column);

			column = new DataColumn(StorageFieldNames.RegEx, typeof(System.Data.DataTable), "", MappingType.Element);
			table.Columns.Add(column);

			return table;
		}

		/// <summary>
		/// Writes one row per mapper in list order; with no mappers it returns the empty schema.
		/// </summary>
		public System.Data.DataTable ToTable()
		{
			DataTable table = createStorageTable();
			
			if (Count > 0)
			{
				for (int i = 0; i < Count; i++)
				{
					DataRow row = table.NewRow();

					row[StorageFieldNames.UseParentMapper] = this[i].UseParentMapper;
					row[StorageFieldNames.IsGlobal] = this[i].IsGlobal;
					row[StorageFieldNames.InputFieldIndex] = this[i].InputFieldIndex;
					row[StorageFieldNames.Name] = this[i].Name;
					row[StorageFieldNames.WorldReplacementsName] = this[i].WordReplacements.Name;
					row[StorageFieldNames.FormatSettings] = this[i].ToTable();
					row[StorageFieldNames.SpecTypeName] = FieldFormatMapper.SpecType2String(this[i].SpecType);
					row[StorageFieldNames.Special] = this[i].Special;
					row[StorageFieldNames.RegEx] = this[i].RegexStepList.ToDataTable();

					table.Rows.Add( row );
				}
			}

			return table;
		}

		/// <summary>
		/// The first pass creates any mapper the list lacks, so every named row exists before the
		/// second pass configures it; mappers already present are reused rather than duplicated.
		/// Casts throw if a required column holds DBNull.
		/// </summary>
		public void FromTable(System.Data.DataTable table)
		{
			for (int i = 0; i < table.Rows.Count; i++)
			{
				DataRow row = table.Rows[i];
				string name = (string)row[StorageFieldNames.Name];
				bool isGlobal = (bool)row[StorageFieldNames.IsGlobal];

				FieldFormatMapper fieldFormatMapper = this[name];
				if (fieldFormatMapper == null)
				{
					fieldFormatMapper = new FieldFormatMapper(Project, name, isGlobal);
					Add(fieldFormatMapper);
				}
			}

			for (int i = 0; i < table.Rows.Count; i++)
			{
				DataRow row = table.Rows[i];
				string name = (string)row[StorageFieldNames.Name];
				FieldFormatMapper fieldFormatMapper = this[name];

				fieldFormatMapper.UseParentMapper = (bool)row[StorageFieldNames.UseParentMapper];
				fieldFormatMapper.InputFieldIndex = (int)row[StorageFieldNames.InputFieldIndex];
				// The word replacements are replaced before the format settings load, and their
				// name is set afterwards, so the stored name is what remains.
				fieldFormatMapper.WordReplacements = new WordReplacements(fieldFormatMapper, i);
				fieldFormatMapper.FromTable((System.Data.DataTable)row[StorageFieldNames.FormatSettings]);
				fieldFormatMapper.WordReplacements.Name = (string)row[StorageFieldNames.WorldReplacementsName];
				fieldFormatMapper.SpecType = FieldFormatMapper.String2SpecType((string)row[StorageFieldNames.SpecTypeName]);
				fieldFormatMapper.Special = (bool)row[StorageFieldNames.Special];

				// A DBNull RegEx cell leaves the regex steps untouched; a sub-field is created
				// only when at least one rule loaded.
				if (row[StorageFieldNames.RegEx] != DBNull.Value)
				{
					fieldFormatMapper.RegexStepList.LoadTable( (System.Data.DataTable) row[StorageFieldNames.RegEx] );
					if( fieldFormatMapper.RegexStepList.RuleCount > 0 )
					{
						fieldFormatMapper.CreateRegExSubField();
					}
				}
			}
		}

		public static string EditName2String(EditNames editName)
		{
			return editNamesStrings[(int) editName];
		}

		/// <summary>
		/// Unmatched captions fall back to FieldName; for example "Special" is found at index 4 and
		/// returns EditNames.Special.
		/// </summary>
		public static EditNames String2EditName(string editNameString)
		{
			EditNames retVal = EditNames.FieldName;

			for (int i = 0; i < editNamesStrings.Length; i++)
			{
				if (editNamesStrings[i] == editNameString)
				{
					retVal = (EditNames)i;
					break;
				}
			}
			return retVal;
		}

		/// <summary>
		/// For SpecType, a CustomRegex mapper shows its regex description and Undefined shows an
		/// empty string.
		/// </summary>
		public object GetData(int rowIndex, int colIndex)
		{
			object retVal = null;

			switch ((EditNames)colIndex)
			{
				case EditNames.FieldName:
					retVal = this[rowIndex].Name;
					break;

				case EditNames.UseParentMapper:
					retVal = this[rowIndex].UseParentMapper;
					break;

				case EditNames.SpecType:
					FieldFormatMapper.SpecTypes specType = this[rowIndex].SpecType;
					if (specType == FieldFormatMapper.SpecTypes.CustomRegex)
					{
						retVal = this[rowIndex].RegexDescription;
					}
					else
					{
						retVal = specType == FieldFormatMapper.SpecTypes.Undefined ? (string)"" : FieldFormatMapper.SpecType2String(specType);
					}
					break;

				// The Special flag is shown only for FirstName, FullName, Zip and Email; every
				// other type reads false.
				case EditNames.Special:
					retVal = false;
					if (this[rowIndex].SpecType == FieldFormatMapper.SpecTypes.FirstName || this[rowIndex].SpecType == FieldFormatMapper.SpecTypes.FullName || this[rowIndex].SpecType == FieldFormatMapper.SpecTypes.Zip || this[rowIndex].SpecType == FieldFormatMapper.SpecTypes.Email)
					{
						retVal = this[rowIndex].Special;
					}
					break;

				case EditNames.SpecialDescription:
					retVal = "";
					if (this[rowIndex].SpecType == FieldFormatMapper.SpecTypes.FirstName || this[rowIndex].SpecType == FieldFormatMapper.SpecTypes.FullName)
					{
						retVal = FieldFormatMappersList.SpecialFieldDescriptions.IdentifyGender;
					}
					else if (this[rowIndex].SpecType == FieldFormatMapper.SpecTypes.Email)
					{
						retVal = FieldFormatMappersList.SpecialFieldDescriptions.AutoCleanEmails;
					}
					else if (this[rowIndex].SpecType == FieldFormatMapper.SpecTypes.Zip)
					{
						retVal = FieldFormatMappersList.SpecialFieldDescriptions.ExtractZipCodes;
					}
					break;

				// Both this and the Formatted column show a marker word or an empty string rather
				// than a bool.
				case EditNames.RegEx:
					retVal = this[rowIndex].RegexStepList.RuleCount > 0 ? "defined" : "";
					break;

				case EditNames.Formatted:
					retVal = this[rowIndex].Formatted ? "formatted" : "";
					break;

				default:
					retVal = null;
					break;
			}
			return retVal;
		}

		/// <summary>
		/// The value is read as a bool first: a nonempty string is parsed with Boolean.TryParse, so
		/// text other than "true" or "false" gives false.
		/// </summary>
		public void SetData(object obj, int rowIndex, int colIndex)
		{
			bool containerBool = false;
			if (obj is string && ((string)obj) != "")
			{
				Boolean.TryParse((string)obj, out containerBool);
			}
			else if (obj is Boolean)
			{
				containerBool = (Boolean)obj;
			}

			switch ((EditNames)colIndex)
			{
				case EditNames.UseParentMapper:
					this[rowIndex].UseParentMapper = containerBool;
					Project.IsSaved = false;
					break;

				// The value must be a string; other types make the cast throw.
				case EditNames.SpecType:
					this[rowIndex].SpecType = FieldFormatMapper.String2SpecType((string)obj);
					Project.IsSaved = false;
					break;

				case EditNames.Special:
					this[rowIndex].Special = containerBool;
					Project.IsSaved = false;
					break;

				case EditNames.RegEx:
					this[rowIndex].RegexStepList = (RegexSteps)obj;
					Project.IsSaved = false;
					break;
				
				// FieldName, Formatted and SpecialDescription are read-only, so edits to them are
				// ignored.
				default:
					break;
			}
		}

		#region ITableData Members

		public int RecordCount
		{
			get { return formattedFieldsList.Count; }
		}


		/// <summary>
		/// Counts the EditNames members, seven, which must equal the length of editNamesStrings.
		/// </summary>
		public int ColumnCount
		{
			get { return Enum.GetValues( typeof(EditNames) ).Length; }
		}

		public string GetColumnName(int colndex)
		{
			string retVal = FieldFormatMappersList.EditName2String((FieldFormatMappersList.EditNames)colndex);
			return retVal;
		}
	
		/// <summary>
		/// A row is active when it is the focused row, or when both it and the focused row use the
		/// parent mapper; for example rows 2 and 5 with UseParentMapper set are both active while
		/// either has focus. Out-of-range indexes give false.
		/// </summary>
		public bool  IsRowActive(int testRowIndex, int focusedRowIndex)
		{
			bool retVal = false;
			if (focusedRowIndex >= 0 && focusedRowIndex < this.RecordCount)
			{
				if (focusedRowIndex >= 0 && focusedRowIndex < this.RecordCount)
				{
					if (testRowIndex >= 0 && testRowIndex < this.RecordCount)
					{
						FieldFormatMapper testField = this[testRowIndex];
						FieldFormatMapper focusedField = this[focusedRowIndex];

						if (testField == focusedField)
						{
							retVal = true;
						}
						else
						{
							retVal = testField.UseParentMapper && focusedField.UseParentMapper;
						}
					}
				}
			}

			return retVal;
		}

		#endregion
	}
}
