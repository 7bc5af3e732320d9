/*
 * A DevExpress/WinForms panel that assembles a rule string in ResultBox from a group of seven
 * radio buttons, a start-number spinner and a prefix box. Checking a radio, changing the spinner
 * or typing a prefix rewrites ResultBox. The spinner and prefix handlers also check their own
 * radio, which fires Rule_CheckedChanged. "Probar" passes the current ResultBox text to the owning
 * EditorHost, and "Cancelar" calls the host with false. ResultBox is public and editable, so the
 * submitted text may differ from what the radios produced.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using App.Index;

namespace Dialogs
{
    /// <summary>
    /// Panel de configuración de reglas para generar codigos aleatorios
    /// </summary>
    public class PatternEditor : UserControl
    {
        private LabelControl resultLabel;
        /// <summary>
        /// Cuadro de texto donde aparece la regla que se construye a partir de las opciones seleccionadas
        /// </summary>
        public TextEdit ResultBox;
        private GroupControl rulesGroup;
        private RadioButton dateRadio;
        private RadioButton prefixRandomRadio;
        private RadioButton sequentialRadio;
        private RadioButton prefixRadio;
        private RadioButton startRadio;
        private SpinEdit startSpin;
        private TextEdit prefixBox;
        private RadioButton randomRadio;
        private RadioButton binaryRadio;
        private System.ComponentModel.IContainer components;
        private SimpleButton testButton;
        private SimpleButton cancelButton;
        private ToolTip toolTip;
        /// <summary>
        /// Set in the constructor and used only by the Probar and Cancelar click handlers.
        /// </summary>
        private EditorHost host;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="m">Formulario propietario del panel de configuración.</param>
        public PatternEditor(EditorHost m)
        {
            InitializeComponent();
            host = m;
        }

        /// <summary>
        /// Liberar recursos que estén en uso
        /// </summary>
        /// <param name="disposing">True si desea liberar recursos administrados</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the ToolTip, so disposing it releases the tooltip along with the
            // panel.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Método que crea o inicializa los controles del panel
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            resultLabel = new LabelControl();
            testButton = new SimpleButton();
            ResultBox = new TextEdit();
            rulesGroup = new GroupControl();
            this.binaryRadio = new System.Windows.Forms.RadioButton();
            this.randomRadio = new System.Windows.Forms.RadioButton();
            prefixBox = new TextEdit();
            dateRadio = new System.Windows.Forms.RadioButton();
            prefixRandomRadio = new System.Windows.Forms.RadioButton();
            sequentialRadio = new System.Windows.Forms.RadioButton();
            prefixRadio = new System.Windows.Forms.RadioButton();
            startRadio = new System.Windows.Forms.RadioButton();
            startSpin = new SpinEdit();
            cancelButton = new SimpleButton();
            toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(ResultBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rulesGroup)).BeginInit();
            rulesGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(prefixBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(startSpin.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // resultLabel
            // 
            resultLabel.Appearance.Options.UseTextOptions = true;
            resultLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resultLabel.Location = new System.Drawing.Point(7, 9);
            resultLabel.Name = "resultLabel";
            resultLabel.Size = new System.Drawing.Size(101, 13);
            resultLabel.TabIndex = 18;
            resultLabel.Text = "Resultado de codificación";
            // 
            // testButton
            // 
            testButton.Location = new System.Drawing.Point(400, 5);
            testButton.Name = "testButton";
            testButton.Size = new System.Drawing.Size(75, 23);
            testButton.TabIndex = 16;
            testButton.Text = "Probar";
            toolTip.SetToolTip(testButton, "Prueba la codificación de un registro");
            testButton.Click += new System.EventHandler(this.TestButton_Click);
            // 
            // ResultBox
            // 
            ResultBox.EditValue = "@D(1)";
            ResultBox.Location = new System.Drawing.Point(114, 5);
            ResultBox.Name = "ResultBox";
            ResultBox.Size = new System.Drawing.Size(273, 20);
            ResultBox.TabIndex = 15;
            // 
            // rulesGroup
            // 
            rulesGroup.Controls.Add(this.binaryRadio);
            rulesGroup.Controls.Add(this.randomRadio);
            rulesGroup.Controls.Add(prefixBox);
            rulesGroup.Controls.Add(dateRadio);
            rulesGroup.Controls.Add(prefixRandomRadio);
            rulesGroup.Controls.Add(sequentialRadio);
            rulesGroup.Controls.Add(prefixRadio);
            rulesGroup.Controls.Add(startRadio);
            rulesGroup.Controls.Add(startSpin);
            rulesGroup.Location = new System.Drawing.Point(116, 59);
            rulesGroup.Name = "rulesGroup";
            rulesGroup.Size = new System.Drawing.Size(280, 216);
            rulesGroup.TabIndex = 19;
            rulesGroup.Text = "Reglas de codificación:";
            // 
            // binaryRadio
            // 
            this.binaryRadio.Location = new System.Drawing.Point(16, 176);
            this.binaryRadio.Name = "binaryRadio";
            this.binaryRadio.Size = new System.Drawing.Size(151, 24);
            this.binaryRadio.TabIndex = 7;
            this.binaryRadio.Text = "Código aleatorio binario";
            toolTip.SetToolTip(this.binaryRadio, "Codificación aleatoria de 1 carácter, los valores posibles sólo son 1 y 0");
            this.binaryRadio.CheckedChanged += new System.EventHandler(this.Rule_CheckedChanged);
            // 
            // randomRadio
            // 
            this.randomRadio.Location = new System.Drawing.Point(16, 152);
            this.randomRadio.Name = "randomRadio";
            this.randomRadio.Size = new System.Drawing.Size(150, 24);
            this.randomRadio.TabIndex = 6;
            this.randomRadio.Text = "Código aleatorio";
            toolTip.SetToolTip(this.randomRadio, "Codificación aleatoria numérica de 6 caracteres con ceros a la izuierda");
            this.randomRadio.CheckedChanged += new System.EventHandler(this.Rule_CheckedChanged);
            // 
            // prefixBox
            // 
            prefixBox.EditValue = "PP";
            prefixBox.Location = new System.Drawing.Point(161, 59);
            prefixBox.Name = "prefixBox";
            prefixBox.Size = new System.Drawing.Size(64, 20);
            prefixBox.TabIndex = 5;
            toolTip.SetToolTip(prefixBox, "Código que aparecerá de prefijo");
            prefixBox.TextChanged += new System.EventHandler(this.PrefixBox_TextChanged);
            // 
            // dateRadio
            // 
            dateRadio.Location = new System.Drawing.Point(16, 128);
            dateRadio.Name = "dateRadio";
            dateRadio.Size = new System.Drawing.Size(159, 24);
            dateRadio.TabIndex = 4;
            dateRadio.Text = "Código aleatorio de fecha";
            toolTip.SetToolTip(dateRadio, "Codificación aleatoria de la forma AAAA-MM-DD");
            dateRadio.CheckedChanged += new System.EventHandler(this.Rule_CheckedChanged);
            // 
            // prefixRandomRadio
            // 
            prefixRandomRadio.Location = new System.Drawing.Point(16, 104);
            prefixRandomRadio.Name = "prefixRandomRadio";
            prefixRandomRadio.Size = new System.Drawing.Size(148, 24);
            prefixRandomRadio.TabIndex = 3;
            prefixRandomRadio.Text = "Código+Prefijo aleatorio";
            toolTip.SetToolTip(prefixRandomRadio, "Codificación aleatoria numérica de 6 caracteres con ceros a la izuierda" +
                    " y el prefijo que se indique en el cuadro de texto");
            prefixRandomRadio.CheckedChanged += new System.EventHandler(this.Rule_CheckedChanged);
            // 
            // sequentialRadio
            // 
            sequentialRadio.Location = new System.Drawing.Point(16, 80);
            sequentialRadio.Name = "sequentialRadio";
            sequentialRadio.Size = new System.Drawing.Size(128, 24);
            sequentialRadio.TabIndex = 2;
            sequentialRadio.Text = "Código secuencial";
            toolTip.SetToolTip(sequentialRadio, "Codificación secuencial numérica con ceros a la izuierda, el comienzo se indica" +
                    " en el cuadro de texto");
            sequentialRadio.CheckedChanged += new System.EventHandler(this.Rule_CheckedChanged);
            // 
            // prefixRadio
            // 
            prefixRadio.Location = new System.Drawing.Point(16, 56);
            prefixRadio.Name = "prefixRadio";
            prefixRadio.Size = new System.Drawing.Size(138, 24);
            prefixRadio.TabIndex = 1;
            prefixRadio.Text = UiText.aLA();
            toolTip.SetToolTip(prefixRadio, UiText.aLa());
            prefixRadio.CheckedChanged += new System.EventHandler(this.Rule_CheckedChanged);
            // 
            // startRadio
            // 
            startRadio.Location = new System.Drawing.Point(16, 32);
            startRadio.Name = "startRadio";
            startRadio.Size = new System.Drawing.Size(134, 24);
            startRadio.TabIndex = 0;
            startRadio.Text = UiText.aLb();
            toolTip.SetToolTip(startRadio, UiText.aLC());
            startRadio.CheckedChanged += new System.EventHandler(this.Rule_CheckedChanged);
            // 
            // startSpin
            // 
            startSpin.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            startSpin.Location = new System.Drawing.Point(161, 35);
            startSpin.Name = "startSpin";
            startSpin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            startSpin.Properties.IsFloatValue = false;
            startSpin.Properties.Mask.EditMask = "n0";
            startSpin.Properties.MaxValue = new decimal(new int[] {
            999,
            0,
            0,
            0});
            startSpin.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            startSpin.Size = new System.Drawing.Size(64, 20);
            startSpin.TabIndex = 4;
            toolTip.SetToolTip(startSpin, "Código de inicio para códigos secuenciales");
            startSpin.ValueChanged += new System.EventHandler(this.StartSpin_ValueChanged);
            // 
            // cancelButton
            // 
            cancelButton.Location = new System.Drawing.Point(480, 4);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 20;
            cancelButton.Text = "Cancelar";
            toolTip.SetToolTip(cancelButton, "Cancela la definición de la regla");
            cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // PatternEditor
            // 
            this.Controls.Add(cancelButton);
            this.Controls.Add(rulesGroup);
            this.Controls.Add(resultLabel);
            this.Controls.Add(testButton);
            this.Controls.Add(ResultBox);
            this.Name = "Reglas de codificación:";
            this.Size = new System.Drawing.Size(570, 315);
            ((System.ComponentModel.ISupportInitialize)(ResultBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rulesGroup)).EndInit();
            rulesGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(prefixBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(startSpin.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Evento llamado cuando cambia el estado de seleccionado de alguna regla.
        /// </summary>
        /// <param name="sender">RadioButton que cambio de estado</param>
        /// <param name="e">Argumentos del evento</param>
        private void Rule_CheckedChanged(Object sender, EventArgs e)
        {
            // The cast holds because only the seven rule radios are wired to this handler.
            RadioButton R = (RadioButton)sender;
            // The radios share rulesGroup, so each change fires twice: once for the radio being
            // unchecked and once for the one being checked. Returning on the unchecked call leaves
            // the newly checked radio as the only writer.
            if (R.Checked == false) return;
            // The map is rebuilt on every call and keyed by each control's Name, so renaming a
            // control in the designer makes its lookup miss. A duplicated Name would make Add
            // throw.
            Dictionary<string, byte> Dg = new Dictionary<string, byte>();
            Dg.Add(startRadio.Name, 0);
            Dg.Add(prefixRadio.Name, 1);
            Dg.Add(sequentialRadio.Name, 2);
            Dg.Add(prefixRandomRadio.Name, 3);
            Dg.Add(dateRadio.Name, 4);
            Dg.Add(randomRadio.Name, 5);
            Dg.Add(binaryRadio.Name, 6);
            string regla = "@D(1)";
            byte M;
            string P= R.Name;
            // When the name is not found, regla keeps its initial "@D(1)".
            if(P!=null&&Dg.TryGetValue(P, out M))
            switch (M)
                {
                    case 0 :
                        // The spinner value is appended straight after the digit 1, so a start of
                        // 25 gives "@D(125)" and the default of 1 gives "@D(11)". The spinner only
                        // allows 1 to 999.
                        regla = "@D(1" + startSpin.Value.ToString() + ")";
                        break;
                    case 1 :
                        // The prefix is appended after 4, so "PP" gives "@D(4PP)" and an empty box
                        // gives "@D(4)".
                        regla = "@D(4" + prefixBox.Text + ")";
                        break;
                    case 2 :
                        regla = "@D(3)";
                        break;
                    case 3 :
                        // This rule comes from UiText rather than a literal, unlike the other
                        // cases.
                        regla = UiText.aLe();
                        break;
                    case 4 :
                        regla = "@D(5)";
                        break;
                    case 5 :
                        regla = "@D(2)";
                        break;
                    case 6 :
                        regla = "@D(6)";
                        break;
                    // Unreachable while the map holds only the values 0 to 6.
                    default:
                        regla = "@D(1)";
                        break;
                }
            // Any text typed into ResultBox by hand is overwritten here.
            ResultBox.Text = regla;
        }

        /// <summary>
        /// Evento que se produce al cambiar los valores del cuadro de inicio de código secuencial
        /// </summary>
        /// <param name="sender">Objeto que envía</param>
        /// <param name="e">Argumentos adicionales del evento</param>
        private void StartSpin_ValueChanged(Object sender, EventArgs e)
        {
            // If startRadio was not already checked, this fires Rule_CheckedChanged, which writes
            // the same string that the next line writes again.
            startRadio.Checked = true;
           ResultBox.Text = "@D(1" + startSpin.Value.ToString() + ")";
        }

        /// <summary>
        /// Evento que se produce al cambiar los valores del prefijo de código único
        /// </summary>
        /// <param name="sender">Objeto que envía</param>
        /// <param name="e">Argumentos adicionales del evento</param>
        private void PrefixBox_TextChanged(Object sender, EventArgs e)
        {
            // Same pattern as the spinner handler: the radio is checked first, then the "@D(4…)"
            // rule is rebuilt from the current prefix text.
            prefixRadio.Checked = true;
            ResultBox.Text = "@D(4"+prefixBox.Text+ ")";
        }

        /// <summary>
        ///  Función auxiliar que envía la regla construida al formulario propietario
        /// </summary>
        private void SubmitRule()
        {
            // Sends whatever ResultBox holds at click time, including manual edits, together with
            // 0.
            host.a(ResultBox.Text, 0);
        }

        /// <summary>
        /// Evento llamado cuando se presiona el botón Probar.
        /// </summary>
        /// <param name="sender">Objeto que envía</param>
        /// <param name="e">Argumentos adicionales del evento</param>
        private void TestButton_Click(object sender, EventArgs e)
        {
            SubmitRule();
        }

        /// <summary>
        /// Evento llamado cuando se preisona el botón cancelar.
        /// </summary>
        /// <param name="sender">Objeto que envía</param>
        /// <param name="e">Argumentos adicionales del evento</param>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            // ResultBox is left unchanged on cancel.
            host.A(false);
        }
    }
}
