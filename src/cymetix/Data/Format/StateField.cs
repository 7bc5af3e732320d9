/*
 * Turns an input value into a state abbreviation with AddressParser.DoStateField and stores it in
 * a single part named "State Abbr." of State spec type. FormatValue fills that part and returns
 * the unparsed input value.
 */
using System;

namespace cymetix.Data.Format
{
    public class StateField:TypedFormatField
    {
        public StateField(FieldFormatMapper fieldFormatMapper)
            :base(fieldFormatMapper)
        {
            SubFormattedField subField = new SubFormattedField(fieldFormatMapper, this, 0);
            subField.SetSpecType(FieldFormatMapper.SpecTypes.State);
            subField.SetValueType(typeof(String));
            subField.Name = "State Abbr.";
            subFormattedFieldList.Add(subField);
        }


        public override bool SyncWithCleaner()
        {
            if (base.SyncWithCleaner())
            {
                CleaningOptions.TrimSpace();
                CleaningOptions.ExtraChars(false);
                CleaningOptions.DeleteLeadingZeroes(false);
                CleaningOptions.ObfuscationChars = "";
                CleaningOptions.CheckSpelling(true);
            }

            return false;
        }

         /// <summary>
         /// Every part gets the same parsed value for the row; a null or DBNull input, or a null
         /// parse result, gives an empty string.
         /// </summary>
         protected virtual object getFormattedValue(int rowIndex, int colIndex, int subIndex)
         {
             object val;

             val = "";

             object firstVal = getFormattedValue(rowIndex, colIndex);

             if (firstVal != null && firstVal != DBNull.Value)
             {
                 val = Analysis.AddressParser.DoStateField(firstVal.ToString());
                 if (val == null)
                 {
                     val = "";
                 }
             }

             return val;
         }


         public override object FormatValue(int rowIndex)
         {
             object firstVal = getFormattedValue(rowIndex, InputFieldIndex);

             for (int i = 0; i < subFormattedFieldList.Count; i++)
             {
                 SubFormattedField subField = subFormattedFieldList[i];
                 subField.Value = getFormattedValue(rowIndex, InputFieldIndex, i);
             }

             return firstVal;
         }
    }
}
