namespace App.Editors {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing.Printing;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraScheduler.Localization;
    using DevExpress.XtraScheduler;
    using DevExpress.XtraPrinting.Control;
    using DevExpress.XtraPrinting.Preview.Native;
	
	public class PrintPreviewPanel : DevExpress.XtraEditors.XtraUserControl {

        private System.ComponentModel.IContainer components;
        public DevExpress.XtraPrinting.Control.PrintControl PreviewControl;
        private DevExpress.XtraPrinting.Preview.PrintBarManager printBarManager;
        private DevExpress.XtraPrinting.Preview.PreviewBar previewBar;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem documentMapItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem parametersItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem findItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem customizeItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem openItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem saveItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem printDirectItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem pageSetupItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem editPageHFItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem scaleItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem handToolItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem magnifierItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem zoomOutItem;
        private DevExpress.XtraPrinting.Preview.ZoomBarEditItem zoomEditItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewRepositoryItemComboBox zoomComboBox;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem zoomInItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem firstPageItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem previousPageItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem nextPageItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem lastPageItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem multiplePagesItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem fillBackgroundItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem watermarkItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem exportFileItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem sendFileItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem closePreviewItem;
        private DevExpress.XtraPrinting.Preview.PreviewBar statusBar;
        private DevExpress.XtraPrinting.Preview.PrintPreviewStaticItem pageInfoItem;
        private DevExpress.XtraBars.BarStaticItem statusStaticItem;
        private DevExpress.XtraPrinting.Preview.ProgressBarEditItem progressBarItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar progressBarRepository;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem stopPageBuildingItem;
        private DevExpress.XtraBars.BarButtonItem statusButtonItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewStaticItem zoomFactorItem;
        private DevExpress.XtraPrinting.Preview.PreviewBar mainMenu;
        private DevExpress.XtraPrinting.Preview.PrintPreviewSubItem fileMenu;
        private DevExpress.XtraPrinting.Preview.PrintPreviewSubItem viewMenu;
        private DevExpress.XtraPrinting.Preview.PrintPreviewSubItem pageLayoutMenu;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem pageLayoutFacingItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarItem pageLayoutContinuousItem;
        private DevExpress.XtraBars.BarToolbarsListItem toolbarsListItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewSubItem backgroundMenu;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem exportPdfItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem exportHtmItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem exportMhtItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem exportRtfItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem exportXlsItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem exportCsvItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem exportTxtItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem exportGraphicItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem sendPdfItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem sendMhtItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem sendRtfItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem sendXlsItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem sendCsvItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem sendTxtItem;
        private DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem sendGraphicItem;

