using System.Collections;
using System.ComponentModel;
using App.Grid;
using Dialogs;
using Xunit;

namespace App.Tests
{
    public class GridDataSourceTests
    {
        [Fact]
        public void BindsTableColumnsAndWritesEditsBack()
        {
            // The duplicates and summary tables are CloneableTables bound this way.
            var table = new CloneableTable("Summary");
            table.Columns.Add("Group", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Selected", typeof(bool));
            table.Rows.Add(1, "Smith", false);
            table.Rows.Add(2, "Jones", true);

            var source = new App.Index.GridDataSource(table);
            PropertyDescriptorCollection columns = ((ITypedList)source).GetItemProperties(null);
            IList rows = source;

            Assert.Equal(new[] { "Group", "Name", "Selected" }, new[] { columns[0].Name, columns[1].Name, columns[2].Name });
            Assert.Equal(typeof(bool), columns["Selected"].PropertyType);
            Assert.Equal(2, rows.Count);
            Assert.Equal("Jones", columns["Name"].GetValue(rows[1]));

            columns["Selected"].SetValue(rows[0], true);
            columns["Name"].SetValue(rows[1], "Brown");

            Assert.Equal(true, table.Rows[0]["Selected"]);
            Assert.Equal("Brown", table.Rows[1]["Name"]);
            Assert.Equal("Brown", source.GetCellValue(1, 1));
            Assert.Same(table, source.TableWindow);
            Assert.Same(table, source.GetData());
        }

        [Fact]
        public void EditsPairsOfTheLabelDialog()
        {
            // GridForm binds its name/value pairs this way.
            var pairs = new PairTable();
            pairs.AddPair("a", "1");
            pairs.AddPair("b", "2");
            var source = new App.Index.GridDataSource(pairs);
            PropertyDescriptorCollection columns = source.GetItemProperties(null);

            Assert.Equal(2, columns.Count);
            Assert.Equal(pairs.GetColumnName(1), columns[1].Name);
            Assert.Equal(1, source.IndexOf(source[1]));
            Assert.Equal(-1, source.IndexOf(new App.Index.GridDataSource(pairs)[1]));

            columns[1].SetValue(source[1], "20");
            Assert.Equal("20", pairs[1].Value);
            Assert.Equal("a", columns[0].GetValue(source[0]));
        }

        [Fact]
        public void NullTableBindsAsEmptyList()
        {
            var source = new App.Index.GridDataSource(null);
            Assert.Equal(0, source.Count);
            Assert.Empty(source.GetItemProperties(null));
        }
    }
}
