/*
 * Splits one or more address strings into parts such as house number, street name, street type,
 * directions, zip code and region, and exposes each part as a string property. SetItems or SetItem
 * clears every match field, ParseItems splits the input on commas, normalizes the tokens and hands
 * them to the base analyzer, and AssignFields pulls one match per RecordGroup into the IndexNode
 * fields. ExpectedKinds supplies each token's kind numbers and ProcessQueue registers the kind
 * patterns on the groups; both override the base analyzer. The lookup tables are filled per
 * instance by the constructor, except sharedTerms, which is static and filled only while
 * sharedTerms.A() returns 0.
 */
namespace Analysis {
    /// <summary>
    /// Holds the result of the last parse: each IndexNode field is one matched segment, each head
    /// and tail string is part of the Street, City or Region text, and the public properties read
    /// these fields on every access without caching. Before the first SetItems or SetItem call
    /// every node field is null, so the node-backed properties return UiText.BQ(), while RawInput,
    /// Code and Note return their string fields directly and so give null. A new parse replaces
    /// what the previous one set, except regionHead and regionTail, which are only rewritten at the
    /// very end of AssignFields.
    /// </summary>
    public class AddressParser : NameAnalyzerBase {
        /// <summary>
        /// The caller's PredefinedStringTypes object; the constructor replaces its Records and
        /// calls LoadAll on it, and ExpectedKinds asks it for the keys of each token, adding kind 2
        /// for every UiText.Ge() key.
        /// </summary>
        private App.Grid.PredefinedStringTypes predefinedTypes;
        /// <summary>
        /// Count of input strings from the last SetItems call, or 1 after SetItem; ResetFields
        /// leaves it as it is.
        /// </summary>
        private int itemCount;
        /// <summary>
        /// Segment for the street record: taken from streetGroup in AssignFields, or later by
        /// TryAssignStreet from an index 13 segment whose ParentIndex is 4; StreetAddress returns
        /// its Key.
        /// </summary>
        private global::App.Editors.IndexNode streetNode;
        /// <summary>
        /// Set only by TryAssignDirection, from an index 13 segment at Start 0, and read by
        /// SecondaryText and getRecepinentName; at the end of AssignFields it can be handed over to
        /// houseSuffixNode and passed to RemoveSegment.
        /// </summary>
        private global::App.Editors.IndexNode directionNode;
        /// <summary>
        /// Filled from zipPrefixGroup, or from altZipPrefixGroup when the first yields nothing;
        /// when it stays null, ZipPrefix falls back to the first five characters of ZipCode.
        /// </summary>
        private global::App.Editors.IndexNode zipPrefixNode;
        /// <summary>
        /// Filled from zipCodeGroup, the kind 14, 18, 13 sequence; ZipCode returns its Key with the
        /// UiText.DV() text replaced.
        /// </summary>
        private global::App.Editors.IndexNode zipCodeNode;
        /// <summary>
        /// Filled from houseNumberGroup; RemoveOverlaps passes it by reference to RemoveIfChained
        /// three times, and HouseNumber and Summary both call sharedTerms.a with results derived
        /// from its Key.
        /// </summary>
        private global::App.Editors.IndexNode houseNumberNode;
        /// <summary>
        /// Set only by TryAssignHouseSuffix or, at the end of AssignFields, by taking over
        /// directionNode; Subcategory returns its Key, and while it is null ProcessLinks passes
        /// streetNameNode to A after each pass.
        /// </summary>
        private global::App.Editors.IndexNode houseSuffixNode;
        /// <summary>
        /// Filled from streetTypeGroup (kind 7); Prefix returns streetTypes.a of its Key.
        /// </summary>
        private global::App.Editors.IndexNode streetTypeNode;
        /// <summary>
        /// Filled from streetNameGroup, the only AssignFields search given 6 instead of
        /// int.MaxValue; FullName prefers nameAliases.a of its Key.
        /// </summary>
        private global::App.Editors.IndexNode streetNameNode;
        private global::App.Editors.IndexNode suffixNode;
        /// <summary>
        /// Filled from directionGroup with MatchMode.A, or by TryAssignHouseSuffix from the child
        /// of a suffix segment; GivenName returns directions.a of its Key.
        /// </summary>
        private global::App.Editors.IndexNode preDirectionNode;
        /// <summary>
        /// Filled from directionGroup with MatchMode.a, or by TryAssignHouseSuffix from the parent
        /// of a suffix segment; MiddleName returns directions.a of its Key.
        /// </summary>
        private global::App.Editors.IndexNode postDirectionNode;
        /// <summary>
        /// Filled from primaryLineGroup; its Key is Street, which SplitLastWord cuts into
        /// primaryHead and primaryTail.
        /// </summary>
        private global::App.Editors.IndexNode primaryLineNode;
        /// <summary>
        /// Filled from secondaryLineGroup; its Key is City, which SplitLastWord cuts into
        /// secondaryHead and secondaryTail.
        /// </summary>
        private global::App.Editors.IndexNode secondaryLineNode;
        /// <summary>
        /// Filled from regionGroup with MatchMode.A, and replaced by every success of
        /// TryAssignRegion; its Key is Region, which is split last into regionHead and regionTail.
        /// </summary>
        private global::App.Editors.IndexNode regionNode;
        /// <summary>
        /// The Street text before its last space (returned by RawInput) and the word after it;
        /// ResetFields sets both to UiText.BQ() and SplitLastWord rewrites them in AssignFields.
        /// </summary>
        private string primaryHead;
        private string primaryTail;
        /// <summary>
        /// The City text split the same way; secondaryHead drives Locale, and secondaryTail is Code
        /// and, whenever it has text, also Country.
        /// </summary>
        private string secondaryHead;
        private string secondaryTail;
        /// <summary>
        /// The Region text split at its last space; ResetFields does not touch these two, so
        /// regionHead stays null until the first AssignFields finishes, which is the case
        /// NormalizedCode tests for.
        /// </summary>
        private string regionHead;
        private string regionTail;
        /// <summary>
        /// Set to UiText.mV() only when the zip prefix came from altZipPrefixGroup; when not null
        /// it wins over every other source in Summary.
        /// </summary>
        private string summaryOverride;
        /// <summary>
        /// Filled from summaryGroup (kind 4) in AssignFields; Summary uses its Key when
        /// summaryOverride is null.
        /// </summary>
        private global::App.Editors.IndexNode summaryNode;
        /// <summary>
        /// Builds its own PredefinedStringTypes and chains to the main constructor, so both paths
        /// run the same loading and table setup.
        /// </summary>
        public AddressParser() : this(new App.Grid.PredefinedStringTypes()) {
        }

        /// <summary>
        /// Built with 4; this class only asks it Matches, in ExpectedKinds to add its Rank and in
        /// AssignFields to test the Key of the street match.
        /// </summary>
        private App.Core.TermTable streetWords = new App.Core.TermTable(4);

        /// <summary>
        /// Built with 5; heads the ExpectedKinds else-if chain, and GivenName and MiddleName both
        /// call its a method.
        /// </summary>
        private App.Core.TermTable directions = new App.Core.TermTable(5);

        /// <summary>
        /// Built with 6; ExpectedKinds tries it only when directions does not match, and
        /// NormalizedCode passes regionHead to its a method.
        /// </summary>
        private App.Core.TermTable regionCodes = new App.Core.TermTable(6);

        /// <summary>
        /// Built with 7; tried after directions and regionCodes in ExpectedKinds, and the table
        /// behind Prefix.
        /// </summary>
        private App.Core.TermTable streetTypes = new App.Core.TermTable(7);

        /// <summary>
        /// Built with 8; filled by LoadOrdinals and AddOrdinalDecade, and in this class consulted
        /// only through Matches in ExpectedKinds.
        /// </summary>
        private App.Core.TermTable ordinals = new App.Core.TermTable(8);

        /// <summary>
        /// Built with 9; the last term table in the ExpectedKinds chain before the keyword sets,
        /// and the alias source for FullName.
        /// </summary>
        private App.Core.TermTable nameAliases = new App.Core.TermTable(9);

        /// <summary>
        /// The three keyword sets, built with 10, 11 and 12, are checked in that order after the
        /// term tables in ExpectedKinds, so a token in more than one set gets only the first set's
        /// Rank.
        /// </summary>
        private ColumnMapping.KeywordSet primaryKeywords = new ColumnMapping.KeywordSet(10);

        private ColumnMapping.KeywordSet secondaryKeywords = new ColumnMapping.KeywordSet(11);

        private ColumnMapping.KeywordSet tertiaryKeywords = new ColumnMapping.KeywordSet(12);

        /// <summary>
        /// Each RecordGroup is built with a record number, and the Try methods use the same
        /// numbers: TryAssignStreet writes 1 into Record.Index and TryAssignRegion writes 11, the
        /// numbers of streetGroup and regionGroup, and ParentIndex and ChildIndex are tested
        /// against 4, 6, 9, 10 and 12.
        /// </summary>
        private App.Grid.RecordGroup streetGroup = new App.Grid.RecordGroup(1);

        private App.Grid.RecordGroup summaryGroup = new App.Grid.RecordGroup(5);

        private App.Grid.RecordGroup zipCodeGroup = new App.Grid.RecordGroup(3);

        private App.Grid.RecordGroup zipPrefixGroup = new App.Grid.RecordGroup(2);

        /// <summary>
        /// Shares number 2 with zipPrefixGroup and fills the same zipPrefixNode; it is searched
        /// only when zipPrefixGroup yields nothing, and a hit here also sets summaryOverride.
        /// </summary>
        private App.Grid.RecordGroup altZipPrefixGroup = new App.Grid.RecordGroup(2);

        /// <summary>
        /// Number 12 is what TryAssignHouseSuffix looks for in ChildIndex and ParentIndex to pick
        /// the pre- and post-direction segments; AssignFields searches this one group for both
        /// direction fields.
        /// </summary>
        private App.Grid.RecordGroup directionGroup = new App.Grid.RecordGroup(12);

        /// <summary>
        /// Number 4 is the ParentIndex that TryAssignStreet requires.
        /// </summary>
        private App.Grid.RecordGroup houseNumberGroup = new App.Grid.RecordGroup(4);

        /// <summary>
        /// Number 6 is one of the two child numbers (with 9) that let TryAssignHouseSuffix look at
        /// a segment.
        /// </summary>
        private App.Grid.RecordGroup primaryLineGroup = new App.Grid.RecordGroup(6);

        private App.Grid.RecordGroup secondaryLineGroup = new App.Grid.RecordGroup(7);

        /// <summary>
        /// Number 9 is tested in TryAssignDirection, TryAssignHouseSuffix and TryAssignRegion.
        /// </summary>
        private App.Grid.RecordGroup streetNameGroup = new App.Grid.RecordGroup(9);

        private App.Grid.RecordGroup regionGroup = new App.Grid.RecordGroup(11);

        /// <summary>
        /// Number 10 is the ParentIndex that makes TryAssignHouseSuffix take a segment without
        /// setting either direction field.
        /// </summary>
        private App.Grid.RecordGroup streetTypeGroup = new App.Grid.RecordGroup(10);

        public AddressParser(App.Grid.PredefinedStringTypes types) {
            predefinedTypes = types;
            // Replaces the Records of the passed object, so an object shared with other code sees
            // the new collection there too; LoadAll is called only after the replacement.
            predefinedTypes.Records = new global::App.Editors.MappingCollection(predefinedTypes);
            predefinedTypes.LoadAll();
            // Runs after every field initializer: C# runs initializers in the constructor that
            // does not chain with this(...), before its body, so each table exists when its Load
            // method fills it.
            this.InitializeTables();
        }

        /// <summary>
        /// Static, so one table serves every instance as well as the static Normalize and
        /// DoStateField; InitializeSharedTerms fills it only while sharedTerms.A() returns 0.
        /// </summary>
        public static App.Core.KindTable sharedTerms = new App.Core.KindTable(3);

        public string StreetAddress {
            get {
                // No street segment gives UiText.BQ(); otherwise the segment's Key is returned as
                // matched.
                if (streetNode == null) {
                    return UiText.BQ();
                }

                return streetNode.Key;
            }
        }

        public string SecondaryText {
            get {
                // Returns the Key of directionNode, the segment TryAssignDirection took at Start
                // 0; getRecepinentName applies a word limit on top of this.
                if (directionNode == null) {
                    return UiText.BQ();
                }

                return directionNode.Key;
            }
        }

        /// <summary>
        /// Uses zipPrefixNode's Key when a prefix was matched; otherwise, if ZipCode differs from
        /// UiText.BQ(), its first five characters, so a zip code match still yields a prefix.
        /// Example: a ZipCode of 123456789 gives 12345.
        /// </summary>
        public string ZipPrefix {
            get {
                string result = UiText.BQ();
                if (zipPrefixNode != null) {
                    result = zipPrefixNode.Key;
                } else if (this.ZipCode != UiText.BQ()) {
                    // Precondition: ZipCode has at least five characters here, or Substring throws
                    // ArgumentOutOfRangeException; ZipCode is evaluated twice, once for the test
                    // and once here.
                    result = this.ZipCode.Substring(0, 5);
                }

                return result;
            }
        }

        /// <summary>
        /// Every occurrence of the UiText.DV() text in the Key is replaced by the UiText.BQ() text;
        /// ZipPrefix's fallback reads this replaced form.
        /// </summary>
        public string ZipCode {
            get {
                if (zipCodeNode == null) {
                    return UiText.BQ();
                }

                return zipCodeNode.Key.Replace(UiText.DV(), UiText.BQ());
            }
        }

        public string HouseNumber {
            get {
                string result = UiText.BQ();
                if (houseNumberNode != null) {
                    // The cast lets the static KindTable be called through TermTable's a with the
                    // house number Key; with no house number segment the result stays UiText.BQ().
                    result = ((App.Core.TermTable)sharedTerms).a(houseNumberNode.Key);
                }

                return result;
            }
        }

        public string Subcategory {
            get {
                string result = UiText.BQ();
                // The Key is returned unchanged; when AssignFields moved directionNode over, this
                // is the leading text that TryAssignDirection found.
                if (houseSuffixNode != null) {
                    result = houseSuffixNode.Key;
                }

                return result;
            }
        }

        public string Prefix {
            get {
                string result = UiText.BQ();
                if (streetTypeNode != null) {
                    // Returns streetTypes.a of the Key; LoadStreetTypes pairs several keys with
                    // one value and usually that value with itself, e.g. VN, VO, Vo and Vn all
                    // pair with Vn.
                    result = streetTypes.a(streetTypeNode.Key);
                }

                return result;
            }
        }

        public string FullName {
            get {
                string result = UiText.BQ();
                if (streetNameNode != null) {
                    // The alias is used only when it is neither null nor empty; otherwise the raw
                    // Key is returned, so a name without an alias still comes through.
                    string alias = nameAliases.a(streetNameNode.Key);
                    if (!string.IsNullOrEmpty(alias)) {
                        result = alias;
                    } else {
                        result = streetNameNode.Key;
                    }
                }

                return result;
            }
        }

        public string Suffix {
            get {
                if (suffixNode == null) {
                    return UiText.BQ();
                }

                return suffixNode.Key;
            }
        }

