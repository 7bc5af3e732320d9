/*
 * Dialog that collects a MySQL server, credentials, port and database, and turns them into a
 * connection string with MySqlConnectionStringBuilder. The OK handler, attached to the inherited
 * bar control, accepts only when server and database are filled in and a test open succeeds. The
 * Test Connection button runs the same open on its own. Pressing the database box's button
 * connects, runs the R.MySql_GetDBName query and lists the names it returns. Failures are reported
 * in message boxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime;
using DevExpress.XtraEditors;
using System.Data.Common;
using MySql.Data.MySqlClient;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using Matching;
using App.Data;
namespace App.Index
{
    public class ConnectionForm : BaseDialog
	{
        public ConnectionForm()
        {
            InitializeComponent();
            ((Control)serverTextEdit).Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Property blocks are wrapped in BeginInit/EndInit, and layout stays suspended until every
        /// control has been added and ordered.
        /// </summary>
        private void InitializeComponent()
        {
            this.serverTextEdit = new TextEdit();
            this.serverLabel = new LabelControl();
            this.passwordTextEdit = new TextEdit();
            this.userTextEdit = new TextEdit();
            this.passwordLabel = new LabelControl();
            this.userLabel = new LabelControl();
            this.testConnectionButton = new SimpleButton();
            this.databaseComboBox = new ComboBoxEdit();
            this.databaseLabel = new LabelControl();
            this.portTextEdit = new TextEdit();
            this.portLabel = new LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.bas)).BeginInit();
            ((Control)(this.bas)).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serverTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.portTextEdit.Properties)).BeginInit();
            base.SuspendLayout();
            ((Control)(this.baq)).Location = new System.Drawing.Point(-95, 4);
            ((Control)(this.baq)).TabStop = false;
            ((Control)(this.bar)).TabIndex = 105;
            ((Control)(this.bar)).TabStop = false;
            ((Control)(this.bar)).Click += new System.EventHandler(okButton_Click);
            ((Control)(this.bas)).Location = new System.Drawing.Point(0, 255);
            ((Control)(this.bas)).Size = new System.Drawing.Size(258, 36);
            ((Control)(this.serverTextEdit)).Location = new System.Drawing.Point(12, 29);
            ((Control)(this.serverTextEdit)).Name = "textEditServer";
            ((Control)(this.serverTextEdit)).Size = new System.Drawing.Size(235, 20);
            ((Control)(this.serverTextEdit)).TabIndex = 0;
            ((Control)(this.serverLabel)).Location = new System.Drawing.Point(12, 10);
            ((Control)(this.serverLabel)).Name = "labelControl1";
            ((Control)(this.serverLabel)).Size = new System.Drawing.Size(65, 13);
            ((Control)(this.serverLabel)).TabIndex = 100;
            ((Control)(this.serverLabel)).Text = "Server";
            ((Control)(this.passwordTextEdit)).Location = new System.Drawing.Point(79, 89);
            ((Control)(this.passwordTextEdit)).Name = "textEditPassword";
            this.passwordTextEdit.Properties.PasswordChar = '*';
            ((Control)(this.passwordTextEdit)).Size = new System.Drawing.Size(168, 20);
            ((Control)(this.passwordTextEdit)).TabIndex = 2;
            ((Control)(this.userTextEdit)).Location = new System.Drawing.Point(79, 59);
            ((Control)(this.userTextEdit)).Name = "textEditUser";
            ((Control)(this.userTextEdit)).Size = new System.Drawing.Size(168, 20);
            ((Control)(this.userTextEdit)).TabIndex = 1;
            ((Control)(this.passwordLabel)).Location = new System.Drawing.Point(12, 93);
            ((Control)(this.passwordLabel)).Name = "labelControl4";
            ((Control)(this.passwordLabel)).Size = new System.Drawing.Size(50, 13);
            ((Control)(this.passwordLabel)).TabIndex = 101;
            ((Control)(this.passwordLabel)).Text = "Password";
            ((Control)(this.userLabel)).Location = new System.Drawing.Point(12, 63);
            ((Control)(this.userLabel)).Name = "labelControl3";
            ((Control)(this.userLabel)).Size = new System.Drawing.Size(55, 13);
            ((Control)(this.userLabel)).TabIndex = 102;
            ((Control)(this.userLabel)).Text = "User name";
            ((BaseButton)(this.testConnectionButton)).ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            ((Control)(this.testConnectionButton)).Location = new System.Drawing.Point(9, 173);
            ((Control)(this.testConnectionButton)).Name = "buttonEditTestConnection";
            ((Control)(this.testConnectionButton)).Size = new System.Drawing.Size(131, 23);
            ((Control)(this.testConnectionButton)).TabIndex = 3;
            ((Control)(this.testConnectionButton)).Text = "Test Connection";
            ((Control)(this.testConnectionButton)).Click += new System.EventHandler(testConnectionButton_Click);
            ((Control)(this.databaseComboBox)).Location = new System.Drawing.Point(12, 228);
            ((Control)(this.databaseComboBox)).Name = "comboBoxEditDataBase";
            ((ButtonEdit)(this.databaseComboBox)).Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)(-5)) });
            ((Control)(this.databaseComboBox)).Size = new System.Drawing.Size(235, 20);
            ((Control)(this.databaseComboBox)).TabIndex = 4;
            ((ButtonEdit)(this.databaseComboBox)).ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(databaseComboBox_ButtonPressed);
            ((Control)(this.databaseLabel)).Location = new System.Drawing.Point(12, 209);
            ((Control)(this.databaseLabel)).Name = "labelControl2";
            ((Control)(this.databaseLabel)).Size = new System.Drawing.Size(50, 13);
            ((Control)(this.databaseLabel)).TabIndex = 103;
            ((Control)(this.databaseLabel)).Text = "Database";
            ((Control)(this.portTextEdit)).Location = new System.Drawing.Point(186, 119);
            ((Control)(this.portTextEdit)).Name = "textEditPort";
            ((TextEdit)(this.portTextEdit)).Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            ((Control)(this.portTextEdit)).Size = new System.Drawing.Size(61, 20);
            ((Control)(this.portTextEdit)).TabIndex = 105;
            ((Control)(this.portLabel)).Location = new System.Drawing.Point(12, 123);
            ((Control)(this.portLabel)).Name = "labelControl5";
            ((Control)(this.portLabel)).Size = new System.Drawing.Size(157, 13);
            ((Control)(this.portLabel)).TabIndex = 101;
            ((Control)(this.portLabel)).Text = "Port(Default 3306)";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(258, 291);
            base.Controls.Add((Control)(this.portTextEdit));
            base.Controls.Add((Control)(this.passwordTextEdit));
            base.Controls.Add((Control)(this.databaseComboBox));
            base.Controls.Add((Control)(this.userTextEdit));
            base.Controls.Add((Control)(this.testConnectionButton));
            base.Controls.Add((Control)(this.portLabel));
            base.Controls.Add((Control)(this.passwordLabel));
            base.Controls.Add((Control)(this.userLabel));
            base.Controls.Add((Control)(this.databaseLabel));
            base.Controls.Add((Control)(this.serverLabel));
            base.Controls.Add((Control)(this.serverTextEdit));
            base.Name = "DataMatch";
            base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DataMatch";
            base.Controls.SetChildIndex((Control)(this.bas), 0);
            base.Controls.SetChildIndex((Control)(this.serverTextEdit), 0);
            base.Controls.SetChildIndex((Control)(this.serverLabel), 0);
            base.Controls.SetChildIndex((Control)(this.databaseLabel), 0);
            base.Controls.SetChildIndex((Control)(this.userLabel), 0);
            base.Controls.SetChildIndex((Control)(this.passwordLabel), 0);
            base.Controls.SetChildIndex((Control)(this.portLabel), 0);
            base.Controls.SetChildIndex((Control)(this.testConnectionButton), 0);
            base.Controls.SetChildIndex((Control)(this.userTextEdit), 0);
            base.Controls.SetChildIndex((Control)(this.databaseComboBox), 0);
            base.Controls.SetChildIndex((Control)(this.passwordTextEdit), 0);
            base.Controls.SetChildIndex((Control)(this.portTextEdit), 0);
            ((System.ComponentModel.ISupportInitialize)(this.bas)).EndInit();
            ((Control)(this.bas)).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.serverTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.databaseComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.portTextEdit.Properties)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public string Server()
        {
            string text = string.Empty;
            if (((BaseEdit)serverTextEdit).EditValue != null)
            {
                text = ((string)((BaseEdit)serverTextEdit).EditValue).Trim();
            }
            return text;
        }

        /// <summary>
        /// Returns a value only while an item is selected in the list; text typed without a
        /// selection yields an empty string.
        /// </summary>
        public string Database()
        {
            string selectedText = string.Empty;
            if (databaseComboBox.SelectedItem != null)
            {
                selectedText = ((string)((BaseEdit)databaseComboBox).EditValue).Trim();
            }
            return selectedText;
        }

        public string UserId()
        {
            return ((Control)userTextEdit).Text;
        }

        public string Password()
        {
            return ((Control)passwordTextEdit).Text;
        }

        /// <summary>
        /// uint.MaxValue means no port was entered, so the builder's default is kept. Non-empty
        /// text that fails to parse yields 0, because TryParse writes 0 on failure.
        /// </summary>
        public uint Port()
        {
            uint port = uint.MaxValue;
            string txt = ((Control)portTextEdit).Text.Trim();
            if (!string.IsNullOrEmpty(txt))
            {
                uint.TryParse(txt, out port);
            }
            return port;
        }

        public string BuildConnectionString()
        {
            var cb = new MySqlConnectionStringBuilder();
            cb.Server = this.Server();
            cb.Database = this.Database();
            cb.PersistSecurityInfo = true;
            cb.UserID = this.UserId();
            cb.Password = this.Password();
            if (this.Port() != uint.MaxValue)
                cb.Port = this.Port();
            return cb.ToString();
        }

        private bool ValidateServer()
        {
            bool success = true;
            if (this.Server() == string.Empty)
            {
                success = false;
                DevExpress.XtraEditors.XtraMessageBox.Show(R._Server__cannot_be_blank_);
            }
            return success;
        }

        private bool ValidateDatabase()
        {
            bool success = true;
            if (this.Database() == string.Empty)
            {
                success = false;
                DevExpress.XtraEditors.XtraMessageBox.Show(R._Database__cannot_be_blank_);
            }
            return success;
        }

        private void testConnectionButton_Click(object sender, EventArgs e)
        {
            if (TestMySqlServerConnectivity())
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(R.Connection_established_successfully);
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Reset to None first, so the dialog stays open unless every check passes. The &&
            // chain stops at the first failed check, so only one message is shown.
            base.DialogResult = System.Windows.Forms.DialogResult.None;
            if (ValidateServer() && ValidateDatabase() && TestMySqlServerConnectivity())
            {
                base.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        private void databaseComboBox_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            this.Get_MySqlServerDBName();
        }

        private bool TestMySqlServerConnectivity()
        {
            bool success = false;
            // Only the server is checked here, so the Test button and the database list can
            // connect before any database is chosen.
            if (ValidateServer())
            {
                MySqlConnection conn = new MySqlConnection(this.BuildConnectionString());
                try
                {
                    ((DbConnection)(conn)).Open();
                    ((DbConnection)(conn)).Close();
                    success = true;
                }
                catch (Exception ex)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show("CheckMySQLServerConnection Failed.." + ex.Message);
                }
            }
            return success;
        }

        private void Get_MySqlServerDBName()
        {
            if (this.TestMySqlServerConnectivity())
            {
                IMapperDataSource oSql = new MySqlDataSource(this.BuildConnectionString());
                string sSql = R.MySql_GetDBName;
                // Each row's first column is appended to the list items, and this happens on every
                // press.
                oSql.ExecuteReader(sSql, true);
                while(oSql.Read())
                {
                    databaseComboBox.Properties.Items.Add(oSql.Value(0));
                }
                databaseComboBox.ShowPopup();
            }
        }
		
        private System.ComponentModel.IContainer components;
        private TextEdit serverTextEdit;
        private LabelControl serverLabel;
        private TextEdit passwordTextEdit;
        private TextEdit userTextEdit;
        private LabelControl userLabel;
        private LabelControl passwordLabel;
        private SimpleButton testConnectionButton;
        private ComboBoxEdit databaseComboBox;
        private LabelControl databaseLabel;
        private TextEdit portTextEdit;
        private LabelControl portLabel;
	}
}
