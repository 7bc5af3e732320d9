using System.Drawing;
using System;
using System.Windows.Forms;

namespace Matching
{
	public partial class FixedWidthView : DevExpress.XtraEditors.XtraUserControl
	{
		#region Miembros
		
		// El objeto con los datos
		private global::App.Grid.GridDataSource m_CorreosAdjuntosAEnviar;
		
		// Otros miembros
		private readonly System.Drawing.Font m_FontColFi;
		private float m_TamACaracter = 7.6f;          // Ancho de la fuente de la columna (depende de la altura de la fuente de los grid y su ancho) 
		
		private global::App.Data.ItemTable m_clsColumnaBD;
		private System.ComponentModel.IContainer components;
		
		// Top Column Name, Datatype
		private DevExpress.XtraEditors.PanelControl pctrlTOP;
		private DevExpress.XtraEditors.GroupControl groupboxFiWi;
		private DevExpress.XtraGrid.GridControl gridColDT;
		private DevExpress.XtraGrid.Views.Grid.GridView gridview_ColDT;
		private DevExpress.XtraEditors.PanelControl pctrlColumDef;
		private DevExpress.XtraEditors.SimpleButton btnAddColDef;
		private DevExpress.XtraEditors.SimpleButton btnRemoveColDef;
		private DevExpress.XtraEditors.SimpleButton btnSubir;
		private DevExpress.XtraEditors.SimpleButton btnBajar;
		
		private DevExpress.XtraEditors.SplitterControl spliter;
		
		// Top: archivo y delimitadores
		private DevExpress.XtraEditors.PanelControl pctrlTOP_BOTONES;
		private DevExpress.XtraEditors.TextEdit txtFileToImport;
        private DevExpress.XtraEditors.SimpleButton btnExaminar;
		private DevExpress.XtraEditors.LabelControl labelFile;
		private DevExpress.XtraEditors.LabelControl labelLength;
		private DevExpress.XtraEditors.TextEdit m_txtCharSeleccionado;
		private DevExpress.XtraEditors.GroupControl m_groupDelimiter;
		private DevExpress.XtraEditors.RadioGroup delimiterRadio;
        private DevExpress.XtraEditors.TextEdit customDelimiterText;
        private DevExpress.XtraEditors.CheckEdit chkApliaQTamCol;
		
		// Bottom: Ventana de detalle
		private DevExpress.XtraEditors.GroupControl groupbox_VentanaDetalle;
		private DevExpress.XtraEditors.PanelControl pctrlInferior_Botones_Length_Skip;
		private DevExpress.XtraEditors.PanelControl pctrlInferior_Data;
		private DevExpress.XtraGrid.GridControl gridDataLimitada;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewDataLimitada;
		private DevExpress.XtraEditors.LabelControl labelDataLimitada;
        private DevExpress.XtraEditors.SplitterControl spliter1;
		private DevExpress.XtraEditors.SpinEdit spinNumRegsToLoad;
		private DevExpress.XtraEditors.LabelControl labelNumRegs;
        private DevExpress.XtraEditors.LabelControl labelNumLinea;
		private DevExpress.XtraEditors.SpinEdit spinLineaEmpiezaDatos;
		private System.Windows.Forms.RichTextBox m_rtbCorreos;
		
		// Barra de exportar / importar
		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.Bar bar3;
		private DevExpress.XtraBars.BarButtonItem barButtonExportColsDef;
		private DevExpress.XtraBars.BarButtonItem barButtonImportColsDef;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
        #endregion

		public global::App.Grid.GridDataSource Correos
		{
			get { return m_CorreosAdjuntosAEnviar; }
			set { m_CorreosAdjuntosAEnviar = value; }
		}
         
		public global::App.Data.ItemTable Datos
		{
			get { return m_clsColumnaBD; }
			set
			{
				m_clsColumnaBD = value;
				if(m_clsColumnaBD != null)
				{
	                TodaVistaLimpiala();
				}
			}
		}
		
		public string FileOfData 
		{
			get { return this.txtFileToImport.Text.Trim(); }
		} 
		
		// Selecciona a partir de la línea.
		private int LineaEmpieza
		{
			get { return System.Convert.ToInt32(spinLineaEmpiezaDatos.Value); }
			set
			{
				if(spinLineaEmpiezaDatos.Value != value)
				{
					spinLineaEmpiezaDatos.Value = value;	
				}
			}
		}
		
		private int NumRegsToLoad
		{
			get { return System.Convert.ToInt32(spinNumRegsToLoad.Value); }
		}
		
		private bool ApliaQTamCol
		{
			get { return chkApliaQTamCol.Checked; }
		}
		
		// Longitud del delimitador
		private int LongitudDelimitador
		{
			get { return Delimitador.Length; }
		}
		