        public string GivenName {
            get {
                string result = UiText.BQ();
                if (preDirectionNode != null) {
                    // Returns directions.a of the pre-direction Key; MiddleName calls the same
                    // table, so both give the same result for the same Key.
                    result = directions.a(preDirectionNode.Key);
                }

                return result;
            }
        }

        public string MiddleName {
            get {
                string result = UiText.BQ();
                if (postDirectionNode != null) {
                    // Same as GivenName for the post-direction segment; AssignFields searches
                    // directionGroup once for each field, with different MatchMode values.
                    result = directions.a(postDirectionNode.Key);
                }

                return result;
            }
        }

        public string DisplayName {
            get {
                // Joins FullName, GivenName, Subcategory and MiddleName in that order, a space
                // after each part; parts of length 0 are skipped except FullName, and the result
                // always ends with a space. Example: FullName X, GivenName of length 0,
                // Subcategory Y, MiddleName Z gives X Y Z followed by a space.
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                builder.Append(this.FullName);
                // Written even when FullName has no characters, so a missing street name leaves a
                // leading space.
                builder.Append(' ');
                if (GivenName.Length > 0) {
                    builder.Append(GivenName);
                    builder.Append(' ');
                }

                if (this.Subcategory.Length > 0) {
                    builder.Append(this.Subcategory);
                    builder.Append(' ');
                }

                if (this.MiddleName.Length > 0) {
                    builder.Append(this.MiddleName);
                    builder.Append(' ');
                }

                return builder.ToString();
            }
        }

        public string Street {
            get {
                // Key of the primary line segment; AssignFields splits it into primaryHead and
                // primaryTail before RemoveOverlaps runs.
                if (primaryLineNode == null) {
                    return UiText.BQ();
                }

                return primaryLineNode.Key;
            }
        }

        public string City {
            get {
                // Key of the secondary line segment; split into secondaryHead and secondaryTail at
                // the same step as Street.
                if (secondaryLineNode == null) {
                    return UiText.BQ();
                }

                return secondaryLineNode.Key;
            }
        }

        public string Region {
            get {
                // Key of the region segment; AssignFields splits it only after ProcessLinks, which
                // can replace regionNode.
                if (regionNode == null) {
                    return UiText.BQ();
                }

                return regionNode.Key;
            }
        }

        public string RawInput {
            get {
                // Street before its last space, or the whole Street when it has no space after
                // position 0; null before the first parse, because ResetFields has not yet run.
                return primaryHead;
            }
        }

        /// <summary>
        /// secondaryTail takes precedence over primaryTail, and primaryTail is kept only when
        /// secondaryTail is null or empty. Example: primaryTail P with secondaryTail S gives S;
        /// primaryTail P with an empty secondaryTail gives P.
        /// </summary>
        public string Country {
            get {
                string result = UiText.BQ();
                if (!string.IsNullOrEmpty(primaryTail)) {
                    result = primaryTail;
                }

                if (!string.IsNullOrEmpty(secondaryTail)) {
                    result = secondaryTail;
                }

                return result;
            }
        }

        public string Locale {
            get {
                string result = UiText.BQ();
                // secondaryHead wins when it has text; else UiText.Mm() when primaryHead has text;
                // else UiText.BQ().
                if (!string.IsNullOrEmpty(secondaryHead)) {
                    result = secondaryHead;
                } else if (!string.IsNullOrEmpty(primaryHead)) {
                    result = UiText.Mm();
                }

                return result;
            }
        }

        public string Code {
            get {
                // Returns secondaryTail without any test, so it is null before the first parse,
                // unlike Country.
                return secondaryTail;
            }
        }

        public string NormalizedCode {
            get {
                string result = UiText.BQ();
                // regionHead is null only before the first AssignFields finishes, since
                // ResetFields never sets it; after that it always receives a value from
                // SplitLastWord.
                if (regionHead != null) {
                    result = regionCodes.a(regionHead);
                }
                return result;
            }
        }

        public string Note {
            get {
                // The word after Region's last space as cut by SplitLastWord; null before any
                // parse.
                return regionTail;
            }
        }

        public string Summary {
            get {
                // Chooses, in order, summaryOverride, the summary segment's Key, then
                // sharedTerms.a applied to HouseNumber.
                string result = UiText.BQ();
                if (summaryOverride != null) {
                    result = summaryOverride;
                } else if (summaryNode != null) {
                    result = summaryNode.Key;
                } else {
                    // HouseNumber already is sharedTerms.a of the house number Key, so this passes
                    // that result through sharedTerms.a a second time: Key K gives a(a(K)), and
                    // with no house number segment it gives a(UiText.BQ()).
                    result = sharedTerms.a(this.HouseNumber);
                }

                return result;
            }
        }

        /// <summary>
        /// Fills the static table first, then each per-instance table from its own Load method;
        /// each Load method touches only its own table, so their order does not change the result.
        /// </summary>
        private void InitializeTables() {
            InitializeSharedTerms();
            LoadStreetWords();
            this.LoadDirections();
            this.LoadRegionCodes();
            LoadStreetTypes();
            this.LoadOrdinals();
            this.LoadNameAliases();
            this.LoadPrimaryKeywords();
            this.LoadTertiaryKeywords();
            this.LoadSecondaryKeywords();
        }

        /// <summary>
        /// Passes 205 key-value pairs to streetWords.A; the rest of this class only calls Matches
        /// on this table.
        /// </summary>
        private void LoadStreetWords() {
            streetWords.A(UiText.MN(), UiText.Mn());
            streetWords.A(UiText.MO(), UiText.Mo());
            streetWords.A(UiText.MP(), UiText.Mp());
            streetWords.A(UiText.MQ(), UiText.Mq());
            streetWords.A(UiText.MR(), UiText.Mr());
            streetWords.A(UiText.MS(), UiText.Ms());
            streetWords.A(UiText.MT(), UiText.Mt());
            streetWords.A(UiText.MU(), UiText.Mu());
            streetWords.A(UiText.MV(), UiText.Mv());
            streetWords.A(UiText.MW(), UiText.Mw());
            streetWords.A(UiText.MX(), UiText.Mx());
            streetWords.A(UiText.MY(), UiText.My());
            streetWords.A(UiText.MZ(), UiText.Mz());
            streetWords.A(UiText.mA(), UiText.ma());
            streetWords.A(UiText.mB(), UiText.mb());
            streetWords.A(UiText.mC(), UiText.mc());
            streetWords.A(UiText.mD(), UiText.md());
            streetWords.A(UiText.mE(), UiText.me());
            streetWords.A(UiText.mF(), UiText.mf());
            streetWords.A(UiText.mG(), UiText.mg());
            streetWords.A(UiText.mH(), UiText.mh());
            streetWords.A(UiText.mI(), UiText.mi());
            streetWords.A(UiText.mJ(), UiText.mj());
            streetWords.A(UiText.mK(), UiText.mk());
            streetWords.A(UiText.mL(), UiText.ml());
            streetWords.A(UiText.mM(), UiText.mm());
            streetWords.A(UiText.mN(), UiText.mn());
            streetWords.A(UiText.mO(), UiText.mo());
            streetWords.A(UiText.mP(), UiText.mp());
            streetWords.A(UiText.mQ(), UiText.mq());
            streetWords.A(UiText.mR(), UiText.mr());
            streetWords.A(UiText.mS(), UiText.ms());
            streetWords.A(UiText.mT(), UiText.mt());
            streetWords.A(UiText.mU(), UiText.mu());
            streetWords.A(UiText.mV(), UiText.mv());
            streetWords.A(UiText.mW(), UiText.mw());
            streetWords.A(UiText.mX(), UiText.mx());
            streetWords.A(UiText.mY(), UiText.my());
            streetWords.A(UiText.mZ(), UiText.mz());
            streetWords.A(UiText.NA(), UiText.Na());
            streetWords.A(UiText.NB(), UiText.Nb());
            streetWords.A(UiText.NC(), UiText.Nc());
            streetWords.A(UiText.ND(), UiText.Nd());
            streetWords.A(UiText.NE(), UiText.Ne());
            streetWords.A(UiText.NF(), UiText.Nf());
            streetWords.A(UiText.NG(), UiText.Ng());
            streetWords.A(UiText.NH(), UiText.Nh());
            streetWords.A(UiText.NI(), UiText.Ni());
            streetWords.A(UiText.NJ(), UiText.Nj());
            streetWords.A(UiText.NK(), UiText.Nk());
            streetWords.A(UiText.NL(), UiText.Nl());
            streetWords.A(UiText.NM(), UiText.Nm());
            streetWords.A(UiText.NN(), UiText.Nn());
            streetWords.A(UiText.NO(), UiText.No());
            streetWords.A(UiText.NP(), UiText.Np());
            streetWords.A(UiText.NQ(), UiText.Nq());
            streetWords.A(UiText.NR(), UiText.Nr());
            streetWords.A(UiText.NS(), UiText.Ns());
            streetWords.A(UiText.NT(), UiText.Nt());
            streetWords.A(UiText.NU(), UiText.Nu());
            streetWords.A(UiText.NV(), UiText.Nv());
            streetWords.A(UiText.NW(), UiText.Nw());
            streetWords.A(UiText.NX(), UiText.Nx());
            streetWords.A(UiText.NY(), UiText.Ny());
            streetWords.A(UiText.NZ(), UiText.Nz());
            streetWords.A(UiText.nA(), UiText.na());
            streetWords.A(UiText.nB(), UiText.nb());
            streetWords.A(UiText.nC(), UiText.nc());
            streetWords.A(UiText.nD(), UiText.nd());
            streetWords.A(UiText.nE(), UiText.ne());
            streetWords.A(UiText.nF(), UiText.nf());
            streetWords.A(UiText.nG(), UiText.ng());
            streetWords.A(UiText.nH(), UiText.nh());
            streetWords.A(UiText.nI(), UiText.ni());
            streetWords.A(UiText.nJ(), UiText.nj());
            streetWords.A(UiText.nK(), UiText.nk());
            streetWords.A(UiText.nL(), UiText.nl());
            streetWords.A(UiText.nM(), UiText.nm());
            streetWords.A(UiText.nN(), UiText.nn());
            streetWords.A(UiText.nO(), UiText.no());
            streetWords.A(UiText.nP(), UiText.np());
            streetWords.A(UiText.nQ(), UiText.nq());
            streetWords.A(UiText.nR(), UiText.nr());
            streetWords.A(UiText.nS(), UiText.ns());
            streetWords.A(UiText.nT(), UiText.nt());
            streetWords.A(UiText.nU(), UiText.nu());
            streetWords.A(UiText.nV(), UiText.nv());
            streetWords.A(UiText.nW(), UiText.nw());
            streetWords.A(UiText.nX(), UiText.nx());
            streetWords.A(UiText.nY(), UiText.ny());
            streetWords.A(UiText.nZ(), UiText.nz());
            streetWords.A(UiText.OA(), UiText.Oa());
            streetWords.A(UiText.OB(), UiText.Ob());
            streetWords.A(UiText.OC(), UiText.Oc());
            streetWords.A(UiText.OD(), UiText.Od());
            streetWords.A(UiText.OE(), UiText.Oe());
            streetWords.A(UiText.OF(), UiText.Of());
            streetWords.A(UiText.OG(), UiText.Og());
            streetWords.A(UiText.OH(), UiText.Oh());
            streetWords.A(UiText.OI(), UiText.Oi());
            streetWords.A(UiText.OJ(), UiText.Oj());
            streetWords.A(UiText.OK(), UiText.Ok());
            streetWords.A(UiText.OL(), UiText.Ol());
            streetWords.A(UiText.OM(), UiText.Om());
            streetWords.A(UiText.ON(), UiText.On());
            streetWords.A(UiText.OO(), UiText.Oo());
            streetWords.A(UiText.OP(), UiText.Op());
            streetWords.A(UiText.OQ(), UiText.Oq());
            streetWords.A(UiText.OR(), UiText.Or());
            streetWords.A(UiText.OS(), UiText.Os());
            streetWords.A(UiText.OT(), UiText.Ot());
            streetWords.A(UiText.OU(), UiText.Ou());
            streetWords.A(UiText.OV(), UiText.Ov());
            streetWords.A(UiText.OW(), UiText.Ow());
            streetWords.A(UiText.OX(), UiText.Ox());
            streetWords.A(UiText.OY(), UiText.Oy());
            streetWords.A(UiText.OZ(), UiText.Oz());
            streetWords.A(UiText.oA(), UiText.oa());
            streetWords.A(UiText.oB(), UiText.ob());
            streetWords.A(UiText.oC(), UiText.oc());
            streetWords.A(UiText.oD(), UiText.od());
            streetWords.A(UiText.oE(), UiText.oe());
            streetWords.A(UiText.oF(), UiText.of());
            streetWords.A(UiText.oG(), UiText.og());
            streetWords.A(UiText.oH(), UiText.oh());
            streetWords.A(UiText.oI(), UiText.oi());
            streetWords.A(UiText.oJ(), UiText.oj());
            streetWords.A(UiText.oK(), UiText.ok());
            streetWords.A(UiText.oL(), UiText.ol());
            streetWords.A(UiText.oM(), UiText.om());
            streetWords.A(UiText.oN(), UiText.on());
            streetWords.A(UiText.oO(), UiText.oo());
            streetWords.A(UiText.oP(), UiText.op());
            streetWords.A(UiText.oQ(), UiText.oq());
            streetWords.A(UiText.oR(), UiText.@or());
            streetWords.A(UiText.oS(), UiText.os());
            streetWords.A(UiText.oT(), UiText.ot());
            streetWords.A(UiText.oU(), UiText.ou());
            streetWords.A(UiText.oV(), UiText.ov());
            streetWords.A(UiText.oW(), UiText.ow());
            streetWords.A(UiText.oX(), UiText.ox());
            streetWords.A(UiText.oY(), UiText.oy());
            streetWords.A(UiText.oZ(), UiText.oz());
            streetWords.A(UiText.PA(), UiText.Pa());
            streetWords.A(UiText.PB(), UiText.Pb());
            streetWords.A(UiText.PC(), UiText.Pc());
            streetWords.A(UiText.PD(), UiText.Pd());
            streetWords.A(UiText.PE(), UiText.Pe());
            streetWords.A(UiText.PF(), UiText.Pf());
            streetWords.A(UiText.PG(), UiText.Pg());
            streetWords.A(UiText.PH(), UiText.Ph());
            streetWords.A(UiText.PI(), UiText.Pi());
            streetWords.A(UiText.PJ(), UiText.Pj());
            streetWords.A(UiText.PK(), UiText.Pk());
            streetWords.A(UiText.PL(), UiText.Pl());
            streetWords.A(UiText.PM(), UiText.Pm());
            streetWords.A(UiText.PN(), UiText.Pn());
            streetWords.A(UiText.PO(), UiText.Po());
            streetWords.A(UiText.PP(), UiText.Pp());
            streetWords.A(UiText.PQ(), UiText.Pq());
            streetWords.A(UiText.PR(), UiText.Pr());
            streetWords.A(UiText.PS(), UiText.Ps());
            streetWords.A(UiText.PT(), UiText.Pt());
            streetWords.A(UiText.PU(), UiText.Pu());
            streetWords.A(UiText.PV(), UiText.Pv());
            streetWords.A(UiText.PW(), UiText.Pw());
            streetWords.A(UiText.PX(), UiText.Px());
            streetWords.A(UiText.PY(), UiText.Py());
            streetWords.A(UiText.PZ(), UiText.Pz());
            streetWords.A(UiText.pA(), UiText.pa());
            streetWords.A(UiText.pB(), UiText.pb());
            streetWords.A(UiText.pC(), UiText.pc());
            streetWords.A(UiText.pD(), UiText.pd());
            streetWords.A(UiText.pE(), UiText.pe());
            streetWords.A(UiText.pF(), UiText.pf());
            streetWords.A(UiText.pG(), UiText.pg());
            streetWords.A(UiText.pH(), UiText.ph());
            streetWords.A(UiText.pI(), UiText.pi());
            streetWords.A(UiText.pJ(), UiText.pj());
            streetWords.A(UiText.pK(), UiText.pk());
            streetWords.A(UiText.pL(), UiText.pl());
            streetWords.A(UiText.pM(), UiText.pm());
            streetWords.A(UiText.pN(), UiText.pn());
            streetWords.A(UiText.pO(), UiText.po());
            streetWords.A(UiText.pP(), UiText.pp());
            streetWords.A(UiText.pQ(), UiText.pq());
            streetWords.A(UiText.pR(), UiText.pr());
            streetWords.A(UiText.pS(), UiText.ps());
            streetWords.A(UiText.pT(), UiText.pt());
            streetWords.A(UiText.pU(), UiText.pu());
            streetWords.A(UiText.pV(), UiText.pv());
            streetWords.A(UiText.pW(), UiText.pw());
            streetWords.A(UiText.pX(), UiText.px());
            streetWords.A(UiText.pY(), UiText.py());
            streetWords.A(UiText.pZ(), UiText.pz());
            streetWords.A(UiText.QA(), UiText.Qa());
            streetWords.A(UiText.QB(), UiText.Qb());
            streetWords.A(UiText.QC(), UiText.Qc());
            streetWords.A(UiText.QD(), UiText.Qd());
            streetWords.A(UiText.QE(), UiText.Qe());
            streetWords.A(UiText.QF(), UiText.Qf());
            streetWords.A(UiText.QG(), UiText.Qg());
            streetWords.A(UiText.QH(), UiText.Qh());
            streetWords.A(UiText.QI(), UiText.Qi());
            streetWords.A(UiText.QJ(), UiText.Qj());
        }

