using App.Editors;

namespace cymetix.Data.Format
{
    /// <summary>
    /// A formatted field of a predefined type (address, first name, state, zip): it carries the
    /// name of its mapper, so the mapper finds it again, and the cleaning options it asks of the
    /// cleaner rule of its column.
    /// </summary>
    public class TypedFormatField : FormattedField
    {
        private CleaningOptions cleaningOptions;

        public TypedFormatField(FieldFormatMapper fieldFormatMapper)
            : base(fieldFormatMapper)
        {
            this.Name = fieldFormatMapper.Name;
        }

        protected CleaningOptions CleaningOptions
        {
            get
            {
                if (cleaningOptions == null)
                {
                    cleaningOptions = new CleaningOptions(null);
                }
                return cleaningOptions;
            }
        }

        /// <summary>
        /// Finds the cleaner rule of this field's input column through the head cleaner; true
        /// when there is one, and CleaningOptions then writes to that rule.
        /// </summary>
        public virtual bool SyncWithCleaner()
        {
            bool retVal = false;
            FieldFormatMapper mapper = this.FieldFormatMapper;
            if (mapper != null && mapper.DirectParentList != null && mapper.DirectParentList.DataFormatter != null
                && mapper.DirectParentList.DataFormatter.DataCleaner != null)
            {
                AbstractDataCleaner dc = mapper.DirectParentList.DataFormatter.DataCleaner.GetHeadDataCleaner();
                CleanerRule rule = dc.FilterList.GetRule(mapper.Name);
                if (rule != null)
                {
                    cleaningOptions = new CleaningOptions(rule);
                    retVal = true;
                }
            }
            return retVal;
        }
    }
}
