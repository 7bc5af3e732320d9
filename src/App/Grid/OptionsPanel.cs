/*
 * Lets the user edit the matching settings in a ProjectDocument's catalog: one direction or one
 * extraction choice, one of three algorithm choices, and which data sources take part. SetModel
 * builds one check box per source, then pushes the stored values into the radio groups. After
 * that, each handler writes UI changes straight back into the catalog. The direction and
 * extraction groups exclude each other, so picking in one clears the other to no selection.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using App.Core;
using ColumnMapping;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Matching;
using I = ColumnMapping.MappingCatalog;
#endregion

namespace App.Grid
{
    public class OptionsPanel : XtraUserControl
    {
        private IContainer components;
        private GroupControl mainGroup;
        private GroupControl algorithmGroup;
        private RadioGroup algorithmRadio;
        private GroupControl sourcesGroup;
        private XtraScrollableControl sourcesScroll;
        private PanelControl modePanel;
        private GroupControl extractGroup;
        private RadioGroup extractRadio;
        private GroupControl directionGroup;
        private RadioGroup directionRadio;
        /// <summary>
        /// One check box per data source, in the same order as the catalog's ele array; a box's
        /// position here equals its TabIndex and its slot in ele.
        /// </summary>
        private List<CheckEdit> sourceChecks = new List<CheckEdit>();
        private ProjectDocument model;

        public OptionsPanel()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Direction and extraction radio groups share Mode_SelectedIndexChanged, which tells them
        /// apart by sender; source check boxes are added later, at run time.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainGroup = new DevExpress.XtraEditors.GroupControl();
            this.algorithmGroup = new DevExpress.XtraEditors.GroupControl();
            this.algorithmRadio = new DevExpress.XtraEditors.RadioGroup();
            this.sourcesGroup = new DevExpress.XtraEditors.GroupControl();
            this.sourcesScroll = new DevExpress.XtraEditors.XtraScrollableControl();
            this.modePanel = new DevExpress.XtraEditors.PanelControl();
            this.extractGroup = new DevExpress.XtraEditors.GroupControl();
            this.extractRadio = new DevExpress.XtraEditors.RadioGroup();
            this.directionGroup = new DevExpress.XtraEditors.GroupControl();
            this.directionRadio = new DevExpress.XtraEditors.RadioGroup();
            ((System.ComponentModel.ISupportInitialize)(this.mainGroup)).BeginInit();
            this.mainGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.algorithmGroup)).BeginInit();
            this.algorithmGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.algorithmRadio.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sourcesGroup)).BeginInit();
            this.sourcesGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.modePanel)).BeginInit();
            this.modePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.extractGroup)).BeginInit();
            this.extractGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.extractRadio.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.directionGroup)).BeginInit();
            this.directionGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.directionRadio.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // mainGroup
            // 
            this.mainGroup.Controls.Add(this.algorithmGroup);
            this.mainGroup.Controls.Add(this.sourcesGroup);
            this.mainGroup.Controls.Add(this.modePanel);
            this.mainGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainGroup.Location = new System.Drawing.Point(0, 0);
            this.mainGroup.Name = "mainGroup";
            this.mainGroup.Size = new System.Drawing.Size(828, 180);
            this.mainGroup.TabIndex = 2;
            this.mainGroup.Text = "匹配模式";
            // 
            // algorithmGroup
            // 
            this.algorithmGroup.Controls.Add(this.algorithmRadio);
            this.algorithmGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.algorithmGroup.Location = new System.Drawing.Point(653, 21);
            this.algorithmGroup.Name = "algorithmGroup";
            this.algorithmGroup.Size = new System.Drawing.Size(172, 157);
            this.algorithmGroup.TabIndex = 5;
            this.algorithmGroup.Text = "算法细节";
            // 
            // algorithmRadio
            // 
            this.algorithmRadio.Dock = System.Windows.Forms.DockStyle.Fill;
            this.algorithmRadio.Location = new System.Drawing.Point(2, 21);
            this.algorithmRadio.Name = "algorithmRadio";
            this.algorithmRadio.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "按编辑距离算法"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, UiText.EZ()),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, UiText.Ez())});
            this.algorithmRadio.Size = new System.Drawing.Size(168, 134);
            this.algorithmRadio.TabIndex = 1;
            this.algorithmRadio.SelectedIndexChanged += new System.EventHandler(this.Algorithm_SelectedIndexChanged);
            // 
            // sourcesGroup
            // 
            this.sourcesGroup.Controls.Add(this.sourcesScroll);
            this.sourcesGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.sourcesGroup.Location = new System.Drawing.Point(431, 21);
            this.sourcesGroup.Name = "sourcesGroup";
            this.sourcesGroup.Size = new System.Drawing.Size(222, 157);
            this.sourcesGroup.TabIndex = 3;
            this.sourcesGroup.Text = "匹配文件";
            // 
            // sourcesScroll
            // 
            this.sourcesScroll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sourcesScroll.Location = new System.Drawing.Point(2, 21);
            this.sourcesScroll.Name = "sourcesScroll";
            this.sourcesScroll.Size = new System.Drawing.Size(218, 134);
            this.sourcesScroll.TabIndex = 2;
            // 
            // modePanel
            // 
            this.modePanel.Controls.Add(this.extractGroup);
            this.modePanel.Controls.Add(this.directionGroup);
            this.modePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.modePanel.Location = new System.Drawing.Point(2, 21);
            this.modePanel.Name = "modePanel";
            this.modePanel.Size = new System.Drawing.Size(429, 157);
            this.modePanel.TabIndex = 4;
            // 
            // extractGroup
            // 
            this.extractGroup.Controls.Add(this.extractRadio);
            this.extractGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extractGroup.Location = new System.Drawing.Point(2, 86);
            this.extractGroup.Name = "extractGroup";
            this.extractGroup.Size = new System.Drawing.Size(425, 69);
            this.extractGroup.TabIndex = 2;
            this.extractGroup.Text = "数据提取类型";
            // 
            // extractRadio
            // 
            this.extractRadio.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extractRadio.Location = new System.Drawing.Point(2, 21);
            this.extractRadio.Name = "extractRadio";
            this.extractRadio.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "按单元格"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "按列")});
            this.extractRadio.Size = new System.Drawing.Size(421, 46);
            this.extractRadio.TabIndex = 0;
            this.extractRadio.SelectedIndexChanged += new System.EventHandler(this.Mode_SelectedIndexChanged);
            // 
            // directionGroup
            // 
            this.directionGroup.Controls.Add(this.directionRadio);
            this.directionGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.directionGroup.Location = new System.Drawing.Point(2, 2);
            this.directionGroup.Name = "directionGroup";
            this.directionGroup.Size = new System.Drawing.Size(425, 84);
            this.directionGroup.TabIndex = 1;
            this.directionGroup.Text = "匹配模式";
            // 
            // directionRadio
            // 
            this.directionRadio.Dock = System.Windows.Forms.DockStyle.Fill;
            this.directionRadio.Location = new System.Drawing.Point(2, 21);
            this.directionRadio.Name = "directionRadio";
            this.directionRadio.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "反向匹配"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "双向匹配"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "正向匹配")});
            this.directionRadio.Size = new System.Drawing.Size(421, 61);
            this.directionRadio.TabIndex = 0;
            this.directionRadio.SelectedIndexChanged += new System.EventHandler(this.Mode_SelectedIndexChanged);
            // 
            // OptionsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainGroup);
            this.Name = "OptionsPanel";
            this.Size = new System.Drawing.Size(828, 180);
            ((System.ComponentModel.ISupportInitialize)(this.mainGroup)).EndInit();
            this.mainGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.algorithmGroup)).EndInit();
            this.algorithmGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.algorithmRadio.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sourcesGroup)).EndInit();
            this.sourcesGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.modePanel)).EndInit();
            this.modePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.extractGroup)).EndInit();
            this.extractGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.extractRadio.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.directionGroup)).EndInit();
            this.directionGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.directionRadio.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        public ProjectDocument GetModel()
        {
            return model;
        }

        /// <summary>
        /// A null model only clears the reference and leaves the old check boxes in place. Boxes
        /// must be built before LoadSettings, which indexes sourceChecks by the slots of ele that
        /// BuildSourceChecks has sized to the source count.
        /// </summary>
        public void SetModel(ProjectDocument value)
        {
            model = value;
            if (GetModel() != null)
            {
                BuildSourceChecks();

                LoadSettings();
            }
        }

        private void LoadSettings()
        {
            // A stored choice sets its own group and clears the other to -1; a value matching no
            // case leaves both groups unchanged.
            switch (GetModel().Catalog().B())
            {
                case I.ChoiceKind.a:
                    extractRadio.SelectedIndex = -1;
                    directionRadio.SelectedIndex = 0;
                    break;
                case I.ChoiceKind.B:
                    extractRadio.SelectedIndex = -1;
                    directionRadio.SelectedIndex = 1;
                    break;
                case I.ChoiceKind.b:
                    extractRadio.SelectedIndex = -1;
                    directionRadio.SelectedIndex = 2;
                    break;
                case I.ChoiceKind.C:
                    directionRadio.SelectedIndex = -1;
                    extractRadio.SelectedIndex = 0;
                    break;
                case I.ChoiceKind.c:
                    directionRadio.SelectedIndex = -1;
                    extractRadio.SelectedIndex = 1;
                    break;
            }
            switch (GetModel().Catalog().a())
            {
                case I.ModeKind.A:
                    algorithmRadio.SelectedIndex = 0;
                    break;
                case I.ModeKind.a:
                    algorithmRadio.SelectedIndex = 1;
                    break;
                case I.ModeKind.B:
                    algorithmRadio.SelectedIndex = 2;
                    break;
            }
            // Any CheckedChanged raised here only writes the same value back into ele.
            for (int index = 0; index < GetModel().Catalog().ele.Length; index++)
            {
                sourceChecks[index].Checked = GetModel().Catalog().ele[index];
            }

            // The handlers are called directly so the catalog gets written even when setting
            // SelectedIndex raised no change event; the group left at -1 returns without writing,
            // so only the stored choice is written.
            Mode_SelectedIndexChanged(directionRadio, null);
            Mode_SelectedIndexChanged(extractRadio, null);
            Algorithm_SelectedIndexChanged(algorithmRadio, null);
        }

        private void BuildSourceChecks()
        {
            int index;
            CheckEdit oldCheck;

            for (index = 0; index < sourceChecks.Count; index++)
            {
                oldCheck = sourceChecks[index];
                sourcesScroll.Controls.Clear();
                oldCheck.Dispose();
            }

            sourceChecks.Clear();

            bool keepSelection = true;
            if (GetModel() != null)
            {
                // A stored selection that does not fit the current source count is replaced, and
                // every source is enabled. For example, 3 sources with an ele of length 2 give a
                // new bool[3] of all true. An equal length keeps the earlier picks.
                if (GetModel().Catalog().ele.Length != GetModel().SourceCount)
                {
                    GetModel().Catalog().ele = new bool[GetModel().SourceCount];
                    keepSelection = false;
                }

                for (int sourceIndex = 0; sourceIndex < GetModel().SourceCount; sourceIndex++)
                {
                    DataSource source = GetModel().SourceAt(sourceIndex);
                    CheckEdit check = new CheckEdit();
                    if (keepSelection == false)
                    {
                        GetModel().Catalog().ele[sourceIndex] = true;
                    }

                    sourceChecks.Add(check);
                    sourcesScroll.Controls.Add(check);
                    // Boxes are stacked 23 pixels apart, so source 2 sits at y = 15 + 2 * 23 = 61.
                    check.Location = new Point(15, 15 + sourceIndex * 23);
                    check.Name = "_dynamicCheck" + sourceIndex.ToString();
                    // Sources with empty D() text get a caption from a fixed prefix plus the
                    // index.
                    if (!string.IsNullOrEmpty(source.D()))
                    {
                        check.Properties.Caption = source.D();
                    }
                    else
                    {
                        check.Properties.Caption = "数据" + sourceIndex.ToString();
                    }

                    check.Size = new Size(111, 19);
                    // SourceCheck_CheckedChanged reads TabIndex as the ele slot, so this must stay
                    // equal to sourceIndex.
                    check.TabIndex = sourceIndex;
                    check.AutoSizeInLayoutControl = true;
                    check.CheckedChanged += SourceCheck_CheckedChanged;
                }
            }
        }

        /// <summary>
        /// Needs a model to be set. Clearing the other group to -1 can raise this handler for that
        /// group. There, -1 matches no branch and returns without touching the catalog, so the new
        /// choice is not overwritten.
        /// </summary>
        private void Mode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender == directionRadio)
            {
                if (directionRadio.SelectedIndex == 0)
                {
                    GetModel().Catalog().A(I.ChoiceKind.a);
                    extractRadio.SelectedIndex = -1;
                    return;
                }

                if (directionRadio.SelectedIndex == 1)
                {
                    GetModel().Catalog().A(I.ChoiceKind.B);
                    extractRadio.SelectedIndex = -1;
                    return;
                }

                if (directionRadio.SelectedIndex == 2)
                {
                    GetModel().Catalog().A(I.ChoiceKind.b);
                    extractRadio.SelectedIndex = -1;
                    return;
                }

                return;
            }

            if (sender == extractRadio)
            {
                if (extractRadio.SelectedIndex == 0)
                {
                    GetModel().Catalog().A(I.ChoiceKind.C);
                    directionRadio.SelectedIndex = -1;
                    return;
                }

                if (extractRadio.SelectedIndex == 1)
                {
                    GetModel().Catalog().A(I.ChoiceKind.c);
                    directionRadio.SelectedIndex = -1;
                    return;
                }

                return;
            }

            return;
        }

        /// <summary>
        /// Subscribed only in BuildSourceChecks, so sender is a CheckEdit whose TabIndex is its ele
        /// slot.
        /// </summary>
        private void SourceCheck_CheckedChanged(object sender, EventArgs e)
        {
            CheckEdit check = sender as CheckEdit;
            int index = check.TabIndex;
            GetModel().Catalog().ele[index] = check.Checked;
        }

        /// <summary>
        /// Positions 0, 1 and 2 map to ModeKind.A, a and B, matching LoadSettings; -1 writes
        /// nothing.
        /// </summary>
        private void Algorithm_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (algorithmRadio.SelectedIndex == 0)
            {
                GetModel().Catalog().A(I.ModeKind.A);
                return;
            }

            if (algorithmRadio.SelectedIndex == 1)
            {
                GetModel().Catalog().A(I.ModeKind.a);
                return;
            }

            if (algorithmRadio.SelectedIndex == 2)
            {
                GetModel().Catalog().A(I.ModeKind.B);
            }
        }
    }
}
