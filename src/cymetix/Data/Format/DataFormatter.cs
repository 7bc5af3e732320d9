/*
 * Presents one input table, taken from the data cleaner, as a formatted table of output fields.
 * Each visible input column gives one field, followed by the sub-fields its format mapper
 * produces; the sub-fields of the first mapper that uses the parent mapper are added once, at the
 * end, then calculated fields and user-added empty fields follow. generateOutputFields rebuilds
 * OutputFieldsList and CommonFields from the mappers, which RefreshFormatList first lines up with
 * the current input columns. The same output list backs the ITableData cell access, the
 * IFieldsProvider row cursor and a DevExpress grid that reads back through this object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Matching;
using App.Index;
using App.Data;
using ColumnMapping;
namespace cymetix.Data.Format
{
    /// <summary>
    /// In every interface below, a column index is a position in OutputFieldsList, while row
    /// indexes go straight through to the input table.
    /// </summary>
    public   class DataFormatter: ITableData,IDataSource,IFieldsProvider,IGridSource,IDisposable
    {
        #region constants
        /// <summary>
        /// Put in front of output names that start with a digit, so "1st" becomes "_1st".
        /// </summary>
        public const string FieldNameSeparator = "_";
        #endregion

        #region fields private
        private ProjectDocument project = null;
        private IDataCleaner dataCleaner = null;
        private DevExpress.XtraGrid.GridControl gridControl = new DevExpress.XtraGrid.GridControl();
        private GridViewAdapter gridView = null;
        private ITableData inputData = null;
        /// <summary>
        /// Holds the sub-fields of the first parent-mapper column. They are appended after all
        /// per-column fields, and getNameForOutputField also checks new names against them.
        /// </summary>
        private FieldCollection commonFields = new FieldCollection();
        private FieldCollection outputFieldsList = new FieldCollection();
        private FieldCollection extraEmptyFields = new FieldCollection();
        private FieldFormatMappersList fieldFormatMappersList = null;
        /// <summary>
        /// Passed to every FieldFormatMappersList that RefreshFormatList builds.
        /// </summary>
        private FieldFormatMappersList parentFieldFormatMappersList = null;
        public readonly CalculatedFieldsManager CalculatedFieldsManager = new CalculatedFieldsManager();
        /// <summary>
        /// Row cursor for the IFieldsProvider members. ExecuteReader sets it to -1, so the first
        /// Read moves it to row 0.
        /// </summary>
        private int currentRecordIndex = 0;
        #endregion

        #region ctor
        public DataFormatter(ProjectDocument project, IDataCleaner dataCleaner, FieldFormatMappersList parentFieldFormatMappersList)
        {
            this.project = project;
            dataCleaner.RegisterConsumer(this);
            this.DataCleaner = dataCleaner;
            this.DataCleaner.RegisterConsumer(this);
            // The input table is fetched once, here. RefreshFormatList, determineSpecTypes and the
            // row count all read it, so it has to be set before the two calls below.
            this.inputData = dataCleaner.GetInputData();
            this.parentFieldFormatMappersList = parentFieldFormatMappersList;
            // The mapper list is still null at this point, so RefreshFormatList stores the newly
            // generated list directly and no output fields are built yet.
            RefreshFormatList();
            initGrid();
        }
        #endregion

        #region properties
        public static bool ExeVerified = true;
        public ITableData InputData
        {
            get { return this.inputData; }
        }
        public IDataCleaner DataCleaner
        {
            get { return this.dataCleaner; }
            set 
            {
                // The consumer is registered again only when a different cleaner instance is
                // assigned.
                if (this.dataCleaner != value)
                {
                    this.dataCleaner = value;
                    this.dataCleaner.RegisterConsumer(this);
                }
            }
        }
        public ProjectDocument Project
        {
            get { return this.project; }
        }
        public FieldCollection CommonFields
        {
            get { return this.commonFields; }
            set { this.commonFields = value;}
        }
        public FieldCollection OutputFieldsList
        {
            get { return this.outputFieldsList; }
            set { this.outputFieldsList = value; }
        }
        public FieldCollection ExtraEmptyFields
        {
            get { return this.extraEmptyFields; }
            
        }
        public FieldFormatMappersList FieldFormatMappersList
        {
            get { return this.fieldFormatMappersList; }
            set 
            {
                // Unlike the direct field assignment in RefreshFormatList, this setter regenerates
                // the mappers' fields and then the whole output list.
                this.fieldFormatMappersList = value;
                this.generateFieldsToFormat();
            }
        }
        public DevExpress.XtraGrid.GridControl GridControl
        {
            set { this.gridControl = value; }
            get { return this.gridControl; }
        }
        public GridViewAdapter GridView
        {
            set { this.gridView = value; }
            get { return this.gridView; }
        }
        public int CurrentRecordIndex
        {
            get { return this.currentRecordIndex; }
            set { this.currentRecordIndex = value; }
        }
        #endregion

        #region private section
        /// <summary>
        /// Sets up a grid view over the grid control, makes it the main view and binds a
        /// GridDataSource that wraps this object, so the grid shows the output fields through
        /// GetData.
        /// </summary>
        private void initGrid()
        {
            this.GridView = new GridViewAdapter(this.GridControl);
            ((DevExpress.XtraGrid.Views.Base.ColumnView)this.gridView).ActiveFilter.Changed += new System.EventHandler(this.ActiveFilter_Changed);
            this.GridControl.ViewCollection.Add((DevExpress.XtraGrid.Views.Base.BaseView)this.GridView);
            this.GridControl.MainView = (DevExpress.XtraGrid.Views.Base.BaseView)this.GridView;
            this.GridControl.DataSource = new GridDataSource(this);
        }

        private void ActiveFilter_Changed(System.Object sender, System.EventArgs e)
        {
        }
        #endregion

        #region public section
        public void Refresh()
        {
            // Passing false keeps the mappers' formatted fields that no longer match anything.
            this.Refresh(false);
            // Refreshed from outside the Format tab (fields page, loading): its preview grid is rebuilt when next shown.
            this.DataCleaner.getDataCleanerConfiguration().regExChanged = true;
        }
        /// <summary>
        /// With true, every mapper also drops the formatted fields that are missing from the
        /// columns its word replacements currently report.
        /// </summary>
        public void Refresh(bool removeUnexistingSubFields)
        {
            this.generateOutputFields(removeUnexistingSubFields);
        }
        /// <summary>
        /// Builds a new mapper list from the current input, then reconciles it with the old one by
        /// name. Example: old columns A, B and new columns B, C. B keeps its existing mapper
        /// object, now with InputFieldIndex 0. C gets the new mapper at index 1. A is dropped.
        /// </summary>
        public void RefreshFormatList()
        {
            FieldFormatMappersList tmpList = new FieldFormatMappersList(this.project, 
                                                                        this, 
                                                                        new FieldFormatMappersList.GetInputDataDelegate(this.getInputData), 
                                                                        this.parentFieldFormatMappersList);
            List<FieldFormatMapper> newMappers = new List<FieldFormatMapper>();
            tmpList.GenerateFields();
            if (this.FieldFormatMappersList != null)
            {
                for (int i = 0; i < tmpList.RecordCount; i++)
                {
                    string name = tmpList[i].Name;
                    FieldFormatMapper oldMapper = this.FieldFormatMappersList[name];
                    FieldFormatMapper tmpMapper = null;
                    if (oldMapper == null)
                    {
                        tmpMapper = tmpList[i];

                    }
                    else
                    {
                        tmpMapper = oldMapper;
                        // A reused mapper may now sit at a different position, so its index is
                        // reset to match the new column order.
                        tmpMapper.InputFieldIndex = i;
                    }
                    newMappers.Add(tmpMapper);
                }
                // The existing list object is cleared and refilled instead of replaced, so
                // anything holding a reference to it sees the new order.
                this.FieldFormatMappersList.Clear();
                for (int i = 0; i < newMappers.Count; i++)
                {
                    this.FieldFormatMappersList.Add(newMappers[i]);
                }
            }
            else
            {
                // On the first call there are no old mappers to keep. The field is set directly,
                // bypassing the property setter, so the output is not rebuilt here.
                this.fieldFormatMappersList = tmpList;
            }
        }
        private void generateFieldsToFormat()
        {
            this.FieldFormatMappersList.GenerateFields();
            this.generateOutputFields(false);
        }
        /// <summary>
        /// "" or null gives "empty", "3D" gives "_3D", and "Name" stays as it is. Only the first
        /// character is tested, so "A3" is unchanged.
        /// </summary>
        public static string ChangeNameForOutputFieldIfNeeded(string name)
        {
            string result = name;
            if (string.IsNullOrEmpty(name))
            {
                result = "empty";
            }
            else if (char.IsDigit(result[0]))
            {
                result = DataFormatter.FieldNameSeparator + result;
            }
            return result;
        }
        /// <summary>
        /// Checks against OutputFieldsList first and CommonFields second. A name changed by the
        /// second check is not checked against the first list again.
        /// </summary>
        private string getNameForOutputField(string name)
        {
            string result = DataFormatter.ChangeNameForOutputFieldIfNeeded(name);
            DataFormatter.CheckNameInFieldsList(this.OutputFieldsList, ref result);
            DataFormatter.CheckNameInFieldsList(this.CommonFields, ref result);
            return result;
        }
        
        /// <summary>
        /// Comparison ignores case. After each "_" is appended, i is set to -1, so the loop
        /// restarts at item 0 and the new name is checked against the whole list. With "city" and
        /// "City_" in the list, "CITY" becomes "CITY__". The loop ends because the name grows
        /// longer on every match.
        /// </summary>
        public static void CheckNameInFieldsList(FieldCollection fieldsList, ref string result)
        {
            for (int i = 0; i < fieldsList.RecordCount; i++)
            {
                if (fieldsList.GetItem(i).Name.ToLower() == result.ToLower())
                {
                    result += "_";
                    i = -1;
                }
            }
        }
        /// <summary>
        /// Wraps the single input table in an array to fit the delegate the mapper list expects.
        /// </summary>
        private ITableData[] getInputData()
        {
            ITableData[] result = { this.inputData };
            return result;
        }
        /// <summary>
        /// Reads the mapper at each input column position, so the mapper list must have at least
        /// ColumnCount entries. A flag is set if any column has that spec type; other spec types
        /// are ignored.
        /// </summary>
        private FormatMapperTypeInfo determineSpecTypes()
        {
            FormatMapperTypeInfo result = new FormatMapperTypeInfo();
            for (int i = 0; i < this.inputData.ColumnCount; i++)
            {
                FieldFormatMapper mapper = this.FieldFormatMappersList[i];
                if (mapper.SpecType == FieldFormatMapper.SpecTypes.Address)
                {
                    result.AddressExists = true;
                }
                else if (mapper.SpecType == FieldFormatMapper.SpecTypes.City)
                {
                    result.CityExists = true;
                }
                else if (mapper.SpecType == FieldFormatMapper.SpecTypes.Company)
                {
                    result.CompanyExists = true;
                }
                else if (mapper.SpecType == FieldFormatMapper.SpecTypes.Country)
                {
                    result.CountryExists = true;
                }
                else if (mapper.SpecType == FieldFormatMapper.SpecTypes.FirstName)
                {
                    result.FirstNameExists = true;
                }
                else if (mapper.SpecType == FieldFormatMapper.SpecTypes.FullName)
                {
                    result.FullNameExists = true;
                }
                else if (mapper.SpecType == FieldFormatMapper.SpecTypes.LastName)
                {
                    result.LastNameExists = true;
                }
                else if (mapper.SpecType == FieldFormatMapper.SpecTypes.State)
                {
                    result.StateExists = true;
                }
                else if (mapper.SpecType == FieldFormatMapper.SpecTypes.Zip)
                {
                    result.ZipExists = true;
                }
            }
            return result;
        }
        /// <summary>
        /// Saves the user-added empty fields before OutputFieldsList is cleared, so they survive a
        /// rebuild.
        /// </summary>
        private FieldCollection getEmptyFields()
        {
            FieldCollection emptyFields = new FieldCollection(); 
            
            for(int i=0; i<this.OutputFieldsList.RecordCount;i++)
            {
                MatchField field = this.OutputFieldsList.GetItem(i); 
                               
                if(field is EmptyExtraField){
                    emptyFields.Add(field); 
                }
            }
            return emptyFields;
        }
        private void restoreEmptyFields(FieldCollection emptyFields)
        {
            for(int i=0;i<emptyFields.RecordCount;i++){
                MatchField emptyField = emptyFields.GetItem(i); 
                OutputFieldsList.Add(emptyField);
            }
        }
        /// <summary>
        /// Rebuilds the output list in this order: save the empty fields, reconcile the mappers,
        /// snapshot the old list, clear both lists, add one field per visible column plus its
        /// sub-fields, append the common fields, link address parts, add calculated fields, put the
        /// empty fields back, then apply the layout.
        /// </summary>
        private void generateOutputFields(bool removeUnexistingSubFields)
        {
            FieldCollection emptyFields = getEmptyFields();
            // This runs first so that mapper i below belongs to input column i.
            this.RefreshFormatList();
            // The previous list's table is taken before the clear and passed to ApplyLayout at the
            // end, together with the spec types.
            DataTable dataTable = this.OutputFieldsList.ToDataTable();
            this.OutputFieldsList.Clear();
            this.CommonFields.Clear();
            FormatMapperTypeInfo foundSpecTypes = this.determineSpecTypes();
            bool globalFormattingDone = false;
            AddressField addressField = null;
            ZipCodeField zipField = null;
            StateField stateField = null;
            for (int i = 0; i < this.inputData.ColumnCount; i++)
            {
                FieldFormatMapper mapper = this.FieldFormatMappersList[i];
                bool visible = true;
                // A mapper with no formatted fields stays visible. Otherwise the column is hidden
                // when its first field is a RegExField, unless the mapper uses the parent mapper.
                if (mapper.RecordCount > 0)
                {
                    visible = !(mapper[0] is RegExField) || mapper.UseParentMapper;
                }
                if (visible)
                {
                    CommonField commonField;
                    // With exactly one formatted field, that field is the output column itself. A
                    // StringFormattedField is the exception: it is replaced by a CommonField over
                    // the whole mapper, named after the input column and typed from it.
                    if (mapper.RecordCount == 1)
                    {
                        commonField = mapper[0];
                        if (mapper[0] is StringFormattedField)
                        {
                            commonField = new CommonField(mapper);
                            commonField.InputData = this.inputData;
                            commonField.Name = this.getNameForOutputField(this.inputData.GetColumnName(i));
                            commonField.SetValueType(DocumentWriter.GetColumnType(this.inputData, i));
                        }
                        else if (commonField is AddressField)
                        {
                            // The first AddressField and the first ZipCodeField are kept, but for
                            // StateField the last one found wins.
                            if (addressField == null)
                            {
                                addressField = commonField as AddressField;
                            }
                        }
                        else if (commonField is ZipCodeField)
                        {

                            if (zipField == null)
                            {
                                zipField = commonField as ZipCodeField;
                            }
                        }
                        else if (commonField is StateField)
                        {

                            stateField = commonField as StateField;
                        }
                    }
                    else
                    {
                        // With zero or several formatted fields, the column is a CommonField over
                        // the mapper. Its name is the input column name, made unique, and its type
                        // comes from the input column.
                        commonField = new CommonField(mapper);
                        commonField.InputData = this.inputData;
                        commonField.Name = this.getNameForOutputField(this.inputData.GetColumnName(i));
                        commonField.SetValueType(DocumentWriter.GetColumnType(this.inputData, i));
                    }
                    this.OutputFieldsList.Add(commonField);
                }
                // Sub-fields of the first parent-mapper column go into CommonFields, marked
                // global. Later parent-mapper columns add no sub-fields. Every other mapper's
                // sub-fields go straight after its own column.
                if (mapper.UseParentMapper)
                {
                    if (!globalFormattingDone)
                    {
                        globalFormattingDone = true;
                        this.addSubFields(this.commonFields, mapper, true);
                    }
                }
                else
                {
                    this.addSubFields(this.OutputFieldsList, mapper, false);
                }
                if (removeUnexistingSubFields)
                {
                    Dictionary<string, StringFormattedField> wordReplacements = mapper.WordReplacements.WordsVisualizator.GetExistingColumns(false);
                    mapper.RemoveAllUnusedFormattedFields(wordReplacements);
                }
            }
            // Common fields come after all per-column fields and before calculated fields, so
            // their positions depend on the number of input columns.
            for (int i = 0; i < this.commonFields.RecordCount; i++)
            {
                this.OutputFieldsList.Add(this.commonFields.GetItem(i));
            }

            // Zip and state are linked only when an address field exists. Each one is linked only
            // if it was found.
            if (addressField != null)
            {
                if (zipField != null)
                {
                    addressField.ZipCodeField = zipField;
                }
                if (stateField != null)
                {
                    addressField.StateField = stateField;
                }

            }
            this.CalculatedFieldsManager.AlterOutputFieldsList(this.OutputFieldsList);
            // Empty fields go back at the end, after the calculated fields, whatever their
            // positions were before.
            this.restoreEmptyFields(emptyFields);            
            this.OutputFieldsList.ApplyLayout(dataTable, foundSpecTypes);
        }
        /// <summary>
        /// Only the CommonField children of each valid, named formatted field are added, not the
        /// formatted field itself. A child whose name was never changed takes the formatted field's
        /// name; a renamed child keeps its own. Both are made unique, so three unchanged children
        /// of "Name" become "Name", "Name_" and "Name__" when nothing else clashes.
        /// </summary>
        private void addSubFields(FieldCollection fieldsList, FieldFormatMapper fieldFormatMapper, bool isGlobal)
        {
            for (int i = 0; i < fieldFormatMapper.RecordCount; i++)
            {
                FormattedField formattedFormatField = fieldFormatMapper[i];
                if (formattedFormatField.IsFormatValid)
                {
                    FormattedField subField = null;
                    
                        subField = formattedFormatField;
                        subField.FieldFormatMapper = fieldFormatMapper;
                        subField.InputData = this.inputData;
                        subField.IsGlobal = isGlobal;
                        if (!string.IsNullOrEmpty(subField.Name))
                        {

                            for (int j = 0; j < subField.Count; j++)
                            {
                                CommonField cmnFld = subField[j];
                                if (!cmnFld.IsNameChanged())
                                {
                                    cmnFld.Name = this.getNameForOutputField(subField.Name);
                                }
                                else
                                {
                                   cmnFld.Name = this.getNameForOutputField(cmnFld.Name);
                                }
                                cmnFld.FieldFormatMapper = fieldFormatMapper;
                                fieldsList.Add(cmnFld);
                            }
                        }
                }
            }
        }
        #endregion 

        #region public section

        /// <summary>
        /// The index is only appended to the grid view's name, which keeps names distinct between
        /// data sources.
        /// </summary>
        public void InitGridViewName(int dataSourceIndex)
        {
            this.GridView.Name = "formattingGridView" + dataSourceIndex.ToString();
        }
        /// <summary>
        /// Stops at the first SubFormattedField and returns false for an empty list.
        /// </summary>
        public bool OutputContainsSubfields()
        {
            bool result = false;
            for (int i = 0; i < this.OutputFieldsList.RecordCount; i++)
            {
                if (this.OutputFieldsList.GetItem(i) is SubFormattedField)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns null when there are no mappers. Otherwise the field is tied to the first mapper
        /// and appended last. Because it is an EmptyExtraField, generateOutputFields saves and
        /// restores it.
        /// </summary>
        public EmptyExtraField AddExtraEmptyField()
        {
            EmptyExtraField result = null;
            if (this.FieldFormatMappersList.RecordCount > 0)
            {
                result = new EmptyExtraField();
                result.FieldFormatMapper = this.FieldFormatMappersList[0];
                this.OutputFieldsList.Add(result);
            }
            return result;
        }
        #endregion

        #region ITableData
        /// <summary>
        /// Any column outside 0 to ColumnCount - 1 returns null. Otherwise the output field formats
        /// the value for the given input row.
        /// </summary>
        public object GetData(int rowIndex, int colIndex)
        {
            object result = null;
            if (colIndex != -2 && colIndex >= 0 && colIndex < this.ColumnCount)
            {
                CommonField field = this.OutputFieldsList.GetItem(colIndex) as CommonField;
                result = field.FormatValue(rowIndex);
            }
            return result;
        }
        public void SetData(object obj, int rowIndex, int colIndex)
        {
        }
        /// <summary>
        /// Rows are the input rows, while columns are the output fields, so the two counts come
        /// from different sources.
        /// </summary>
        public int RecordCount
        {
            get { return this.inputData.RecordCount; }
        }
        public int ColumnCount
        {
            get { return this.OutputFieldsList.RecordCount; }
        }

        public string GetColumnName(int colndex)
        {
            return this.OutputFieldsList.GetItem(colndex).Name;
        }
        public MatchField GetField(int colIndex)
        {
            MatchField field = this.OutputFieldsList.GetItem(colIndex);
            return field;
        }
        /// <summary>
        /// Returns the type of the first column whose name matches exactly, case included. Returns
        /// DBNull's type when no column matches.
        /// </summary>
        public System.Type GetColumnDataType(string columnName)
        {
            Type result = typeof(System.DBNull);
            for (int i = 0; i < this.ColumnCount; i++)
            {
                if (this.GetColumnName(i) == columnName)
                {
                    result = this.GetColumnDataType(i);
                    break;
                }
            }
            return result;
        }
        public System.Type GetColumnDataType(int colIndex)
        {
            Type result;
            CommonField field = this.OutputFieldsList.GetItem(colIndex) as CommonField;
            result = field.ValueType;
            return result;
        }
        /// <summary>
        /// Collapses the SubFormattedFields of each parent field into that parent, listed once. The
        /// parent replaces the preceding top field and takes over its spec type, unless that field is
        /// itself a parent: then it is added after it. A run with no preceding field is dropped.
        /// </summary>
        public FieldCollection GetOutputTopFields()
        {
            FieldCollection result =new FieldCollection(); List<MatchField> parents = new List<MatchField>();
            for (int i = 0; i < this.OutputFieldsList.RecordCount; i++)
            {
                MatchField currField = this.OutputFieldsList.GetItem(i);
                if (currField is SubFormattedField)
                {
                    // By parent: a calculated field between sub-fields, or two runs side by side, gave a parent twice or lost one.
                    MatchField parentField = (currField as SubFormattedField).ParentField;
                    if (!parents.Contains(parentField))
                    {
                        // Example: output A, S1(P), S2(P), B gives P, B. P replaces A and takes
                        // A's spec type, and S2 is skipped because P is already listed.
                        int index = result.RecordCount - 1;
                        // Example: A, S(P), S(Q) gives P, Q. The preceding item P is a parent, so
                        // Q is appended instead of replacing it.
                        if (index>=0 && parents.Contains(result.GetItem(index)))
                        {
                            result.Add(parentField);
                        }
                        else if (index>=0)
                        {
                            parentField.SetSpecType(result.GetItem(index).SpecType());
                            result.SetItem(index, parentField); 
                        }
                        parents.Add(parentField);
                    }
                }
                else
                {
                    result.Add(currField);
                }
            }
           
            return result;
        }
        
        #endregion

        #region IFieldsProvider
        /// <summary>
        /// The command text and flag are ignored. Only the cursor is rewound, to just before row 0.
        /// </summary>
        public void ExecuteReader(string cmdText, bool toDetermineFields)
        {
            this.CurrentRecordIndex = -1;
        }
        public int FieldCount
        {
            get { return this.ColumnCount; }
        }
        /// <summary>
        /// Returns the input table's fields, while FieldCount counts the output fields, so the two
        /// can differ.
        /// </summary>
        public FieldCollection Fields
        {
            get { return (this.inputData as IFieldsProvider).Fields; }
        }
        /// <summary>
        /// Formats the given output column at the row the cursor is on.
        /// </summary>
        public object Value(int columnIndex)
        {
            return GetData(this.CurrentRecordIndex, columnIndex);
        }

        public void MarkFieldsForRead()
        {

        }
        /// <summary>
        /// Moves the cursor forward first, then tests it. With 3 rows after ExecuteReader, Read
        /// returns true for rows 0, 1 and 2, and false on the fourth call, when the index equals 3.
        /// </summary>
        public bool Read()
        {
            bool result = true;
            this.CurrentRecordIndex++;
            if (this.CurrentRecordIndex == this.RecordCount)
            {
                result = false;
            }
            return result;
        }
        #endregion
        #region IGridSource
        /// <summary>
        /// The getter returns a constant, and the setter ignores what it is given.
        /// </summary>
        public int DataSourceId
        {
            get
            {
                return -42;
            }
            set
            {
            }
        }
        /// <summary>
        /// Returns an empty name for any id.
        /// </summary>
        public string GetDataSourceName(int dataSourceId)
        {
            return "";
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Only unbinds the grid's data source. The grid control itself is left as it is.
        /// </summary>
        public void Dispose()
        {
            this.GridControl.DataSource = null;
        }
        #endregion
    }

    #region emptyField
    /// <summary>
    /// A placeholder column whose cells are all empty strings. AddExtraEmptyField adds it, and
    /// generateOutputFields carries it over every rebuild.
    /// </summary>
    public class EmptyExtraField : FormattedField
    {
        public EmptyExtraField()
        { }
        /// <summary>
        /// Row and column are ignored, so every cell gives "".
        /// </summary>
        protected override object getFormattedValue(int rowIndex, int colIndex)
        {
            return "";
        }
    }
    #endregion
}