        /// <summary>
        /// Fills the static sharedTerms with key, value and category triples; category is
        /// reassigned between runs of entries, so each entry carries the most recent category, and
        /// the nine runs use Qb, mV, rd, rI, nX, Tk, TQ, Ug and MY. Both the constructor and
        /// Normalize call it.
        /// </summary>
        private static void InitializeSharedTerms() {
            // Unless sharedTerms.A() returns 0, nothing below runs.
            if (sharedTerms.A() == 0) {
                string category = UiText.Qb();
                sharedTerms.A(UiText.QK(), UiText.Qk(), category);
                sharedTerms.A(UiText.QL(), UiText.Ql(), category);
                sharedTerms.A(UiText.QM(), UiText.Qm(), category);
                sharedTerms.A(UiText.QN(), UiText.Qn(), category);
                sharedTerms.A(UiText.QO(), UiText.Qo(), category);
                sharedTerms.A(UiText.QP(), UiText.Qp(), category);
                sharedTerms.A(UiText.QQ(), UiText.Qq(), category);
                sharedTerms.A(UiText.QR(), UiText.Qr(), category);
                sharedTerms.A(UiText.QS(), UiText.Qs(), category);
                sharedTerms.A(UiText.QT(), UiText.Qt(), category);
                sharedTerms.A(UiText.QU(), UiText.Qu(), category);
                sharedTerms.A(UiText.QV(), UiText.Qv(), category);
                sharedTerms.A(UiText.QW(), UiText.Qw(), category);
                sharedTerms.A(UiText.QX(), UiText.Qx(), category);
                sharedTerms.A(UiText.QY(), UiText.Qy(), category);
                sharedTerms.A(UiText.QZ(), UiText.Qz(), category);
                sharedTerms.A(UiText.qA(), UiText.qa(), category);
                sharedTerms.A(UiText.qB(), UiText.qb(), category);
                sharedTerms.A(UiText.qC(), UiText.qc(), category);
                sharedTerms.A(UiText.qD(), UiText.qd(), category);
                sharedTerms.A(UiText.qE(), UiText.qe(), category);
                sharedTerms.A(UiText.qF(), UiText.qf(), category);
                sharedTerms.A(UiText.qG(), UiText.qg(), category);
                sharedTerms.A(UiText.qH(), UiText.qh(), category);
                sharedTerms.A(UiText.qI(), UiText.qi(), category);
                sharedTerms.A(UiText.qJ(), UiText.qj(), category);
                sharedTerms.A(UiText.qK(), UiText.qk(), category);
                sharedTerms.A(UiText.qL(), UiText.ql(), category);
                sharedTerms.A(UiText.qM(), UiText.qm(), category);
                sharedTerms.A(UiText.qN(), UiText.qn(), category);
                sharedTerms.A(UiText.qO(), UiText.qo(), category);
                sharedTerms.A(UiText.qP(), UiText.qp(), category);
                sharedTerms.A(UiText.qQ(), UiText.qq(), category);
                sharedTerms.A(UiText.qR(), UiText.qr(), category);
                sharedTerms.A(UiText.qS(), UiText.qs(), category);
                sharedTerms.A(UiText.qT(), UiText.qt(), category);
                sharedTerms.A(UiText.qU(), UiText.qu(), category);
                sharedTerms.A(UiText.qV(), UiText.qv(), category);
                sharedTerms.A(UiText.qW(), UiText.qw(), category);
                sharedTerms.A(UiText.qX(), UiText.qx(), category);
                sharedTerms.A(UiText.qY(), UiText.qy(), category);
                sharedTerms.A(UiText.qZ(), UiText.Bm(), category);
                sharedTerms.A(UiText.qz(), UiText.RA(), category);
                sharedTerms.A(UiText.Ra(), UiText.RB(), category);
                sharedTerms.A(UiText.Rb(), UiText.RC(), category);
                sharedTerms.A(UiText.Rc(), UiText.RD(), category);
                sharedTerms.A(UiText.Rd(), UiText.RE(), category);
                sharedTerms.A(UiText.Re(), UiText.RF(), category);
                sharedTerms.A(UiText.Rf(), UiText.RG(), category);
                sharedTerms.A(UiText.Rg(), UiText.RH(), category);
                sharedTerms.A(UiText.Rh(), UiText.RI(), category);
                sharedTerms.A(UiText.Ri(), UiText.RJ(), category);
                sharedTerms.A(UiText.Rj(), UiText.RK(), category);
                sharedTerms.A(UiText.Rk(), UiText.RL(), category);
                sharedTerms.A(UiText.Rl(), UiText.RM(), category);
                sharedTerms.A(UiText.Rm(), UiText.RN(), category);
                sharedTerms.A(UiText.Rn(), UiText.RO(), category);
                sharedTerms.A(UiText.Ro(), UiText.RP(), category);
                sharedTerms.A(UiText.Rp(), UiText.RQ(), category);
                // From here on entries carry UiText.mV(), the same value AssignFields stores in
                // summaryOverride for an altZipPrefixGroup match.
                category = UiText.mV();
                sharedTerms.A(UiText.Rq(), UiText.RR(), category);
                sharedTerms.A(UiText.Rr(), UiText.RS(), category);
                sharedTerms.A(UiText.Rs(), UiText.RT(), category);
                sharedTerms.A(UiText.Rt(), UiText.RU(), category);
                sharedTerms.A(UiText.Ru(), UiText.RV(), category);
                sharedTerms.A(UiText.Rv(), UiText.RW(), category);
                sharedTerms.A(UiText.Rw(), UiText.RX(), category);
                sharedTerms.A(UiText.Rx(), UiText.RY(), category);
                sharedTerms.A(UiText.Ry(), UiText.RZ(), category);
                sharedTerms.A(UiText.Rz(), UiText.rA(), category);
                sharedTerms.A(UiText.ra(), UiText.rB(), category);
                sharedTerms.A(UiText.rb(), UiText.rC(), category);
                sharedTerms.A(UiText.rc(), UiText.rD(), category);
                category = UiText.rd();
                sharedTerms.A(UiText.rE(), UiText.re(), category);
                sharedTerms.A(UiText.rF(), UiText.rf(), category);
                sharedTerms.A(UiText.rG(), UiText.rg(), category);
                sharedTerms.A(UiText.rH(), UiText.rh(), category);
                category = UiText.rI();
                sharedTerms.A(UiText.ri(), UiText.rJ(), category);
                sharedTerms.A(UiText.rj(), UiText.rK(), category);
                sharedTerms.A(UiText.pa(), UiText.rk(), category);
                sharedTerms.A(UiText.rL(), UiText.rl(), category);
                sharedTerms.A(UiText.rM(), UiText.rm(), category);
                sharedTerms.A(UiText.rN(), UiText.rn(), category);
                sharedTerms.A(UiText.rO(), UiText.ro(), category);
                sharedTerms.A(UiText.rP(), UiText.rp(), category);
                sharedTerms.A(UiText.rQ(), UiText.rq(), category);
                sharedTerms.A(UiText.rR(), UiText.rr(), category);
                sharedTerms.A(UiText.rS(), UiText.rs(), category);
                sharedTerms.A(UiText.rT(), UiText.rt(), category);
                sharedTerms.A(UiText.rU(), UiText.ru(), category);
                sharedTerms.A(UiText.rV(), UiText.rv(), category);
                sharedTerms.A(UiText.rW(), UiText.rw(), category);
                sharedTerms.A(UiText.rX(), UiText.rx(), category);
                sharedTerms.A(UiText.rY(), UiText.ry(), category);
                sharedTerms.A(UiText.rZ(), UiText.rz(), category);
                sharedTerms.A(UiText.SA(), UiText.Sa(), category);
                sharedTerms.A(UiText.SB(), UiText.Sb(), category);
                sharedTerms.A(UiText.SC(), UiText.Sc(), category);
                sharedTerms.A(UiText.SD(), UiText.Sd(), category);
                sharedTerms.A(UiText.SE(), UiText.Se(), category);
                sharedTerms.A(UiText.SF(), UiText.Sf(), category);
                sharedTerms.A(UiText.SG(), UiText.Sg(), category);
                sharedTerms.A(UiText.SH(), UiText.Sh(), category);
                sharedTerms.A(UiText.SI(), UiText.Si(), category);
                sharedTerms.A(UiText.SJ(), UiText.Sj(), category);
                sharedTerms.A(UiText.SK(), UiText.Sk(), category);
                sharedTerms.A(UiText.SL(), UiText.Sl(), category);
                sharedTerms.A(UiText.Oi(), UiText.SM(), category);
                sharedTerms.A(UiText.Sm(), UiText.SN(), category);
                sharedTerms.A(UiText.Sn(), UiText.SO(), category);
                sharedTerms.A(UiText.So(), UiText.SP(), category);
                sharedTerms.A(UiText.Sp(), UiText.SQ(), category);
                sharedTerms.A(UiText.Sq(), UiText.SR(), category);
                sharedTerms.A(UiText.nt(), UiText.Sr(), category);
                sharedTerms.A(UiText.SS(), UiText.Ss(), category);
                sharedTerms.A(UiText.ST(), UiText.St(), category);
                sharedTerms.A(UiText.SU(), UiText.Su(), category);
                sharedTerms.A(UiText.SV(), UiText.Sv(), category);
                sharedTerms.A(UiText.SW(), UiText.Sw(), category);
                sharedTerms.A(UiText.SX(), UiText.Sx(), category);
                sharedTerms.A(UiText.SY(), UiText.Sy(), category);
                sharedTerms.A(UiText.SZ(), UiText.Sz(), category);
                sharedTerms.A(UiText.sA(), UiText.sa(), category);
                sharedTerms.A(UiText.sB(), UiText.sb(), category);
                sharedTerms.A(UiText.mu(), UiText.sC(), category);
                sharedTerms.A(UiText.sc(), UiText.sD(), category);
                sharedTerms.A(UiText.sd(), UiText.sE(), category);
                sharedTerms.A(UiText.se(), UiText.sF(), category);
                sharedTerms.A(UiText.sf(), UiText.sG(), category);
                sharedTerms.A(UiText.sg(), UiText.sH(), category);
                sharedTerms.A(UiText.sh(), UiText.sI(), category);
                sharedTerms.A(UiText.si(), UiText.sJ(), category);
                sharedTerms.A(UiText.sj(), UiText.sK(), category);
                category = UiText.nX();
                sharedTerms.A(UiText.sk(), UiText.sL(), category);
                sharedTerms.A(UiText.sl(), UiText.sM(), category);
                sharedTerms.A(UiText.sm(), UiText.sN(), category);
                sharedTerms.A(UiText.sn(), UiText.sO(), category);
                sharedTerms.A(UiText.so(), UiText.sP(), category);
                sharedTerms.A(UiText.sp(), UiText.sQ(), category);
                sharedTerms.A(UiText.sq(), UiText.sR(), category);
                sharedTerms.A(UiText.sr(), UiText.sS(), category);
                sharedTerms.A(UiText.ss(), UiText.sT(), category);
                sharedTerms.A(UiText.st(), UiText.sU(), category);
                sharedTerms.A(UiText.su(), UiText.sV(), category);
                sharedTerms.A(UiText.sv(), UiText.sW(), category);
                sharedTerms.A(UiText.sw(), UiText.sX(), category);
                sharedTerms.A(UiText.sx(), UiText.sY(), category);
                sharedTerms.A(UiText.sy(), UiText.sZ(), category);
                sharedTerms.A(UiText.sz(), UiText.TA(), category);
                sharedTerms.A(UiText.Ta(), UiText.TB(), category);
                sharedTerms.A(UiText.Tb(), UiText.TC(), category);
                sharedTerms.A(UiText.Tc(), UiText.TD(), category);
                sharedTerms.A(UiText.Td(), UiText.TE(), category);
                sharedTerms.A(UiText.Te(), UiText.TF(), category);
                sharedTerms.A(UiText.Tf(), UiText.TG(), category);
                sharedTerms.A(UiText.Tg(), UiText.TH(), category);
                sharedTerms.A(UiText.Th(), UiText.TI(), category);
                sharedTerms.A(UiText.Ti(), UiText.TJ(), category);
                sharedTerms.A(UiText.Tj(), UiText.TK(), category);
                category = UiText.Tk();
                sharedTerms.A(UiText.TL(), UiText.Tl(), category);
                sharedTerms.A(UiText.TM(), UiText.Tm(), category);
                sharedTerms.A(UiText.TN(), UiText.Tn(), category);
                sharedTerms.A(UiText.TO(), UiText.To(), category);
                sharedTerms.A(UiText.Mv(), UiText.TP(), category);
                sharedTerms.A(UiText.Mt(), UiText.Tp(), category);
                category = UiText.TQ();
                sharedTerms.A(UiText.Tq(), UiText.TR(), category);
                sharedTerms.A(UiText.Tr(), UiText.TS(), category);
                sharedTerms.A(UiText.mc(), UiText.Ts(), category);
                sharedTerms.A(UiText.TT(), UiText.Tt(), category);
                sharedTerms.A(UiText.TU(), UiText.Tu(), category);
                sharedTerms.A(UiText.TV(), UiText.Tv(), category);
                sharedTerms.A(UiText.TW(), UiText.Tw(), category);
                sharedTerms.A(UiText.TX(), UiText.Tx(), category);
                sharedTerms.A(UiText.TY(), UiText.Ty(), category);
                sharedTerms.A(UiText.TZ(), UiText.Tz(), category);
                sharedTerms.A(UiText.tA(), UiText.ta(), category);
                sharedTerms.A(UiText.tB(), UiText.tb(), category);
                sharedTerms.A(UiText.tC(), UiText.tc(), category);
                sharedTerms.A(UiText.tD(), UiText.td(), category);
                sharedTerms.A(UiText.tE(), UiText.te(), category);
                sharedTerms.A(UiText.tF(), UiText.tf(), category);
                sharedTerms.A(UiText.tG(), UiText.tg(), category);
                sharedTerms.A(UiText.tH(), UiText.th(), category);
                sharedTerms.A(UiText.tI(), UiText.ti(), category);
                sharedTerms.A(UiText.tJ(), UiText.tj(), category);
                sharedTerms.A(UiText.tK(), UiText.tk(), category);
                sharedTerms.A(UiText.tL(), UiText.tl(), category);
                sharedTerms.A(UiText.tM(), UiText.tm(), category);
                sharedTerms.A(UiText.tN(), UiText.tn(), category);
                sharedTerms.A(UiText.tO(), UiText.to(), category);
                sharedTerms.A(UiText.tP(), UiText.tp(), category);
                sharedTerms.A(UiText.tQ(), UiText.tq(), category);
                sharedTerms.A(UiText.tR(), UiText.tr(), category);
                sharedTerms.A(UiText.tS(), UiText.ts(), category);
                sharedTerms.A(UiText.tT(), UiText.tt(), category);
                sharedTerms.A(UiText.tU(), UiText.tu(), category);
                sharedTerms.A(UiText.tV(), UiText.tv(), category);
                sharedTerms.A(UiText.tW(), UiText.tw(), category);
                sharedTerms.A(UiText.tX(), UiText.tx(), category);
                sharedTerms.A(UiText.tY(), UiText.ty(), category);
                sharedTerms.A(UiText.tZ(), UiText.tz(), category);
                sharedTerms.A(UiText.UA(), UiText.Ua(), category);
                sharedTerms.A(UiText.Pd(), UiText.UB(), category);
                sharedTerms.A(UiText.Ub(), UiText.UC(), category);
                sharedTerms.A(UiText.Uc(), UiText.UD(), category);
                sharedTerms.A(UiText.Ud(), UiText.UE(), category);
                sharedTerms.A(UiText.Ue(), UiText.UF(), category);
                sharedTerms.A(UiText.Uf(), UiText.UG(), category);
                category = UiText.Ug();
                sharedTerms.A(UiText.UH(), UiText.Uh(), category);
                sharedTerms.A(UiText.UI(), UiText.Ui(), category);
                sharedTerms.A(UiText.ol(), UiText.UJ(), category);
                sharedTerms.A(UiText.Uj(), UiText.UK(), category);
                sharedTerms.A(UiText.Uk(), UiText.UL(), category);
                sharedTerms.A(UiText.Ul(), UiText.UM(), category);
                sharedTerms.A(UiText.Um(), UiText.UN(), category);
                sharedTerms.A(UiText.Un(), UiText.UO(), category);
                sharedTerms.A(UiText.Uo(), UiText.UP(), category);
                sharedTerms.A(UiText.Up(), UiText.UQ(), category);
                sharedTerms.A(UiText.Uq(), UiText.UR(), category);
                sharedTerms.A(UiText.Ur(), UiText.US(), category);
                sharedTerms.A(UiText.Us(), UiText.UT(), category);
                sharedTerms.A(UiText.Ut(), UiText.UU(), category);
                sharedTerms.A(UiText.Uu(), UiText.UV(), category);
                sharedTerms.A(UiText.Uv(), UiText.UW(), category);
                sharedTerms.A(UiText.Nn(), UiText.Uw(), category);
                sharedTerms.A(UiText.UX(), UiText.Ux(), category);
                sharedTerms.A(UiText.UY(), UiText.Uy(), category);
                sharedTerms.A(UiText.UZ(), UiText.Uz(), category);
                category = UiText.MY();
                sharedTerms.A(UiText.uA(), UiText.ua(), category);
                sharedTerms.A(UiText.uB(), UiText.ub(), category);
                sharedTerms.A(UiText.uC(), UiText.uc(), category);
                // This run pairs uD with rB and uh with RN, values that earlier keys in other runs
                // are also paired with.
                sharedTerms.A(UiText.uD(), UiText.rB(), category);
                sharedTerms.A(UiText.ud(), UiText.uE(), category);
                sharedTerms.A(UiText.ue(), UiText.uF(), category);
                sharedTerms.A(UiText.uf(), UiText.uG(), category);
                sharedTerms.A(UiText.ug(), UiText.uH(), category);
                sharedTerms.A(UiText.uh(), UiText.RN(), category);
            }
        }

