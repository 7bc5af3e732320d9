/*
 * A match field that reads its value from one column of an input table, the column its
 * FieldFormatMapper names. String values pass through the mapper's word replacements before they
 * are returned. FormatValue is the entry point and routes through getFormattedValue, which also
 * alters string output according to the application's verification and licence state. InputData
 * must be set before any value is formatted.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Matching;
using Dialogs;
using App.Grid;
using App.Editors;

namespace cymetix.Data.Format
{
    public class CommonField : MatchField
    {
        private bool isGlobal = false;
        private FieldFormatMapper fieldFormatMapper;
        private ITableData inputData;
        private bool isMerged = false;

        /// <summary>
        /// Whitespace set handed by ref to GetSortedReplacingSteps on every replacement pass.
        /// </summary>
        protected char[] allWhiteSpaces = CharacterSets.DefaultWhitespaces();

        /// <summary>
        /// Read once when the field is created, and returned in place of string values on rows
        /// beyond the trial row limit.
        /// </summary>
        private string trialInfo = ApplicationState.TrialNotice();

        /// <summary>
        /// Leaves the mapper null, so InputFieldIndex, SourceFieldName and string replacement all
        /// need FieldFormatMapper to be set first.
        /// </summary>
        protected CommonField()
        {
        }

        public CommonField(FieldFormatMapper fieldFormatMapper)
        {
            this.fieldFormatMapper = fieldFormatMapper;
            this.SetSpecType(fieldFormatMapper.SpecType);
        }
        public bool IsGlobal
        {
            get
            {
                return isGlobal;
            }
            set
            {
                isGlobal = value;
            }
        }
        public FieldFormatMapper FieldFormatMapper
        {
            get
            {
                return fieldFormatMapper;
            }
            set
            {
                fieldFormatMapper = value;
            }
        }

        public ITableData InputData
        {
            get
            {
                return inputData;
            }
            set
            {
                inputData = value;
            }
        }
        public virtual int InputFieldIndex
        {
            get
            {
                return fieldFormatMapper.InputFieldIndex;
            }
        }
        public string SourceFieldName
        {
            get
            {
                return fieldFormatMapper.Name;
            }
        }
        public bool IsMerged
        {
            get
            {
                return isMerged;
            }
            set
            {
                isMerged = value;
            }
        }

        /// <summary>
        /// Only strings change, and steps with a null Replacement are skipped. Each word is
        /// searched as a whole word in a lowercased copy, and the found index is applied to the
        /// original string, which makes the match case-insensitive. The matched text is cut out
        /// and, unless the step is a deletion, the replacement is inserted at the same index: if
        /// index 0 is found for "st" in "st main" with replacement "street", the result is "street
        /// main". Without MultipleReplacements the loop stops after the first insertion; deletions
        /// never stop it.
        /// </summary>
        protected virtual object replaceWords(object objToReplace)
        {
            object returnObject = objToReplace;
            if (returnObject is string)
            {
                string str = objToReplace as string;

                List<ReplacingStep> steps = fieldFormatMapper.WordReplacements.
                    GetSortedReplacingSteps(str, 3, ref allWhiteSpaces, true);

                for (int i = 0; i < steps.Count; i++)
                {
                    if (steps[i].Replacement != null)
                    {
                        string strToReplace = steps[i].Word;

                        int wordIndex = CharacterSets.FindWholeWord(str.ToLower(), strToReplace.ToLower());
                        if (wordIndex != -1)
                        {
                            // Remove String
                            int lenghtToReplace = strToReplace.Length;

                            str = str.Remove(wordIndex, lenghtToReplace);
                            if (!steps[i].ToDelete)
                            {
                                // Insert String
                                str = str.Insert(wordIndex, steps[i].Replacement);
                                if (!fieldFormatMapper.WordReplacements.MultipleReplacements)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                returnObject = str;
            }
            return returnObject;
        }

        protected virtual object getFormattedValue(int rowIndex, int colIndex)
        {
            return getFormattedValue(rowIndex, colIndex, true);
        }

        /// <summary>
        /// Non-string cells are returned untouched. For strings, word replacing runs first, and the
        /// verification and licence checks may then change the result.
        /// </summary>
        protected virtual object getFormattedValue(int rowIndex, int colIndex,
            bool doReplacing)
		{
			object obj = null;
			obj = InputData.GetData(rowIndex, colIndex);
			if (obj is string)
			{
                if (doReplacing)
                {
                    obj = replaceWords(obj);
                }

				// When the executable is not verified, the seven nested two-step loops append 2 to
				// the 7th power, 128, spaces, followed by a run of dots.
				if (!DataFormatter.ExeVerified)
				{
					StringBuilder stringBuilder = new StringBuilder(obj as string);
					for (int i = 0; i < 2; i++)
					{
						for (int j = 0; j < 2; j++)
						{
							for (int k = 0; k < 2; k++)
							{
								for (int l = 0; l < 2; l++)
								{
									for (int m = 0; m < 2; m++)
									{
										for (int n = 0; n < 2; n++)
										{
											for (int num = 0; num < 2; num++)
											{
												stringBuilder.Append(' ');
											}
										}
									}
								}
							}
						}
					}
					stringBuilder.Append(".................................");
					obj = stringBuilder.ToString();
				}
				else if (!ApplicationState.IsLicensed && !DuplicateFinder.GlobalLock() && (rowIndex > ApplicationState.TrialRowLimit()))
                {
                    // Unlicensed use without the global lock replaces strings on rows past the
                    // trial row limit with the trial notice.
                    obj = trialInfo;
                }
			}
			return obj;
        }
        #region MatchField Members

        /// <summary>
        /// Reads the mapper's input column for the row with word replacing turned on.
        /// </summary>
        public virtual object FormatValue(int rowIndex)
        {
            return getFormattedValue(rowIndex, InputFieldIndex);
        }

        #endregion

    }
}
