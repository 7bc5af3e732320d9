/*
 * Runs a dialog where the user picks a delimited text file and its parsing options: separator
 * kind, header flag, quote, escape and comment characters, and encoding. It can preview the file
 * in a grid, and it hands the choices back through read-only properties. Browsing to a file reads
 * its first line to preselect a separator. Changing the separator kind rewrites the path's
 * extension and shows or hides the custom delimiter box. The preview builds a CsvDataSource from
 * the same properties a caller reads. Compact mode uses a save dialog instead, hides the preview,
 * and makes OK check only that the target folder exists.
 */
namespace Matching {
  using System;
  using System.Collections.Generic;
  using App.Core;
  using App.Data;
  using App.Index;
  using Analysis;
  using Dialogs;
  using ColumnMapping;
  using System.Linq;
  using System.Text;
  using System.Windows.Forms;
  using DevExpress.XtraEditors;
  using DevExpress.XtraGrid.Columns;
  using System.ComponentModel;
  using DevExpress.XtraEditors.Controls;
  using System.IO;

  /// <summary>
  /// btnOk, btnCancel and pnlButtons come from BaseDialog; this class only repositions them and
  /// hooks btnOk's click.
  /// </summary>
  public class ExportDialog : BaseDialog {
    #region Private fields
    /// <summary>
    /// Backing field for IsCompactMode; change it only through that property so the layout stays in
    /// step.
    /// </summary>
    private bool isCompactMode;
    private System.ComponentModel.IContainer components = null;
    private DevExpress.XtraEditors.LabelControl lblFile;
    private DevExpress.XtraEditors.TextEdit cn;
    private DevExpress.XtraEditors.SimpleButton btnFileDialog;
    private DevExpress.XtraEditors.CheckEdit header;
    /// <summary>
    /// One-character box read by Separator only when the kind is Custom, and visible only then.
    /// </summary>
    private DevExpress.XtraEditors.TextEdit delimiter;
    private DevExpress.XtraEditors.LabelControl lblQuote;
    /// <summary>
    /// Read by EscapeChar and seeded with DefaultQuote; distinct from Quote below.
    /// </summary>
    private DevExpress.XtraEditors.TextEdit quote;
    private DevExpress.XtraEditors.LabelControl lblEscape;
    /// <summary>
    /// Read by RowTerminator and seeded with DefaultEscapeChar.
    /// </summary>
    private DevExpress.XtraEditors.TextEdit Quote;
    private DevExpress.XtraEditors.LabelControl lblIndentChar;
    /// <summary>
    /// Read by QuoteChar and seeded with DefaultCommentChar.
    /// </summary>
    private DevExpress.XtraEditors.TextEdit IndentChar;
    private DevExpress.XtraEditors.GroupControl grpOptions;
    private DevExpress.XtraEditors.PanelControl pnlFile;
    private System.Windows.Forms.OpenFileDialog openFileDialog;
    private DevExpress.XtraEditors.SimpleButton btnSample;
    private DevExpress.XtraEditors.PanelControl pnlSample;
    private DevExpress.XtraGrid.GridControl gridDataSample;
    private ColumnGridView gvDataSample;
    /// <summary>
    /// Shows the exception message when a sample load fails, and is hidden again on the next
    /// attempt.
    /// </summary>
    private DevExpress.XtraEditors.MemoEdit gridDataSampleHtml;
    /// <summary>
    /// Its SelectedIndex is cast straight to SeparatorKind, so the item order must match that enum.
    /// </summary>
    private DevExpress.XtraEditors.RadioGroup type;
    private DevExpress.XtraEditors.GroupControl grpType;
    private System.Windows.Forms.SaveFileDialog saveFileDialog;
    private DevExpress.XtraEditors.GroupControl grpEncoding;
    private DevExpress.XtraEditors.RadioGroup encodingType;
    #endregion

