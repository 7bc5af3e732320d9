/*
 * Adapts DataSourceBase to the mapping interfaces for spreadsheet files. For import,
 * DataSourceName selects the current sheet from fields, and SetFieldSelected loads content once
 * and builds the field list from the current sheet. Read and Value then step through it. For
 * export, TryMapFields opens a WorkbookWriter and MapFieldValues writes rows. SaveMapping or
 * ResetMapping ends the writer and drops it. SourceName reads back a fixed type name, while its
 * setter passes the path to the base; SourceTitle returns that path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Analysis;
using App.Index;
using Matching;

namespace ColumnMapping
{
	public class SpreadsheetDataReader : DataSourceBase, IDataSource, IFieldsProvider, IMapperDataSource
	{
		public SpreadsheetDataReader()
		{
			// Password is set to the temp folder path before any load, and every extraction in the
			// base passes it to ZipExtractor.
			base.Password = StoragePaths.GetTempFolder();
		}

		public SpreadsheetDataReader(string sourceName) : this()
		{
			// Goes through the base setter, so loading happens only if the file exists.
			base.SourceName = sourceName;
		}

		public bool HasSettings()
		{
			return this.settingsApplied;
		}

		public void SetSettingsApplied(bool value)
		{
			this.settingsApplied = value;
		}

		public virtual string DataSourceName
		{
			get
			{
				return this.dataSourceName;
			}
			set
			{
				this.dataSourceName = value;
				// Setting the name also reselects the sheet. With no match, the previous sheet
				// stays current.
				this.SelectSheet(this.dataSourceName);
			}
		}

		private void SelectSheet(string name)
		{
			for (int i = 0; i < this.fields.Count; i++)
			{
				// Matches a sheet name ignoring case, either as it stands or with a fixed suffix
				// added.
				bool flag = this.fields[i].eob.ToLower() == name.ToLower() || this.fields[i].eob.ToLower() + UiText.kZ() == name.ToLower();
				if (flag)
				{
					this.currentSheet = this.fields[i];
					break;
				}
			}
		}

		private bool HeadersMatchFields()
		{
			// Fields match when the counts agree and each non-null header equals the field name at
			// the same index, ignoring case. Null and DBNull headers are skipped.
			bool flag = this.Fields.RecordCount == this.currentSheet.a();
			if (flag)
			{
				for (int i = 0; i < this.currentSheet.a(); i++)
				{
					object obj = this.currentSheet.A(i);
					bool flag2 = obj != null && obj != DBNull.Value;
					if (flag2)
					{
						MatchField field = this.Fields.A(i);
						bool flag3 = field.Name.ToLower() != obj.ToString().ToLower();
						if (flag3)
						{
							flag = false;
							break;
						}
					}
				}
			}
			return flag;
		}

		public ExportTarget GetCurrentField()
		{
			// Packs this source's state into an ExportTarget, and SetCurrentField reads the same
			// properties back. Name gets the fixed type name, while ReplaceText carries the real
			// path from SourceTitle.
			return new ExportTarget
			{
				Position = this.DataSourceId,
				Prefix = UiText.BQ(),
				Table = this.Fields.byf(),
				Name = this.SourceName,
				Suffix = UiText.BQ(),
				DataType = this.DataSourceName,
				ReplaceText = this.SourceTitle,
				DefaultValue = UiText.BQ(),
				HasHeader = this.HasSettings()
			};
		}

		public void SetCurrentField(ExportTarget target)
		{
			this.dataSourceId = target.Position;
			this.Fields.A(target.Table);
			// The path is restored before the sheet name, because selecting a sheet searches the
			// fields loaded from that path.
			this.SourceName = target.ReplaceText;
			this.DataSourceName = target.DataType;
			this.SetSettingsApplied(target.HasHeader);
		}

		public void SetFieldSelected(ExportTarget target, bool selected)
		{
			this.dataSourceName = target.DataType;
			this.SelectSheet(this.dataSourceName);
			bool flag = this.currentSheet != null;
			if (flag)
			{
				// Content is read once per load, and Reload clears isLoaded again.
				bool flag2 = !this.isLoaded;
				if (flag2)
				{
					this.LoadContent();
					this.currentSheet.B();
				}
				bool flag3 = this.currentSheet.b();
				if (flag3)
				{
					bool flag4 = selected;
					if (flag4)
					{
						this.Fields.D();
						for (int i = 0; i < this.currentSheet.a(); i++)
						{
							MatchField field = new MatchField();
							this.Fields.A(field);
							string text = UiText.BQ();
							object obj = this.currentSheet.A(i);
							bool flag5 = false;
							bool flag6 = obj != null && obj != DBNull.Value;
							if (flag6)
							{
								text = obj.ToString().Trim();
								// A null or blank header gets a generated name ending in its
								// index. For example, index 3 gets the prefix followed by 3.
								flag5 = string.IsNullOrEmpty(text);
							}
							else
							{
								flag5 = true;
							}
							bool flag7 = flag5;
							if (flag7)
							{
								text = UiText.Ib() + i;
							}
							// A duplicate name gets the first free number from 2 up. If both the
							// name and the name with 2 exist, it becomes the name with 3.
							bool flag8 = this.Fields.A(text) != null;
							if (flag8)
							{
								int j = 2;
								while (true)
								{
									string text2 = text + j;
									bool flag9 = this.Fields.A(text2) == null;
									if (flag9)
									{
										break;
									}
									j++;
								}
								text += j;
							}
							field.Name = text;
						}
					}
					else
					{
						this.HeadersMatchFields();
					}
				}
			}
		}

		public DataTable GetTables()
		{
			// One row per sheet name, with an empty second column.
			DataTable dataTable = new DataTable(UiText.dw());
			dataTable.Columns.Add(new DataColumn(UiText.dV(), typeof(string)));
			dataTable.Columns.Add(new DataColumn(UiText.du(), typeof(string)));
			for (int i = 0; i < this.fields.Count; i++)
			{
				DataRow dataRow = dataTable.NewRow();
				dataRow[UiText.dV()] = this.fields[i].eob;
				dataRow[UiText.du()] = UiText.BQ();
				dataTable.Rows.Add(dataRow);
			}
			return dataTable;
		}

		public void CommitMapping()
		{
			// Saves before disposing, so the output is written before the entries in fields are
			// disposed.
			this.SaveMapping();
			this.Dispose();
		}

		/// <summary>
		/// Export side: prepares the sheet named targetName in the workbook (a new workbook when
		/// the file is missing) through NPOI's .xlsx model; overwrite replaces that sheet.
		/// </summary>
		public bool TryMapFields(string sourceName, string targetName, List<MatchField> fields, bool overwrite)
		{
			this.writer = new WorkbookWriter(this.SourceTitle, () => new NPOI.XSSF.UserModel.XSSFWorkbook(), s => new NPOI.XSSF.UserModel.XSSFWorkbook(s));
			// The reader takes field names from the first row, so a written sheet always starts with them.
			this.writer.Open(targetName, fields, overwrite, true);
			return true;
		}

		public void MapFieldValues(string fieldName, List<object> values, List<MatchField> fields)
		{
			// Opens a writer on first use without overwrite, using fieldName as both the source
			// name and the sheet name.
			if (this.writer == null)
			{
				this.TryMapFields(fieldName, fieldName, fields, false);
			}
			this.writer.Write(values);
		}

		public void ResetMapping()
		{
			if (this.writer != null)
			{
				// Uses Close where SaveMapping uses Save. Both drop the writer, so the next
				// MapFieldValues opens a new one.
				this.writer.Close();
				this.writer = null;
			}
		}

		private void SaveMapping()
		{
			if (this.writer != null)
			{
				this.writer.Save();
				this.writer = null;
			}
		}

		public string GetDataSourceName(int recordsetId)
		{
			return this.DataSourceName;
		}

		public new string SourceName
		{
			get
			{
				// Returns a fixed type name, not the path. SourceTitle gives the path.
				return DataSourceType.Excel2007.ToString();
			}
			set
			{
				base.SourceName = value;
			}
		}

		public override string SourceTitle
		{
			get
			{
				return base.SourceTitle;
			}
		}

		public void ExecuteReader(string query, bool flag)
		{
			// query and flag are not used.
			this.currentSheet.B();
		}

		public void MarkFieldsForRead()
		{
			this.Fields.A(false);
		}

		public bool Read()
		{
			return this.currentSheet.C();
		}

		public int FieldCount
		{
			get
			{
				return this.Fields.RecordCount;
			}
		}

		public object Value(int index)
		{
			// A null from the sheet becomes DBNull.Value. Any other value is passed through.
			object result = DBNull.Value;
			object obj = this.currentSheet.A(index);
			bool flag = obj != null;
			if (flag)
			{
				result = obj;
			}
			return result;
		}

		public int DataSourceId
		{
			get
			{
				return this.dataSourceId;
			}
			set
			{
				this.dataSourceId = value;
			}
		}

		public FieldCollection Fields
		{
			get
			{
				return this.fieldCollection;
			}
		}

		/// <summary>
		/// Set only by SelectSheet. It stays null until a name matches, and Read, Value and
		/// ExecuteReader use it without a check.
		/// </summary>
		private Q currentSheet;

		private WorkbookWriter writer;

		private bool settingsApplied;

		private int dataSourceId;

		protected string dataSourceName = "";

		private FieldCollection fieldCollection = new FieldCollection();
	}
}