        /// <summary>
        /// Passes nine key-value pairs; uj and ul are both paired with uK, and GivenName and
        /// MiddleName call directions.a on their segment keys.
        /// </summary>
        private void LoadDirections() {
            directions.A(UiText.uI(), UiText.EL());
            directions.A(UiText.ui(), UiText.uJ());
            directions.A(UiText.uj(), UiText.uK());
            directions.A(UiText.uk(), UiText.uL());
            directions.A(UiText.ul(), UiText.uK());
            directions.A(UiText.uM(), UiText.qp());
            directions.A(UiText.um(), UiText.uN());
            directions.A(UiText.un(), UiText.uO());
            directions.A(UiText.uo(), UiText.uP());
        }

        /// <summary>
        /// Passes 25 pairs; the last pairs UiText.Vm() with itself, the same text NormalizeToken
        /// looks for as its marker.
        /// </summary>
        private void LoadRegionCodes() {
            regionCodes.A(UiText.up(), UiText.uQ());
            regionCodes.A(UiText.uq(), UiText.uR());
            regionCodes.A(UiText.ur(), UiText.uS());
            regionCodes.A(UiText.us(), UiText.uT());
            regionCodes.A(UiText.ut(), UiText.Qv());
            regionCodes.A(UiText.uU(), UiText.uu());
            regionCodes.A(UiText.uV(), UiText.uv());
            regionCodes.A(UiText.uW(), UiText.uw());
            regionCodes.A(UiText.uX(), UiText.ux());
            regionCodes.A(UiText.uY(), UiText.uy());
            regionCodes.A(UiText.uZ(), UiText.uz());
            regionCodes.A(UiText.VA(), UiText.Va());
            regionCodes.A(UiText.VB(), UiText.Vb());
            regionCodes.A(UiText.VC(), UiText.Vc());
            regionCodes.A(UiText.VD(), UiText.Vd());
            regionCodes.A(UiText.VE(), UiText.Ve());
            regionCodes.A(UiText.VF(), UiText.Vf());
            regionCodes.A(UiText.VG(), UiText.Vg());
            regionCodes.A(UiText.cz(), UiText.VH());
            regionCodes.A(UiText.Vh(), UiText.VI());
            regionCodes.A(UiText.Vi(), UiText.VJ());
            regionCodes.A(UiText.Vj(), UiText.VK());
            regionCodes.A(UiText.Vk(), UiText.VL());
            regionCodes.A(UiText.Vl(), UiText.VM());
            regionCodes.A(UiText.Vm(), UiText.Vm());
        }