    #region Contructors
    /// <summary>
    /// used by control users which requires to feed given connection string.
    /// </summary>
    /// <param name="connectionString"></param>
    public ExportDialog(string connectionString)
      : this() {
      // A bare name gets the extension, e.g. "orders" becomes "orders.csv".
      if (!connectionString.EndsWith(".")) {
        connectionString += ".csv";
      }
      // A relative name is resolved against the stored primary CSV folder; Path.Combine returns a
      // rooted name unchanged.
      string fileName = Path.Combine(StoragePaths.LoadSetting(StoragePaths.PathVariant.Primary, DataSourceType.CSV), connectionString);
      cn.Text = fileName;
      // The path is set first so the SelectedIndexChanged handler this fires can inspect it and
      // swap its extension.
      type.SelectedIndex = 2;
    }

    public ExportDialog()
      : base() {
      InitializeComponent();
      // Overrides the cancel button position that InitializeComponent assigns.
      this.btnCancel.Left = 100;

      // Each getter below falls back to the same defaults if its box is emptied.
      this.header.Checked = true;
      this.delimiter.Text = Convert.ToString(CsvDataSource.DefaultSeparator);
      this.quote.Text = Convert.ToString(CsvDataSource.DefaultQuote);

      this.IndentChar.Text = Convert.ToString(CsvDataSource.DefaultCommentChar);
      this.Quote.Text = Convert.ToString(CsvDataSource.DefaultEscapeChar);
    }
    #endregion
    #region Properties
    public char QuoteChar {
      get {
        return this.FirstCharOrDefault(this.IndentChar.Text, CsvDataSource.DefaultCommentChar);
      }
    }
    public char Separator {
      get {
        // Stays 'x' when the index is outside 0..4, e.g. -1 with no item selected.
        char ret = 'x';
        switch ((SeparatorKind)this.type.SelectedIndex) {
          // tsv
          case SeparatorKind.Tab:
            ret = '\t';
            break;
          // ssv
          case SeparatorKind.Semicolon:
            ret = ';';
            break;
          // csv
          case SeparatorKind.Comma:
            ret = ',';
            break;
          // space
          case SeparatorKind.Space:
            ret = ' ';
            break;
          // custom
          case SeparatorKind.Custom:
            // An empty custom box yields DefaultSeparator.
            ret = this.FirstCharOrDefault(this.delimiter.Text, CsvDataSource.DefaultSeparator);
            break;
        }
        return ret;
      }
    }
    public char RowTerminator {
      get {
        return this.FirstCharOrDefault(this.Quote.Text, CsvDataSource.DefaultEscapeChar);
      }
    }
    /// <summary>
    /// Trimmed so stray spaces do not break File.Exists or the extension checks.
    /// </summary>
    public string FilePath {
      get {
        return this.cn.Text.Trim();
      }
    }
    public bool HasHeader {
      get {
        return this.header.Checked;
      }
    }
    public char EscapeChar {
      get {
        return this.FirstCharOrDefault(this.quote.Text, CsvDataSource.DefaultQuote);
      }
    }
    public string EncodingName {
      get {
        // Cases follow the item order built for encodingType in InitializeComponent; index 2 and
        // any other index, such as -1, give the system default. The display name is returned, not
        // an Encoding object.
        switch (encodingType.SelectedIndex) {
          case 0:
            return System.Text.Encoding.ASCII.EncodingName;
          case 1:
            return System.Text.Encoding.BigEndianUnicode.EncodingName;
          case 2:
            return System.Text.Encoding.Default.EncodingName;
          case 3:
            return System.Text.Encoding.Unicode.EncodingName;
          case 4:
            return System.Text.Encoding.UTF32.EncodingName;
          case 5:
            return System.Text.Encoding.UTF7.EncodingName;
          case 6:
            return System.Text.Encoding.UTF8.EncodingName;
          default:
            return System.Text.Encoding.Default.EncodingName;
        }
      }
    }
    /// <summary>
    /// if true, the dialog returns access database file
    /// </summary>
    public bool IsCompactMode {
      get {
        return this.isCompactMode;
      }
      set {
        this.isCompactMode = value;
        // Turning compact mode off shows the grid and button again but does not restore the size
        // set here.
        this.gridDataSample.Visible = !value;
        this.btnSample.Visible = !value;
        if (value) {
          this.MinimumSize = new System.Drawing.Size(555, 100);
          this.Height = 240;
        }
      }
    }
    #endregion
    #region Private methods
    private void DetectSeparator(string thefilename) {
      // Only the first line is read, and the reader is closed before parsing; opening errors
      // propagate to the caller.
      StreamReader sr = new StreamReader(thefilename);
      string headerLine = sr.ReadLine();
      sr.Close();
      // An empty file makes ReadLine return null, so Contains throws and the catch picks Custom.
      try {
        // cG is the semicolon, cg the comma and cH the tab, as FixedWidthView names them.
        if (headerLine.Contains(UiText.cG())) {
          this.type.SelectedIndex = 1;
        } else if (headerLine.Contains(UiText.cg())) {
          this.type.SelectedIndex = 2;
        } else if (headerLine.Contains(UiText.cH())) {
          this.type.SelectedIndex = 0;
        } else if (headerLine.Contains(UiText.ch())) {
          // Custom is chosen and ch is copied into the delimiter box so Separator returns it.
          this.type.SelectedIndex = 4;
          this.delimiter.Text = UiText.ch();
        } else {
          // Nothing matched: Custom keeps whatever the delimiter box already holds.
          this.type.SelectedIndex = 4;
        }
      } catch {
        this.type.SelectedIndex = 4;
      }
    }
    /// <summary>
    /// Returns the first character or the default, e.g. ";x" gives ';' and "" gives defaultValue.
    /// </summary>
    private char FirstCharOrDefault(string theText, char defaultValue) {
      char retval = defaultValue;
      if (theText.Length > 0) {
        retval = theText[0];
      }
      return retval;
    }
    /// <summary>
    /// Values equal the positions of the type radio items; Separator, btnFileDialog_Click and
    /// type_SelectedIndexChanged all depend on this.
    /// </summary>
    private enum SeparatorKind {
      Tab = 0,
      Semicolon = 1,
      Comma = 2,
      Space = 3,
      Custom = 4,
    }

