using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using App.Index;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using App.Data;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Layout;
using Matching;
using ADODB;


namespace App.Grid
{
    public class GridForm : BaseDialog
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.SimpleButton btnDel;
        private DevExpress.XtraGrid.GridControl grid;
        private ColumnGridView View;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
        private string pro_Name;
        private PairTable resc = new PairTable();

        public GridForm()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridForm));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnDel = new DevExpress.XtraEditors.SimpleButton();
            this.grid = new DevExpress.XtraGrid.GridControl();
            this.View = new ColumnGridView();
            this.repositoryItemButtonEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.bas)).BeginInit();
            ((System.Windows.Forms.Control)(this.bas)).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            ((System.Windows.Forms.Control)(this.panelControl1)).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit2)).BeginInit();
            this.SuspendLayout();
            // 
            // baq
            // 
            ((System.Windows.Forms.Control)(this.baq)).Location = new System.Drawing.Point(348, 4);
            // 
            // bar
            // 
            ((DevExpress.XtraEditors.BaseButton)(this.bar)).DialogResult = System.Windows.Forms.DialogResult.OK;
            // 
            // bas
            // 
            ((System.Windows.Forms.Control)(this.bas)).Location = new System.Drawing.Point(0, 236);
            ((System.Windows.Forms.Control)(this.bas)).Size = new System.Drawing.Size(482, 30);
            // 
            // panelControl1
            // 
            ((System.Windows.Forms.Control)(this.panelControl1)).Controls.Add(this.btnAdd);
            ((System.Windows.Forms.Control)(this.panelControl1)).Controls.Add(this.btnDel);
            ((System.Windows.Forms.Control)(this.panelControl1)).Dock = System.Windows.Forms.DockStyle.Right;
            ((System.Windows.Forms.Control)(this.panelControl1)).Location = new System.Drawing.Point(440, 0);
            ((System.Windows.Forms.Control)(this.panelControl1)).Name = "panelControl1";
            ((System.Windows.Forms.Control)(this.panelControl1)).Size = new System.Drawing.Size(42, 236);
            ((System.Windows.Forms.Control)(this.panelControl1)).TabIndex = 9;
            // 
            // btnAdd
            // 
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            ((System.Windows.Forms.Control)(this.btnAdd)).Location = new System.Drawing.Point(8, 121);
            ((System.Windows.Forms.Control)(this.btnAdd)).Name = "btnAdd";
            ((System.Windows.Forms.Control)(this.btnAdd)).Size = new System.Drawing.Size(26, 26);
            ((System.Windows.Forms.Control)(this.btnAdd)).TabIndex = 0;
            ((DevExpress.XtraEditors.BaseControl)(this.btnAdd)).ToolTip = "添加";
            ((System.Windows.Forms.Control)(this.btnAdd)).Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDel
            // 
            this.btnDel.Image = ((System.Drawing.Image)(resources.GetObject("btnDel.Image")));
            this.btnDel.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            ((System.Windows.Forms.Control)(this.btnDel)).Location = new System.Drawing.Point(8, 89);
            ((System.Windows.Forms.Control)(this.btnDel)).Name = "btnDel";
            ((System.Windows.Forms.Control)(this.btnDel)).Size = new System.Drawing.Size(26, 26);
            ((System.Windows.Forms.Control)(this.btnDel)).TabIndex = 0;
            ((DevExpress.XtraEditors.BaseControl)(this.btnDel)).ToolTip = "删除";
            ((System.Windows.Forms.Control)(this.btnDel)).Click += new System.EventHandler(this.btnDel_Click);
            // 
            // grid
            // 
            ((System.Windows.Forms.Control)(this.grid)).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)(this.grid)).Location = new System.Drawing.Point(0, 0);
            this.grid.MainView = this.View;
            ((System.Windows.Forms.Control)(this.grid)).Name = "grid";
            this.grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemButtonEdit2});
            ((System.Windows.Forms.Control)(this.grid)).Size = new System.Drawing.Size(440, 236);
            ((System.Windows.Forms.Control)(this.grid)).TabIndex = 10;
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.View});
            // 
            // View
            // 
            this.View.GridControl = this.grid;
            this.View.Name = "View";
            this.View.OptionsCustomization.AllowColumnMoving = false;
            this.View.OptionsCustomization.AllowFilter = false;
            this.View.OptionsCustomization.AllowGroup = false;
            this.View.OptionsCustomization.AllowSort = false;
            this.View.OptionsView.ShowGroupPanel = false;
            this.View.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.View_CellValueChanging);
            // 
            // repositoryItemButtonEdit2
            // 
            this.repositoryItemButtonEdit2.AutoHeight = false;
            this.repositoryItemButtonEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit2.Name = "repositoryItemButtonEdit2";
            // 
            // GridForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(482, 266);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.panelControl1);
            this.Name = "YearSet";
            this.Text = "港口名称库";
            this.Controls.SetChildIndex(this.bas, 0);
            this.Controls.SetChildIndex(this.panelControl1, 0);
            this.Controls.SetChildIndex(this.grid, 0);
            ((System.ComponentModel.ISupportInitialize)(this.bas)).EndInit();
            ((System.Windows.Forms.Control)(this.bas)).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            ((System.Windows.Forms.Control)(this.panelControl1)).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        public string GetTitle()
        {
            return resc.Serialize();
        }

        public void SetTitle(string value)
        {
            pro_Name = value;
            resc.ClearPairs();
            resc.Deserialize(value);
            grid.DataSource = new global::App.Index.GridDataSource(resc);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            resc.AddPair(UiText.BQ(), UiText.BQ());
            View.RefreshData();
        }

        private void View_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if (e.RowHandle != int.MinValue)
            {
                int get = View.GetDataSourceRowIndex(e.RowHandle);
                string text = (string)e.Value;
                switch ((PairTable.ColumnKind)e.Column.AbsoluteIndex)
                {
                    case PairTable.ColumnKind.Name:
                        resc[get].Name = text;
                        break;
                    case PairTable.ColumnKind.Value:
                        resc[get].Value = text;
                        break;
                }
            }
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            if (View.FocusedRowHandle != int.MinValue)
            {
                int get = View.GetDataSourceRowIndex(View.FocusedRowHandle);
                DialogResult dia = XtraMessageBox.Show("确定删除吗？", this.Text, MessageBoxButtons.OKCancel);
                if (dia == DialogResult.OK)
                {
                    resc.RemovePairAt(get);
                    View.RefreshData();
                }
            }
        }
    }
}