        /// <summary>
        /// Passes pairs in runs where several keys share one value, and in many runs that value is
        /// also paired with itself as a key, so Prefix can be given either form of a key.
        /// </summary>
        private void LoadStreetTypes() {
            streetTypes.A(UiText.VN(), UiText.Vn());
            streetTypes.A(UiText.VO(), UiText.Vn());
            streetTypes.A(UiText.Vo(), UiText.Vn());
            streetTypes.A(UiText.Vn(), UiText.Vn());
            streetTypes.A(UiText.VP(), UiText.Vp());
            streetTypes.A(UiText.VQ(), UiText.Vp());
            streetTypes.A(UiText.Vq(), UiText.Vp());
            streetTypes.A(UiText.Vp(), UiText.Vp());
            streetTypes.A(UiText.VR(), UiText.VR());
            streetTypes.A(UiText.Vr(), UiText.VR());
            streetTypes.A(UiText.VS(), UiText.Vs());
            streetTypes.A(UiText.Vs(), UiText.Vs());
            streetTypes.A(UiText.VT(), UiText.Vs());
            streetTypes.A(UiText.Vt(), UiText.Vs());
            streetTypes.A(UiText.VU(), UiText.Vs());
            streetTypes.A(UiText.SY(), UiText.Vs());
            streetTypes.A(UiText.Vu(), UiText.Vs());
            streetTypes.A(UiText.VV(), UiText.Vv());
            streetTypes.A(UiText.VW(), UiText.Vv());
            streetTypes.A(UiText.Vw(), UiText.Vw());
            streetTypes.A(UiText.VX(), UiText.Vw());
            streetTypes.A(UiText.Vx(), UiText.VY());
            streetTypes.A(UiText.VY(), UiText.VY());
            streetTypes.A(UiText.Vy(), UiText.Vy());
            streetTypes.A(UiText.VZ(), UiText.Vy());
            streetTypes.A(UiText.Vz(), UiText.Vy());
            streetTypes.A(UiText.vA(), UiText.va());
            streetTypes.A(UiText.mn(), UiText.vB());
            streetTypes.A(UiText.vb(), UiText.vB());
            streetTypes.A(UiText.vC(), UiText.vB());
            streetTypes.A(UiText.vB(), UiText.vB());
            streetTypes.A(UiText.vc(), UiText.vc());
            streetTypes.A(UiText.vD(), UiText.vc());
            streetTypes.A(UiText.vd(), UiText.vc());
            streetTypes.A(UiText.vE(), UiText.vc());
            streetTypes.A(UiText.ve(), UiText.vc());
            streetTypes.A(UiText.vF(), UiText.vF());
            streetTypes.A(UiText.vf(), UiText.vF());
            streetTypes.A(UiText.vG(), UiText.vF());
            streetTypes.A(UiText.vg(), UiText.vH());
            streetTypes.A(UiText.vH(), UiText.vH());
            streetTypes.A(UiText.vh(), UiText.vH());
            streetTypes.A(UiText.sB(), UiText.sB());
            streetTypes.A(UiText.vI(), UiText.sB());
            streetTypes.A(UiText.vi(), UiText.vJ());
            streetTypes.A(UiText.vj(), UiText.vK());
            streetTypes.A(UiText.vk(), UiText.vL());
            streetTypes.A(UiText.vl(), UiText.vl());
            streetTypes.A(UiText.vM(), UiText.vl());
            streetTypes.A(UiText.vm(), UiText.vl());
            streetTypes.A(UiText.vN(), UiText.vl());
            streetTypes.A(UiText.vn(), UiText.vl());
            streetTypes.A(UiText.vO(), UiText.vo());
            streetTypes.A(UiText.vP(), UiText.vo());
            streetTypes.A(UiText.vo(), UiText.vo());
            streetTypes.A(UiText.vp(), UiText.vQ());
            streetTypes.A(UiText.vq(), UiText.vQ());
            streetTypes.A(UiText.vR(), UiText.vQ());
            streetTypes.A(UiText.vQ(), UiText.vQ());
            streetTypes.A(UiText.vr(), UiText.vS());
            streetTypes.A(UiText.vS(), UiText.vS());
            streetTypes.A(UiText.vs(), UiText.vT());
            streetTypes.A(UiText.vt(), UiText.vT());
            streetTypes.A(UiText.vT(), UiText.vT());
            streetTypes.A(UiText.TZ(), UiText.vU());
            streetTypes.A(UiText.vu(), UiText.vU());
            streetTypes.A(UiText.vV(), UiText.vU());
            streetTypes.A(UiText.vv(), UiText.vU());
            streetTypes.A(UiText.vW(), UiText.vU());
            streetTypes.A(UiText.vw(), UiText.vU());
            streetTypes.A(UiText.vX(), UiText.vU());
            streetTypes.A(UiText.vU(), UiText.vU());
            streetTypes.A(UiText.vx(), UiText.vY());
            streetTypes.A(UiText.vy(), UiText.vy());
            streetTypes.A(UiText.vZ(), UiText.vy());
            streetTypes.A(UiText.vz(), UiText.vy());
            streetTypes.A(UiText.WA(), UiText.vy());
            streetTypes.A(UiText.Wa(), UiText.vy());
            streetTypes.A(UiText.WB(), UiText.vy());
            streetTypes.A(UiText.Wb(), UiText.WC());
            streetTypes.A(UiText.Wc(), UiText.Wc());
            streetTypes.A(UiText.WD(), UiText.Wc());
            streetTypes.A(UiText.Wd(), UiText.Wd());
            streetTypes.A(UiText.WE(), UiText.Wd());
            streetTypes.A(UiText.We(), UiText.We());
            streetTypes.A(UiText.WF(), UiText.We());
            streetTypes.A(UiText.Wf(), UiText.Us());
            streetTypes.A(UiText.sl(), UiText.sl());
            streetTypes.A(UiText.WG(), UiText.sl());
            streetTypes.A(UiText.Wg(), UiText.WH());
            streetTypes.A(UiText.WH(), UiText.WH());
            streetTypes.A(UiText.Wh(), UiText.WI());
            streetTypes.A(UiText.WI(), UiText.WI());
            streetTypes.A(UiText.Wi(), UiText.Qr());
            streetTypes.A(UiText.WJ(), UiText.Qr());
            streetTypes.A(UiText.Qr(), UiText.Qr());
            streetTypes.A(UiText.Wj(), UiText.WK());
            streetTypes.A(UiText.WK(), UiText.WK());
            streetTypes.A(UiText.Wk(), UiText.WL());
            streetTypes.A(UiText.WL(), UiText.WL());
            streetTypes.A(UiText.Wl(), UiText.WM());
            streetTypes.A(UiText.Wm(), UiText.WN());
            streetTypes.A(UiText.Wn(), UiText.WN());
            streetTypes.A(UiText.WO(), UiText.WN());
            streetTypes.A(UiText.WN(), UiText.WN());
            streetTypes.A(UiText.Wo(), UiText.WP());
            streetTypes.A(UiText.WP(), UiText.WP());
            streetTypes.A(UiText.Wp(), UiText.WP());
            streetTypes.A(UiText.WQ(), UiText.WP());
            streetTypes.A(UiText.Wq(), UiText.WP());
            streetTypes.A(UiText.WR(), UiText.WP());
            streetTypes.A(UiText.Wr(), UiText.WP());
            streetTypes.A(UiText.WS(), UiText.Ws());
            streetTypes.A(UiText.WT(), UiText.Wt());
            streetTypes.A(UiText.WU(), UiText.Wt());
            streetTypes.A(UiText.Wu(), UiText.Wt());
            streetTypes.A(UiText.Wt(), UiText.Wt());
            streetTypes.A(UiText.WV(), UiText.Wv());
            streetTypes.A(UiText.WW(), UiText.Ww());
            streetTypes.A(UiText.WX(), UiText.Wx());
            streetTypes.A(UiText.Wx(), UiText.Wx());
            streetTypes.A(UiText.WY(), UiText.Wy());
            streetTypes.A(UiText.Wy(), UiText.Wy());
            streetTypes.A(UiText.WZ(), UiText.Wz());
            streetTypes.A(UiText.wA(), UiText.Wz());
            streetTypes.A(UiText.Wz(), UiText.Wz());
            streetTypes.A(UiText.wa(), UiText.Wz());
            streetTypes.A(UiText.wB(), UiText.wB());
            streetTypes.A(UiText.wb(), UiText.wB());
            streetTypes.A(UiText.wC(), UiText.wB());
            streetTypes.A(UiText.wc(), UiText.wB());
            streetTypes.A(UiText.wD(), UiText.wd());
            streetTypes.A(UiText.Nw(), UiText.Nw());
            streetTypes.A(UiText.wE(), UiText.Nw());
            streetTypes.A(UiText.we(), UiText.wF());
            streetTypes.A(UiText.wF(), UiText.wF());
            streetTypes.A(UiText.wf(), UiText.wG());
            streetTypes.A(UiText.wg(), UiText.wG());
            streetTypes.A(UiText.wH(), UiText.wG());
            streetTypes.A(UiText.wh(), UiText.wG());
            streetTypes.A(UiText.wI(), UiText.wG());
            streetTypes.A(UiText.wG(), UiText.wG());
            streetTypes.A(UiText.wi(), UiText.wi());
            streetTypes.A(UiText.wJ(), UiText.wi());
            streetTypes.A(UiText.wj(), UiText.wi());
            streetTypes.A(UiText.wK(), UiText.wi());
            streetTypes.A(UiText.wk(), UiText.wL());
            streetTypes.A(UiText.wL(), UiText.wL());
            streetTypes.A(UiText.wl(), UiText.wl());
            streetTypes.A(UiText.wM(), UiText.wm());
            streetTypes.A(UiText.wm(), UiText.wm());
            streetTypes.A(UiText.wN(), UiText.wn());
            streetTypes.A(UiText.wO(), UiText.wn());
            streetTypes.A(UiText.wn(), UiText.wn());
            streetTypes.A(UiText.wo(), UiText.wP());
            streetTypes.A(UiText.wP(), UiText.wP());
            streetTypes.A(UiText.wp(), UiText.wQ());
            streetTypes.A(UiText.wQ(), UiText.wQ());
            streetTypes.A(UiText.wq(), UiText.wR());
            streetTypes.A(UiText.wR(), UiText.wR());
            streetTypes.A(UiText.wr(), UiText.wS());
            streetTypes.A(UiText.wS(), UiText.wS());
            streetTypes.A(UiText.ws(), UiText.wT());
            streetTypes.A(UiText.wT(), UiText.wT());
            streetTypes.A(UiText.wt(), UiText.wU());
            streetTypes.A(UiText.wu(), UiText.wV());
            streetTypes.A(UiText.wv(), UiText.wV());
            streetTypes.A(UiText.wV(), UiText.wV());
            streetTypes.A(UiText.wW(), UiText.ww());
            streetTypes.A(UiText.wX(), UiText.ww());
            streetTypes.A(UiText.ww(), UiText.ww());
            streetTypes.A(UiText.wx(), UiText.wY());
            streetTypes.A(UiText.wy(), UiText.wZ());
            streetTypes.A(UiText.wZ(), UiText.wZ());
            streetTypes.A(UiText.wz(), UiText.XA());
            streetTypes.A(UiText.XA(), UiText.XA());
            streetTypes.A(UiText.Xa(), UiText.XB());
            streetTypes.A(UiText.Xb(), UiText.XB());
            streetTypes.A(UiText.XB(), UiText.XB());
            streetTypes.A(UiText.XC(), UiText.Xc());
            streetTypes.A(UiText.XD(), UiText.Xc());
            streetTypes.A(UiText.Xd(), UiText.Xc());
            streetTypes.A(UiText.XE(), UiText.Xc());
            streetTypes.A(UiText.Xc(), UiText.Xc());
            streetTypes.A(UiText.Xe(), UiText.XF());
            streetTypes.A(UiText.Xf(), UiText.XF());
            streetTypes.A(UiText.XF(), UiText.XF());
            streetTypes.A(UiText.XG(), UiText.XF());
            streetTypes.A(UiText.Xg(), UiText.XF());
            streetTypes.A(UiText.XH(), UiText.Xh());
            streetTypes.A(UiText.Xh(), UiText.Xh());
            streetTypes.A(UiText.XI(), UiText.Xh());
            streetTypes.A(UiText.Xi(), UiText.XJ());
            streetTypes.A(UiText.Xj(), UiText.XJ());
            streetTypes.A(UiText.XK(), UiText.XJ());
            streetTypes.A(UiText.Xk(), UiText.XJ());
            streetTypes.A(UiText.XJ(), UiText.XJ());
            streetTypes.A(UiText.XL(), UiText.Xl());
            streetTypes.A(UiText.Xl(), UiText.Xl());
            streetTypes.A(UiText.XM(), UiText.Xm());
            streetTypes.A(UiText.XN(), UiText.nl());
            streetTypes.A(UiText.nl(), UiText.nl());
            streetTypes.A(UiText.Xn(), UiText.XO());
            streetTypes.A(UiText.Xo(), UiText.XP());
            streetTypes.A(UiText.Xp(), UiText.XP());
            streetTypes.A(UiText.XP(), UiText.XP());
            streetTypes.A(UiText.XQ(), UiText.Xq());
            streetTypes.A(UiText.XR(), UiText.Xr());
            streetTypes.A(UiText.XS(), UiText.Xr());
            streetTypes.A(UiText.Xs(), UiText.Xr());
            streetTypes.A(UiText.Xr(), UiText.Xr());
            streetTypes.A(UiText.XT(), UiText.Xr());
            streetTypes.A(UiText.Xt(), UiText.XU());
            streetTypes.A(UiText.Xu(), UiText.XV());
            streetTypes.A(UiText.Xv(), UiText.XV());
            streetTypes.A(UiText.XV(), UiText.XV());
            streetTypes.A(UiText.XW(), UiText.Xw());
            streetTypes.A(UiText.XX(), UiText.Xw());
            streetTypes.A(UiText.Xx(), UiText.Xw());
            streetTypes.A(UiText.XY(), UiText.Xw());
            streetTypes.A(UiText.Xw(), UiText.Xw());
            streetTypes.A(UiText.Xy(), UiText.XZ());
            streetTypes.A(UiText.Xz(), UiText.XZ());
            streetTypes.A(UiText.xA(), UiText.XZ());
            streetTypes.A(UiText.xa(), UiText.XZ());
            streetTypes.A(UiText.xB(), UiText.XZ());
            streetTypes.A(UiText.XZ(), UiText.XZ());
            streetTypes.A(UiText.xb(), UiText.xC());
            streetTypes.A(UiText.xC(), UiText.xC());
            streetTypes.A(UiText.xc(), UiText.xD());
            streetTypes.A(UiText.xD(), UiText.xD());
            streetTypes.A(UiText.xd(), UiText.xE());
            streetTypes.A(UiText.xe(), UiText.xE());
            streetTypes.A(UiText.xF(), UiText.xE());
            streetTypes.A(UiText.xE(), UiText.xE());
            streetTypes.A(UiText.xf(), UiText.xE());
            streetTypes.A(UiText.xG(), UiText.xg());
            streetTypes.A(UiText.xg(), UiText.xg());
            streetTypes.A(UiText.xH(), UiText.xH());
            streetTypes.A(UiText.xh(), UiText.xH());
            streetTypes.A(UiText.xI(), UiText.xH());
            streetTypes.A(UiText.xi(), UiText.xJ());
            streetTypes.A(UiText.xj(), UiText.xJ());
            streetTypes.A(UiText.xJ(), UiText.xJ());
            streetTypes.A(UiText.xK(), UiText.xK());
            streetTypes.A(UiText.xk(), UiText.xK());
            streetTypes.A(UiText.xL(), UiText.xL());
            streetTypes.A(UiText.xl(), UiText.xL());
            streetTypes.A(UiText.xM(), UiText.xL());
            streetTypes.A(UiText.xm(), UiText.xL());
            streetTypes.A(UiText.xN(), UiText.xL());
            streetTypes.A(UiText.xn(), UiText.xL());
            streetTypes.A(UiText.xO(), UiText.xo());
            streetTypes.A(UiText.xo(), UiText.xo());
            streetTypes.A(UiText.xP(), UiText.xo());
            streetTypes.A(UiText.uw(), UiText.qe());
            streetTypes.A(UiText.qe(), UiText.qe());
            streetTypes.A(UiText.xp(), UiText.xQ());
            streetTypes.A(UiText.xQ(), UiText.xQ());
            streetTypes.A(UiText.xq(), UiText.xq());
            streetTypes.A(UiText.xR(), UiText.xq());
            streetTypes.A(UiText.xr(), UiText.xq());
            streetTypes.A(UiText.xS(), UiText.xS());
            streetTypes.A(UiText.xs(), UiText.xS());
            streetTypes.A(UiText.xT(), UiText.xt());
            streetTypes.A(UiText.xt(), UiText.xt());
            streetTypes.A(UiText.xU(), UiText.tW());
            streetTypes.A(UiText.tW(), UiText.tW());
            streetTypes.A(UiText.xu(), UiText.xu());
            streetTypes.A(UiText.xV(), UiText.xv());
            streetTypes.A(UiText.xv(), UiText.xv());
            streetTypes.A(UiText.xW(), UiText.xv());
            streetTypes.A(UiText.qf(), UiText.xw());
            streetTypes.A(UiText.xX(), UiText.xw());
            streetTypes.A(UiText.xx(), UiText.xw());
            streetTypes.A(UiText.xw(), UiText.xw());
            streetTypes.A(UiText.xY(), UiText.xY());
            streetTypes.A(UiText.xy(), UiText.xY());
            streetTypes.A(UiText.xZ(), UiText.xz());
            streetTypes.A(UiText.YA(), UiText.YA());
            streetTypes.A(UiText.Ya(), UiText.YA());
            streetTypes.A(UiText.YB(), UiText.YB());
            streetTypes.A(UiText.Yb(), UiText.YB());
            streetTypes.A(UiText.YC(), UiText.YC());
            streetTypes.A(UiText.Yc(), UiText.YC());
            streetTypes.A(UiText.YD(), UiText.YD());
            streetTypes.A(UiText.Yd(), UiText.YD());
            streetTypes.A(UiText.YE(), UiText.YD());
            streetTypes.A(UiText.Ye(), UiText.YD());
            streetTypes.A(UiText.YF(), UiText.Yf());
            streetTypes.A(UiText.Yf(), UiText.Yf());
            streetTypes.A(UiText.YG(), UiText.Yf());
            streetTypes.A(UiText.Yg(), UiText.Yg());
            streetTypes.A(UiText.YH(), UiText.Yh());
            streetTypes.A(UiText.Yh(), UiText.Yh());
            streetTypes.A(UiText.YI(), UiText.Yi());
            streetTypes.A(UiText.Yi(), UiText.Yi());
            streetTypes.A(UiText.YJ(), UiText.YJ());
            streetTypes.A(UiText.Yj(), UiText.YJ());
            streetTypes.A(UiText.YK(), UiText.YK());
            streetTypes.A(UiText.Yk(), UiText.YK());
            streetTypes.A(UiText.YL(), UiText.YK());
            streetTypes.A(UiText.Yl(), UiText.Yl());
            streetTypes.A(UiText.YM(), UiText.Ym());
            streetTypes.A(UiText.Ym(), UiText.Ym());
            streetTypes.A(UiText.YN(), UiText.Yn());
            streetTypes.A(UiText.Yn(), UiText.Yn());
            streetTypes.A(UiText.YO(), UiText.Yo());
            streetTypes.A(UiText.YP(), UiText.Yo());
            streetTypes.A(UiText.Yo(), UiText.Yo());
            streetTypes.A(UiText.Yp(), UiText.Yo());
            streetTypes.A(UiText.YQ(), UiText.Yq());
            streetTypes.A(UiText.YR(), UiText.qo());
            streetTypes.A(UiText.Yr(), UiText.qo());
            streetTypes.A(UiText.qo(), UiText.qo());
            streetTypes.A(UiText.YS(), UiText.oo());
            streetTypes.A(UiText.Ys(), UiText.oo());
            streetTypes.A(UiText.YT(), UiText.oo());
            streetTypes.A(UiText.Yt(), UiText.oo());
            streetTypes.A(UiText.YU(), UiText.oo());
            streetTypes.A(UiText.oo(), UiText.oo());
            streetTypes.A(UiText.Yu(), UiText.YV());
            streetTypes.A(UiText.Yv(), UiText.YV());
            streetTypes.A(UiText.YW(), UiText.YW());
            streetTypes.A(UiText.Yw(), UiText.YW());
            streetTypes.A(UiText.YX(), UiText.YX());
            streetTypes.A(UiText.Yx(), UiText.YX());
            streetTypes.A(UiText.YY(), UiText.YX());
            streetTypes.A(UiText.Yy(), UiText.Yy());
            streetTypes.A(UiText.YZ(), UiText.Yy());
            streetTypes.A(UiText.Yz(), UiText.yA());
            streetTypes.A(UiText.ya(), UiText.ya());
            streetTypes.A(UiText.yB(), UiText.ya());
            streetTypes.A(UiText.Pk(), UiText.ya());
            streetTypes.A(UiText.yb(), UiText.ya());
            streetTypes.A(UiText.yC(), UiText.yc());
            streetTypes.A(UiText.yD(), UiText.yc());
            streetTypes.A(UiText.yd(), UiText.yc());
            streetTypes.A(UiText.yc(), UiText.yc());
            streetTypes.A(UiText.yE(), UiText.yc());
            streetTypes.A(UiText.ye(), UiText.yc());
            streetTypes.A(UiText.yF(), UiText.yc());
            streetTypes.A(UiText.yf(), UiText.yf());
            streetTypes.A(UiText.yG(), UiText.yg());
            streetTypes.A(UiText.yH(), UiText.yH());
            streetTypes.A(UiText.yh(), UiText.yH());
            streetTypes.A(UiText.yI(), UiText.yI());
            streetTypes.A(UiText.yi(), UiText.yI());
            streetTypes.A(UiText.yJ(), UiText.yj());
            streetTypes.A(UiText.yK(), UiText.yk());
            streetTypes.A(UiText.yk(), UiText.yk());
            streetTypes.A(UiText.yL(), UiText.yL());
            streetTypes.A(UiText.yl(), UiText.yL());
            streetTypes.A(UiText.yM(), UiText.ym());
            streetTypes.A(UiText.ym(), UiText.ym());
            streetTypes.A(UiText.yN(), UiText.yn());
            streetTypes.A(UiText.yO(), UiText.yn());
            streetTypes.A(UiText.yn(), UiText.yn());
            streetTypes.A(UiText.yo(), UiText.yP());
            streetTypes.A(UiText.yP(), UiText.yP());
            streetTypes.A(UiText.yp(), UiText.yP());
            streetTypes.A(UiText.yQ(), UiText.yq());
            streetTypes.A(UiText.yq(), UiText.yq());
            streetTypes.A(UiText.yR(), UiText.yr());
            streetTypes.A(UiText.yr(), UiText.yr());
            streetTypes.A(UiText.yS(), UiText.ys());
            streetTypes.A(UiText.ys(), UiText.ys());
            streetTypes.A(UiText.yT(), UiText.yt());
            streetTypes.A(UiText.yt(), UiText.yt());
            streetTypes.A(UiText.RD(), UiText.RD());
            streetTypes.A(UiText.yU(), UiText.RD());
            streetTypes.A(UiText.yu(), UiText.RD());
            streetTypes.A(UiText.yV(), UiText.RD());
            streetTypes.A(UiText.UH(), UiText.yv());
            streetTypes.A(UiText.yW(), UiText.yv());
            streetTypes.A(UiText.yw(), UiText.yv());
            streetTypes.A(UiText.yv(), UiText.yv());
            streetTypes.A(UiText.yX(), UiText.yX());
            streetTypes.A(UiText.yx(), UiText.yY());
            streetTypes.A(UiText.yy(), UiText.yY());
            streetTypes.A(UiText.yY(), UiText.yY());
            streetTypes.A(UiText.yZ(), UiText.yY());
            streetTypes.A(UiText.yz(), UiText.ZA());
            streetTypes.A(UiText.ZA(), UiText.ZA());
            streetTypes.A(UiText.Za(), UiText.ZB());
            streetTypes.A(UiText.ZB(), UiText.ZB());
            streetTypes.A(UiText.Zb(), UiText.ZC());
            streetTypes.A(UiText.ZC(), UiText.ZC());
            streetTypes.A(UiText.Zc(), UiText.Zc());
            streetTypes.A(UiText.ZD(), UiText.Zc());
            streetTypes.A(UiText.Zd(), UiText.Zc());
            streetTypes.A(UiText.ZE(), UiText.ZE());
            streetTypes.A(UiText.Ze(), UiText.ZE());
            streetTypes.A(UiText.ZF(), UiText.ZF());
            streetTypes.A(UiText.Zf(), UiText.ZF());
            streetTypes.A(UiText.ZG(), UiText.ZF());
            streetTypes.A(UiText.Zg(), UiText.ZF());
            streetTypes.A(UiText.ZH(), UiText.ZH());
            streetTypes.A(UiText.Zh(), UiText.ZH());
            streetTypes.A(UiText.ZI(), UiText.ZI());
            streetTypes.A(UiText.Zi(), UiText.ZI());
            streetTypes.A(UiText.ZJ(), UiText.Zj());
            streetTypes.A(UiText.ZK(), UiText.ZK());
            streetTypes.A(UiText.Zk(), UiText.Zk());
            streetTypes.A(UiText.ZL(), UiText.ZL());
            streetTypes.A(UiText.Zl(), UiText.Zl());
            streetTypes.A(UiText.ZM(), UiText.Zl());
            streetTypes.A(UiText.Zm(), UiText.Zm());
            streetTypes.A(UiText.ZN(), UiText.Zm());
            streetTypes.A(UiText.Zn(), UiText.ZO());
            streetTypes.A(UiText.Zo(), UiText.ZO());
            streetTypes.A(UiText.ZO(), UiText.ZO());
            streetTypes.A(UiText.ZP(), UiText.Zp());
            streetTypes.A(UiText.ZQ(), UiText.Zp());
            streetTypes.A(UiText.Zp(), UiText.Zp());
            streetTypes.A(UiText.Zq(), UiText.ZR());
            streetTypes.A(UiText.Zr(), UiText.Zr());
            streetTypes.A(UiText.ZS(), UiText.Zr());
            streetTypes.A(UiText.Zs(), UiText.Zr());
            streetTypes.A(UiText.ZT(), UiText.Zr());
            streetTypes.A(UiText.Zt(), UiText.Zt());
            streetTypes.A(UiText.ZU(), UiText.Zt());
            streetTypes.A(UiText.Zu(), UiText.Zt());
            streetTypes.A(UiText.ZV(), UiText.Zt());
            streetTypes.A(UiText.Zv(), UiText.Zv());
            streetTypes.A(UiText.ZW(), UiText.Zv());
            streetTypes.A(UiText.Zw(), UiText.Zw());
            streetTypes.A(UiText.ZX(), UiText.Zw());
            streetTypes.A(UiText.Zx(), UiText.Zw());
            streetTypes.A(UiText.ZY(), UiText.Zw());
            streetTypes.A(UiText.Zy(), UiText.Zw());
            streetTypes.A(UiText.ZZ(), UiText.Zz());
            streetTypes.A(UiText.zA(), UiText.Zz());
            streetTypes.A(UiText.za(), UiText.za());
            streetTypes.A(UiText.zB(), UiText.za());
            streetTypes.A(UiText.zb(), UiText.za());
            streetTypes.A(UiText.zC(), UiText.za());
            streetTypes.A(UiText.zc(), UiText.zc());
            streetTypes.A(UiText.zD(), UiText.zc());
            streetTypes.A(UiText.zd(), UiText.zc());
            streetTypes.A(UiText.zE(), UiText.zc());
            streetTypes.A(UiText.ze(), UiText.zc());
            streetTypes.A(UiText.zF(), UiText.zc());
            streetTypes.A(UiText.zf(), UiText.zc());
            streetTypes.A(UiText.zG(), UiText.zc());
            streetTypes.A(UiText.zg(), UiText.zH());
            streetTypes.A(UiText.zh(), UiText.zH());
            streetTypes.A(UiText.zH(), UiText.zH());
            streetTypes.A(UiText.zI(), UiText.zI());
            streetTypes.A(UiText.zi(), UiText.zI());
            streetTypes.A(UiText.zJ(), UiText.zI());
            streetTypes.A(UiText.zj(), UiText.zI());
            streetTypes.A(UiText.zK(), UiText.rL());
            streetTypes.A(UiText.zk(), UiText.zk());
            streetTypes.A(UiText.zL(), UiText.zk());
            streetTypes.A(UiText.zl(), UiText.zk());
            streetTypes.A(UiText.zM(), UiText.zk());
            streetTypes.A(UiText.zm(), UiText.zm());
            streetTypes.A(UiText.zN(), UiText.zm());
            streetTypes.A(UiText.zn(), UiText.zm());
            streetTypes.A(UiText.zO(), UiText.zo());
            streetTypes.A(UiText.zP(), UiText.zp());
            streetTypes.A(UiText.zQ(), UiText.zp());
            streetTypes.A(UiText.zp(), UiText.zp());
            streetTypes.A(UiText.zq(), UiText.zR());
            streetTypes.A(UiText.zr(), UiText.zR());
            streetTypes.A(UiText.zR(), UiText.zR());
            streetTypes.A(UiText.zS(), UiText.zR());
            streetTypes.A(UiText.zs(), UiText.zR());
            streetTypes.A(UiText.zT(), UiText.zt());
            streetTypes.A(UiText.zt(), UiText.zt());
            streetTypes.A(UiText.zU(), UiText.zu());
            streetTypes.A(UiText.zV(), UiText.zu());
            streetTypes.A(UiText.zv(), UiText.zu());
            streetTypes.A(UiText.zu(), UiText.zu());
            streetTypes.A(UiText.zW(), UiText.zu());
            streetTypes.A(UiText.zw(), UiText.zX());
            streetTypes.A(UiText.zX(), UiText.zX());
            streetTypes.A(UiText.zx(), UiText.zX());
            streetTypes.A(UiText.zY(), UiText.zX());
            streetTypes.A(UiText.zy(), UiText.zX());
            streetTypes.A(UiText.zZ(), UiText.zX());
            streetTypes.A(UiText.zz(), UiText.aAA());
            streetTypes.A(UiText.aAA(), UiText.aAA());
            streetTypes.A(UiText.aAa(), UiText.aAA());
            streetTypes.A(UiText.aAB(), UiText.aAA());
            streetTypes.A(UiText.aAb(), UiText.aAA());
            streetTypes.A(UiText.aAC(), UiText.aAA());
            streetTypes.A(UiText.aAc(), UiText.aAD());
            streetTypes.A(UiText.aAd(), UiText.aAd());
            streetTypes.A(UiText.aAE(), UiText.aAd());
            streetTypes.A(UiText.aAe(), UiText.aAF());
            streetTypes.A(UiText.aAf(), UiText.aAG());
            streetTypes.A(UiText.aAg(), UiText.aAG());
            streetTypes.A(UiText.aAH(), UiText.aAG());
            streetTypes.A(UiText.aAG(), UiText.aAG());
            streetTypes.A(UiText.aAh(), UiText.aAI());
            streetTypes.A(UiText.aAI(), UiText.aAI());
            streetTypes.A(UiText.aAi(), UiText.aAJ());
            streetTypes.A(UiText.aAJ(), UiText.aAJ());
            streetTypes.A(UiText.aAj(), UiText.aAJ());
            streetTypes.A(UiText.aAK(), UiText.aAJ());
            streetTypes.A(UiText.aAk(), UiText.aAL());
            streetTypes.A(UiText.aAL(), UiText.aAL());
            streetTypes.A(UiText.aAl(), UiText.aAM());
            streetTypes.A(UiText.aAM(), UiText.aAM());
            streetTypes.A(UiText.aAm(), UiText.aAN());
            streetTypes.A(UiText.aAn(), UiText.aAN());
            streetTypes.A(UiText.aAO(), UiText.aAN());
            streetTypes.A(UiText.aAo(), UiText.aAN());
            streetTypes.A(UiText.aAP(), UiText.aAN());
            streetTypes.A(UiText.aAN(), UiText.aAN());
            streetTypes.A(UiText.aAp(), UiText.aAQ());
            streetTypes.A(UiText.aAQ(), UiText.aAQ());
            streetTypes.A(UiText.aAq(), UiText.aAR());
            streetTypes.A(UiText.aAR(), UiText.aAR());
            streetTypes.A(UiText.aAr(), UiText.aAr());
            streetTypes.A(UiText.aAS(), UiText.aAr());
            streetTypes.A(UiText.aAs(), UiText.aAr());
            streetTypes.A(UiText.aAT(), UiText.aAr());
            streetTypes.A(UiText.aAt(), UiText.aAr());
            streetTypes.A(UiText.aAU(), UiText.aAU());
            streetTypes.A(UiText.aAu(), UiText.aAU());
            streetTypes.A(UiText.aAV(), UiText.aAV());
            streetTypes.A(UiText.aAv(), UiText.aAv());
            streetTypes.A(UiText.RQ(), UiText.aAv());
            streetTypes.A(UiText.aAW(), UiText.aAW());
            streetTypes.A(UiText.aAw(), UiText.aAX());
            streetTypes.A(UiText.aAx(), UiText.aAY());
            streetTypes.A(UiText.aAY(), UiText.aAY());
        }

