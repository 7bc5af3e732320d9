/*
 * Lets the user define columns over a chosen text file and previews the result. CargaLimitada does
 * each refresh, and only once Datos is set and the file path exists. It reads the leading lines
 * through Datos into the rich text box. AplicaOpciones then passes the start line, the size option
 * and the delimiter to Datos. PintaTexto binds the preview grid and colours each column span, and
 * AjustaAnchoColumnas sizes the grid columns. Column definitions are changed through Datos.C(),
 * and the definition grid is refreshed after each change.
 */
using System.Drawing;
using System;
using System.Windows.Forms;

namespace Matching
{
	public partial class FixedWidthView
	{
		public FixedWidthView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The field is readonly, so it can only be assigned here, after InitializeComponent
			// has created gridViewDataLimitada.
			m_FontColFi = new Font("Courier New", 8.5f);
			GridHelper.A(gridViewDataLimitada, m_FontColFi);
		}

        #region Load Column List Properties METHODS
        // Load the File to Memory
        private void CargaLimitada()
        {
			if (Datos != null && System.IO.File.Exists(FileOfData))
			{
				System.Windows.Forms.Cursor cursorAnterior = System.Windows.Forms.Cursor.Current;
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				
				int iNumLineas = LineaEmpieza + NumRegsToLoad;
				System.Text.StringBuilder sbTexto = new System.Text.StringBuilder();
				bool bFin;
				// The first read uses Datos.A and the later reads use Datos.a. Once bFin comes
				// back true, that line is not appended and reading stops. With 100 lines to read,
				// the loop runs for iLinea 1 to 99, so it makes 99 reads after the first.
				string sLinea = Datos.A(out bFin);
				int iLinea = 1;
				if (!bFin)
				{
					sbTexto.AppendLine(sLinea);
				}
				while (!bFin && iLinea < iNumLineas)
				{
					sLinea = Datos.a(out bFin);
					if (!bFin)
					{
						sbTexto.AppendLine(sLinea);
					}
					iLinea++;
				}
				
				// Shows the text 
				m_rtbCorreos.Text = sbTexto.ToString();
				
				// AplicaOpciones must run before PintaTexto, so the delimiter and start line are
				// in Datos when the grid source is built. AjustaAnchoColumnas comes last and sizes
				// the grid columns that were cleared and then rebuilt.
				AplicaOpciones();
				PintaTexto();
				AjustaAnchoColumnas();
				
				System.Windows.Forms.Cursor.Current = cursorAnterior;
			}
        }
        
        private void AplicaOpciones()
        {
			Datos.a(LineaEmpieza);
			Datos.A(ApliaQTamCol);
			m_txtCharSeleccionado.Text = Datos.C().B().ToString();
			gridViewDataLimitada.Columns.Clear();
			Datos.C().A(Delimitador);
        }
        
        private void AjustaAnchoColumnas()
        {
			for (int iColum = 0; iColum < gridViewDataLimitada.Columns.Count; iColum++)
			{
				// Pixel width is the character count times m_TamACaracter, so 10 characters give
				// 76. VistaLimitada_ColumnWidthChanged divides by the same factor to turn a width
				// back into characters.
				gridViewDataLimitada.Columns[iColum].Width = System.Convert.ToInt32(Datos.C().A(iColum).B() * m_TamACaracter);
			}
        }
        
        private void PintaTexto()
        {
			Correos = new global::App.Grid.GridDataSource(Datos, m_rtbCorreos.Lines.Length);
			
			// Get the dataList to the gridview and show it
			gridDataLimitada.DataSource = new global::App.Index.GridDataSource(m_CorreosAdjuntosAEnviar);
			
			// uncolours the lines before the data
			m_rtbCorreos.SelectionStart = 0;
			// Lines before the start line are set to black on white. When the returned index is
			// negative, this step is skipped.
			int index = m_rtbCorreos.GetFirstCharIndexFromLine( LineaEmpieza );
			if(index >= 0)
			{
				m_rtbCorreos.SelectionLength = index;
				m_rtbCorreos.SelectionBackColor = Color.White;  
				m_rtbCorreos.SelectionColor = Color.Black;  
			}	
			
			// refresh all the Editor.
			for(int iLine = 0; iLine < Correos.RecordCount; iLine++)
			{	
				// Record rows are offset by LineaEmpieza, so colouring begins at the first data
				// line.
				index = m_rtbCorreos.GetFirstCharIndexFromLine(iLine + LineaEmpieza);				
				if(index >= 0 )
				{							
					// colours each line.
					m_rtbCorreos.SelectionStart = index;

					// SELECTION COLOURS. Prints line by line.
					for(int iColum = 0; iColum < Datos.C().c(); iColum++) 
					{
						global::Analysis.Cell clsCol_i = Datos.C().A(iColum);

						// Print delimiter
						if(iColum > 0)
                            m_rtbCorreos.SelectionStart = m_rtbCorreos.SelectionStart + Datos.C().b().Length;
					
						// Print string
                        m_rtbCorreos.SelectionLength = clsCol_i.B();
						// Columns alternate between orange and yellow. With widths 5 and 3, a ","
						// delimiter and line start s, column 0 covers s to s+5, the delimiter sits
						// at s+5, and column 1 starts at s+6. The last column gets no trailing
						// delimiter.
						if(iColum % 2 == 0)
                            m_rtbCorreos.SelectionBackColor = Color.Orange;
						else
							m_rtbCorreos.SelectionBackColor = Color.Yellow;  
					
						if(iColum < Datos.C().c() - 1)
						{
							m_rtbCorreos.SelectionStart = m_rtbCorreos.SelectionStart + 
								clsCol_i.B();
							m_rtbCorreos.SelectionLength = Datos.C().b().Length;
							m_rtbCorreos.SelectionBackColor = Color.DarkBlue;  
							m_rtbCorreos.SelectionColor = Color.White; 
						}
					}	
				}	
			}
        }
        