    private void LoadSample() {
      try {
        // Hidden first so a successful load clears any earlier error message.
        this.gridDataSampleHtml.Visible = false;
        // now reset all columns
        this.gvDataSample.Columns.Clear();

        // load sample data
        CsvDataSource csvSource = new CsvDataSource(this.FilePath, this.HasHeader, this.Separator, this.EscapeChar, this.RowTerminator, this.QuoteChar, this.EncodingName);
        ProjectDocument document = new ProjectDocument();
        DataSource dataSource = new DataSource(document);
        ExportTarget target = csvSource.GetCurrentField();
        target.D(Path.GetFileName(this.FilePath));
        csvSource.SetCurrentField(target);
        dataSource.A(csvSource);
        csvSource.SetFieldSelected(target, true);
        dataSource.j();
        document.AddLoadedSource(dataSource);
        // The grid binds to the first source in the freshly built document, the one added just
        // above.
        this.gridDataSample.DataSource = new GridDataSource(document.SourceAt(0).a());
      } catch (Exception ex) {
        this.gridDataSampleHtml.Visible = true;
        this.gridDataSampleHtml.Text = ex.Message;
      }
    }
    #endregion
    #region Event Handlers
    /// <summary>
    /// validate the user input: the dialog result is OK only when the chosen file
    /// (or, in compact mode, its folder) exists.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnOk_Click(object sender, EventArgs e) {
      // Starts from None so the form stays open unless a check below passes.
      this.DialogResult = DialogResult.None;

      if (!this.IsCompactMode) {
        // is text file
        if (File.Exists(this.FilePath)) {
          this.DialogResult = DialogResult.OK;
        }
      } else {
        // Compact mode picks its path through a save dialog, so only the folder has to exist.
        string path = Path.GetDirectoryName(this.FilePath);
        if (Directory.Exists(path)) {
          this.DialogResult = DialogResult.OK;
        }
      }
    }