        /// <summary>
        /// Passes 19 pairs for one decade: the decade word alone with start, then two sets of nine
        /// prefixed keys with start+1 to start+9, each number followed by UiText.zI() for 1,
        /// UiText.qw() for 2, UiText.ZH() for 3 and UiText.aAy() otherwise.
        /// </summary>
        private void AddOrdinalDecade(int start, string prefix, string word) {
            // With start 20 the value is the text 20 followed by UiText.aAy().
            ordinals.A(word, start.ToString() + UiText.aAy());
            // Example with start 30: prefix plus UiText.aAZ() is paired with 31 followed by
            // UiText.zI().
            ordinals.A(prefix + UiText.aAZ(), (start + 1).ToString() + UiText.zI());
            ordinals.A(prefix + UiText.aAz(), (start + 2).ToString() + UiText.qw());
            ordinals.A(prefix + UiText.aaA(), (start + 3).ToString() + UiText.ZH());
            ordinals.A(prefix + UiText.aaa(), (start + 4).ToString() + UiText.aAy());
            ordinals.A(prefix + UiText.aaB(), (start + 5).ToString() + UiText.aAy());
            ordinals.A(prefix + UiText.aab(), (start + 6).ToString() + UiText.aAy());
            ordinals.A(prefix + UiText.aaC(), (start + 7).ToString() + UiText.aAy());
            ordinals.A(prefix + UiText.aac(), (start + 8).ToString() + UiText.aAy());
            ordinals.A(prefix + UiText.aaD(), (start + 9).ToString() + UiText.aAy());
            // The second set uses other key endings (aad to aah) for the same nine numbers, so two
            // forms of each number share one value.
            ordinals.A(prefix + UiText.aad(), (start + 1).ToString() + UiText.zI());
            ordinals.A(prefix + UiText.aaE(), (start + 2).ToString() + UiText.qw());
            ordinals.A(prefix + UiText.aae(), (start + 3).ToString() + UiText.ZH());
            ordinals.A(prefix + UiText.aaF(), (start + 4).ToString() + UiText.aAy());
            ordinals.A(prefix + UiText.aaf(), (start + 5).ToString() + UiText.aAy());
            ordinals.A(prefix + UiText.aaG(), (start + 6).ToString() + UiText.aAy());
            ordinals.A(prefix + UiText.aag(), (start + 7).ToString() + UiText.aAy());
            ordinals.A(prefix + UiText.aaH(), (start + 8).ToString() + UiText.aAy());
            ordinals.A(prefix + UiText.aah(), (start + 9).ToString() + UiText.aAy());
        }

        /// <summary>
        /// Passes 19 pairs directly, then eight decades from 20 to 90 with 19 pairs each, 171 pairs
        /// in all.
        /// </summary>
        private void LoadOrdinals() {
            ordinals.A(UiText.aaI(), UiText.aai());
            ordinals.A(UiText.aaJ(), UiText.aaj());
            ordinals.A(UiText.aaK(), UiText.aak());
            ordinals.A(UiText.aaL(), UiText.aal());
            ordinals.A(UiText.aaM(), UiText.aam());
            ordinals.A(UiText.aaN(), UiText.aan());
            ordinals.A(UiText.aaO(), UiText.aao());
            ordinals.A(UiText.aaP(), UiText.aap());
            ordinals.A(UiText.aaQ(), UiText.aaq());
            ordinals.A(UiText.aaR(), UiText.aar());
            ordinals.A(UiText.aaS(), UiText.aas());
            ordinals.A(UiText.aaT(), UiText.aat());
            ordinals.A(UiText.aaU(), UiText.aau());
            ordinals.A(UiText.aaV(), UiText.aav());
            ordinals.A(UiText.aaW(), UiText.aaw());
            ordinals.A(UiText.aaX(), UiText.aax());
            ordinals.A(UiText.aaY(), UiText.aay());
            ordinals.A(UiText.aaZ(), UiText.aaz());
            ordinals.A(UiText.aBA(), UiText.aBa());
            // Each decade call supplies its start, the prefix for the numbers after it, and the
            // word for the round number.
            this.AddOrdinalDecade(20, UiText.aBB(), UiText.aBb());
            this.AddOrdinalDecade(30, UiText.aBC(), UiText.aBc());
            this.AddOrdinalDecade(40, UiText.aBD(), UiText.aBd());
            this.AddOrdinalDecade(50, UiText.aBE(), UiText.aBe());
            this.AddOrdinalDecade(60, UiText.aBF(), UiText.aBf());
            this.AddOrdinalDecade(70, UiText.aBG(), UiText.aBg());
            this.AddOrdinalDecade(80, UiText.aBH(), UiText.aBh());
            this.AddOrdinalDecade(90, UiText.aBI(), UiText.aBi());
        }