		// Delimitador en formato Caracter
		private string Delimitador 
		{
			get
			{
	            string s = UiText.BQ();
	            switch((SeparatorKind)delimiterRadio.SelectedIndex)
	            {
	                case SeparatorKind.Default:
	                    s = UiText.BQ();
	                    break;
	            
	                // Coma
	                case SeparatorKind.Comma:
	                    s = UiText.cg();
	                    break;
	            
	                // TAB
	                case SeparatorKind.Tab:
	                    s = UiText.cH();
	                    break;
	            
	                // SEMICOMA
	                case SeparatorKind.Semicolon:
	                    s = UiText.cG();
	                    break;
	            
	                case SeparatorKind.Space:
	                    s = UiText.DV();
	                    break;
	                     
	                // Custom
	                case SeparatorKind.Custom:
	                    s = customDelimiterText.Text;
	                    break;
	            }

	            return s;
			}
			set
			{
	            if (Delimitador != value) 
	            {
	                if (value == UiText.BQ()) 
	                {
	                    set_RadioItem((int)SeparatorKind.Default);
	                    return;
	                }
	              
	                if (value == UiText.cg()) 
	                {
	                    set_RadioItem((int)SeparatorKind.Comma);
	                    return;
	                }
	                
	                // TAB
	                if (value == UiText.cH()) 
	                {
	                    set_RadioItem((int)SeparatorKind.Tab);
	                    return;
	                }
	            
	                // SEMICOMA
	                if (value == UiText.cG()) 
	                {
	                    set_RadioItem((int)SeparatorKind.Semicolon);
	                    return;
	                }
	                
	                if (value == UiText.DV()) 
	                {
	                    set_RadioItem((int)SeparatorKind.Space);
	                    return;
	                }
	                
	                // Custom
		            set_RadioItem((int)SeparatorKind.Custom);
		            customDelimiterText.Visible = true;

		            if (customDelimiterText.Text != value) 
		            {
	                    customDelimiterText.Text = value;
		            }
	            }
			}
		}
		
		private enum SeparatorKind : int {            
			Default = 0,
			Comma = 1,
			Tab = 2,
			Semicolon = 3,
			Space = 4,
			Custom = 5
		}
		
		private void set_RadioItem (int id_out) 
		{
            if (delimiterRadio.SelectedIndex != id_out)
            {
                delimiterRadio.SelectedIndex = id_out;
            }
		}	     
		
		private void Datos_Estado()
		{
			TodaVistaLimpiala();
		}
		
		private void Datos_Progreso()
		{
			LineaEmpieza = Datos.G();
		}
		
		private void Datos_Registro()
		{
			Delimitador = Datos.C().b();
		}
		
		#region Metodos BOTONES
        private void btnExaminar_Click(object  sender, System.EventArgs e)
        {
			this.txtFileToImport.Text = Asistente_SeleccionArchivoDatos();
			if(System.IO.File.Exists(FileOfData))
			{
				if(Datos != null)
				{
					Datos.Dispose();
				}
				Datos = new global::App.Data.ItemTable(FileOfData, false, false);
				Datos.cwy += new global::App.Data.ItemTable.ReaderStatusHandler(this.Datos_Estado);
				Datos.cwz += new global::App.Data.ItemTable.ReaderProgressHandler(this.Datos_Progreso);
				Datos.cxa += new global::App.Data.ItemTable.ReaderRecordHandler(this.Datos_Registro);
				CargaLimitada();
			}
        }
        
        private void btnAddColDef_Click(object  sender, System.EventArgs e)
        {
			if(Datos != null)
			{
				AddColumna();
				CargaLimitada();
			}
        }
        
        private void btnSubir_Click(object  sender, System.EventArgs e)
        {
			if(gridview_ColDT.FocusedRowHandle != int.MinValue)
			{
				Datos.C().C(gridview_ColDT.FocusedRowHandle);
				gridview_ColDT.RefreshData();
				gridview_ColDT.FocusedRowHandle = gridview_ColDT.FocusedRowHandle - 1;
				CargaLimitada();
			}
        }
        
        private void btnBajar_Click(object  sender, System.EventArgs e)
        {
			if(gridview_ColDT.FocusedRowHandle != int.MinValue)
			{
				Datos.C().c(gridview_ColDT.FocusedRowHandle);
				gridview_ColDT.RefreshData();
				gridview_ColDT.FocusedRowHandle = gridview_ColDT.FocusedRowHandle + 1;
				CargaLimitada();
			}
        }
        
        private void btnRemoveColDef_Click(object  sender, System.EventArgs e)
        {
			if(DevExpress.XtraEditors.XtraMessageBox.Show(UiText.DW(), string.Empty, MessageBoxButtons.OKCancel) == DialogResult.OK && gridview_ColDT.FocusedRowHandle != int.MinValue)
			{
				BorraColumna(gridview_ColDT.FocusedRowHandle);
				CargaLimitada();
			}
        }
        #endregion // METODOS Botones
		
