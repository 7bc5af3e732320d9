/*
 * Counts, for one address column, how many values are blank and how many yield each part of an
 * address when run through the address field's parser. The constructor registers thirteen named
 * counters in AnalyzedValues, in a fixed order. AnalyzeValue is then called once per row value. It
 * parses each non-blank value with the AddressParser owned by the AddressField, which is the same
 * parser instance that AddressField.FormatValue uses. After the parse, it raises one counter for
 * each parser property that came back non-empty.
 */
namespace cymetix.Data.Format {
    using Matching;

    class AddressAnalyzer: ColumnAnalyzer {
        public readonly AnalyzedValue CityExtracted;
        public readonly AnalyzedValue RecipientExtracted;
        public readonly AnalyzedValue ZipCodeExtracted;
        public readonly AnalyzedValue Zip9CodeExtracted;
        public readonly AnalyzedValue StateExtracted;
        public readonly AnalyzedValue StreetExtracted;
        public readonly AnalyzedValue StreetSuffixExtracted;
        public readonly AnalyzedValue StreetNumberExtracted;
        public readonly AnalyzedValue PreDirectionExtracted;
        public readonly AnalyzedValue PostDirectionExtracted;
        public readonly AnalyzedValue PoBoxCompleteExtracted;
        public readonly AnalyzedValue SecondaryAddressUnitExtracted;
        public readonly AnalyzedValue Blank;


        /// <summary>
        /// The column's field seen as an AddressField. Analyzer.CreateColumnAnalyzer builds this
        /// analyzer only for AddressField columns, which is what keeps this reference non-null.
        /// </summary>
        private AddressField addressField;
        public AddressAnalyzer(MatchField field, Analyzer analyzer, ColumnAnalyzer parentColumnAnalyzer) :
            base(field, analyzer, parentColumnAnalyzer) {
            addressField = field as AddressField;

            // Each counter is added to AnalyzedValues right after it is created, so the list order
            // matches the order of these assignments.
            CityExtracted = new AnalyzedValue(this, "City Extracted");
            AnalyzedValues.Add(CityExtracted);

            RecipientExtracted = new AnalyzedValue(this, "Recipient Extracted");
            AnalyzedValues.Add(RecipientExtracted);

            ZipCodeExtracted = new AnalyzedValue(this, "Zip Code Extracted");
            AnalyzedValues.Add(ZipCodeExtracted);

            Zip9CodeExtracted = new AnalyzedValue(this, "Zip+4 Code Extracted");
            AnalyzedValues.Add(Zip9CodeExtracted);

            StateExtracted = new AnalyzedValue(this, "State Extracted");
            AnalyzedValues.Add(StateExtracted);

            StreetExtracted = new AnalyzedValue(this, "Street Extracted");
            AnalyzedValues.Add(StreetExtracted);

            StreetSuffixExtracted = new AnalyzedValue(this, "Street Suffix Extracted");
            AnalyzedValues.Add(StreetSuffixExtracted);

            StreetNumberExtracted = new AnalyzedValue(this, "Street Number Extracted");
            AnalyzedValues.Add(StreetNumberExtracted);

            PreDirectionExtracted = new AnalyzedValue(this, "Pre Direction Extracted");
            AnalyzedValues.Add(PreDirectionExtracted);

            PostDirectionExtracted = new AnalyzedValue(this, "Post Direction Extracted");
            AnalyzedValues.Add(PostDirectionExtracted);

            PoBoxCompleteExtracted = new AnalyzedValue(this, "PO Box Complete Extracted");
            AnalyzedValues.Add(PoBoxCompleteExtracted);

            SecondaryAddressUnitExtracted = new AnalyzedValue(this, "Secondary AddressUnit Extracted");
            AnalyzedValues.Add(SecondaryAddressUnitExtracted);

            Blank = new AnalyzedValue(this, "Blank");
            AnalyzedValues.Add(Blank);
        }


        /// <summary>
        /// The parser keeps the result of the last SetItem, so every getter below reads parts of
        /// this value only; the parse must come first.
        /// </summary>
        public override void AnalyzeValue(object value)
        {
            // The base analysis runs for every value, blank ones included, before the blank check
            // below returns early.
            base.AnalyzeValue(value);

            // A null becomes "" and is counted as Blank. A whitespace-only value such as " " is
            // not empty, so it is still parsed.
            string s = value == null ? "" : value.ToString();
            if (string.IsNullOrEmpty(s))
            {
                this.Blank.Count++;
                return;
            }
            // A single string replaces the parser's current result. Every check below reads that
            // result, so none of them may move above this call.
            addressField.AddressParser.SetItem(s);
            // Each check is independent, so one value can raise several counters at once. A value
            // that parses to nothing raises none of them.
            if (!string.IsNullOrEmpty(addressField.AddressParser.StreetAddress))
            {
                this.CityExtracted.Count++;
            }
            if (!string.IsNullOrEmpty(addressField.AddressParser.getRecepinentName()))
            {
                this.RecipientExtracted.Count++;
            }
            if (!string.IsNullOrEmpty(addressField.AddressParser.ZipPrefix))
            {
                this.ZipCodeExtracted.Count++;
            }
            if (!string.IsNullOrEmpty(addressField.AddressParser.ZipCode))
            {
                this.Zip9CodeExtracted.Count++;
            }
            if (!string.IsNullOrEmpty(addressField.AddressParser.HouseNumber))
            {
                this.StateExtracted.Count++;
            }
            if (!string.IsNullOrEmpty(addressField.AddressParser.Subcategory))
            {
                this.StreetExtracted.Count++;
            }
            if (!string.IsNullOrEmpty(addressField.AddressParser.Prefix))
            {
                this.StreetSuffixExtracted.Count++;
            }
            if (!string.IsNullOrEmpty(addressField.AddressParser.FullName))
            {
                this.StreetNumberExtracted.Count++;
            }
            if (!string.IsNullOrEmpty(addressField.AddressParser.GivenName))
            {
                this.PreDirectionExtracted.Count++;
            }
            if (!string.IsNullOrEmpty(addressField.AddressParser.MiddleName))
            {
                this.PostDirectionExtracted.Count++;
            }
            if (!string.IsNullOrEmpty(addressField.AddressParser.Street))
            {
                this.PoBoxCompleteExtracted.Count++;
            }
            if (!string.IsNullOrEmpty(addressField.AddressParser.NormalizedCode))
            {
                this.SecondaryAddressUnitExtracted.Count++;
            }
        }

    }
}