        public PrintPreviewPanel() {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
       
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintPreviewPanel));
            PreviewControl = new DevExpress.XtraPrinting.Control.PrintControl();
            printBarManager = new DevExpress.XtraPrinting.Preview.PrintBarManager();
            previewBar = new DevExpress.XtraPrinting.Preview.PreviewBar();
            documentMapItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.parametersItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.findItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.customizeItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.openItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.saveItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.printDirectItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.pageSetupItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.editPageHFItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.scaleItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.handToolItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.magnifierItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.zoomOutItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            zoomEditItem = new DevExpress.XtraPrinting.Preview.ZoomBarEditItem();
            zoomComboBox = new DevExpress.XtraPrinting.Preview.PrintPreviewRepositoryItemComboBox();
            this.zoomInItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.firstPageItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            previousPageItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.nextPageItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.lastPageItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            multiplePagesItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.fillBackgroundItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.watermarkItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.exportFileItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.sendFileItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.closePreviewItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            statusBar = new DevExpress.XtraPrinting.Preview.PreviewBar();
            pageInfoItem = new DevExpress.XtraPrinting.Preview.PrintPreviewStaticItem();
            statusStaticItem = new DevExpress.XtraBars.BarStaticItem();
            progressBarItem = new DevExpress.XtraPrinting.Preview.ProgressBarEditItem();
            progressBarRepository = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            stopPageBuildingItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            statusButtonItem = new DevExpress.XtraBars.BarButtonItem();
            zoomFactorItem = new DevExpress.XtraPrinting.Preview.PrintPreviewStaticItem();
            mainMenu = new DevExpress.XtraPrinting.Preview.PreviewBar();
            fileMenu = new DevExpress.XtraPrinting.Preview.PrintPreviewSubItem();
            viewMenu = new DevExpress.XtraPrinting.Preview.PrintPreviewSubItem();
            pageLayoutMenu = new DevExpress.XtraPrinting.Preview.PrintPreviewSubItem();
            this.pageLayoutFacingItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            this.pageLayoutContinuousItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarItem();
            toolbarsListItem = new DevExpress.XtraBars.BarToolbarsListItem();
            backgroundMenu = new DevExpress.XtraPrinting.Preview.PrintPreviewSubItem();
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            exportPdfItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            exportHtmItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            exportMhtItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            exportRtfItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            exportXlsItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            exportCsvItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            exportTxtItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            exportGraphicItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            sendPdfItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            sendMhtItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            sendRtfItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            sendXlsItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            sendCsvItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            sendTxtItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            sendGraphicItem = new DevExpress.XtraPrinting.Preview.PrintPreviewBarCheckItem();
            ((System.ComponentModel.ISupportInitialize)(printBarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(zoomComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(progressBarRepository)).BeginInit();
            this.SuspendLayout();
            //PreviewControl
            this.PreviewControl.BackColor = System.Drawing.Color.Empty;
            this.PreviewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PreviewControl.ForeColor = System.Drawing.Color.Empty;
            this.PreviewControl.IsMetric = true;
            this.PreviewControl.Location = new System.Drawing.Point(0, 51);
            this.PreviewControl.Name = UiText.aNr();
            this.PreviewControl.Size = new System.Drawing.Size(762, 551);
            this.PreviewControl.TabIndex = 0;
            //printBarManager
            this.printBarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.previewBar,
            this.statusBar,
            this.mainMenu});
            this.printBarManager.DockControls.Add(this.barDockControlTop);
            this.printBarManager.DockControls.Add(this.barDockControlBottom);
            this.printBarManager.DockControls.Add(this.barDockControlLeft);
            this.printBarManager.DockControls.Add(this.barDockControlRight);
            this.printBarManager.Form = this;
            this.printBarManager.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject(UiText.aNS())));
            this.printBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.pageInfoItem,
            this.statusStaticItem,
            this.progressBarItem,
            this.stopPageBuildingItem,
            this.statusButtonItem,
            this.zoomFactorItem,
            this.documentMapItem,
            this.parametersItem,
            this.findItem,
            this.customizeItem,
            this.openItem,
            this.saveItem,
            this.printItem,
            this.printDirectItem,
            this.pageSetupItem,
            this.editPageHFItem,
            this.scaleItem,
            this.handToolItem,
            this.magnifierItem,
            this.zoomOutItem,
            this.zoomEditItem,
            this.zoomInItem,
            this.firstPageItem,
            this.previousPageItem,
            this.nextPageItem,
            this.lastPageItem,
            this.multiplePagesItem,
            this.fillBackgroundItem,
            this.watermarkItem,
            this.exportFileItem,
            this.sendFileItem,
            this.closePreviewItem,
            this.fileMenu,
            this.viewMenu,
            this.backgroundMenu,
            this.pageLayoutMenu,
            this.pageLayoutFacingItem,
            this.pageLayoutContinuousItem,
            this.toolbarsListItem,
            this.exportPdfItem,
            this.exportHtmItem,
            this.exportMhtItem,
            this.exportRtfItem,
            this.exportXlsItem,
            this.exportCsvItem,
            this.exportTxtItem,
            this.exportGraphicItem,
            this.sendPdfItem,
            this.sendMhtItem,
            this.sendRtfItem,
            this.sendXlsItem,
            this.sendCsvItem,
            this.sendTxtItem,
            this.sendGraphicItem});
            this.printBarManager.MainMenu = this.mainMenu;
            this.printBarManager.MaxItemId = 54;
            this.printBarManager.PreviewBar = this.previewBar;
            this.printBarManager.PrintControl = this.PreviewControl;
            this.printBarManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.progressBarRepository,
            this.zoomComboBox});
            this.printBarManager.StatusBar = this.statusBar;
            //previewBar
            this.previewBar.BarName = UiText.aNs();
            this.previewBar.DockCol = 0;
            this.previewBar.DockRow = 1;
            this.previewBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.previewBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.documentMapItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.parametersItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.findItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.customizeItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.openItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.saveItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.printItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.printDirectItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.pageSetupItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.editPageHFItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.scaleItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.handToolItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.magnifierItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.zoomOutItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.zoomEditItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.zoomInItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.firstPageItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.previousPageItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.nextPageItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.lastPageItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.multiplePagesItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.fillBackgroundItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.watermarkItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.exportFileItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.sendFileItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.closePreviewItem, true)});
            this.previewBar.Text = UiText.aNs();
            //documentMapItem
            this.documentMapItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.documentMapItem.Caption = UiText.aNT();
            this.documentMapItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.DocumentMap;
            this.documentMapItem.Enabled = false;
            this.documentMapItem.Hint = UiText.aNT();
            this.documentMapItem.Id = 6;
            this.documentMapItem.ImageIndex = 19;
            this.documentMapItem.Name = UiText.aNt();
            //parametersItem
            this.parametersItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.parametersItem.Caption = UiText.aNU();
            this.parametersItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Parameters;
            this.parametersItem.Enabled = false;
            this.parametersItem.Hint = UiText.aNU();
            this.parametersItem.Id = 7;
            this.parametersItem.ImageIndex = 22;
            this.parametersItem.Name = UiText.aNu();

            this.findItem.Caption = UiText.aNV();
            this.findItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Find;
            this.findItem.Enabled = false;
            this.findItem.Hint = UiText.aNV();
            this.findItem.Id = 8;
            this.findItem.ImageIndex = 20;
            this.findItem.Name = UiText.aNv();

            this.customizeItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.customizeItem.Caption = UiText.aNW();
            this.customizeItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Customize;
            this.customizeItem.Enabled = false;
            this.customizeItem.Hint = UiText.aNW();
            this.customizeItem.Id = 9;
            this.customizeItem.ImageIndex = 14;
            this.customizeItem.Name = UiText.aNw();

            this.openItem.Caption = UiText.kC();
            this.openItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Open;
            this.openItem.Hint = UiText.aNX();
            this.openItem.Id = 10;
            this.openItem.ImageIndex = 23;
            this.openItem.Name = UiText.aNx();

            this.saveItem.Caption = UiText.gf();
            this.saveItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Save;
            this.saveItem.Enabled = false;
            this.saveItem.Hint = UiText.aNY();
            this.saveItem.Id = 11;
            this.saveItem.ImageIndex = 24;
            this.saveItem.Name = UiText.aNy();

            this.printItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.printItem.Caption = UiText.aNZ();
            this.printItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Print;
            this.printItem.Enabled = false;
            this.printItem.Hint = UiText.aNz();
            this.printItem.Id = 12;
            this.printItem.ImageIndex = 0;
            this.printItem.Name = UiText.anA();

            this.printDirectItem.Caption = UiText.ana();
            this.printDirectItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.PrintDirect;
            this.printDirectItem.Enabled = false;
            this.printDirectItem.Hint = UiText.anB();
            this.printDirectItem.Id = 13;
            this.printDirectItem.ImageIndex = 1;
            this.printDirectItem.Name = UiText.anb();
            //pageSetupItem
            this.pageSetupItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.pageSetupItem.Caption = UiText.anC();
            this.pageSetupItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.PageSetup;
            this.pageSetupItem.Enabled = false;
            this.pageSetupItem.Hint = UiText.anc();
            this.pageSetupItem.Id = 14;
            this.pageSetupItem.ImageIndex = 2;
            this.pageSetupItem.Name = UiText.anD();

            this.editPageHFItem.Caption = UiText.and();
            this.editPageHFItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.EditPageHF;
            this.editPageHFItem.Enabled = false;
            this.editPageHFItem.Hint = UiText.and();
            this.editPageHFItem.Id = 15;
            this.editPageHFItem.ImageIndex = 15;
            this.editPageHFItem.Name = UiText.anE();

            this.scaleItem.ActAsDropDown = true;
            this.scaleItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.scaleItem.Caption = UiText.ane();
            this.scaleItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Scale;
            this.scaleItem.Enabled = false;
            this.scaleItem.Hint = UiText.ane();
            this.scaleItem.Id = 16;
            this.scaleItem.ImageIndex = 25;
            this.scaleItem.Name = UiText.anF();
            //handToolItem
            this.handToolItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.handToolItem.Caption = UiText.anf();
            this.handToolItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.HandTool;
            this.handToolItem.Enabled = false;
            this.handToolItem.Hint = UiText.anf();
            this.handToolItem.Id = 17;
            this.handToolItem.ImageIndex = 16;
            this.handToolItem.Name = UiText.anG();

            this.magnifierItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.magnifierItem.Caption = UiText.ang();
            this.magnifierItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Magnifier;
            this.magnifierItem.Enabled = false;
            this.magnifierItem.Hint = UiText.ang();
            this.magnifierItem.Id = 18;
            this.magnifierItem.ImageIndex = 3;
            this.magnifierItem.Name = UiText.anH();

            this.zoomOutItem.Caption = UiText.anh();
            this.zoomOutItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ZoomOut;
            this.zoomOutItem.Enabled = false;
            this.zoomOutItem.Hint = UiText.anh();
            this.zoomOutItem.Id = 19;
            this.zoomOutItem.ImageIndex = 5;
            this.zoomOutItem.Name = UiText.anI();

            this.zoomEditItem.Caption = UiText.ani();
            this.zoomEditItem.Edit = this.zoomComboBox;
            this.zoomEditItem.EditValue = UiText.anJ();
            this.zoomEditItem.Enabled = false;
            this.zoomEditItem.Hint = UiText.ani();
            this.zoomEditItem.Id = 20;
            this.zoomEditItem.Name = UiText.anj();
            this.zoomEditItem.Width = 70;

            this.zoomComboBox.AutoComplete = false;
            this.zoomComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.zoomComboBox.DropDownRows = 11;
            this.zoomComboBox.Name = UiText.anK();

            this.zoomInItem.Caption = UiText.ank();
            this.zoomInItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ZoomIn;
            this.zoomInItem.Enabled = false;
            this.zoomInItem.Hint = UiText.ank();
            this.zoomInItem.Id = 21;
            this.zoomInItem.ImageIndex = 4;
            this.zoomInItem.Name = UiText.anL();

            this.firstPageItem.Caption = UiText.anl();
            this.firstPageItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ShowFirstPage;
            this.firstPageItem.Enabled = false;
            this.firstPageItem.Hint = UiText.anl();
            this.firstPageItem.Id = 22;
            this.firstPageItem.ImageIndex = 7;
            this.firstPageItem.Name = UiText.anM();

            previousPageItem.Caption = UiText.anm();
            previousPageItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ShowPrevPage;
            previousPageItem.Enabled = false;
            previousPageItem.Hint = UiText.anm();
            previousPageItem.Id = 23;
            previousPageItem.ImageIndex = 8;
            previousPageItem.Name = UiText.anN();

            this.nextPageItem.Caption = UiText.ann();
            this.nextPageItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ShowNextPage;
            this.nextPageItem.Enabled = false;
            this.nextPageItem.Hint = UiText.ann();
            this.nextPageItem.Id = 24;
            this.nextPageItem.ImageIndex = 9;
            this.nextPageItem.Name = UiText.anO();

            this.lastPageItem.Caption = UiText.ano();
            this.lastPageItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ShowLastPage;
            this.lastPageItem.Enabled = false;
            this.lastPageItem.Hint = UiText.ano();
            this.lastPageItem.Id = 25;
            this.lastPageItem.ImageIndex = 10;
            this.lastPageItem.Name = UiText.anP();

            multiplePagesItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            multiplePagesItem.Caption = UiText.anp();
            multiplePagesItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.MultiplePages;
            multiplePagesItem.Enabled = false;
            multiplePagesItem.Hint = UiText.anp();
            multiplePagesItem.Id = 26;
            multiplePagesItem.ImageIndex = 11;
            multiplePagesItem.Name = UiText.anQ();

            this.fillBackgroundItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.fillBackgroundItem.Caption = UiText.anq();
            this.fillBackgroundItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.FillBackground;
            this.fillBackgroundItem.Enabled = false;
            this.fillBackgroundItem.Hint = UiText.anR();
            this.fillBackgroundItem.Id = 27;
            this.fillBackgroundItem.ImageIndex = 12;
            this.fillBackgroundItem.Name = UiText.anr();

            this.watermarkItem.Caption = UiText.anS();
            this.watermarkItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Watermark;
            this.watermarkItem.Enabled = false;
            this.watermarkItem.Hint = UiText.ans();
            this.watermarkItem.Id = 28;
            this.watermarkItem.ImageIndex = 21;
            this.watermarkItem.Name = UiText.anT();

            this.exportFileItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.exportFileItem.Caption = UiText.ant();
            this.exportFileItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportFile;
            this.exportFileItem.Enabled = false;
            this.exportFileItem.Hint = UiText.ant();
            this.exportFileItem.Id = 29;
            this.exportFileItem.ImageIndex = 18;
            this.exportFileItem.Name = UiText.anU();

            this.sendFileItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.sendFileItem.Caption = UiText.anu();
            this.sendFileItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendFile;
            this.sendFileItem.Enabled = false;
            this.sendFileItem.Hint = UiText.anu();
            this.sendFileItem.Id = 30;
            this.sendFileItem.ImageIndex = 17;
            this.sendFileItem.Name = UiText.anV();

            this.closePreviewItem.Caption = UiText.jX();
            this.closePreviewItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ClosePreview;
            this.closePreviewItem.Hint = UiText.anv();
            this.closePreviewItem.Id = 31;
            this.closePreviewItem.ImageIndex = 13;
            this.closePreviewItem.Name = UiText.anW();
            //statusBar
            this.statusBar.BarName = UiText.anw();
            this.statusBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.statusBar.DockCol = 0;
            this.statusBar.DockRow = 0;
            this.statusBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.statusBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.pageInfoItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.statusStaticItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.progressBarItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.stopPageBuildingItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.statusButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.zoomFactorItem, true)});
            this.statusBar.OptionsBar.AllowQuickCustomization = false;
            this.statusBar.OptionsBar.DrawDragBorder = false;
            this.statusBar.OptionsBar.UseWholeRow = true;
            this.statusBar.Text = UiText.anw();
            //this.pageInfoItem
            this.pageInfoItem.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pageInfoItem.Caption = UiText.anX();
            this.pageInfoItem.Id = 0;
            this.pageInfoItem.LeftIndent = 1;
            this.pageInfoItem.Name = UiText.anx();
            this.pageInfoItem.RightIndent = 1;
            this.pageInfoItem.TextAlignment = System.Drawing.StringAlignment.Near;
            this.pageInfoItem.Type = UiText.anY();
            this.statusStaticItem.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.statusStaticItem.Id = 1;
            this.statusStaticItem.Name = UiText.any();
            this.statusStaticItem.TextAlignment = System.Drawing.StringAlignment.Near;
            this.progressBarItem.Edit = this.progressBarRepository;
            this.progressBarItem.EditHeight = 12;
            this.progressBarItem.Id = 2;
            this.progressBarItem.Name = UiText.anZ();
            this.progressBarItem.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            this.progressBarItem.Width = 150;
            this.progressBarRepository.Name = UiText.anz();
            this.stopPageBuildingItem.Caption = UiText.Vh();
            this.stopPageBuildingItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.StopPageBuilding;
            this.stopPageBuildingItem.Enabled = false;
            this.stopPageBuildingItem.Hint = UiText.Vh();
            this.stopPageBuildingItem.Id = 3;
            this.stopPageBuildingItem.Name = UiText.aOA();
            this.stopPageBuildingItem.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            this.statusButtonItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.statusButtonItem.Enabled = false;
            this.statusButtonItem.Id = 4;
            this.statusButtonItem.Name = UiText.BI();

            this.zoomFactorItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.zoomFactorItem.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.zoomFactorItem.Caption = UiText.aOa();
            this.zoomFactorItem.Id = 5;
            this.zoomFactorItem.Name = UiText.aOB();
            this.zoomFactorItem.TextAlignment = System.Drawing.StringAlignment.Near;
            this.zoomFactorItem.Type = UiText.aOb();
            this.zoomFactorItem.Width = 40;
            //this.mainMenu
            this.mainMenu.BarName = UiText.aOC();
            this.mainMenu.DockCol = 0;
            this.mainMenu.DockRow = 0;
            this.mainMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.mainMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.fileMenu),
            new DevExpress.XtraBars.LinkPersistInfo(this.viewMenu),
            new DevExpress.XtraBars.LinkPersistInfo(this.backgroundMenu)});
            this.mainMenu.OptionsBar.MultiLine = true;
            this.mainMenu.OptionsBar.UseWholeRow = true;
            this.mainMenu.Text = UiText.aOC();
            //fileMenu
            this.fileMenu.Caption = UiText.Kc();
            this.fileMenu.Command = DevExpress.XtraPrinting.PrintingSystemCommand.File;
            this.fileMenu.Id = 32;
            this.fileMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.pageSetupItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.printItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.printDirectItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.exportFileItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.sendFileItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.closePreviewItem, true)});
            this.fileMenu.Name = UiText.aOc();
            //viewMenu
            this.viewMenu.Caption = UiText.aOD();
            this.viewMenu.Command = DevExpress.XtraPrinting.PrintingSystemCommand.View;
            this.viewMenu.Id = 33;
            this.viewMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.pageLayoutMenu, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.toolbarsListItem, true)});
            this.viewMenu.Name = UiText.aOd();
            //pageLayoutMenu
            this.pageLayoutMenu.Caption = UiText.aOE();
            this.pageLayoutMenu.Command = DevExpress.XtraPrinting.PrintingSystemCommand.PageLayout;
            this.pageLayoutMenu.Id = 35;
            this.pageLayoutMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.pageLayoutFacingItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.pageLayoutContinuousItem)});
            this.pageLayoutMenu.Name = UiText.aOe();

            this.pageLayoutFacingItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.pageLayoutFacingItem.Caption = UiText.aOF();
            this.pageLayoutFacingItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.PageLayoutFacing;
            this.pageLayoutFacingItem.Enabled = false;
            this.pageLayoutFacingItem.GroupIndex = 100;
            this.pageLayoutFacingItem.Id = 36;
            this.pageLayoutFacingItem.Name = UiText.aOf();

            this.pageLayoutContinuousItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.pageLayoutContinuousItem.Caption = UiText.aOG();
            this.pageLayoutContinuousItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.PageLayoutContinuous;
            this.pageLayoutContinuousItem.Enabled = false;
            this.pageLayoutContinuousItem.GroupIndex = 100;
            this.pageLayoutContinuousItem.Id = 37;
            this.pageLayoutContinuousItem.Name = UiText.aOg();

            this.toolbarsListItem.Caption = UiText.aOH();
            this.toolbarsListItem.Id = 38;
            this.toolbarsListItem.Name = UiText.aOh();

            this.backgroundMenu.Caption = UiText.aOI();
            this.backgroundMenu.Command = DevExpress.XtraPrinting.PrintingSystemCommand.Background;
            this.backgroundMenu.Id = 34;
            this.backgroundMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.fillBackgroundItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.watermarkItem)});
            this.backgroundMenu.Name = UiText.aOi();

            this.exportPdfItem.Caption = UiText.aOJ();
            this.exportPdfItem.Checked = true;
            this.exportPdfItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportPdf;
            this.exportPdfItem.Enabled = false;
            this.exportPdfItem.GroupIndex = 2;
            this.exportPdfItem.Hint = UiText.aOJ();
            this.exportPdfItem.Id = 39;
            this.exportPdfItem.Name = UiText.aOj();

            this.exportHtmItem.Caption = UiText.aOK();
            this.exportHtmItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportHtm;
            this.exportHtmItem.Enabled = false;
            this.exportHtmItem.GroupIndex = 2;
            this.exportHtmItem.Hint = UiText.aOK();
            this.exportHtmItem.Id = 40;
            this.exportHtmItem.Name = UiText.aOk();

            this.exportMhtItem.Caption = UiText.aOL();
            this.exportMhtItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportMht;
            this.exportMhtItem.Enabled = false;
            this.exportMhtItem.GroupIndex = 2;
            this.exportMhtItem.Hint = UiText.aOL();
            this.exportMhtItem.Id = 41;
            this.exportMhtItem.Name = UiText.aOl();

            this.exportRtfItem.Caption = UiText.aOM();
            this.exportRtfItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportRtf;
            this.exportRtfItem.Enabled = false;
            this.exportRtfItem.GroupIndex = 2;
            this.exportRtfItem.Hint = UiText.aOM();
            this.exportRtfItem.Id = 42;
            this.exportRtfItem.Name = UiText.aOm();

            this.exportXlsItem.Caption = UiText.aON();
            this.exportXlsItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportXls;
            this.exportXlsItem.Enabled = false;
            this.exportXlsItem.GroupIndex = 2;
            this.exportXlsItem.Hint = UiText.aON();
            this.exportXlsItem.Id = 43;
            this.exportXlsItem.Name = UiText.aOn();

            this.exportCsvItem.Caption = UiText.aOO();
            this.exportCsvItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportCsv;
            this.exportCsvItem.Enabled = false;
            this.exportCsvItem.GroupIndex = 2;
            this.exportCsvItem.Hint = UiText.aOO();
            this.exportCsvItem.Id = 44;
            this.exportCsvItem.Name = UiText.aOo();

            this.exportTxtItem.Caption = UiText.aOP();
            this.exportTxtItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportTxt;
            this.exportTxtItem.Enabled = false;
            this.exportTxtItem.GroupIndex = 2;
            this.exportTxtItem.Hint = UiText.aOP();
            this.exportTxtItem.Id = 45;
            this.exportTxtItem.Name = UiText.aOp();

            this.exportGraphicItem.Caption = UiText.aOQ();
            this.exportGraphicItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.ExportGraphic;
            this.exportGraphicItem.Enabled = false;
            this.exportGraphicItem.GroupIndex = 2;
            this.exportGraphicItem.Hint = UiText.aOQ();
            this.exportGraphicItem.Id = 46;
            this.exportGraphicItem.Name = UiText.aOq();

            this.sendPdfItem.Caption = UiText.aOJ();
            this.sendPdfItem.Checked = true;
            this.sendPdfItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendPdf;
            this.sendPdfItem.Enabled = false;
            this.sendPdfItem.GroupIndex = 1;
            this.sendPdfItem.Hint = UiText.aOJ();
            this.sendPdfItem.Id = 47;
            this.sendPdfItem.Name = UiText.aOR();

            this.sendMhtItem.Caption = UiText.aOL();
            this.sendMhtItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendMht;
            this.sendMhtItem.Enabled = false;
            this.sendMhtItem.GroupIndex = 1;
            this.sendMhtItem.Hint = UiText.aOL();
            this.sendMhtItem.Id = 48;
            this.sendMhtItem.Name = UiText.aOr();

            this.sendRtfItem.Caption = UiText.aOM();
            this.sendRtfItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendRtf;
            this.sendRtfItem.Enabled = false;
            this.sendRtfItem.GroupIndex = 1;
            this.sendRtfItem.Hint = UiText.aOM();
            this.sendRtfItem.Id = 49;
            this.sendRtfItem.Name = UiText.aOS();

            this.sendXlsItem.Caption = UiText.aON();
            this.sendXlsItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendXls;
            this.sendXlsItem.Enabled = false;
            this.sendXlsItem.GroupIndex = 1;
            this.sendXlsItem.Hint = UiText.aON();
            this.sendXlsItem.Id = 50;
            this.sendXlsItem.Name = UiText.aOs();

            this.sendCsvItem.Caption = UiText.aOO();
            this.sendCsvItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendCsv;
            this.sendCsvItem.Enabled = false;
            this.sendCsvItem.GroupIndex = 1;
            this.sendCsvItem.Hint = UiText.aOO();
            this.sendCsvItem.Id = 51;
            this.sendCsvItem.Name = UiText.aOT();

            this.sendTxtItem.Caption = UiText.aOP();
            this.sendTxtItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendTxt;
            this.sendTxtItem.Enabled = false;
            this.sendTxtItem.GroupIndex = 1;
            this.sendTxtItem.Hint = UiText.aOP();
            this.sendTxtItem.Id = 52;
            this.sendTxtItem.Name = UiText.aOt();

            this.sendGraphicItem.Caption = UiText.aOQ();
            this.sendGraphicItem.Command = DevExpress.XtraPrinting.PrintingSystemCommand.SendGraphic;
            this.sendGraphicItem.Enabled = false;
            this.sendGraphicItem.GroupIndex = 1;
            this.sendGraphicItem.Hint = UiText.aOQ();
            this.sendGraphicItem.Id = 53;
            this.sendGraphicItem.Name = UiText.aOU();
            // PrintPreviewPanel
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PreviewControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = UiText.aOu();
            this.Size = new System.Drawing.Size(762, 624);

            ((System.ComponentModel.ISupportInitialize)(printBarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(zoomComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(progressBarRepository)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