    private void btnFileDialog_Click(object sender, EventArgs e) {
      if (this.IsCompactMode) {

        this.saveFileDialog.InitialDirectory = StoragePaths.LoadSetting(StoragePaths.PathVariant.Primary, DataSourceType.Access);
        this.saveFileDialog.FileName = Path.GetFileName(this.FilePath);
        // The filter depends on whether the Comma kind is selected.
        if (type.SelectedIndex == (int)SeparatorKind.Comma) {
          this.saveFileDialog.Filter = UiText.cI();
        } else {
          this.saveFileDialog.Filter = UiText.ci();
        }
        // Show the dialog and get result.
        if (this.saveFileDialog.ShowDialog() == DialogResult.OK) {
          this.cn.Text = this.saveFileDialog.FileName;
          string path = Path.GetDirectoryName(this.saveFileDialog.FileName);
          // The chosen folder is stored under the same key it was read from, so the next browse
          // opens there.
          StoragePaths.SaveSetting(path, StoragePaths.PathVariant.Primary, DataSourceType.Access);
        }
      } else {
        // Reads the Personal CSV setting, while the string constructor reads the Primary one.
        this.openFileDialog.InitialDirectory = StoragePaths.LoadSetting(StoragePaths.PathVariant.Personal, DataSourceType.CSV);
        // Show the dialog and get result.
        if (this.openFileDialog.ShowDialog() == DialogResult.OK) {
          // Detection runs before the path is set, so its kind change keeps the chosen file's
          // extension, and before the folder is stored; an unreadable file makes StreamReader
          // throw here, out of this handler.
          this.DetectSeparator(this.openFileDialog.FileName);
          this.cn.Text = this.openFileDialog.FileName;
          string path = Path.GetDirectoryName(this.openFileDialog.FileName);
          StoragePaths.SaveSetting(path, StoragePaths.PathVariant.Personal, DataSourceType.CSV);
        }
      }

    }

