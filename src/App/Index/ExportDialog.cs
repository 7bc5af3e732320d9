/*
 * Lets the user pick an output kind and file name for an ITableData and export it, either from the
 * shown dialog or through static helpers that build a hidden instance. Type() turns the selected
 * radio index into a DataSourceType, and select() uses that kind to enable the header and
 * open-file check boxes. A click runs MyExport, which either writes plain XML directly or gets an
 * IMapperDataSource from PrepareExport and, outside batch mode, passes it to a BackgroundWorker.
 * StartBackgroundExport stores the request in fields, worker_DoWork builds an ExportWorker from
 * them, and worker_RunWorkerCompleted resets the controls from its result. SetSourceTable comes
 * first, since the worker and the large-table restriction both read the stored table.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Analysis;
using ColumnMapping;
using Matching;
using App.Core;
namespace App.Index
{
    /// <summary>
    /// Export dialog. Radio order matters: Type() looks the kind of each item up by SelectedIndex
    /// in RadioKinds, so the two lists must stay aligned.
    /// </summary>
    public class ExportDialog : XtraForm
    {
        private IContainer components;
        /// <summary>
        /// Static, so one look-and-feel reaches every dialog that OpenWithCallback or OpenForTable
        /// shows; RunExport and SaveTableToFile do not assign it.
        /// </summary>
        public static DevExpress.LookAndFeel.UserLookAndFeel SharedLookAndFeel;
        private GroupControl groupControl;
        private RadioGroup exportTypeRadio;
        private SimpleButton simpleButton1;
        private PanelControl panelControl;
        private TextEdit textEdit1;
        private LabelControl labelControl1;
        private CheckEdit checkEdit1;
        private ProgressBarControl progressBarControl1;
        private CheckEdit checkEdit2;
        private LabelControl label;
        private SimpleButton simpleButton2;
        /// <summary>
        /// Table to export; GetSourceTable hands it to each ExportWorker.
        /// </summary>
        private ITableData ReportTable;
        /// <summary>
        /// Passed unchanged into every ExportWorker; OpenWithCallback adds a handler, while the
        /// other static entry points build their worker with it still null.
        /// </summary>
        public delegate bool ContinueCheck(int position);
        public ContinueCheck ContinueCondition;


        /// <summary>
        /// Restricted mode disables the xls and MySql items and shows the notice label; otherwise
        /// only xls is disabled. select then runs so the check boxes match the item already
        /// selected.
        /// </summary>
        public ExportDialog() {
            this.InitializeComponent();
            if (FeatureCheck.IsRestricted()) {
                this.Method1();
            } 
            else {
                this.Method2();
            }
            this.select(null, new EventArgs());
            this.textEdit1.Focus();
        }

        /// <summary>
        /// Filter order is unrelated to RadioKinds; the chosen path is classified later by
        /// SourceFactory, not by the filter index.
        /// </summary>
        private static string GetFileFilter()
        {
            return "Excel Xml 2003|*.xml|Excel Binary 2007|*.xlsb|Excel 2007|*.xlsx|Csv 逗號分隔(.csv)|*.csv|Excel 97-2000|*.xls|Access 97-2000|*.mdb|Access 2007-2010|*.accdb|SQL Server 2000以上|*.sql|MySql 5.0 以上|*.sql|XML Data 當作普通縮排xml檔案|*.xml|Html 網頁檔案|*.html|純文字檔(*.txt)|*.txt";
        }

        public ITableData GetSourceTable()
        {
            return ReportTable;
        }

        // 內建要設定
        public void SetSourceTable(ITableData RecordSet) {
            ReportTable = RecordSet;
            // Tables over 65535 rows lock out xlsx and preselect SQL Server, e.g. 70000 rows run
            // method3re while exactly 65535 do not.
            if (ReportTable.RecordCount > 65535)
            {
                this.method3re();
            }
        }

        private string GetFileName()
        {
            // Trimming means a name made only of blanks counts as empty in MyExport.
            return this.textEdit1.Text.Trim();
        }

        private bool batchMode;

        public bool IsBatchMode() {
            return batchMode;
        }

        public void SetBatchMode(bool R)
        {
            batchMode = R;
            // Batch mode hides cancel and open-file, because MyExport then only prepares an
            // exporter for GetExporter and starts no export.
            if (R)
            {
                this.simpleButton2.Visible = false;
                this.checkEdit2.Visible = false;
            }
            else
            {
                this.simpleButton2.Visible = true;
                this.checkEdit2.Visible = true;
            }
        }

        private IMapperDataSource exporter;

        public IMapperDataSource GetExporter() {
            return exporter;
        }

        private bool IsHeaderEnabled()
        {
            // Requires both checked and enabled; select enables the box only for MySql and SQL
            // Server, so a tick left from an earlier choice is ignored for other kinds.
            bool R = this.checkEdit1.Checked && this.checkEdit1.Enabled;
            return R;
        }

        private string outputPath;

        public string GetOutputPath() {
            return outputPath;
        }

        public static void OpenFile(string A)
        {
            if (!string.IsNullOrEmpty(A))
            {
                // Pending UI messages are processed before the shell opens the file; null or empty
                // paths do nothing.
                Application.DoEvents();
                Process.Start(A);
            }            
        }

        void method3re() {
            label.Visible = true;
            // Item 0 is xlsx; its description is replaced and index 5 (SQL Server) selected, which
            // re-runs select through SelectedIndexChanged when the index actually changes.
            this.exportTypeRadio.Properties.Items[0].Enabled = false;
            this.exportTypeRadio.Properties.Items[0].Description = "匯入 Excel 模式為超大檔案模式僅供查詢無法再匯出";
            this.exportTypeRadio.SelectedIndex = 5;
        }

        void Method1() {
            label.Visible = true;
            // Items 1 and 4 map to XLS and MySql in RadioKinds.
            this.exportTypeRadio.Properties.Items[1].Enabled = false;
            this.exportTypeRadio.Properties.Items[4].Enabled = false;
        }

        void Method2() {
            this.exportTypeRadio.Properties.Items[1].Enabled = false;
        }

        /// <summary>
        /// Builds a fresh dialog per call, adds the callback before SetSourceTable, and returns
        /// only when the modal dialog closes.
        /// </summary>
        public static void OpenWithCallback(ITableData RecordSet, ContinueCheck callback)
        {
            ExportDialog exportForm = new ExportDialog();
            exportForm.ContinueCondition += callback;
            exportForm.LookAndFeel.Assign(SharedLookAndFeel);
            exportForm.SetSourceTable(RecordSet);
            exportForm.ShowDialog();
        }


        public static void OpenForTable(ITableData RecordSet)
        {
            ExportDialog exportForm = new ExportDialog();
            exportForm.LookAndFeel.Assign(SharedLookAndFeel);
            exportForm.SetSourceTable(RecordSet);
            exportForm.ShowDialog();
        }

        /// <summary>
        /// Spaces become underscores and colons are dropped: "Q1 report: 2" becomes "Q1_report_2".
        /// A null argument throws NullReferenceException.
        /// </summary>
        public static string SanitizeFileName(string P)
        {
            string filename = P.Replace(' ', '_');
            filename = filename.Replace(":", "");
            return filename;
        }

        /// <summary>
        /// Exports without showing a window: the hidden dialog supplies the table, header flag and
        /// progress bar to a synchronous ExportWorker. Nothing runs when SourceFactory returns no
        /// source for the target's type, and the completion flag is not returned.
        /// </summary>
        public static void RunExport(ITableData ReportTable, ExportTarget asr)
        {
            ExportDialog exportForm = new ExportDialog();
            exportForm.SetSourceTable(ReportTable);
            IMapperDataSource Manager = SourceFactory.CreateSourceOfType(asr.GetSourceType());
            bool ProcessCompleted = false;
            if (Manager != null)
            {
                Manager.SetCurrentField(asr);
                exportForm.ExportSynchronously(ref ProcessCompleted, Manager);
            }
        }

        public static bool SelectExportFile(ITableData ReportTable, out string NoPath)
        {
            return SaveTableToFile(ReportTable, out NoPath, false);
        }

        /// <summary>
        /// Returns true whenever the user confirms a path, including one that is neither an
        /// openable source nor XML; NoPath gets only the file name, and stays empty on cancel.
        /// option reaches only the XML writer.
        /// </summary>
        public static bool SaveTableToFile(ITableData MySql, out string NoPath, bool option)
        {
            bool IsSuccessExport = false;
            NoPath = "";
            SaveFileDialog exportPath = new SaveFileDialog();
            exportPath.Filter = GetFileFilter();
            exportPath.RestoreDirectory = false;
            exportPath.InitialDirectory = StoragePaths.GetLogsFolder();
            exportPath.OverwritePrompt = true;
            exportPath.CheckFileExists = false;
            if (exportPath.ShowDialog() == DialogResult.OK)
            {
                NoPath = Path.GetFileName(exportPath.FileName);
                Application.DoEvents();
                // An openable source takes precedence and is exported by a hidden dialog's
                // BackgroundWorker, so this method returns before that export ends; the XML writer
                // runs only when OpenSource returns null.
                var ext = SourceFactory.OpenSource(exportPath.FileName);
                if (ext != null)
                {
                    ExportDialog ef = new ExportDialog();
                    ef.SetSourceTable(MySql);

                    bool ProcessCompleted = false;
                    ef.StartBackgroundExport(ref ProcessCompleted, ext, true);
                }

                // 特例部分
                else if (SourceFactory.DetectSourceType(exportPath.FileName) == DataSourceType.XML)
                {
                    // WriteXml gets the name without extension alongside the full chosen path.
                    string FileName = Path.GetFileNameWithoutExtension(exportPath.FileName);
                    DocumentWriter.WriteXml(MySql, FileName, exportPath.FileName, option);
                }
                IsSuccessExport = true;
            }
            return IsSuccessExport;
        }


        // The kinds of the radio items in their order: xlsx, xls, csv, txt, MySql, SQL Server, XML,
        // Html, mdb, accdb, Excel XML 2003, xlsb. Html and Excel XML 2003 are written as XML, xlsb
        // as a 2007 workbook.
        private static readonly DataSourceType[] RadioKinds = { DataSourceType.Excel2007, DataSourceType.XLS, DataSourceType.CSV, DataSourceType.FixedWidthTextFile, DataSourceType.MySql, DataSourceType.SqlServer, DataSourceType.XML, DataSourceType.XML, DataSourceType.Access, DataSourceType.Access2007, DataSourceType.XML, DataSourceType.Excel2007 };

        private DataSourceType Type() {
            DataSourceType ERS = DataSourceType.Excel;
            // The Excel default stays only while no item is selected.
            if (exportTypeRadio.SelectedIndex >= 0) ERS = RadioKinds[exportTypeRadio.SelectedIndex];
            return ERS;
        }

        private bool MyExport(out string a)
        {

            bool B = false;
            a = "";
            // 確定字串不為空
            if (GetFileName() == "") {
                XtraMessageBox.Show("請輸入檔名！");
                textEdit1.Focus();
                simpleButton1.Enabled = true;
                exportTypeRadio.Enabled = true;
                simpleButton2.Enabled = false;
                return B;
            }

            string filename = GetFileName();
            DataSourceType RoyalExportType = Type();

            if (RoyalExportType == DataSourceType.XML) {
                // Plain XML bypasses the exporter and the worker, so no progress, cancel or
                // open-file applies; the dialog is ready again at once.
                B = DocumentWriter.WriteXml(ReportTable, GetFileName(), "");
                simpleButton1.Enabled = true;
                exportTypeRadio.Enabled = true;
                simpleButton2.Enabled = false;
                return B;
            }

            // PrepareExport may rewrite filename through ref, but the target below is given the
            // trimmed text box name instead.
            IMapperDataSource iExport = DataSource.PrepareExport(null, RoyalExportType, ref filename, base.LookAndFeel, true);
            Application.DoEvents();
            // Relative paths used afterwards resolve against the executable's folder.
            Directory.SetCurrentDirectory(Path.GetDirectoryName(Application.ExecutablePath));
            if (iExport != null)
            {
                a = iExport.SourceTitle;
                // The target is read, renamed and written back, so the exporter carries the name
                // the user typed.
                ExportTarget configSet = iExport.GetCurrentField();
                configSet.SetFileName(GetFileName());
                iExport.SetCurrentField(configSet);

                // Batch mode succeeds without exporting; the caller can fetch the prepared
                // exporter through GetExporter.
                if (IsBatchMode())
                {
                    // 儲存正確執行路徑
                    exporter = iExport;
                    B = true;
                }
                else
                {
                    // Returns as soon as the worker starts; the finished export is reported by
                    // worker_RunWorkerCompleted.
                    StartBackgroundExport(ref B, iExport, true);
                    if (B)
                    {
                        simpleButton1.Enabled = true;
                        exportTypeRadio.Enabled = true;
                        simpleButton2.Enabled = false;
                        XtraMessageBox.Show("匯出完成, 點選結果按鈕即可\n \n" + "【工作狀況】查看 管理面版訊息! 已經執行成功與完成!");
                    }
                }
            }
            else {
                // PrepareExport gave no exporter, so the controls are reset without exporting.
                simpleButton1.Enabled = true;
                exportTypeRadio.Enabled = true;
                simpleButton2.Enabled = false;
            }
            return B;
        }


        //*************工作機制** 因為更新時會有 Focus, 如果是主報表會一併影響到, 故直接使用局部執行續 *********************
        bool IsOpenFile;

        /// <summary>
        /// These fields carry the request from StartBackgroundExport to worker_DoWork on the worker
        /// thread; IsOpenFile then holds the export result that worker_RunWorkerCompleted branches
        /// on.
        /// </summary>
        IMapperDataSource iExport;

        bool backgroundMode;

        /// <summary>
        /// The running ExportWorker, kept so the cancel button can reach it; each export replaces
        /// it.
        /// </summary>
        ExportWorker ET;
        /// <summary>
        /// a_Suss is only read, seeding IsOpenFile; nothing is written back to the caller. A new
        /// BackgroundWorker is made per call and the method returns at once.
        /// </summary>
        public void StartBackgroundExport(ref bool a_Suss, IMapperDataSource iExportA, bool background)
        {
            IsOpenFile = a_Suss;
            iExport = iExportA;
            backgroundMode = background;

            BackgroundWorker worker = new BackgroundWorker();
            // Cancellation goes through ET.Cancel in the cancel handler, not through the
            // BackgroundWorker.
            worker.WorkerSupportsCancellation = true;
            // 這幾行絕對保留, 否則無法離開或者與主程式無法正確整併
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            // 這個開啟 BackgroundWorker 執行會瞬間跳到排程查詢
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Unlike StartBackgroundExport, runs the ExportWorker on the calling thread with
        /// background off and copies its result into a_Suss.
        /// </summary>
        public void ExportSynchronously(ref bool a_Suss, IMapperDataSource iExportA)
        {
            ET = new ExportWorker(IsHeaderEnabled(), ref a_Suss, iExportA, false, ContinueCondition, GetSourceTable(), progressBarControl1);
            ET.Run();
            a_Suss = ET.GetResult();
        }

        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // True only when the ExportWorker reported success in worker_DoWork.
            if (IsOpenFile)
            {
                simpleButton1.Enabled = true;
                exportTypeRadio.Enabled = true;

                simpleButton2.Enabled = false;

                XtraMessageBox.Show(this, "匯出完成, 點選結果按鈕即可\n \n" + "【工作狀況】查看 管理面版訊息! 已經執行成功與完成!");
                // Setting DialogResult first lets a ShowDialog caller receive OK; the open-file
                // box is read after closing.
                this.DialogResult = DialogResult.OK;
                this.Close();

                if (checkEdit2.Checked)
                {
                    // The file opened is the exporter's SourceTitle, and only when that file
                    // exists.
                    outputPath = iExport.SourceTitle;
                    if (File.Exists(GetOutputPath()))
                    {
                        outputPath = GetOutputPath();
                        OpenFile(outputPath);
                    }
                }

            }
            else {
                // When the worker reports false, the progress bar also returns to its minimum so
                // the next attempt starts from zero.
                simpleButton1.Enabled = true;
                exportTypeRadio.Enabled = true;

                // 更新進度條
                progressBarControl1.Position = progressBarControl1.Properties.Minimum;
                simpleButton2.Enabled = false;
            }
        }

        // 執行續內 不能做 UI, 錯誤訊息
        void worker_DoWork(object sender, DoWorkEventArgs e) {
            // Runs on the worker thread; progressBarControl1 is handed to the ExportWorker, and
            // backgroundMode carries the flag given to StartBackgroundExport.
            ET = new ExportWorker(IsHeaderEnabled(), ref IsOpenFile, iExport, backgroundMode, ContinueCondition, GetSourceTable(), progressBarControl1);
            ET.Run();
            IsOpenFile = ET.GetResult();
        }

        private void simpleButton2_Click(object sender, EventArgs e) {
            // ET is assigned only once an export has begun, so a click before that does nothing.
            if (ET != null) {
                ET.Cancel(true);
                simpleButton2.Enabled = false;
            }
        }

        private void simpleButton1_Click(object sender, EventArgs e) {
            // Locks start and type choice and unlocks cancel, then processes UI messages so the
            // change is painted before MyExport runs on this thread.
            simpleButton1.Enabled = false;
            exportTypeRadio.Enabled = false;
            simpleButton2.Enabled = true;

            // 必須要再更新介面
            Application.DoEvents();

            string FileName;
            this.MyExport(out FileName);
            // In batch mode only the exporter was prepared, so the dialog closes marked OK for the
            // caller to fetch it.
            if (this.IsBatchMode())
            {
                this.Close();
                this.DialogResult = DialogResult.OK;
            }
        }

        private void select(object sender , EventArgs e) {
            DataSourceType A = this.Type();

            // Index 7 (Html) maps to XML and leaves both boxes disabled; index 11 (xlsb) maps to
            // Excel2007 and enables open-file.
            checkEdit1.Enabled = (A == DataSourceType.MySql || A == DataSourceType.SqlServer);
            checkEdit2.Enabled = A == DataSourceType.XLS || A == DataSourceType.Excel2007 || A == DataSourceType.Access || A == DataSourceType.Access2007;
        }

        /// <summary>
        /// Re-runs select on Load, after any index change SetSourceTable made before the dialog was
        /// shown.
        /// </summary>
        private void exportForm_Load(object sender, EventArgs e) {
            this.select(null, new EventArgs());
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportDialog));
            this.groupControl = new GroupControl();
            this.label = new LabelControl();
            this.exportTypeRadio = new RadioGroup();
            this.simpleButton1 = new SimpleButton();
            this.panelControl = new PanelControl();
            this.textEdit1 = new TextEdit();
            this.labelControl1 = new LabelControl();
            this.checkEdit1 = new CheckEdit();
            this.progressBarControl1 = new ProgressBarControl();
            this.checkEdit2 = new CheckEdit();
            this.simpleButton2 = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl)).BeginInit();
            this.groupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exportTypeRadio.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl)).BeginInit();
            this.panelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl
            // 
            this.groupControl.Controls.Add(this.label);
            this.groupControl.Controls.Add(this.exportTypeRadio);
            this.groupControl.Dock = DockStyle.Top;
            this.groupControl.Location = new Point(0, 0);
            this.groupControl.Name = "groupControl";
            this.groupControl.Size = new Size(325, 293);
            this.groupControl.TabIndex = 0;
            this.groupControl.Text = "要產生的報表類型";
            // 
            // label
            // 
            this.label.Location = new Point(38, 3);
            this.label.Name = "label";
            this.label.Size = new Size(226, 13);
            this.label.TabIndex = 6;
            this.label.Text = "具有最佳匯出 / 匯入性能，無法匯出 Excel";
            this.label.Visible = false;
            // 
            // exportTypeRadio
            // 
            this.exportTypeRadio.Dock = DockStyle.Fill;
            this.exportTypeRadio.EditValue = true;
            this.exportTypeRadio.Location = new Point(2, 21);
            this.exportTypeRadio.Name = "exportTypeRadio";
            this.exportTypeRadio.Properties.Columns = 1;
            this.exportTypeRadio.Properties.EnableFocusRect = true;
            this.exportTypeRadio.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Excel 2007(.xlsx)"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Excel 97-2003(.xls)"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Csv 以逗號分隔的文字檔(.csv)"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "文字檔 (*.txt)"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "MySql(.sql)"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "MS SQL Server(.sql)"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "XML Data(當作普通文件.xml)"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Html 網頁檔案(.html)"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "MS Access 97-2003(.mdb)"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "MS Access 2007-2010(.accdb)"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Excel XML 2003(.xml)"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Excel 2007 Binary(.xlsb)")});
            this.exportTypeRadio.Size = new Size(321, 270);
            this.exportTypeRadio.TabIndex = 5;
            this.exportTypeRadio.SelectedIndexChanged += new EventHandler(this.select);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.simpleButton1.Image = ((Image)(resources.GetObject("simpleButton1.Image")));
            this.simpleButton1.Location = new Point(12, 335);
            this.simpleButton1.MinimumSize = new Size(100, 0);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new Size(100, 23);
            this.simpleButton1.TabIndex = 1;
            this.simpleButton1.Text = "匯  出";
            this.simpleButton1.Click += new EventHandler(this.simpleButton1_Click);
            // 
            // panelControl
            // 
            this.panelControl.Controls.Add(this.textEdit1);
            this.panelControl.Controls.Add(this.labelControl1);
            this.panelControl.Dock = DockStyle.Top;
            this.panelControl.Location = new Point(0, 293);
            this.panelControl.Name = "panelControl";
            this.panelControl.Size = new Size(325, 36);
            this.panelControl.TabIndex = 2;
            // 
            // textEdit1
            // 
            this.textEdit1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.textEdit1.Location = new Point(96, 6);
            this.textEdit1.MinimumSize = new Size(200, 0);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new Size(200, 20);
            this.textEdit1.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.labelControl1.Location = new Point(16, 9);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(59, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "匯出檔名：";
            // 
            // checkEdit1
            // 
            this.checkEdit1.Location = new Point(133, 340);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "開啟 Header";
            this.checkEdit1.Size = new Size(163, 19);
            this.checkEdit1.TabIndex = 4;
            // 
            // progressBarControl1
            // 
            this.progressBarControl1.Dock = DockStyle.Bottom;
            this.progressBarControl1.Location = new Point(0, 386);
            this.progressBarControl1.Name = "progressBarControl1";
            this.progressBarControl1.Size = new Size(325, 18);
            this.progressBarControl1.TabIndex = 5;
            // 
            // checkEdit2
            // 
            this.checkEdit2.Location = new Point(133, 360);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.Caption = "開啟檔案";
            this.checkEdit2.Size = new Size(163, 19);
            this.checkEdit2.TabIndex = 4;
            // 
            // simpleButton2
            // 
            this.simpleButton2.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.simpleButton2.Enabled = false;
            this.simpleButton2.Location = new Point(12, 361);
            this.simpleButton2.MinimumSize = new Size(100, 0);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new Size(100, 23);
            this.simpleButton2.TabIndex = 6;
            this.simpleButton2.Text = "取 消";
            this.simpleButton2.Click += new EventHandler(this.simpleButton2_Click);
            // 
            // exportForm
            // 
            this.AcceptButton = this.simpleButton1;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(325, 404);
            this.Controls.Add(this.simpleButton2);
            this.Controls.Add(this.progressBarControl1);
            this.Controls.Add(this.checkEdit2);
            this.Controls.Add(this.checkEdit1);
            this.Controls.Add(this.panelControl);
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.groupControl);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "exportForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "匯出選項";
            this.Load += new EventHandler(this.exportForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl)).EndInit();
            this.groupControl.ResumeLayout(false);
            this.groupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exportTypeRadio.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl)).EndInit();
            this.panelControl.ResumeLayout(false);
            this.panelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
