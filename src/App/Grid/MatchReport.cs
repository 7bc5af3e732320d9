/*
 * Prints a landscape DevExpress report of match definitions, one detail row each, under a fixed
 * page header of column titles. SetData turns a FieldMatcher into a DataTable, keeps only rows
 * that are Selected or ToTransfer, and binds them as the DataSource. For each row,
 * DetailBand_BeforePrint fills the detail controls from the current DataRowView and reads Data()
 * again, so SetData must run before printing.
 */
namespace App.Grid
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Drawing.Printing;
	using DevExpress.XtraPrinting;
	using DevExpress.XtraReports.UI;
	using Matching;

	public class MatchReport : XtraReport
	{
		private IContainer components;

		private DetailBand detailBand;

		private PageHeaderBand pageHeaderBand;

		private PageFooterBand pageFooterBand;

		private XRLabel blockerHeaderLabel;

		private XRLabel definitionNameHeaderLabel;

		private XRLabel exactMatchHeaderLabel;

		private XRLabel fuzzyMatchHeaderLabel;

		private XRLabel definitionNameLabel;

		private XRLine headerLine;

		private XRCheckBox exactCheckBox;

		private XRCheckBox fuzzyCheckBox;

		private XRCheckBox blockerCheckBox;

		private XRLabel fuzzyLevelLabel;

		private XRLabel matchingAlgoLabel;

		private XRCheckBox acronymCheckBox;

		private XRLabel acronymHeaderLabel;

		private XRLabel fuzzyLevelHeaderLabel;

		private XRLabel matchingAlgoHeaderLabel;

		private XRLabel titleLabel;

		private XRLabel numberHeaderLabel;

		private XRLabel matchNumberLabel;

		private FieldMatcher data;

		public MatchReport()
		{
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the bands. Each detail control shares its X position with the header label
		/// above it (the fuzzy level sits at 575 in both), so moving a column means moving both.
		/// </summary>
		private void InitializeComponent()
		{
			this.detailBand = new DetailBand();
			this.fuzzyLevelLabel = new XRLabel();
			this.matchingAlgoLabel = new XRLabel();
			this.acronymCheckBox = new XRCheckBox();
			this.exactCheckBox = new XRCheckBox();
			this.fuzzyCheckBox = new XRCheckBox();
			this.blockerCheckBox = new XRCheckBox();
			this.definitionNameLabel = new XRLabel();
			this.pageHeaderBand = new PageHeaderBand();
			this.titleLabel = new XRLabel();
			this.acronymHeaderLabel = new XRLabel();
			this.fuzzyLevelHeaderLabel = new XRLabel();
			this.matchingAlgoHeaderLabel = new XRLabel();
			this.headerLine = new XRLine();
			this.exactMatchHeaderLabel = new XRLabel();
			this.fuzzyMatchHeaderLabel = new XRLabel();
			this.blockerHeaderLabel = new XRLabel();
			this.definitionNameHeaderLabel = new XRLabel();
			this.pageFooterBand = new PageFooterBand();
			this.numberHeaderLabel = new XRLabel();
			this.matchNumberLabel = new XRLabel();
			((System.ComponentModel.ISupportInitialize)this).BeginInit();
			XRControlCollection detailControls = this.detailBand.Controls;
			XRControl[] detailItems = new XRControl[] { this.matchNumberLabel, this.fuzzyLevelLabel, this.matchingAlgoLabel, this.acronymCheckBox, this.exactCheckBox, this.fuzzyCheckBox, this.blockerCheckBox, this.definitionNameLabel };
			detailControls.AddRange(detailItems);
			this.detailBand.Height = 22;
			this.detailBand.Name = "DetailBand";
			this.detailBand.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
			this.detailBand.TextAlignment = TextAlignment.TopLeft;
			this.detailBand.BeforePrint += new PrintEventHandler(this.DetailBand_BeforePrint);
			this.fuzzyLevelLabel.Location = new Point(575, 0);
			this.fuzzyLevelLabel.Name = "fuzzyLevelXRLabel";
			this.fuzzyLevelLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
			this.fuzzyLevelLabel.Size = new Size(75, 17);
			this.fuzzyLevelLabel.StylePriority.UseTextAlignment = false;
			this.fuzzyLevelLabel.TextAlignment = TextAlignment.TopRight;
			this.matchingAlgoLabel.Location = new Point(458, 0);
			this.matchingAlgoLabel.Name = "matchingAlgoXRLabel";
			this.matchingAlgoLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
			this.matchingAlgoLabel.Size = new Size(100, 17);
			this.acronymCheckBox.Location = new Point(825, 0);
			this.acronymCheckBox.Name = "acronymCheckBox";
			this.acronymCheckBox.Size = new Size(17, 17);
			this.exactCheckBox.Location = new Point(725, 0);
			this.exactCheckBox.Name = "exactCheckBox";
			this.exactCheckBox.Size = new Size(17, 17);
			this.fuzzyCheckBox.Location = new Point(392, 0);
			this.fuzzyCheckBox.Name = "fuzzyCheckBox";
			this.fuzzyCheckBox.Size = new Size(17, 17);
			this.blockerCheckBox.Location = new Point(292, 0);
			this.blockerCheckBox.Name = "blockerCheckbox";
			this.blockerCheckBox.Size = new Size(17, 17);
			this.definitionNameLabel.Location = new Point(33, 0);
			this.definitionNameLabel.Name = "definitionNameXRLabel";
			this.definitionNameLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
			this.definitionNameLabel.Size = new Size(242, 17);
			this.definitionNameLabel.BeforePrint += new PrintEventHandler(this.DefinitionNameLabel_BeforePrint);
			XRControlCollection headerControls = this.pageHeaderBand.Controls;
			XRControl[] headerItems = new XRControl[] { this.numberHeaderLabel, this.titleLabel, this.acronymHeaderLabel, this.fuzzyLevelHeaderLabel, this.matchingAlgoHeaderLabel, this.headerLine, this.exactMatchHeaderLabel, this.fuzzyMatchHeaderLabel, this.blockerHeaderLabel, this.definitionNameHeaderLabel };
			headerControls.AddRange(headerItems);
			this.pageHeaderBand.Font = new Font("Times New Roman", 9.75f);
			this.pageHeaderBand.Height = 79;
			this.pageHeaderBand.Name = "PageHeader";
			this.pageHeaderBand.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
			this.pageHeaderBand.StylePriority.UseFont = false;
			this.pageHeaderBand.TextAlignment = TextAlignment.TopLeft;
			this.titleLabel.Font = new Font("Times New Roman", 9.75f, FontStyle.Bold | FontStyle.Underline);
			this.titleLabel.Location = new Point(8, 8);
			this.titleLabel.Name = "xrLabel1";
			this.titleLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
			this.titleLabel.Size = new Size(142, 25);
			this.titleLabel.StylePriority.UseFont = false;
			this.titleLabel.Text = "My Match Definitions";
			this.acronymHeaderLabel.Location = new Point(792, 42);
			this.acronymHeaderLabel.Name = "acronymXRLabel1";
			this.acronymHeaderLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
			this.acronymHeaderLabel.Size = new Size(100, 17);
			this.acronymHeaderLabel.Text = "Acroynm Search";
			this.fuzzyLevelHeaderLabel.Location = new Point(575, 42);
			this.fuzzyLevelHeaderLabel.Name = "fuzzyLevelXRLabel1";
			this.fuzzyLevelHeaderLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
			this.fuzzyLevelHeaderLabel.Size = new Size(83, 17);
			this.fuzzyLevelHeaderLabel.Text = "Fuzzy Level";
			this.matchingAlgoHeaderLabel.Location = new Point(458, 42);
			this.matchingAlgoHeaderLabel.Name = "matchingAlgoXRLabel1";
			this.matchingAlgoHeaderLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
			this.matchingAlgoHeaderLabel.Size = new Size(100, 17);
			this.matchingAlgoHeaderLabel.Text = "Matching Algorithm";
			this.headerLine.Location = new Point(0, 67);
			this.headerLine.Name = "xrLine1";
			this.headerLine.Size = new Size(900, 8);
			this.exactMatchHeaderLabel.Location = new Point(683, 42);
			this.exactMatchHeaderLabel.Name = "xrLabel3";
			this.exactMatchHeaderLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
			this.exactMatchHeaderLabel.Size = new Size(100, 17);
			this.exactMatchHeaderLabel.Text = "Exact Match";
			this.fuzzyMatchHeaderLabel.Location = new Point(358, 42);
			this.fuzzyMatchHeaderLabel.Name = "xrLabel2";
			this.fuzzyMatchHeaderLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
			this.fuzzyMatchHeaderLabel.Size = new Size(83, 17);
			this.fuzzyMatchHeaderLabel.Text = "Fuzzy Match";
			this.blockerHeaderLabel.Location = new Point(258, 42);
			this.blockerHeaderLabel.Name = "xrLabel6";
			this.blockerHeaderLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
			this.blockerHeaderLabel.Size = new Size(92, 17);
			this.blockerHeaderLabel.Text = "Use as Blocker";
			this.definitionNameHeaderLabel.Location = new Point(33, 42);
			this.definitionNameHeaderLabel.Name = "xrLabel1";
			this.definitionNameHeaderLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
			this.definitionNameHeaderLabel.Size = new Size(100, 17);
			this.definitionNameHeaderLabel.Text = "Definition Name";
			this.pageFooterBand.Height = 0;
			this.pageFooterBand.Name = "PageFooter";
			this.pageFooterBand.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
			this.pageFooterBand.TextAlignment = TextAlignment.TopLeft;
			this.numberHeaderLabel.Location = new Point(0, 42);
			this.numberHeaderLabel.Name = "xrLabel4";
			this.numberHeaderLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
			this.numberHeaderLabel.Size = new Size(25, 17);
			this.numberHeaderLabel.Text = "##";
			this.matchNumberLabel.Location = new Point(0, 0);
			this.matchNumberLabel.Name = "matchDefinitionNumber";
			this.matchNumberLabel.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
			this.matchNumberLabel.Size = new Size(25, 17);
			this.matchNumberLabel.StylePriority.UseTextAlignment = false;
			this.matchNumberLabel.TextAlignment = TextAlignment.TopRight;
			base.Bands.AddRange(new Band[] { this.detailBand, this.pageHeaderBand, this.pageFooterBand });
			base.Font = new Font("Times New Roman", 9.75f);
			base.Landscape = true;
			base.PageHeight = 850;
			base.PageWidth = 1100;
			base.Version = "9.2";
			((System.ComponentModel.ISupportInitialize)this).EndInit();
		}

		public FieldMatcher Data()
		{
			return this.data;
		}

		public void SetData(FieldMatcher value)
		{
			// The matcher is stored first because DetailBand_BeforePrint calls Data() while
			// printing.
			this.data = value;
			DataTable table = this.data.ToDataTable();
			// Walks backward so RemoveAt never shifts a row still to be visited. With three rows
			// where only row 1 is kept, row 2 and then row 0 are removed.
			for (int i = table.Rows.Count - 1; i >= 0; i--)
			{
				DataRow item = table.Rows[i];
				bool selected = (bool)item[ColumnOption.Selected.ToString()];
				bool fuzzy = (bool)item[ColumnOption.Fuzzy.ToString()];
				bool toTransfer = (bool)item[ColumnOption.ToTransfer.ToString()];
				if (!selected && !toTransfer)
				{
					table.Rows.RemoveAt(i);
				}
			}
			base.DataSource = table;
		}

		private void DetailBand_BeforePrint(object sender, PrintEventArgs e)
		{
			DataRowView dataRowView = base.GetCurrentRow() as DataRowView;
			DataRow row = dataRowView.Row;
			string str = (string)row[ColumnOption.Name.ToString()];
			this.definitionNameLabel.Text = str;
			bool selected = (bool)row[ColumnOption.Selected.ToString()];
			bool fuzzy = (bool)row[ColumnOption.Fuzzy.ToString()];
			bool toTransfer = (bool)row[ColumnOption.ToTransfer.ToString()];
			this.blockerCheckBox.Checked = toTransfer;
			this.fuzzyCheckBox.Checked = fuzzy;
			// Exact is ticked only for a selected, non-fuzzy row; a selected fuzzy row ticks only
			// Fuzzy.
			this.exactCheckBox.Checked = (selected ? !fuzzy : false);
			this.acronymCheckBox.Checked = (bool)row[ColumnOption.Acronym.ToString()];
			// The stored index is zero-based, so index 0 prints as 1.
			this.matchNumberLabel.Text = ((int)row[ColumnOption.MatchDefinitionIndex.ToString()] + 1).ToString();
			if (fuzzy)
			{
				int fuzzyLevel = (int)row[ColumnOption.FuzzyLevel.ToString()];
				// For a level of zero or less, the matcher's horizontal scale times 100 is shown
				// instead, so a scale of 0.5 prints 50.
				if (fuzzyLevel <= 0)
				{
					this.fuzzyLevelLabel.Text = (this.Data().Source.HorizontalScale * 100f).ToString();
				}
				else
				{
					this.fuzzyLevelLabel.Text = fuzzyLevel.ToString();
				}
			}
			else
			{
				this.fuzzyLevelLabel.Text = "-";
			}
			this.matchingAlgoLabel.Text = MatchField.FormatAlgo((MatchField.MatchAlgo)row[ColumnOption.Algo.ToString()]);
		}

		private void DefinitionNameLabel_BeforePrint(object sender, PrintEventArgs e)
		{
		}
	}
}