		#region Load Column List Properties METHODS
		
		private void numFilas_ValueChanged(object  sender, System.EventArgs e) 
		{
			if(this.spinLineaEmpiezaDatos.ContainsFocus)
			{
				CargaLimitada();	
			}
		}		
		
		private void RellenaListaCamposDefinicion(object  sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs  e)
		{
			// Coge el row
			int i = gridview_ColDT.GetDataSourceRowIndex(e.RowHandle);
			
			this.Datos.C().SetData(e.Value, i, e.Column.ColumnHandle);
			
			GridHelper.D(gridview_ColDT);
			CargaLimitada();		
		}
		
		private void rdgDelimiterType_SelectedIndexChanged(object  sender, System.EventArgs e)
		{
            if (delimiterRadio.ContainsFocus)
            {
                switch((SeparatorKind)delimiterRadio.SelectedIndex)
                {
                    case SeparatorKind.Default:
                    case SeparatorKind.Comma:
                    case SeparatorKind.Tab:
                    case SeparatorKind.Semicolon:
                    case SeparatorKind.Space:
                       customDelimiterText.Visible = false;
				         break;

					case SeparatorKind.Custom:					
						customDelimiterText.Visible = true;
						break;
                }

		        CargaLimitada();
            }
		}
		#endregion
		
        private void btnExportToFile_Click(object  sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
	        if( Datos != null)
	        {
		        // Guardamos el archivo como
		        SaveFileDialog saveDialog = new SaveFileDialog();
		        saveDialog.Filter = UiText.Dw();
		        saveDialog.DefaultExt = UiText.DG();
		        saveDialog.OverwritePrompt = true;
		        saveDialog.CheckFileExists = false;
		        saveDialog.AddExtension = true;
		        saveDialog.InitialDirectory = global::Analysis.StoragePaths.LoadSetting(global::Analysis.StoragePaths.PathVariant.Personal, global::ColumnMapping.DataSourceType.FixedWidthTextFile);
		        if (saveDialog.ShowDialog() == DialogResult.OK)
		        {
			        Datos.C(saveDialog.FileName);    // Graba el archivo a disco		

			        string s = System.IO.Path.GetDirectoryName(saveDialog.FileName);
                    global::Analysis.StoragePaths.SaveSetting(s, global::Analysis.StoragePaths.PathVariant.Personal, global::ColumnMapping.DataSourceType.FixedWidthTextFile);
		        }
	        }			
        }
        
        private void btnImportFromFile_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
	        if( Datos != null)
	        {
		        OpenFileDialog openDialog = new OpenFileDialog();
		        openDialog.Filter = UiText.Dw();
                openDialog.DefaultExt = UiText.DG();
                openDialog.RestoreDirectory = false;
		        openDialog.InitialDirectory = global::Analysis.StoragePaths.LoadSetting(global::Analysis.StoragePaths.PathVariant.Personal, global::ColumnMapping.DataSourceType.FixedWidthTextFile);
		        openDialog.Multiselect = false;
				
		        if (openDialog.ShowDialog() == DialogResult.OK)
		        {
			        Datos.c(openDialog.FileName);    // Lee archivo de disco		
			        this.LineaEmpieza = Datos.G();
			        this.Delimitador = Datos.C().b();
			        this.TodaVistaLimpiala();
			        CargaLimitada();

			        string s = System.IO.Path.GetDirectoryName(openDialog.FileName);
			        global::Analysis.StoragePaths.SaveSetting(s, global::Analysis.StoragePaths.PathVariant.Personal, global::ColumnMapping.DataSourceType.FixedWidthTextFile);
		        }
	        }		
        }

		private void txtSeparador_EditValueChanging(object  sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			if( this.customDelimiterText.Focused )
			{
				this.BeginInvoke(new MethodInvoker(delegate
				{
					this.Delimitador = this.customDelimiterText.Text;
					CargaLimitada();
				}));
			}
		}
		
		private void VistaLimitada_ColumnWidthChanged(object  sender, DevExpress.XtraGrid.Views.Base.ColumnEventArgs e)
		{
			global::Analysis.Cell clsCol_i = this.Datos.C().A(e.Column.AbsoluteIndex);
			clsCol_i.A( System.Convert.ToInt32( e.Column.Width / m_TamACaracter ) );

			gridview_ColDT.RefreshData();
			CargaLimitada();
		}
		
		private void VistaLimitada_Pinta(object  sender, System.Windows.Forms.PaintEventArgs e)
		{
		}
		
		private void Form_SomethingChange(object  sender, System.EventArgs e)
		{
			CargaLimitada();
		}
		
