/*
 * Formats a first-name field and derives sub-fields from it: a Gender sub-field only when the
 * mapper is marked Special, and always a Common Name sub-field. FormatValue returns the formatted
 * input value and, on the same pass, fills each sub-field's Value through getFormattedValue.
 * SyncWithCleaner resets the cleaning options to defaults and then sets the first-name choices.
 */
using System;

namespace cymetix.Data.Format
{
	public class FirstNameField : TypedFormatField
	{
		public static string GenderName { get { return "Gender"; } }
		public static string CommonName { get { return "Common Name"; } }

		/// <summary>
		/// Both stay -1 when the sub-field is absent; for Special off, CommonNameIndex is 0 and
		/// GenderIndex stays -1, for Special on they are 1 and 0.
		/// </summary>
		protected int genderIndex = -1;
		protected int commonNameIndex = -1;

		public FirstNameField(FieldFormatMapper fieldFormatMapper)
			: base(fieldFormatMapper)
		{
			if (fieldFormatMapper.Special)
			{
				GenderIndex = addSubField(fieldFormatMapper, GenderName, typeof(string), FieldFormatMapper.SpecTypes.Gender);
			}
			CommonNameIndex = addSubField(fieldFormatMapper, CommonName, typeof(string), FieldFormatMapper.SpecTypes.CommonName);
		}

		public int GenderIndex
		{
			get { return genderIndex; }
			set { genderIndex = value; }
		}

		public int CommonNameIndex
		{
			get { return commonNameIndex; }
			set { commonNameIndex = value; }
		}

		/// <summary>
		/// Returns the new sub-field's position in the list, which the index properties then store.
		/// </summary>
		protected int addSubField(FieldFormatMapper fieldFormatMapper, string subFieldName, Type simpleFieldType, FieldFormatMapper.SpecTypes predefinedType)
		{
			int retVal = subFormattedFieldList.Count;
			SubFormattedField subField = new SubFormattedField(fieldFormatMapper, this, retVal);
			subField.PredefinedType = predefinedType;
			subField.SimpleFieldType = simpleFieldType;
			subField.Name = subFieldName;
			subFormattedFieldList.Add(subField);
			return retVal;
		}

		public override bool SyncWithCleaner()
		{
			bool retVal = false;
			if (base.SyncWithCleaner() == true)
			{
				// The defaults are applied first so the settings that follow are not wiped.
				CleaningOptions.SetDefault();
				CleaningOptions.SetPrefix(false);
				CleaningOptions.SetRemovePrefix(true);
				CleaningOptions.SetSuffix(true);
				CleaningOptions.SetRemoveSuffix(true);
				CleaningOptions.SetRemoveCredentials(true);
				CleaningOptions.SetRemoveMasterStrings(true);
				CleaningOptions.SetFirstInitial(true);

			}
			return retVal;
		}

		/// <summary>
		/// Without a usable value, or for an unmatched subIndex, the formatted input value is
		/// returned; the Common Name lookup falls back to the original value when it finds nothing.
		/// The value is cast to string, so other types throw.
		/// </summary>
		protected virtual object getFormattedValue(int rowIndex, int colIndex, int subIndex)
		{
			object retVal = base.getFormattedValue(rowIndex, InputFieldIndex);

            object columnValue = base.getFormattedValue(rowIndex, colIndex);

            if (columnValue != null)
            {
                if (columnValue != System.DBNull.Value)
                {
                    if (subIndex == GenderIndex)
                    {
                        retVal = Gender.Get((string)columnValue);
                    }
                    else if (subIndex == CommonNameIndex)
                    {
                        string newName = CommonNames.Get((string)columnValue);
                        retVal = String.IsNullOrEmpty(newName) ? columnValue : newName;
                    }
                }
            }

			return retVal;
		}

		public override object FormatValue(int rowIndex)
		{
			object retVal = base.getFormattedValue(rowIndex, InputFieldIndex);

			for (int i = 0; i < subFormattedFieldList.Count; i++)
			{
				SubFormattedField formattedField = subFormattedFieldList[i];
				formattedField.Value = getFormattedValue(rowIndex, this.InputFieldIndex, i);
			}

			return retVal;
		}
	}
}
