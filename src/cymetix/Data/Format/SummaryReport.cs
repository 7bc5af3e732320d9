/*
 * Builds a table of value counts for each analyzed column and prints it as a report, with a fixed
 * title in the header band and one detail line per table row. CreateTable defines the four-column
 * schema. Fill adds one row per counted value, and the table is bound as the report's DataSource,
 * so the detail band repeats once per row. Each detail label sets its own text in its BeforePrint
 * handler by reading the row being printed through currentValue. The column-name constants are
 * what tie the table schema to those labels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraReports.UI;

namespace cymetix.Data.Format
{
    /// <summary>
    /// The printed column analysis of one source: for every analyzed column (and sub-field) each
    /// counted value with its count and its share of the rows.
    /// </summary>
    public class SummaryReport : XtraReport
    {
        public const string ColumnColumnName = "Column";
        public const string ValueColumnName = "Value";
        public const string CountColumnName = "Count";
        public const string PercentColumnName = "Percent";

        private IContainer components;
        private ReportHeaderBand reportHeaderBand;
        private DetailBand detailBand;
        private XRLabel titleLabel;
        private XRLabel columnLabel;
        private XRLabel valueLabel;
        private XRLabel countLabel;
        private XRLabel percentLabel;
        /// <summary>
        /// The one table the report is bound to; Fill and the Table property both work on this same
        /// instance.
        /// </summary>
        private readonly DataTable table;

        public SummaryReport()
        {
            InitializeComponent();
            table = CreateTable();
            // The table is bound here, before any rows exist, so the rows that Fill adds in the
            // second constructor land in the table the report prints.
            DataSource = table;
        }

        public SummaryReport(List<ColumnAnalyzer> columnAnalyzers)
            : this()
        {
            Fill(table, columnAnalyzers);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.reportHeaderBand = new ReportHeaderBand();
            this.detailBand = new DetailBand();
            this.titleLabel = new XRLabel();
            this.columnLabel = new XRLabel();
            this.valueLabel = new XRLabel();
            this.countLabel = new XRLabel();
            this.percentLabel = new XRLabel();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // titleLabel
            // 
            this.titleLabel.Font = new Font("Times New Roman", 16F, FontStyle.Bold);
            this.titleLabel.Location = new Point(0, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new Size(650, 30);
            this.titleLabel.Text = "Column Analysis";
            // 
            // reportHeaderBand
            // 
            this.reportHeaderBand.Controls.AddRange(new XRControl[] { this.titleLabel });
            this.reportHeaderBand.Height = 40;
            this.reportHeaderBand.Name = "reportHeaderBand";
            // 
            // columnLabel
            // 
            this.columnLabel.Location = new Point(0, 0);
            this.columnLabel.Name = "columnLabel";
            this.columnLabel.Size = new Size(250, 20);
            this.columnLabel.BeforePrint += new PrintEventHandler(this.columnLabel_BeforePrint);
            // 
            // valueLabel
            // 
            this.valueLabel.Location = new Point(250, 0);
            this.valueLabel.Name = "valueLabel";
            this.valueLabel.Size = new Size(200, 20);
            this.valueLabel.BeforePrint += new PrintEventHandler(this.valueLabel_BeforePrint);
            // 
            // countLabel
            // 
            this.countLabel.Location = new Point(450, 0);
            this.countLabel.Name = "countLabel";
            this.countLabel.Size = new Size(100, 20);
            this.countLabel.BeforePrint += new PrintEventHandler(this.countLabel_BeforePrint);
            // 
            // percentLabel
            // 
            this.percentLabel.Location = new Point(550, 0);
            this.percentLabel.Name = "percentLabel";
            this.percentLabel.Size = new Size(100, 20);
            this.percentLabel.BeforePrint += new PrintEventHandler(this.percentLabel_BeforePrint);
            // 
            // detailBand
            // 
            this.detailBand.Controls.AddRange(new XRControl[] { this.columnLabel, this.valueLabel, this.countLabel, this.percentLabel });
            this.detailBand.Height = 20;
            this.detailBand.Name = "detailBand";
            // 
            // SummaryReport
            // 
            this.Bands.AddRange(new Band[] { this.reportHeaderBand, this.detailBand });
            ((ISupportInitialize)(this)).EndInit();
        }

        /// <summary>
        /// The rows printed: one per counted value.
        /// </summary>
        public DataTable Table
        {
            get { return table; }
        }

        public static DataTable CreateTable()
        {
            DataTable result = new DataTable("ColumnAnalysis");
            result.Columns.Add(ColumnColumnName, typeof(string));
            result.Columns.Add(ValueColumnName, typeof(string));
            result.Columns.Add(CountColumnName, typeof(int));
            result.Columns.Add(PercentColumnName, typeof(double));
            return result;
        }

        /// <summary>
        /// One row per value of each analyzer, in analyzer order. The share is the count over the
        /// rows the analyzer's formatter has (0 without rows), in percent.
        /// </summary>
        public static void Fill(DataTable table, List<ColumnAnalyzer> columnAnalyzers)
        {
            foreach (ColumnAnalyzer columnAnalyzer in columnAnalyzers)
            {
                // Read once per analyzer; every value row of that column is divided by this record
                // count.
                int rows = columnAnalyzer.Analyzer.InputData.RecordCount;
                for (int i = 0; i < columnAnalyzer.Count; i++)
                {
                    AnalyzedValue value = columnAnalyzer[i];
                    DataRow row = table.NewRow();
                    row[ColumnColumnName] = columnAnalyzer.Name;
                    row[ValueColumnName] = value.Name;
                    row[CountColumnName] = value.Count;
                    // The count as a percent of the analyzer's records, rounded to two places: 3
                    // of 8 records gives 37.5. With no records the share is 0, not the infinity or
                    // NaN that a double division by zero would give.
                    row[PercentColumnName] = rows > 0 ? Math.Round(value.Count * 100.0 / rows, 2) : 0.0;
                    table.Rows.Add(row);
                }
            }
        }

        private string currentValue(string columnName)
        {
            string text = "";
            // The row being printed; the as-cast gives null for anything that is not a
            // DataRowView, and the label then prints an empty string.
            DataRowView row = GetCurrentRow() as DataRowView;
            // A null cell is left as an empty string, so every label prints blank for it.
            if (row != null && row[columnName] != DBNull.Value)
            {
                text = Convert.ToString(row[columnName]);
            }
            return text;
        }

        private void columnLabel_BeforePrint(object sender, PrintEventArgs e)
        {
            columnLabel.Text = currentValue(ColumnColumnName);
        }

        private void valueLabel_BeforePrint(object sender, PrintEventArgs e)
        {
            valueLabel.Text = currentValue(ValueColumnName);
        }

        private void countLabel_BeforePrint(object sender, PrintEventArgs e)
        {
            countLabel.Text = currentValue(CountColumnName);
        }

        private void percentLabel_BeforePrint(object sender, PrintEventArgs e)
        {
            string percent = currentValue(PercentColumnName);
            // Convert.ToString formats the number with the current culture, so 37.5 prints as
            // "37.5%" and a blank cell prints nothing, not a lone percent sign.
            percentLabel.Text = percent.Length > 0 ? percent + "%" : "";
        }
    }
}