		protected override void  Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		    
		#region Windows Form Designer generated code
		
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FixedWidthView));
            this.pctrlTOP = new DevExpress.XtraEditors.PanelControl();
            this.groupboxFiWi = new DevExpress.XtraEditors.GroupControl();
            this.gridColDT = new DevExpress.XtraGrid.GridControl();
            this.gridview_ColDT = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pctrlColumDef = new DevExpress.XtraEditors.PanelControl();
            this.btnBajar = new DevExpress.XtraEditors.SimpleButton();
            this.btnSubir = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemoveColDef = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddColDef = new DevExpress.XtraEditors.SimpleButton();
            this.pctrlTOP_BOTONES = new DevExpress.XtraEditors.PanelControl();
            this.chkApliaQTamCol = new DevExpress.XtraEditors.CheckEdit();
            this.m_groupDelimiter = new DevExpress.XtraEditors.GroupControl();
            this.delimiterRadio = new DevExpress.XtraEditors.RadioGroup();
            this.customDelimiterText = new DevExpress.XtraEditors.TextEdit();
            this.m_txtCharSeleccionado = new DevExpress.XtraEditors.TextEdit();
            this.btnExaminar = new DevExpress.XtraEditors.SimpleButton();
            this.labelLength = new DevExpress.XtraEditors.LabelControl();
            this.labelFile = new DevExpress.XtraEditors.LabelControl();
            this.txtFileToImport = new DevExpress.XtraEditors.TextEdit();
            this.pctrlInferior_Data = new DevExpress.XtraEditors.PanelControl();
            this.gridDataLimitada = new DevExpress.XtraGrid.GridControl();
            this.gridViewDataLimitada = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.labelDataLimitada = new DevExpress.XtraEditors.LabelControl();
            this.spliter1 = new DevExpress.XtraEditors.SplitterControl();
            this.spliter = new DevExpress.XtraEditors.SplitterControl();
            this.labelNumLinea = new DevExpress.XtraEditors.LabelControl();
            this.spinLineaEmpiezaDatos = new DevExpress.XtraEditors.SpinEdit();
            this.groupbox_VentanaDetalle = new DevExpress.XtraEditors.GroupControl();
            this.m_rtbCorreos = new System.Windows.Forms.RichTextBox();
            this.pctrlInferior_Botones_Length_Skip = new DevExpress.XtraEditors.PanelControl();
            this.spinNumRegsToLoad = new DevExpress.XtraEditors.SpinEdit();
            this.labelNumRegs = new DevExpress.XtraEditors.LabelControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barButtonExportColsDef = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonImportColsDef = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.pctrlTOP)).BeginInit();
            this.pctrlTOP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupboxFiWi)).BeginInit();
            this.groupboxFiWi.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridColDT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridview_ColDT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctrlColumDef)).BeginInit();
            this.pctrlColumDef.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctrlTOP_BOTONES)).BeginInit();
            this.pctrlTOP_BOTONES.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkApliaQTamCol.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_groupDelimiter)).BeginInit();
            this.m_groupDelimiter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.delimiterRadio.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.customDelimiterText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtCharSeleccionado.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileToImport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctrlInferior_Data)).BeginInit();
            this.pctrlInferior_Data.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDataLimitada)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDataLimitada)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinLineaEmpiezaDatos.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupbox_VentanaDetalle)).BeginInit();
            this.groupbox_VentanaDetalle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctrlInferior_Botones_Length_Skip)).BeginInit();
            this.pctrlInferior_Botones_Length_Skip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinNumRegsToLoad.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // pctrlTOP
            // 
            this.pctrlTOP.Controls.Add(this.groupboxFiWi);
            this.pctrlTOP.Dock = System.Windows.Forms.DockStyle.Top;
            this.pctrlTOP.Location = new System.Drawing.Point(0, 26);
            this.pctrlTOP.Name = UiText.DX();
            this.pctrlTOP.Size = new System.Drawing.Size(831, 251);
            this.pctrlTOP.TabIndex = 0;
            // 
            // groupboxFiWi
            // 
            this.groupboxFiWi.Controls.Add(this.gridColDT);
            this.groupboxFiWi.Controls.Add(this.pctrlColumDef);
            this.groupboxFiWi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupboxFiWi.Location = new System.Drawing.Point(2, 2);
            this.groupboxFiWi.Name = UiText.Dx();
            this.groupboxFiWi.Size = new System.Drawing.Size(827, 247);
            this.groupboxFiWi.TabIndex = 2;
            this.groupboxFiWi.Text = UiText.DY();
            // 
            // gridColDT
            // 
            this.gridColDT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridColDT.Location = new System.Drawing.Point(2, 20);
            this.gridColDT.MainView = this.gridview_ColDT;
            this.gridColDT.Name = UiText.Dy();
            this.gridColDT.Size = new System.Drawing.Size(779, 225);
            this.gridColDT.TabIndex = 1;
            this.gridColDT.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridview_ColDT});
            // 
            // gridview_ColDT
            // 
            this.gridview_ColDT.GridControl = this.gridColDT;
            this.gridview_ColDT.Name = UiText.DZ();
            this.gridview_ColDT.OptionsCustomization.AllowSort = false;
            this.gridview_ColDT.OptionsView.ShowGroupPanel = false;
            this.gridview_ColDT.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.RellenaListaCamposDefinicion);
            // 
            // pctrlColumDef
            // 
            this.pctrlColumDef.Controls.Add(this.btnBajar);
            this.pctrlColumDef.Controls.Add(this.btnSubir);
            this.pctrlColumDef.Controls.Add(this.btnRemoveColDef);
            this.pctrlColumDef.Controls.Add(this.btnAddColDef);
            this.pctrlColumDef.Dock = System.Windows.Forms.DockStyle.Right;
            this.pctrlColumDef.Location = new System.Drawing.Point(781, 20);
            this.pctrlColumDef.Name = UiText.Dz();
            this.pctrlColumDef.Size = new System.Drawing.Size(44, 225);
            this.pctrlColumDef.TabIndex = 0;
            // 
            // btnBajar
            // 
            this.btnBajar.Image = ((System.Drawing.Image)(resources.GetObject(UiText.dA())));
            this.btnBajar.Location = new System.Drawing.Point(10, 125);
            this.btnBajar.Name = UiText.da();
            this.btnBajar.Size = new System.Drawing.Size(26, 26);
            this.btnBajar.TabIndex = 0;
            this.btnBajar.Text = UiText.dB();
            this.btnBajar.Click += new System.EventHandler(this.btnBajar_Click);
            // 
            // btnSubir
            // 
            this.btnSubir.Image = ((System.Drawing.Image)(resources.GetObject(UiText.db())));
            this.btnSubir.Location = new System.Drawing.Point(10, 87);
            this.btnSubir.Name = UiText.dC();
            this.btnSubir.Size = new System.Drawing.Size(26, 26);
            this.btnSubir.TabIndex = 0;
            this.btnSubir.Text = UiText.dB();
            this.btnSubir.Click += new System.EventHandler(this.btnSubir_Click);
            // 
            // btnRemoveColDef
            // 
            this.btnRemoveColDef.Image = ((System.Drawing.Image)(resources.GetObject(UiText.dc())));
            this.btnRemoveColDef.Location = new System.Drawing.Point(10, 49);
            this.btnRemoveColDef.Name = UiText.dD();
            this.btnRemoveColDef.Size = new System.Drawing.Size(26, 26);
            this.btnRemoveColDef.TabIndex = 0;
            this.btnRemoveColDef.Text = UiText.dB();
            this.btnRemoveColDef.Click += new System.EventHandler(this.btnRemoveColDef_Click);
            // 
            // btnAddColDef
            // 
            this.btnAddColDef.Image = ((System.Drawing.Image)(resources.GetObject(UiText.dd())));
            this.btnAddColDef.Location = new System.Drawing.Point(10, 11);
            this.btnAddColDef.Name = UiText.dE();
            this.btnAddColDef.Size = new System.Drawing.Size(26, 26);
            this.btnAddColDef.TabIndex = 0;
            this.btnAddColDef.Text = UiText.dB();
            this.btnAddColDef.Click += new System.EventHandler(this.btnAddColDef_Click);
            // 
            // pctrlTOP_BOTONES
            // 
            this.pctrlTOP_BOTONES.Controls.Add(this.chkApliaQTamCol);
            this.pctrlTOP_BOTONES.Controls.Add(this.m_groupDelimiter);
            this.pctrlTOP_BOTONES.Controls.Add(this.m_txtCharSeleccionado);
            this.pctrlTOP_BOTONES.Controls.Add(this.btnExaminar);
            this.pctrlTOP_BOTONES.Controls.Add(this.labelLength);
            this.pctrlTOP_BOTONES.Controls.Add(this.labelFile);
            this.pctrlTOP_BOTONES.Controls.Add(this.txtFileToImport);
            this.pctrlTOP_BOTONES.Dock = System.Windows.Forms.DockStyle.Top;
            this.pctrlTOP_BOTONES.Location = new System.Drawing.Point(0, 283);
            this.pctrlTOP_BOTONES.Name = UiText.de();
            this.pctrlTOP_BOTONES.Size = new System.Drawing.Size(831, 67);
            this.pctrlTOP_BOTONES.TabIndex = 0;
            // 
            // chkApliaQTamCol
            // 
            this.chkApliaQTamCol.Location = new System.Drawing.Point(292, 42);
            this.chkApliaQTamCol.Name = UiText.dF();
            this.chkApliaQTamCol.Properties.Caption = UiText.df();
            this.chkApliaQTamCol.Size = new System.Drawing.Size(335, 19);
            this.chkApliaQTamCol.TabIndex = 8;
            this.chkApliaQTamCol.CheckedChanged += new System.EventHandler(this.Form_SomethingChange);
            // 
            // m_groupDelimiter
            // 
            this.m_groupDelimiter.Controls.Add(this.delimiterRadio);
            this.m_groupDelimiter.Controls.Add(this.customDelimiterText);
            this.m_groupDelimiter.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_groupDelimiter.Location = new System.Drawing.Point(2, 2);
            this.m_groupDelimiter.Name = UiText.cw();
            this.m_groupDelimiter.Size = new System.Drawing.Size(269, 63);
            this.m_groupDelimiter.TabIndex = 7;
            this.m_groupDelimiter.Text = UiText.cX();
            // 
            // delimiterRadio
            // 
            this.delimiterRadio.Dock = System.Windows.Forms.DockStyle.Left;
            this.delimiterRadio.EditValue = 0;
            this.delimiterRadio.Location = new System.Drawing.Point(2, 20);
            this.delimiterRadio.Name = UiText.cx();
            this.delimiterRadio.Properties.Columns = 3;
            this.delimiterRadio.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, UiText.g()),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, UiText.cY()),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, UiText.cy()),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(3, UiText.cZ()),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(4, UiText.cz()),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(5, UiText.DA())});
            this.delimiterRadio.Size = new System.Drawing.Size(229, 41);
            this.delimiterRadio.TabIndex = 7;
            this.delimiterRadio.SelectedIndexChanged += new System.EventHandler(this.rdgDelimiterType_SelectedIndexChanged);
            // 
            // customDelimiterText
            // 
            this.customDelimiterText.Location = new System.Drawing.Point(239, 37);
            this.customDelimiterText.Name = UiText.cN();
            this.customDelimiterText.Properties.MaxLength = 1;
            this.customDelimiterText.Size = new System.Drawing.Size(22, 20);
            this.customDelimiterText.TabIndex = 4;
            this.customDelimiterText.Visible = false;
            this.customDelimiterText.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.txtSeparador_EditValueChanging);
            // 
            // m_txtCharSeleccionado
            // 
            this.m_txtCharSeleccionado.Location = new System.Drawing.Point(769, 41);
            this.m_txtCharSeleccionado.Name = UiText.dG();
            this.m_txtCharSeleccionado.Properties.ReadOnly = true;
            this.m_txtCharSeleccionado.Size = new System.Drawing.Size(53, 20);
            this.m_txtCharSeleccionado.TabIndex = 4;
            // 
            // btnExaminar
            // 
            this.btnExaminar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExaminar.Location = new System.Drawing.Point(794, 10);
            this.btnExaminar.Name = UiText.dg();
            this.btnExaminar.Size = new System.Drawing.Size(28, 23);
            this.btnExaminar.TabIndex = 2;
            this.btnExaminar.Text = UiText.cl();
            this.btnExaminar.Click += new System.EventHandler(this.btnExaminar_Click);
            // 
            // labelLength
            // 
            this.labelLength.Location = new System.Drawing.Point(644, 45);
            this.labelLength.Name = UiText.dH();
            this.labelLength.Size = new System.Drawing.Size(121, 13);
            this.labelLength.TabIndex = 1;
            this.labelLength.Text = UiText.dh();
            // 
            // labelFile
            // 
            this.labelFile.Location = new System.Drawing.Point(292, 14);
            this.labelFile.Name = UiText.B();
            this.labelFile.Size = new System.Drawing.Size(50, 13);
            this.labelFile.TabIndex = 1;
            this.labelFile.Text = UiText.dI();
            // 
            // txtFileToImport
            // 
            this.txtFileToImport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFileToImport.Location = new System.Drawing.Point(348, 11);
            this.txtFileToImport.Name = UiText.ck();
            this.txtFileToImport.Size = new System.Drawing.Size(440, 20);
            this.txtFileToImport.TabIndex = 0;
            // 
            // pctrlInferior_Data
            // 
            this.pctrlInferior_Data.Controls.Add(this.gridDataLimitada);
            this.pctrlInferior_Data.Controls.Add(this.labelDataLimitada);
            this.pctrlInferior_Data.Controls.Add(this.spliter1);
            this.pctrlInferior_Data.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pctrlInferior_Data.Location = new System.Drawing.Point(2, 139);
            this.pctrlInferior_Data.Name = UiText.di();
            this.pctrlInferior_Data.Size = new System.Drawing.Size(827, 149);
            this.pctrlInferior_Data.TabIndex = 0;
            // 
            // gridDataLimitada
            // 
            this.gridDataLimitada.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridDataLimitada.Font = new System.Drawing.Font(UiText.dJ(), 8.25F);
            this.gridDataLimitada.Location = new System.Drawing.Point(2, 21);
            this.gridDataLimitada.MainView = this.gridViewDataLimitada;
            this.gridDataLimitada.Name = UiText.dj();
            this.gridDataLimitada.Size = new System.Drawing.Size(823, 126);
            this.gridDataLimitada.TabIndex = 4;
            this.gridDataLimitada.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDataLimitada});
            // 
            // gridViewDataLimitada
            // 
            this.gridViewDataLimitada.GridControl = this.gridDataLimitada;
            this.gridViewDataLimitada.Name = UiText.dK();
            this.gridViewDataLimitada.OptionsLayout.Columns.AddNewColumns = false;
            this.gridViewDataLimitada.OptionsLayout.Columns.RemoveOldColumns = false;
            this.gridViewDataLimitada.OptionsView.ColumnAutoWidth = false;
            this.gridViewDataLimitada.OptionsView.ShowGroupPanel = false;
            this.gridViewDataLimitada.OptionsView.ShowIndicator = false;
            this.gridViewDataLimitada.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.VistaLimitada_ColumnWidthChanged);
            // 
            // labelDataLimitada
            // 
            this.labelDataLimitada.Appearance.Font = new System.Drawing.Font(UiText.a(), 8.25F, System.Drawing.FontStyle.Bold);
            this.labelDataLimitada.Appearance.Options.UseFont = true;
            this.labelDataLimitada.Appearance.Options.UseTextOptions = true;
            this.labelDataLimitada.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelDataLimitada.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelDataLimitada.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelDataLimitada.Location = new System.Drawing.Point(2, 8);
            this.labelDataLimitada.Name = UiText.j();
            this.labelDataLimitada.Size = new System.Drawing.Size(823, 13);
            this.labelDataLimitada.TabIndex = 3;
            this.labelDataLimitada.Text = UiText.dk();
            // 
            // spliter1
            // 
            this.spliter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.spliter1.Location = new System.Drawing.Point(2, 2);
            this.spliter1.Name = UiText.dL();
            this.spliter1.Size = new System.Drawing.Size(823, 6);
            this.spliter1.TabIndex = 2;
            this.spliter1.TabStop = false;
            // 
            // spliter
            // 
            this.spliter.Dock = System.Windows.Forms.DockStyle.Top;
            this.spliter.Location = new System.Drawing.Point(0, 277);
            this.spliter.Name = UiText.dl();
            this.spliter.Size = new System.Drawing.Size(831, 6);
            this.spliter.TabIndex = 1;
            this.spliter.TabStop = false;
            // 
            // labelNumLinea
            // 
            this.labelNumLinea.Location = new System.Drawing.Point(6, 5);
            this.labelNumLinea.Name = UiText.Z();
            this.labelNumLinea.Size = new System.Drawing.Size(228, 13);
            this.labelNumLinea.TabIndex = 1;
            this.labelNumLinea.Text = UiText.dM();
            // 
            // spinLineaEmpiezaDatos
            // 
            this.spinLineaEmpiezaDatos.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinLineaEmpiezaDatos.Location = new System.Drawing.Point(240, 1);
            this.spinLineaEmpiezaDatos.Name = UiText.dm();
            this.spinLineaEmpiezaDatos.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinLineaEmpiezaDatos.Properties.IsFloatValue = false;
            this.spinLineaEmpiezaDatos.Properties.Mask.EditMask = UiText.O();
            this.spinLineaEmpiezaDatos.Size = new System.Drawing.Size(44, 20);
            this.spinLineaEmpiezaDatos.TabIndex = 3;
            this.spinLineaEmpiezaDatos.ValueChanged += new System.EventHandler(this.numFilas_ValueChanged);
            // 
            // groupbox_VentanaDetalle
            // 
            this.groupbox_VentanaDetalle.Controls.Add(this.pctrlInferior_Data);
            this.groupbox_VentanaDetalle.Controls.Add(this.m_rtbCorreos);
            this.groupbox_VentanaDetalle.Controls.Add(this.pctrlInferior_Botones_Length_Skip);
            this.groupbox_VentanaDetalle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupbox_VentanaDetalle.Location = new System.Drawing.Point(0, 350);
            this.groupbox_VentanaDetalle.Name = UiText.dN();
            this.groupbox_VentanaDetalle.Size = new System.Drawing.Size(831, 290);
            this.groupbox_VentanaDetalle.TabIndex = 2;
            this.groupbox_VentanaDetalle.Text = UiText.dn();
            // 
            // m_rtbCorreos
            // 
            this.m_rtbCorreos.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_rtbCorreos.Font = new System.Drawing.Font(UiText.dJ(), 8.25F);
            this.m_rtbCorreos.Location = new System.Drawing.Point(2, 43);
            this.m_rtbCorreos.Name = UiText.dO();
            this.m_rtbCorreos.Size = new System.Drawing.Size(827, 96);
            this.m_rtbCorreos.TabIndex = 5;
            this.m_rtbCorreos.Text = UiText.BQ();
            this.m_rtbCorreos.WordWrap = false;
            // 
            // pctrlInferior_Botones_Length_Skip
            // 
            this.pctrlInferior_Botones_Length_Skip.Controls.Add(this.spinNumRegsToLoad);
            this.pctrlInferior_Botones_Length_Skip.Controls.Add(this.labelNumRegs);
            this.pctrlInferior_Botones_Length_Skip.Controls.Add(this.spinLineaEmpiezaDatos);
            this.pctrlInferior_Botones_Length_Skip.Controls.Add(this.labelNumLinea);
            this.pctrlInferior_Botones_Length_Skip.Dock = System.Windows.Forms.DockStyle.Top;
            this.pctrlInferior_Botones_Length_Skip.Location = new System.Drawing.Point(2, 20);
            this.pctrlInferior_Botones_Length_Skip.Name = UiText.A();
            this.pctrlInferior_Botones_Length_Skip.Size = new System.Drawing.Size(827, 23);
            this.pctrlInferior_Botones_Length_Skip.TabIndex = 1;
            // 
            // spinNumRegsToLoad
            // 
            this.spinNumRegsToLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.spinNumRegsToLoad.EditValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.spinNumRegsToLoad.Location = new System.Drawing.Point(744, 1);
            this.spinNumRegsToLoad.Name = UiText.@do();
            this.spinNumRegsToLoad.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinNumRegsToLoad.Properties.IsFloatValue = false;
            this.spinNumRegsToLoad.Properties.Mask.EditMask = UiText.O();
            this.spinNumRegsToLoad.Size = new System.Drawing.Size(78, 20);
            this.spinNumRegsToLoad.TabIndex = 5;
            // 
            // labelNumRegs
            // 
            this.labelNumRegs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelNumRegs.Location = new System.Drawing.Point(587, 4);
            this.labelNumRegs.Name = UiText.cp();
            this.labelNumRegs.Size = new System.Drawing.Size(151, 13);
            this.labelNumRegs.TabIndex = 4;
            this.labelNumRegs.Text = UiText.dP();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar3});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonExportColsDef,
            this.barButtonImportColsDef});
            this.barManager1.MaxItemId = 2;
            // 
            // bar3
            // 
            this.bar3.BarName = UiText.aT();
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonExportColsDef),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonImportColsDef)});
            this.bar3.OptionsBar.AllowRename = true;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = UiText.aT();
            // 
            // barButtonExportColsDef
            // 
            this.barButtonExportColsDef.Caption = UiText.dp();
            this.barButtonExportColsDef.Glyph = ((System.Drawing.Image)(resources.GetObject(UiText.dQ())));
            this.barButtonExportColsDef.Id = 0;
            this.barButtonExportColsDef.Name = UiText.dq();
            this.barButtonExportColsDef.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonExportColsDef.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportToFile_Click);
            // 
            // barButtonImportColsDef
            // 
            this.barButtonImportColsDef.Caption = UiText.dR();
            this.barButtonImportColsDef.Glyph = ((System.Drawing.Image)(resources.GetObject(UiText.dr())));
            this.barButtonImportColsDef.Id = 1;
            this.barButtonImportColsDef.Name = UiText.dS();
            this.barButtonImportColsDef.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonImportColsDef.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnImportFromFile_Click);
            // 
            // FixedWidthView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupbox_VentanaDetalle);
            this.Controls.Add(this.pctrlTOP_BOTONES);
            this.Controls.Add(this.spliter);
            this.Controls.Add(this.pctrlTOP);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = UiText.ds();
            this.Size = new System.Drawing.Size(831, 640);
            ((System.ComponentModel.ISupportInitialize)(this.pctrlTOP)).EndInit();
            this.pctrlTOP.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupboxFiWi)).EndInit();
            this.groupboxFiWi.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridColDT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridview_ColDT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctrlColumDef)).EndInit();
            this.pctrlColumDef.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctrlTOP_BOTONES)).EndInit();
            this.pctrlTOP_BOTONES.ResumeLayout(false);
            this.pctrlTOP_BOTONES.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkApliaQTamCol.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_groupDelimiter)).EndInit();
            this.m_groupDelimiter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.delimiterRadio.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.customDelimiterText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtCharSeleccionado.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileToImport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctrlInferior_Data)).EndInit();
            this.pctrlInferior_Data.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridDataLimitada)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDataLimitada)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinLineaEmpiezaDatos.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupbox_VentanaDetalle)).EndInit();
            this.groupbox_VentanaDetalle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctrlInferior_Botones_Length_Skip)).EndInit();
            this.pctrlInferior_Botones_Length_Skip.ResumeLayout(false);
            this.pctrlInferior_Botones_Length_Skip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinNumRegsToLoad.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