        private void AddColumna()
        {
			// Adds a string column of width 30 to the definitions.
			Datos.C().A(UiText.Dv(), typeof(string), 30);
			gridview_ColDT.RefreshData();
        }
        
        private void BorraColumna(int iFila)
        {
			Datos.C().b(iFila);
			gridview_ColDT.RefreshData();
        }
        
        // Combo de tipos de datos
        private void Columnas_a_Combo()
        {
			DevExpress.XtraEditors.Repository.RepositoryItemComboBox comboTipos = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			gridColDT.RepositoryItems.Add(comboTipos);
			// Column 1 of the definition grid gets the type combo, so this must run after
			// TodaVistaLimpiala has bound the data source.
			gridview_ColDT.Columns[1].ColumnEdit = comboTipos;
			comboTipos.Items.Add(global::Analysis.ColumnTypeHelper.A(typeof(bool)));
			comboTipos.Items.Add(global::Analysis.ColumnTypeHelper.A(typeof(byte)));
			comboTipos.Items.Add(global::Analysis.ColumnTypeHelper.A(typeof(short)));
			comboTipos.Items.Add(global::Analysis.ColumnTypeHelper.A(typeof(int)));
			comboTipos.Items.Add(global::Analysis.ColumnTypeHelper.A(typeof(long)));
			comboTipos.Items.Add(global::Analysis.ColumnTypeHelper.A(typeof(double)));
			comboTipos.Items.Add(global::Analysis.ColumnTypeHelper.A(typeof(float)));
			comboTipos.Items.Add(global::Analysis.ColumnTypeHelper.A(typeof(decimal)));
			comboTipos.Items.Add(global::Analysis.ColumnTypeHelper.A(typeof(string)));
			comboTipos.Items.Add(global::Analysis.ColumnTypeHelper.A(typeof(System.DateTime)));
        }
		
		// Columnas con definicion
		private void TodaVistaLimpiala()
		{
			this.gridview_ColDT.Columns.Clear();
			// The Datos setter calls this only when the table is non-null.
			this.gridColDT.DataSource = new global::App.Index.GridDataSource(m_clsColumnaBD.C());
			// Datatipes combo
			Columnas_a_Combo();
			GridHelper.a(gridview_ColDT, 2, false);			
		}

		private string Asistente_SeleccionArchivoDatos()
		{
			// This value is returned when the dialog is cancelled. btnExaminar_Click then checks
			// whether the file exists before loading it.
			string s = UiText.BQ();
		    // Current window- Get the file path and name
			OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.RestoreDirectory = false;
			openDialog.InitialDirectory = global::Analysis.StoragePaths.LoadSetting(global::Analysis.StoragePaths.PathVariant.Personal, global::ColumnMapping.DataSourceType.FixedWidthTextFile);
			openDialog.Multiselect = false;			
					
			if (openDialog.ShowDialog() == DialogResult.OK)
			{
                s = openDialog.FileName;
				  
				string sCurrentDir = System.IO.Path.GetDirectoryName(openDialog.FileName);
                // The folder is saved so that the import, export and browse dialogs open there
                // next time.
                global::Analysis.StoragePaths.SaveSetting(sCurrentDir, global::Analysis.StoragePaths.PathVariant.Personal, global::ColumnMapping.DataSourceType.FixedWidthTextFile);
			}

		  return s;
		}
				
		#endregion
    }	
}
