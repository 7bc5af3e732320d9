/*
 * Binds every report to one static data source: after a layout is deserialized and when the report
 * designer loads, a non-null SharedDataSource replaces whatever DataSource the report held. Each
 * constructor also runs ApplicationState.Initialize after the designer-generated setup.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using App.Editors;

namespace Analysis {
	/// <summary>
	/// Summary description for report.
	/// </summary>
	public partial class DataReport : DevExpress.XtraReports.UI.XtraReport {

		/// <summary>
		/// Null leaves each report's own DataSource untouched; being static, one assignment reaches
		/// all instances.
		/// </summary>
		public static App.Index.GridDataSource SharedDataSource;

		public DevExpress.XtraReports.UI.ReportPrintTool GetPrintTool() {
			return base.ReportPrintTool as DevExpress.XtraReports.UI.ReportPrintTool;
		}

		public DataReport() {
			this.InitializeComponent();
			ApplicationState.Initialize();
		}


		protected override void OnDesignerLoaded(DevExpress.XtraReports.UserDesigner.DesignerLoadedEventArgs e)
		{
			base.OnDesignerLoaded(e);
            designerLoaded = true;
            if (SharedDataSource != null && DataSource != SharedDataSource)
            {
                DataSource = SharedDataSource;
            }
		}

		private bool designerLoaded;

		protected override void OnEndDeserializing(string restoredVersion) {
			base.OnEndDeserializing(restoredVersion);
            if (SharedDataSource != null && DataSource != SharedDataSource)
            {
                DataSource = SharedDataSource;
            }
		}
	}
}