        /// <summary>
        /// Passes ten pairs; FullName uses nameAliases.a in place of the raw street name whenever
        /// the result has text.
        /// </summary>
        private void LoadNameAliases() {
            nameAliases.A(UiText.aBJ(), UiText.CI());
            nameAliases.A(UiText.aBj(), UiText.Ci());
            nameAliases.A(UiText.aBK(), UiText.CJ());
            nameAliases.A(UiText.aBk(), UiText.Cj());
            nameAliases.A(UiText.aBL(), UiText.CK());
            nameAliases.A(UiText.aBl(), UiText.Ck());
            nameAliases.A(UiText.aBM(), UiText.aBm());
            nameAliases.A(UiText.aBN(), UiText.aBn());
            nameAliases.A(UiText.aBO(), UiText.aBo());
            nameAliases.A(UiText.aBP(), UiText.aBp());
        }

        private void LoadPrimaryKeywords() {
            // Fifteen entries; ExpectedKinds checks this set first of the three.
            primaryKeywords.Add(UiText.aBQ());
            primaryKeywords.Add(UiText.aBq());
            primaryKeywords.Add(UiText.aBR());
            primaryKeywords.Add(UiText.aBr());
            primaryKeywords.Add(UiText.aBS());
            primaryKeywords.Add(UiText.aBs());
            primaryKeywords.Add(UiText.aBT());
            primaryKeywords.Add(UiText.aBt());
            primaryKeywords.Add(UiText.aBU());
            primaryKeywords.Add(UiText.aBu());
            primaryKeywords.Add(UiText.aBV());
            primaryKeywords.Add(UiText.aBv());
            primaryKeywords.Add(UiText.aBW());
            primaryKeywords.Add(UiText.aBw());
            primaryKeywords.Add(UiText.aBX());
        }

        private void LoadSecondaryKeywords() {
            // Two entries, checked after the first keyword set.
            secondaryKeywords.Add(UiText.aBx());
            secondaryKeywords.Add(UiText.aBY());
        }

        private void LoadTertiaryKeywords() {
            // One entry, the last keyword test in the ExpectedKinds chain.
            tertiaryKeywords.Add(UiText.aBy());
        }

        /// <summary>
        /// Fills sharedTerms itself when sharedTerms.A() returns 0, so it works before any
        /// AddressParser is constructed, then returns sharedTerms.a of the term; DoStateField
        /// treats a null result as no match.
        /// </summary>
        public static string Normalize(string term) {
            if (sharedTerms.A() == 0) {
                InitializeSharedTerms();
            }

            string result = ((App.Core.TermTable)sharedTerms).a(term);
            return result;
        }

