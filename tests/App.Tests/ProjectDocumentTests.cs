using System.IO;
using App.Index;
using ColumnMapping;
using Matching;
using Xunit;

namespace App.Tests
{
    public class ProjectDocumentTests
    {
        private static string WriteCsv(string folder, string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Adds a CSV file as a source the way the CSV dialog does: pick, read the header, load.
        /// </summary>
        internal static DataSource AddCsv(ProjectDocument doc, string path)
        {
            CsvDataSource csv = new CsvDataSource(path, true, ',', '"', '"', '#', "utf-8");
            ExportTarget target = csv.GetCurrentField();
            csv.SetFieldSelected(target, true);
            DataSource ds = new DataSource(doc);
            ds.A(csv);
            ds.j();
            doc.AddLoadedSource(ds);
            return ds;
        }

        private static ProjectDocument NewProject(string folder, out DataSource primary, out DataSource extra)
        {
            Analysis.DataCache.DefaultFolder = folder;
            ProjectDocument doc = new ProjectDocument();
            primary = AddCsv(doc, WriteCsv(folder, "people.csv", "Name,City\nAnn,Oslo\nBob,Rome\n"));
            extra = AddCsv(doc, WriteCsv(folder, "clients.csv", "name,Citty\nAnn,Oslo\n"));
            doc.SelectSource(primary);
            doc.Host.Refresh();
            return doc;
        }

        private static int RowOf(FieldMatcher host, string name)
        {
            for (int i = 0; i < host.LastRecordIndex(); i++)
            {
                if ((string)host.GetData(i, (int)ColumnOption.Name) == name)
                {
                    return i;
                }
            }
            return -1;
        }

        [Fact]
        public void SavedProjectOpensWithSourcesOptionsAndMatchDefinitions()
        {
            string folder = FoundationTests.NewFolder();
            DataSource primary, extra;
            ProjectDocument doc = NewProject(folder, out primary, out extra);
            FieldMatcher host = doc.Host;
            int nameRow = RowOf(host, "Name");
            host.SetData(true, nameRow, (int)ColumnOption.Selected);
            host.SetData("name", nameRow, host.GetFieldKindCount);
            doc.HorizontalScale = 0.8f;
            doc.ShowFooter = true;
            doc.Catalog().A(MappingCatalog.ChoiceKind.C);
            // A formatter rebuild of the fields keeps the definitions.
            primary.Data.Refresh();
            string file = Path.Combine(folder, "project.xml");
            doc.SaveToFile(file);
            doc.Dispose();

            ProjectDocument opened = new ProjectDocument();
            Assert.True(opened.Open(file));
            opened.ApplyCatalog();
            Assert.Equal(2, opened.SourceCount);
            Assert.Equal("people", opened.FindSelectedSource().Title);
            Assert.Equal("clients", opened.SourceAt(1).Title);
            Assert.Equal(0.8f, opened.HorizontalScale);
            Assert.True(opened.ShowFooter);
            Assert.Equal(MappingCatalog.ChoiceKind.C, opened.Catalog().B());
            FieldMatcher reopened = opened.Host;
            int row = RowOf(reopened, "Name");
            Assert.True((bool)reopened.GetData(row, (int)ColumnOption.Selected));
            Assert.Equal("name", reopened.GetData(row, reopened.GetFieldKindCount));
            // The reopened source still has its header, so the first row read is data.
            IMapperDataSource csv = opened.SourceAt(0).GetConnector();
            csv.SetFieldSelected(csv.GetCurrentField(), true);
            Assert.True(csv.Read());
            Assert.Equal("Ann", csv.Value(0));
        }

        [Fact]
        public void AutoMappingMapsEqualNamesAndCloseNames()
        {
            string folder = FoundationTests.NewFolder();
            Analysis.DataCache.DefaultFolder = folder;
            ProjectDocument doc = new ProjectDocument();
            DataSource primary = AddCsv(doc, WriteCsv(folder, "people.csv", "Id,FirstName,LastName,City,Email\n1,Ann,Lee,Oslo,a@x\n"));
            AddCsv(doc, WriteCsv(folder, "customers.csv", "CustNo,First_Name,Surname,Town,EMail\n7,Ann,Lee,Oslo,a@x\n"));
            doc.SelectSource(primary);
            doc.Host.Refresh();
            doc.ApplyZoom(0.7);
            FieldMatcher host = doc.Host;
            Assert.Equal("EMail", host.GetData(RowOf(host, "Email"), host.GetFieldKindCount));
            // Each field is mapped once, the best pair first: Surname scores higher with FirstName
            // than with LastName, but FirstName is already taken by First_Name.
            Assert.Equal("First_Name", host.GetData(RowOf(host, "FirstName"), host.GetFieldKindCount));
            Assert.Equal("Surname", host.GetData(RowOf(host, "LastName"), host.GetFieldKindCount));
            Assert.Null(host.GetData(RowOf(host, "City"), host.GetFieldKindCount));
            Assert.True(doc.HasAnyMatch());
            // Picked in the grid, another field takes the place of the one a primary field had.
            host.SetData("Town", RowOf(host, "FirstName"), host.GetFieldKindCount);
            Assert.Equal("Town", host.GetData(RowOf(host, "FirstName"), host.GetFieldKindCount));
        }

        [Fact]
        public void MergedReaderReadsAllIncludedSourcesThroughTheMapping()
        {
            string folder = FoundationTests.NewFolder();
            DataSource primary, extra;
            ProjectDocument doc = NewProject(folder, out primary, out extra);
            doc.ApplyZoom(0.8);
            doc.ExecuteReader(string.Empty, false);
            int count = 0;
            int nameColumn = primary.Data.OutputFieldsList.GetIndexFromName("Name");
            while (doc.Read())
            {
                Assert.False(string.IsNullOrEmpty(doc.Value(nameColumn) as string));
                count++;
            }
            Assert.Equal(3, count);

            // With the first source left out, the first record read is said to come from the second.
            doc.Catalog().ele = new[] { false, true };
            doc.ExecuteReader(string.Empty, false);
            Assert.True(doc.Read());
            Assert.Equal(1, doc.DataSourceId);
        }

        [Fact]
        public void ValidationReportsTheDefinitionFaults()
        {
            string folder = FoundationTests.NewFolder();
            DataSource primary, extra;
            ProjectDocument doc = NewProject(folder, out primary, out extra);
            FieldMatcher host = doc.Host;
            string err;

            // No field checked in the definition.
            Assert.False(host.Validate(out err));
            Assert.Contains(UiText.MergeFieldErrNoSelected(), err);

            // One checked cross-column field has nothing to pair with.
            int nameRow = RowOf(host, "Name");
            host.SetData(true, nameRow, (int)ColumnOption.Selected);
            host.SetData(true, nameRow, (int)ColumnOption.CrossColumn);
            Assert.False(host.Validate(out err));
            Assert.Contains(UiText.MergeFieldErrNoTwoField(), err);

            // A plain checked field is a valid definition.
            host.SetData(false, nameRow, (int)ColumnOption.CrossColumn);
            Assert.True(host.Validate(out err));

            // An extra field mapped onto a name the primary source lacks fails the mapping check.
            extra.MergeFormat.OutputFieldsList.MapMergeInFieldToOuterFieldName(extra.MergeFormat.OutputFieldsList[0], "Nowhere");
            Assert.False(host.Validate(out err));
            Assert.Contains(UiText.MergeFieldErrPleaseReview(), err);
            // After validating, a name the primary source lacks looks up as none again.
            Assert.Null(primary.MergeFormat.OutputFieldsList["Nowhere"]);
        }
    }
}