    private void btnSample_Click(object sender, EventArgs e) {
      this.LoadSample();
    }
    /// <summary>
    /// since this application can accept different types of text file, we keep the
    /// file extension in line with the chosen format and show the custom separator
    /// box only for the custom format.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void type_SelectedIndexChanged(object sender, EventArgs e) {
      // Keeps the extension in step with the kind by swapping between UiText.cJ and UiText.cj;
      // Path.GetDirectoryName of a bare file name is empty, so the result stays bare.
      switch ((SeparatorKind)type.SelectedIndex) {
        // tsv, ssv, space
        case SeparatorKind.Tab:
        case SeparatorKind.Semicolon:
        case SeparatorKind.Space:
          if (this.FilePath.EndsWith(UiText.cJ())) {
            this.cn.Text = Path.Combine(Path.GetDirectoryName(this.FilePath), Path.GetFileNameWithoutExtension(this.FilePath) + UiText.cj());
          }
          this.delimiter.Visible = false;
          break;
        // csv 
        case SeparatorKind.Comma:
          // Comma is the only kind that swaps in the other direction.
          if (this.FilePath.EndsWith(UiText.cj())) {
            this.cn.Text = Path.Combine(Path.GetDirectoryName(this.FilePath), Path.GetFileNameWithoutExtension(this.FilePath) + UiText.cJ());
          }
          this.delimiter.Visible = false;
          break;
        // custom
        case SeparatorKind.Custom:
          if (this.FilePath.EndsWith(UiText.cJ())) {
            this.cn.Text = Path.Combine(Path.GetDirectoryName(this.FilePath), Path.GetFileNameWithoutExtension(this.FilePath) + UiText.cj());
          }
          // Only Custom shows the delimiter box that Separator reads.
          this.delimiter.Visible = true;
          break;
      }
    }
    #endregion

    /// <summary>
    /// Releases designer components, then lets BaseDialog dispose the rest.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and lays out the controls. The encodingType and type item lists must keep their
    /// order, because EncodingName and SeparatorKind index into them. This method also wires btnOk,
    /// btnFileDialog, btnSample and the type change handler.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportDialog));
      this.lblFile = new DevExpress.XtraEditors.LabelControl();
      this.cn = new DevExpress.XtraEditors.TextEdit();
      this.btnFileDialog = new DevExpress.XtraEditors.SimpleButton();
      this.header = new DevExpress.XtraEditors.CheckEdit();
      this.delimiter = new DevExpress.XtraEditors.TextEdit();
      this.lblQuote = new DevExpress.XtraEditors.LabelControl();
      this.quote = new DevExpress.XtraEditors.TextEdit();
      this.lblEscape = new DevExpress.XtraEditors.LabelControl();
      this.Quote = new DevExpress.XtraEditors.TextEdit();
      this.lblIndentChar = new DevExpress.XtraEditors.LabelControl();
      this.IndentChar = new DevExpress.XtraEditors.TextEdit();
      this.grpOptions = new DevExpress.XtraEditors.GroupControl();
      this.grpEncoding = new DevExpress.XtraEditors.GroupControl();
      this.encodingType = new DevExpress.XtraEditors.RadioGroup();
      this.grpType = new DevExpress.XtraEditors.GroupControl();
      this.type = new DevExpress.XtraEditors.RadioGroup();
      this.btnSample = new DevExpress.XtraEditors.SimpleButton();
      this.pnlFile = new DevExpress.XtraEditors.PanelControl();
      this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.pnlSample = new DevExpress.XtraEditors.PanelControl();
      this.gridDataSample = new DevExpress.XtraGrid.GridControl();
      this.gvDataSample = new ColumnGridView();
      this.gridDataSampleHtml = new DevExpress.XtraEditors.MemoEdit();
      this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
      ((System.ComponentModel.ISupportInitialize)(this.pnlButtons)).BeginInit();
      this.pnlButtons.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cn.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.header.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.delimiter.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.quote.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.Quote.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.IndentChar.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpOptions)).BeginInit();
      this.grpOptions.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grpEncoding)).BeginInit();
      this.grpEncoding.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.encodingType.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpType)).BeginInit();
      this.grpType.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.type.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlFile)).BeginInit();
      this.pnlFile.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pnlSample)).BeginInit();
      this.pnlSample.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridDataSample)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gvDataSample)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridDataSampleHtml.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // btnCancel
      // 
      this.btnCancel.Location = new System.Drawing.Point(1754, 4);
      // 
      // btnOk
      // 
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // pnlButtons
      // 
      this.pnlButtons.Location = new System.Drawing.Point(0, 556);
      this.pnlButtons.Size = new System.Drawing.Size(792, 30);
      // 
      // lblFile
      // 
      this.lblFile.Location = new System.Drawing.Point(14, 14);
      this.lblFile.Name = UiText.B();
      this.lblFile.Size = new System.Drawing.Size(49, 13);
      this.lblFile.TabIndex = 0;
      this.lblFile.Text = UiText.cK();
      // 
      // cn
      // 
      this.cn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cn.Location = new System.Drawing.Point(72, 10);
      this.cn.Name = UiText.ck();
      this.cn.Size = new System.Drawing.Size(666, 20);
      this.cn.TabIndex = 1;
      // 
      // btnFileDialog
      // 
      this.btnFileDialog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnFileDialog.Location = new System.Drawing.Point(744, 7);
      this.btnFileDialog.Name = UiText.cL();
      this.btnFileDialog.Size = new System.Drawing.Size(36, 23);
      this.btnFileDialog.TabIndex = 2;
      this.btnFileDialog.Text = UiText.cl();
      this.btnFileDialog.Click += new System.EventHandler(this.btnFileDialog_Click);
      // 
      // header
      // 
      this.header.Location = new System.Drawing.Point(6, 77);
      this.header.Name = UiText.cM();
      this.header.Properties.Caption = UiText.cm();
      this.header.Size = new System.Drawing.Size(179, 19);
      this.header.TabIndex = 3;
      // 
      // delimiter
      // 
      this.delimiter.Location = new System.Drawing.Point(345, 25);
      this.delimiter.Name = UiText.cN();
      this.delimiter.Properties.MaxLength = 1;
      this.delimiter.Size = new System.Drawing.Size(22, 20);
      this.delimiter.TabIndex = 4;
      // 
      // lblQuote
      // 
      this.lblQuote.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblQuote.Location = new System.Drawing.Point(657, 53);
      this.lblQuote.Name = UiText.j();
      this.lblQuote.Size = new System.Drawing.Size(101, 13);
      this.lblQuote.TabIndex = 0;
      this.lblQuote.Text = UiText.cn();
      // 
      // quote
      // 
      this.quote.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.quote.Location = new System.Drawing.Point(762, 49);
      this.quote.Name = UiText.cO();
      this.quote.Properties.MaxLength = 1;
      this.quote.Size = new System.Drawing.Size(22, 20);
      this.quote.TabIndex = 4;
      // 
      // lblEscape
      // 
      this.lblEscape.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblEscape.Location = new System.Drawing.Point(657, 27);
      this.lblEscape.Name = UiText.Z();
      this.lblEscape.Size = new System.Drawing.Size(87, 13);
      this.lblEscape.TabIndex = 0;
      this.lblEscape.Text = UiText.co();
      // 
      // Quote
      // 
      this.Quote.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.Quote.Location = new System.Drawing.Point(762, 23);
      this.Quote.Name = UiText.cP();
      this.Quote.Properties.MaxLength = 1;
      this.Quote.Size = new System.Drawing.Size(22, 20);
      this.Quote.TabIndex = 4;
      // 
      // lblIndentChar
      // 
      this.lblIndentChar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblIndentChar.Location = new System.Drawing.Point(657, 79);
      this.lblIndentChar.Name = UiText.cp();
      this.lblIndentChar.Size = new System.Drawing.Size(98, 13);
      this.lblIndentChar.TabIndex = 0;
      this.lblIndentChar.Text = UiText.cQ();
      // 
      // IndentChar
      // 
      this.IndentChar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.IndentChar.Location = new System.Drawing.Point(762, 75);
      this.IndentChar.Name = UiText.cq();
      this.IndentChar.Properties.MaxLength = 1;
      this.IndentChar.Size = new System.Drawing.Size(22, 20);
      this.IndentChar.TabIndex = 4;
      // 
      // grpOptions
      // 
      this.grpOptions.Controls.Add(this.grpEncoding);
      this.grpOptions.Controls.Add(this.grpType);
      this.grpOptions.Controls.Add(this.btnSample);
      this.grpOptions.Controls.Add(this.header);
      this.grpOptions.Controls.Add(this.IndentChar);
      this.grpOptions.Controls.Add(this.Quote);
      this.grpOptions.Controls.Add(this.lblQuote);
      this.grpOptions.Controls.Add(this.quote);
      this.grpOptions.Controls.Add(this.lblEscape);
      this.grpOptions.Controls.Add(this.lblIndentChar);
      this.grpOptions.Dock = System.Windows.Forms.DockStyle.Top;
      this.grpOptions.Location = new System.Drawing.Point(0, 44);
      this.grpOptions.Name = UiText.CX();
      this.grpOptions.Size = new System.Drawing.Size(792, 119);
      this.grpOptions.TabIndex = 5;
      this.grpOptions.Text = UiText.cR();
      // 
      // grpEncoding
      // 
      this.grpEncoding.Controls.Add(this.encodingType);
      this.grpEncoding.Location = new System.Drawing.Point(383, 23);
      this.grpEncoding.Name = UiText.cr();
      this.grpEncoding.Size = new System.Drawing.Size(267, 94);
      this.grpEncoding.TabIndex = 7;
      this.grpEncoding.Text = UiText.cS();
      // 
      // encodingType
      // 
      this.encodingType.Dock = System.Windows.Forms.DockStyle.Fill;
      this.encodingType.Location = new System.Drawing.Point(2, 22);
      this.encodingType.Name = UiText.cs();
      this.encodingType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, UiText.cT()),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, UiText.ct()),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, UiText.cU()),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, UiText.cu()),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, UiText.cV()),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, UiText.cv()),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, UiText.cW())});
      this.encodingType.Size = new System.Drawing.Size(263, 70);
      this.encodingType.TabIndex = 0;
      // 
      // grpType
      // 
      this.grpType.Controls.Add(this.type);
      this.grpType.Controls.Add(this.delimiter);
      this.grpType.Location = new System.Drawing.Point(3, 23);
      this.grpType.Name = UiText.cw();
      this.grpType.Size = new System.Drawing.Size(373, 50);
      this.grpType.TabIndex = 6;
      this.grpType.Text = UiText.cX();
      // 
      // type
      // 
      this.type.Dock = System.Windows.Forms.DockStyle.Left;
      this.type.Location = new System.Drawing.Point(2, 22);
      this.type.Name = UiText.cx();
      this.type.Properties.Columns = 5;
      this.type.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, UiText.cY()),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, UiText.cy()),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, UiText.cZ()),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, UiText.cz()),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, UiText.DA())});
      this.type.Size = new System.Drawing.Size(337, 26);
      this.type.TabIndex = 7;
      this.type.SelectedIndexChanged += new System.EventHandler(this.type_SelectedIndexChanged);
      // 
      // btnSample
      // 
      this.btnSample.Location = new System.Drawing.Point(290, 79);
      this.btnSample.Name = UiText.Da();
      this.btnSample.Size = new System.Drawing.Size(75, 23);
      this.btnSample.TabIndex = 5;
      this.btnSample.Text = UiText.DB();
      this.btnSample.Click += new System.EventHandler(this.btnSample_Click);
      // 
      // pnlFile
      // 
      this.pnlFile.Controls.Add(this.lblFile);
      this.pnlFile.Controls.Add(this.cn);
      this.pnlFile.Controls.Add(this.btnFileDialog);
      this.pnlFile.Dock = System.Windows.Forms.DockStyle.Top;
      this.pnlFile.Location = new System.Drawing.Point(0, 0);
      this.pnlFile.Name = UiText.Db();
      this.pnlFile.Size = new System.Drawing.Size(792, 44);
      this.pnlFile.TabIndex = 6;
      // 
      // pnlSample
      // 
      this.pnlSample.Controls.Add(this.gridDataSample);
      this.pnlSample.Controls.Add(this.gridDataSampleHtml);
      this.pnlSample.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlSample.Location = new System.Drawing.Point(0, 163);
      this.pnlSample.Name = UiText.A();
      this.pnlSample.Size = new System.Drawing.Size(792, 423);
      this.pnlSample.TabIndex = 7;
      // 
      // gridDataSample
      // 
      this.gridDataSample.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridDataSample.Location = new System.Drawing.Point(2, 2);
      this.gridDataSample.MainView = this.gvDataSample;
      this.gridDataSample.Name = UiText.DC();
      this.gridDataSample.Size = new System.Drawing.Size(788, 298);
      this.gridDataSample.TabIndex = 0;
      this.gridDataSample.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvDataSample});
      // 
      // gvDataSample
      // 
      this.gvDataSample.GridControl = this.gridDataSample;
      this.gvDataSample.A((ColumnLayout)null);
      this.gvDataSample.Name = UiText.Dc();
      this.gvDataSample.OptionsView.ColumnAutoWidth = false;
      this.gvDataSample.OptionsView.ShowGroupPanel = false;
      // 
      // gridDataSampleHtml
      // 
      this.gridDataSampleHtml.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.gridDataSampleHtml.Location = new System.Drawing.Point(2, 300);
      this.gridDataSampleHtml.Name = UiText.DD();
      this.gridDataSampleHtml.Size = new System.Drawing.Size(788, 121);
      this.gridDataSampleHtml.TabIndex = 8;
      this.gridDataSampleHtml.Visible = false;
      // 
      // ExportDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(792, 586);
      this.Controls.Add(this.pnlSample);
      this.Controls.Add(this.grpOptions);
      this.Controls.Add(this.pnlFile);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject(UiText.ae())));
      this.MinimumSize = new System.Drawing.Size(555, 400);
      this.Name = UiText.Dd();
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = UiText.BE();
      this.Controls.SetChildIndex(this.pnlFile, 0);
      this.Controls.SetChildIndex(this.grpOptions, 0);
      this.Controls.SetChildIndex(this.pnlSample, 0);
      this.Controls.SetChildIndex(this.pnlButtons, 0);
      ((System.ComponentModel.ISupportInitialize)(this.pnlButtons)).EndInit();
      this.pnlButtons.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.cn.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.header.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.delimiter.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.quote.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.Quote.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.IndentChar.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpOptions)).EndInit();
      this.grpOptions.ResumeLayout(false);
      this.grpOptions.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grpEncoding)).EndInit();
      this.grpEncoding.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.encodingType.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grpType)).EndInit();
      this.grpType.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.type.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlFile)).EndInit();
      this.pnlFile.ResumeLayout(false);
      this.pnlFile.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pnlSample)).EndInit();
      this.pnlSample.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridDataSample)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gvDataSample)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridDataSampleHtml.Properties)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