        /// <summary>
        /// The state or province code in a text (StateField): the whole text if it is a known
        /// state name or code, else the last of its words that is. Null when none is.
        /// </summary>
        public static string DoStateField(string text) {
            // The trimmed whole text is tried first; a null text throws NullReferenceException
            // here.
            string result = Normalize(text.Trim());
            if (result == null) {
                // Splits on space, comma and tab with RemoveEmptyEntries, so a, b gives two words
                // and runs of separators give no empty words.
                string[] words = text.Split(new char[] { ' ', ',', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
                // Walks from the last word back and stops at the first non-null result: for words
                // w1 w2 w3 it tries w3, then w2, then w1.
                for (int i = words.Length - 1; i >= 0 && result == null; i--) {
                    result = Normalize(words[i]);
                }
            }

            return result;
        }

        /// <summary>
        /// int.MaxValue means no limit until setLastTryParseName is called; it belongs to the
        /// instance and ResetFields does not change it.
        /// </summary>
        private int lastTryParseName = int.MaxValue;

        /// <summary>
        /// The most words the leading run of an address may have to be taken as the recipient's
        /// name (AddressField sets 4); a longer run is not reported as a name.
        /// </summary>
        public void setLastTryParseName(int wordCount) {
            lastTryParseName = wordCount;
        }

        /// <summary>
        /// SecondaryText, the unclaimed run before the house number, when it has no more words than
        /// setLastTryParseName allows.
        /// </summary>
        public string getRecepinentName() {
            // End - Start + 1 counts the positions the segment covers: Start 0 and End 2 give 3,
            // which passes a limit of 4 but not of 2.
            if (directionNode == null || directionNode.End - directionNode.Start + 1 > lastTryParseName) {
                return UiText.BQ();
            }

            return this.SecondaryText;
        }

        /// <summary>
        /// Registers the kind patterns: each IntListView is a sequence of kind numbers added to one
        /// RecordGroup, a group with several views has several patterns, and each group is passed
        /// to RuleDispatcher.A once its views are added. The numbers are the keys ExpectedKinds
        /// returns for tokens.
        /// </summary>
        protected override void ProcessQueue() {
            System.Type kindType = typeof(ColumnKind);
            // Summary: one token of kind 4.
            summaryGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 4 }, summaryGroup, kindType));
            RuleDispatcher.A(summaryGroup);
            // Street: one token of kind 2, which ExpectedKinds gives a token when predefinedTypes
            // lists UiText.Ge() among its keys.
            streetGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 2 }, streetGroup, kindType));
            RuleDispatcher.A(streetGroup);
            // Zip prefix: one token of kind 14, a base.B token of five characters.
            zipPrefixGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 14 }, zipPrefixGroup, kindType));
            RuleDispatcher.A(zipPrefixGroup);
            // Alternate zip prefix: two tokens in sequence, kind 21 then kind 22, a
            // letter-digit-letter token followed by a digit-letter-digit token, e.g. A1B then 2C3.
            altZipPrefixGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 21, 22 }, altZipPrefixGroup, kindType));
            RuleDispatcher.A(altZipPrefixGroup);
            // Zip code: kind 14, then kind 18 (the UiText.Em() token), then kind 13, a base.B
            // token of four characters.
            zipCodeGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 14, 18, 13 }, zipCodeGroup, kindType));
            RuleDispatcher.A(zipCodeGroup);
            // Direction: one token of kind 5.
            directionGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 5 }, directionGroup, kindType));
            RuleDispatcher.A(directionGroup);
            // House number: one token of kind 3.
            houseNumberGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 3 }, houseNumberGroup, kindType));
            RuleDispatcher.A(houseNumberGroup);
            // Primary line: kind 10 followed by a kind 15 or 17 token, or kinds 11, 15, 12 and
            // then 15 or 17.
            primaryLineGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 10, 15 }, primaryLineGroup, kindType));
            primaryLineGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 10, 17 }, primaryLineGroup, kindType));
            primaryLineGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 11, 15, 12, 15 }, primaryLineGroup, kindType));
            primaryLineGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 11, 15, 12, 17 }, primaryLineGroup, kindType));
            RuleDispatcher.A(primaryLineGroup);
            // Secondary line: kind 12 followed by kind 15 or 17.
            secondaryLineGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 12, 15 }, secondaryLineGroup, kindType));
            secondaryLineGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 12, 17 }, secondaryLineGroup, kindType));
            RuleDispatcher.A(secondaryLineGroup);
            // Region: kind 6 followed by kind 15, 17 or 16.
            regionGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 6, 15 }, regionGroup, kindType));
            regionGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 6, 17 }, regionGroup, kindType));
            regionGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 6, 16 }, regionGroup, kindType));
            RuleDispatcher.A(regionGroup);
            // Street type: one token of kind 7.
            streetTypeGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 7 }, streetTypeGroup, kindType));
            RuleDispatcher.A(streetTypeGroup);
            // Street name: seven patterns, namely single tokens of kind 15, 17 or 9; 15, 18, 15
            // and 17, 18, 17; and 16, 18 followed by 15 or 17.
            streetNameGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 16, 18, 15 }, streetNameGroup, kindType));
            streetNameGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 16, 18, 17 }, streetNameGroup, kindType));
            streetNameGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 15 }, streetNameGroup, kindType));
            streetNameGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 15, 18, 15 }, streetNameGroup, kindType));
            streetNameGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 17 }, streetNameGroup, kindType));
            streetNameGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 17, 18, 17 }, streetNameGroup, kindType));
            streetNameGroup.AddChild(new App.Grid.IntListView(new System.Collections.Generic.List<int> { 9 }, streetNameGroup, kindType));
            RuleDispatcher.A(streetNameGroup);
        }

        /// <summary>
        /// Gives the kinds a token may have: streetWords and sharedTerms are tested independently,
        /// an else-if chain adds at most one further family, and predefinedTypes can add kind 2.
        /// Dictionary.Add throws ArgumentException on a key already present, so no two sources may
        /// produce the same number for one token. Every value stored is false.
        /// </summary>
        protected override System.Collections.Generic.Dictionary<int, bool> ExpectedKinds(string token) {
            System.Collections.Generic.Dictionary<int, bool> kinds = new System.Collections.Generic.Dictionary<int, bool>();
            // Independent of the chain below, so a token can carry this Rank as well as one from
            // the chain.
            if (streetWords.Matches(token)) {
                kinds.Add(streetWords.Rank, false);
            }

            // Tested by calling sharedTerms.a and checking for null, not through Matches.
            if (((App.Core.TermTable)sharedTerms).a(token) != null) {
                kinds.Add(sharedTerms.Rank, false);
            }

            // Only the first match in this chain counts: a token that directions matches never
            // gets the regionCodes, streetTypes or keyword Rank, and none of them reach the
            // base.B, base.b or base.C tests.
            if (directions.Matches(token)) {
                kinds.Add(directions.Rank, false);
            } else if (regionCodes.Matches(token)) {
                kinds.Add(regionCodes.Rank, false);
            } else if (streetTypes.Matches(token)) {
                kinds.Add(streetTypes.Rank, false);
            } else if (ordinals.Matches(token)) {
                kinds.Add(ordinals.Rank, false);
            } else if (nameAliases.Matches(token)) {
                kinds.Add(nameAliases.Rank, false);
            } else if (primaryKeywords.Matches(token)) {
                kinds.Add(primaryKeywords.Rank, false);
            } else if (secondaryKeywords.Matches(token)) {
                kinds.Add(secondaryKeywords.Rank, false);
            } else if (tertiaryKeywords.Matches(token)) {
                kinds.Add(tertiaryKeywords.Rank, false);
            } else if (token == UiText.Em()) {
                kinds.Add(18, false);
            } else if (base.B(token)) {
                kinds.Add(15, false);
                if (token.Length == 4) {
                    kinds.Add(13, false);
                } else if (token.Length == 5) {
                    kinds.Add(14, false);
                }
            } else if (base.b(token)) {
                // A base.b token gets 17 and, for three characters, 21 or 22 by shape: a base.b
                // token A1B gets 17 and 21, one shaped 1A2 gets 17 and 22.
                kinds.Add(17, false);
                if (this.IsLetterDigitLetter(token)) {
                    kinds.Add(21, false);
                } else if (this.IsDigitLetterDigit(token)) {
                    kinds.Add(22, false);
                }
            } else if (base.C(token)) {
                // Reached only when none of the tests above matched.
                kinds.Add(16, false);
            }

            // Each key equal to UiText.Ge() adds kind 2, so a second such key for one token would
            // make Add throw.
            System.Collections.Generic.List<string> keys = predefinedTypes.KeysFor(token);
            for (int i = 0; i < keys.Count; i++) {
                string key = keys[i];
                if (key == UiText.Ge()) {
                    kinds.Add(2, false);
                }
            }

            return kinds;
        }

        public override bool IsSeparator(char character) {
            // Only the hyphen counts; spaces, commas and every other character give false.
            bool result = character == '-';
            return result;
        }

        public override void SetItems(System.Collections.Generic.List<string> items) {
            // A null list throws at items.Count, before anything is reset.
            itemCount = items.Count;
            this.ResetFields();
            this.ParseItems(items);
        }

        public override void SetItem(string item) {
            // Same path as SetItems for one string, wrapped in a list by ParseSingle.
            itemCount = 1;
            this.ResetFields();
            ParseSingle(item);
        }

        /// <summary>
        /// Sets the four head and tail strings to UiText.BQ() and every match node and
        /// summaryOverride to null; regionHead, regionTail, itemCount, the tables and TokenQueue
        /// keep their values. Being public, it can be called alone to blank the node-backed
        /// properties without parsing.
        /// </summary>
        public void ResetFields() {
            primaryHead = UiText.BQ();
            primaryTail = UiText.BQ();
            secondaryHead = UiText.BQ();
            secondaryTail = UiText.BQ();
            streetNode = null;
            directionNode = null;
            zipPrefixNode = null;
            zipCodeNode = null;
            houseNumberNode = null;
            houseSuffixNode = null;
            streetTypeNode = null;
            streetNameNode = null;
            suffixNode = null;
            preDirectionNode = null;
            postDirectionNode = null;
            primaryLineNode = null;
            secondaryLineNode = null;
            regionNode = null;
            summaryNode = null;
            summaryOverride = null;
        }

        /// <summary>
        /// Wraps one string in a list of capacity 1 so single and list input share ParseItems.
        /// </summary>
        private void ParseSingle(string item) {
            System.Collections.Generic.List<string> items = new System.Collections.Generic.List<string>(1);
            items.Add(item);
            this.ParseItems(items);
        }

        /// <summary>
        /// Splits every item on commas, dropping empty pieces but not trimming, so the items a, b
        /// and c give the tokens a, space-b and c; then it builds a fresh TokenQueue, normalizes
        /// each token in place, passes the tokens to base.SetItems and assigns the fields.
        /// </summary>
        private void ParseItems(System.Collections.Generic.List<string> items) {
            System.Collections.Generic.List<string> tokens = new System.Collections.Generic.List<string>(items.Count);
            for (int i = 0; i < items.Count; i++) {
                string item = items[i];
                char[] separators = new char[] { ',' };
                // Text with no comma stays one token, and an item made only of commas adds
                // nothing.
                string[] parts = item.Split(separators, System.StringSplitOptions.RemoveEmptyEntries);
                tokens.AddRange(parts);
            }

            // A new MatchBuilder replaces any earlier parse's queue before base.SetItems and
            // AssignFields run, and AssignFields works on TokenQueue throughout; 13 is the same
            // index later passed to FillGaps and tested by the Try methods.
            TokenQueue = new global::App.Editors.MatchBuilder(btq, 13);
            for (int j = 0; j < tokens.Count; j++) {
                // Runs after the comma split, so NormalizeToken sees each piece with any leading
                // space it kept.
                tokens[j] = this.NormalizeToken(tokens[j]);
            }

            // base.SetItems receives the normalized tokens before AssignFields reads any match.
            base.SetItems(tokens);
            this.AssignFields();
        }

        /// <summary>
        /// Fills each null match field from its group in a fixed order, splits Street and City,
        /// settles overlaps and leftover segments, and finally splits Region. Each search is
        /// guarded by a null test, so a field set earlier is kept.
        /// </summary>
        private void AssignFields() {
            if (houseNumberNode == null) {
                // House number is searched first; the house number, street and summary searches
                // pass 3, 2 and 4, equal to the kind in each group's single pattern, and the later
                // searches pass 0.
                houseNumberNode = this.A(houseNumberGroup, 3, int.MaxValue, NameAnalyzerBase.MatchMode.a, NameAnalyzerBase.MatchTarget.a);
            }

            if (streetNode == null) {
                streetNode = this.A(streetGroup, 2, int.MaxValue, NameAnalyzerBase.MatchMode.a, NameAnalyzerBase.MatchTarget.a);
            }

            // When the street segment's Key passes streetWords.Matches, the field goes to A by
            // reference, which can change or clear it.
            if (streetNode != null && streetWords.Matches(streetNode.Key)) {
                this.A(ref streetNode);
            }

            if (summaryNode == null) {
                summaryNode = this.A(summaryGroup, 4, int.MaxValue, NameAnalyzerBase.MatchMode.a, NameAnalyzerBase.MatchTarget.a);
            }

            // A second street search runs only if streetNode is null at this point, after the
            // summary search.
            if (streetNode == null) {
                streetNode = this.A(streetGroup, 2, int.MaxValue, NameAnalyzerBase.MatchMode.a, NameAnalyzerBase.MatchTarget.a);
            }

            if (primaryLineNode == null) {
                primaryLineNode = this.A(primaryLineGroup, 0, int.MaxValue, NameAnalyzerBase.MatchMode.a, NameAnalyzerBase.MatchTarget.a);
            }

            if (secondaryLineNode == null) {
                secondaryLineNode = this.A(secondaryLineGroup, 0, int.MaxValue, NameAnalyzerBase.MatchMode.a, NameAnalyzerBase.MatchTarget.a);
            }

            if (streetTypeNode == null) {
                streetTypeNode = this.A(streetTypeGroup, 0, int.MaxValue, NameAnalyzerBase.MatchMode.a, NameAnalyzerBase.MatchTarget.a);
            }

            if (preDirectionNode == null) {
                // Pre- and post-direction both search directionGroup with MatchTarget.A and differ
                // only in MatchMode, A here and a below.
                preDirectionNode = this.A(directionGroup, 0, int.MaxValue, NameAnalyzerBase.MatchMode.A, NameAnalyzerBase.MatchTarget.A);
            }

            if (postDirectionNode == null) {
                postDirectionNode = this.A(directionGroup, 0, int.MaxValue, NameAnalyzerBase.MatchMode.a, NameAnalyzerBase.MatchTarget.A);
            }

            if (zipCodeNode == null) {
                zipCodeNode = this.A(zipCodeGroup, 0, int.MaxValue, NameAnalyzerBase.MatchMode.a, NameAnalyzerBase.MatchTarget.a);
            }

            if (regionNode == null) {
                // Region is searched with MatchMode.A and MatchTarget.a.
                regionNode = this.A(regionGroup, 0, int.MaxValue, NameAnalyzerBase.MatchMode.A, NameAnalyzerBase.MatchTarget.a);
            }

            if (streetNameNode == null) {
                // The only search given 6 instead of int.MaxValue as its third argument.
                streetNameNode = this.A(streetNameGroup, 0, 6, NameAnalyzerBase.MatchMode.A, NameAnalyzerBase.MatchTarget.a);
            }

            if (zipPrefixNode == null) {
                // If the kind 14 pattern finds nothing, the kind 21 then 22 pattern is tried, and
                // only a hit there sets summaryOverride.
                zipPrefixNode = this.A(zipPrefixGroup, 0, int.MaxValue, NameAnalyzerBase.MatchMode.a, NameAnalyzerBase.MatchTarget.a);
                if (zipPrefixNode == null) {
                    zipPrefixNode = this.A(altZipPrefixGroup, 0, int.MaxValue, NameAnalyzerBase.MatchMode.a, NameAnalyzerBase.MatchTarget.a);
                    if (zipPrefixNode != null) {
                        summaryOverride = UiText.mV();
                    }
                }
            }

            // Street and City are split before RemoveOverlaps and ProcessLinks, so primaryHead and
            // secondaryHead come from the lines as first matched; primaryHead is tested again
            // below.
            this.SplitLastWord(this.Street, ref primaryHead, ref primaryTail);
            this.SplitLastWord(this.City, ref secondaryHead, ref secondaryTail);
            // Gaps are filled with index 13 before and after RemoveOverlaps, so ProcessLinks and
            // a(), which act only on index 13 segments, see the second filling.
            TokenQueue.FillGaps(13);
            RemoveOverlaps();
            TokenQueue.FillGaps(13);
            // ProcessLinks (house suffix and region) runs before a() (street and direction), so a
            // segment already given index 8 or 11 is no longer index 13 when a() looks.
            this.ProcessLinks();
            this.a();
            // With no house suffix and no primaryHead text, the leading segment found by
            // TryAssignDirection becomes the house suffix; houseSuffixNode is set before
            // RemoveSegment gets directionNode by reference.
            if (houseSuffixNode == null && string.IsNullOrEmpty(primaryHead) && directionNode != null) {
                houseSuffixNode = directionNode;
                TokenQueue.RemoveSegment(ref directionNode);
            }

            // Region is split last because ProcessLinks can replace regionNode.
            this.SplitLastWord(Region, ref regionHead, ref regionTail);
        }

        /// <summary>
        /// Replaces the UiText.Vm() marker with UiText.aBZ() only when the marker's first
        /// occurrence opens the token or follows a space and a non-space character sits just after
        /// that position; otherwise the token is returned unchanged. Example: the marker at
        /// position 0 of a token whose second character is a space is left alone.
        /// </summary>
        private string NormalizeToken(string token) {
            string result = token;
            string marker = UiText.Vm();
            int position = token.IndexOf(marker);
            if (position >= 0) {
                bool atWordStart = false;
                if (position == 0) {
                    atWordStart = true;
                } else if (position > 0) {
                    atWordStart = token[position - 1] == ' ';
                }

                // Only the first occurrence is tested, and the character checked is the one at
                // position + 1 whatever the length of the marker.
                if (atWordStart && token.Length > position + 1 && token[position + 1] != ' ') {
                    // Replace changes every occurrence in the token, including later ones that
                    // would not pass the test on their own.
                    result = token.Replace(UiText.Vm(), UiText.aBZ());
                }
            }

            return result;
        }

        /// <summary>
        /// True only for exactly three characters shaped letter, digit, letter, such as A1B;
        /// char.IsLetter and char.IsDigit accept any Unicode letter and decimal digit.
        /// </summary>
        private bool IsLetterDigitLetter(string token) {
            bool result = token.Length == 3;
            if (result) {
                result = char.IsLetter(token[0]) && char.IsDigit(token[1]) && char.IsLetter(token[2]);
            }

            return result;
        }

        /// <summary>
        /// The mirror shape digit, letter, digit, such as 1A2; ExpectedKinds calls it only when
        /// IsLetterDigitLetter is false.
        /// </summary>
        private bool IsDigitLetterDigit(string token) {
            bool result = token.Length == 3;
            if (result) {
                result = char.IsDigit(token[0]) && char.IsLetter(token[1]) && char.IsDigit(token[2]);
            }

            return result;
        }

        /// <summary>
        /// Each call gets the first node by reference, so it can clear that field, and reads the
        /// others as they are; the house number is tested against primary line, street name and
        /// street type in that order, so a call after one that cleared houseNumberNode receives
        /// null.
        /// </summary>
        private void RemoveOverlaps() {
            TokenQueue.RemoveIfBounded(ref streetNode, streetNameNode, streetTypeNode);
            TokenQueue.RemoveIfChained(ref preDirectionNode, streetNameNode);
            TokenQueue.RemoveIfChained(ref postDirectionNode, streetNameNode);
            TokenQueue.RemoveIfChained(ref houseNumberNode, primaryLineNode);
            TokenQueue.RemoveIfChained(ref houseNumberNode, streetNameNode);
            TokenQueue.RemoveIfChained(ref houseNumberNode, streetTypeNode);
        }

        /// <summary>
        /// Repeats passes over all segments, last to first, trying street then direction on each,
        /// until a pass changes nothing. Each Try succeeds only while its field is null and then
        /// sets it, so there are at most two successes and three passes. The |= operator does not
        /// short-circuit, so both tries run on every node.
        /// </summary>
        protected override void a() {
            bool changed;
            do {
                // RefreshSegments runs at the start of every pass, before SegmentCount and the
                // indexer are read.
                TokenQueue.RefreshSegments();
                changed = false;
                for (int i = TokenQueue.SegmentCount - 1; i >= 0; i--) {
                    global::App.Editors.IndexNode node = TokenQueue[i];
                    changed |= TryAssignStreet(node);
                    changed |= this.TryAssignDirection(node);
                }
            } while (changed);
        }

        /// <summary>
        /// Same pass structure as a(), for house suffix and region; after each pass, if no house
        /// suffix is set but a street name is, streetNameNode is passed by reference to A, which
        /// happens on every pass including the last.
        /// </summary>
        protected void ProcessLinks() {
            bool changed;
            do {
                TokenQueue.RefreshSegments();
                changed = false;
                for (int i = TokenQueue.SegmentCount - 1; i >= 0; i--) {
                    global::App.Editors.IndexNode node = TokenQueue[i];
                    changed |= this.TryAssignHouseSuffix(node);
                    // Tried even when TryAssignHouseSuffix took the same node in this call, but a
                    // taken node carries index 8 and TryAssignRegion needs 13, so only one of them
                    // can take a node.
                    changed |= this.TryAssignRegion(node);
                }

                if (houseSuffixNode == null && streetNameNode != null) {
                    this.A(ref streetNameNode);
                }
            } while (changed);
        }

        private bool TryAssignDirection(global::App.Editors.IndexNode node) {
            bool assigned = false;
            // Takes the index 13 segment at Start 0 when its ParentIndex is 9 (streetNameGroup),
            // 11 (regionGroup) or 13, and writes 0 into Record.Index so no later test for 13 picks
            // it again.
            if (directionNode == null && node.Record.Index == 13 && node.Start == 0) {
                if (node.ParentIndex == 9 || node.ParentIndex == 11 || node.ParentIndex == 13) {
                    node.Record.Index = 0;
                    directionNode = node;
                    assigned = true;
                }
            }

            return assigned;
        }

        private bool TryAssignHouseSuffix(global::App.Editors.IndexNode node) {
            bool assigned = false;
            // Considers an index 13 segment only while no house suffix is set and only if it
            // contains child 9 or 6 or has no child. ChildIndex 9, or a matching child with index
            // 12, makes it the suffix, the latter also taking the child as preDirectionNode;
            // separately, ParentIndex 12 makes it the suffix with the parent as postDirectionNode,
            // and ParentIndex 10 makes it the suffix alone. Each hit writes 8.
            if (houseSuffixNode == null) {
                if (node.ContainsInChildren(9) || node.HasNoChild || node.ContainsInChildren(6)) {
                    if (node.Record.Index == 13) {
                        if (node.ChildIndex == 9) {
                            node.Record.Index = 8;
                            houseSuffixNode = node;
                            assigned = true;
                        }

                        // Cannot fire together with the ChildIndex 9 test, but either can fire
                        // together with the ParentIndex tests below, which then set
                        // houseSuffixNode again to the same node.
                        if (node.MatchesChild && node.ChildIndex == 12) {
                            node.Record.Index = 8;
                            houseSuffixNode = node;
                            preDirectionNode = node.Child;
                            assigned = true;
                        }

                        if (node.ParentIndex == 12) {
                            node.Record.Index = 8;
                            houseSuffixNode = node;
                            postDirectionNode = node.Parent;
                            // When the new post-direction starts where the pre-direction does, the
                            // pre-direction is dropped, so one position is never both: Start 3 for
                            // each clears preDirectionNode.
                            if (preDirectionNode != null && preDirectionNode.Start == postDirectionNode.Start) {
                                preDirectionNode = null;
                            }

                            assigned = true;
                        } else if (node.ParentIndex == 10) {
                            node.Record.Index = 8;
                            houseSuffixNode = node;
                            assigned = true;
                        }
                    }
                }
            }

            return assigned;
        }

        private bool TryAssignRegion(global::App.Editors.IndexNode node) {
            bool assigned = false;
            // Turns an index 13 segment whose matching child has index 9 or 12 into the region,
            // writing 11 into Record.Index. The guard tests suffixNode, not regionNode, so each
            // success replaces regionNode and the latest success is the one kept.
            if (suffixNode == null && node.Record.Index == 13 && node.MatchesChild) {
                if (node.ChildIndex == 9 || node.ChildIndex == 12) {
                    node.Record.Index = 11;
                    regionNode = node;
                    assigned = true;
                }
            }

            return assigned;
        }

        private bool TryAssignStreet(global::App.Editors.IndexNode node) {
            bool assigned = false;
            // Takes an index 13 segment at Start 2 or later whose ParentIndex is 4
            // (houseNumberGroup) as the street, writing 1 (streetGroup's number); it acts only
            // while streetNode is null.
            if (streetNode == null && node.Record.Index == 13 && node.Start >= 2 && node.ParentIndex == 4) {
                node.Record.Index = 1;
                streetNode = node;
                assigned = true;
            }

            return assigned;
        }

        /// <summary>
        /// Cuts text at its last space: a b c gives head a b and tail c. With no space, or a space
        /// only at position 0, head is the whole text and tail is UiText.BQ(); a trailing space
        /// gives a tail of length 0.
        /// </summary>
        private void SplitLastWord(string text, ref string head, ref string tail) {
            head = UiText.BQ();
            tail = UiText.BQ();
            int position = text.LastIndexOf(' ');
            // position > 0 rather than >= 0, so text whose only space is at the front keeps it in
            // head instead of giving a head of length 0.
            if (position > 0) {
                head = text.Substring(0, position);
                tail = text.Substring(position + 1);
                return;
            }

            head = text;
        }

        /// <summary>
        /// Kind numbers used as plain ints by the ProcessQueue patterns, which are given
        /// typeof(ColumnKind), and by the keys ExpectedKinds returns; for example 13 and 14 are
        /// four- and five-character base.B tokens, 18 the UiText.Em() token, and 21 and 22 the two
        /// three-character shapes.
        /// </summary>
        public enum ColumnKind : int {

            Empty = 0,

            Blank = 1,

            Code = 2,

            Tag = 3,

            Number = 4,

            Counter = 5,

            Date = 6,

            Day = 7,

            Entry = 8,

            Extra = 9,

            Flag = 10,

            Fault = 11,

            Group = 12,

            Gap = 13,

            Header = 14,

            Hint = 15,

            Item = 16,

            Index = 17,

            Join = 18,

            Jump = 19,

            Key = 20,

            Kind = 21,

            Label = 22,
        }

        public enum ValueKind : int {

            Origin = 0,

            Root = 1,

            Head = 2,

            Lead = 3,

            Body = 4,

            Core = 5,

            Tail = 6,

            Rear = 7,

            Edge = 8,

            Rim = 9,

            Face = 10,

            Front = 11,

            Crown = 12,

            Top = 13,
        }
    }
}
