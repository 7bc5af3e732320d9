/*
 * Checks that GridDataSource presents a CloneableTable to a grid: its ITypedList descriptors
 * follow the table's columns in name, order and type, its IList rows are read through those
 * descriptors, and writes go into the underlying DataRows.
 */
using System.Collections;
using System.ComponentModel;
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
            // Passing null asks for the top-level columns, one descriptor per table column.
            PropertyDescriptorCollection columns = ((ITypedList)source).GetItemProperties(null);
            IList rows = source;

            Assert.Equal(new[] { "Group", "Name", "Selected" }, new[] { columns[0].Name, columns[1].Name, columns[2].Name });
            Assert.Equal(typeof(bool), columns["Selected"].PropertyType);
            Assert.Equal(2, rows.Count);
            Assert.Equal("Jones", columns["Name"].GetValue(rows[1]));

            // Writing through the descriptors changes the table itself. The asserts read it back
            // directly and through GetCellValue(1, 1), the Name cell of the second row.
            columns["Selected"].SetValue(rows[0], true);
            columns["Name"].SetValue(rows[1], "Brown");

            Assert.Equal(true, table.Rows[0]["Selected"]);
            Assert.Equal("Brown", table.Rows[1]["Name"]);
            Assert.Equal("Brown", source.GetCellValue(1, 1));
            // A row of another adapter over the same table is not one of this list's rows.
            Assert.Equal(-1, rows.IndexOf(new App.Index.GridDataSource(table)[1]));
        }
    }
}
