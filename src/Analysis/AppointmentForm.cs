/*
 * Shows an appointment's subject, start date and time, description and, for recurring patterns,
 * recurrence settings in one dialog, and writes the edits back to that appointment. The
 * appointment constructor stores the appointment and fills the editors through AssignData.
 * Choosing a radio item swaps in a matching recurrence control inside panelControlRecurrence.
 * Pressing OK runs SaveData, which copies the editor values and, for a pattern, that control's
 * settings onto the appointment.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.UI;

namespace Analysis {
	/// <summary>
	/// Form with UI which used for creating and editing appointments.
	/// </summary>	
	public class AppointmentForm : XtraForm {
		public AppointmentForm() {
			InitializeComponent();
			// Selects the first item, Daily, so the recurrence panel starts out with a daily
			// control.
			DialogRadioGroup.SelectedIndex = 0;
		}

		/// <summary>
		/// Chains to the default constructor first, so the controls exist before the appointment is
		/// read into them.
		/// </summary>
		public AppointmentForm(Appointment appointment):this() {
			this.appointment = appointment;

			// Normal appointments have no recurrence, so the recurrence group is hidden and the
			// form shrinks by its height to avoid a blank area.
			if (GetAppointment().Type == AppointmentType.Normal) {
				this.Height -= groupControlRecurrence.Height;
				groupControlRecurrence.Visible = false;
			}

			AssignData();
		}

		#region Dispose
		protected override void Dispose(bool disposing) {
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppointmentForm));
			this.labelSubject = new DevExpress.XtraEditors.LabelControl();
			this.textEditSubject = new DevExpress.XtraEditors.TextEdit();
			this.simpleButtonSave = new DevExpress.XtraEditors.SimpleButton();
			this.labelStart = new DevExpress.XtraEditors.LabelControl();
			this.dateEditDate = new DevExpress.XtraEditors.DateEdit();
			this.timeEditTime = new DevExpress.XtraEditors.TimeEdit();
			this.labelDescription = new DevExpress.XtraEditors.LabelControl();
			this.descriptionEdit = new DevExpress.XtraEditors.MemoEdit();
			this.panelControlButtons = new DevExpress.XtraEditors.PanelControl();
			this.panelControlMain = new DevExpress.XtraEditors.PanelControl();
			this.groupControlAppointment = new DevExpress.XtraEditors.GroupControl();
			this.panelControlAppointment = new DevExpress.XtraEditors.PanelControl();
			this.groupControlRecurrence = new DevExpress.XtraEditors.GroupControl();
			this.panelControlRecurrence = new DevExpress.XtraEditors.PanelControl();
			this.DialogRadioGroup = new DevExpress.XtraEditors.RadioGroup();
			((System.ComponentModel.ISupportInitialize)(this.textEditSubject.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditDate.Properties.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timeEditTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.descriptionEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControlButtons)).BeginInit();
			this.panelControlButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControlMain)).BeginInit();
			this.panelControlMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControlAppointment)).BeginInit();
			this.groupControlAppointment.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControlAppointment)).BeginInit();
			this.panelControlAppointment.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControlRecurrence)).BeginInit();
			this.groupControlRecurrence.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControlRecurrence)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DialogRadioGroup.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// labelSubject
			// 
			this.labelSubject.Location = new System.Drawing.Point(5, 10);
			this.labelSubject.Name = "labelSubject";
			this.labelSubject.Size = new System.Drawing.Size(40, 13);
			this.labelSubject.TabIndex = 0;
			this.labelSubject.Text = "Subject:";
			// 
			// textEditSubject
			// 
			this.textEditSubject.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.textEditSubject.Location = new System.Drawing.Point(68, 6);
			this.textEditSubject.Name = "textEditSubject";
			this.textEditSubject.Size = new System.Drawing.Size(470, 20);
			this.textEditSubject.TabIndex = 1;
			// 
			// simpleButtonSave
			// 
			this.simpleButtonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.simpleButtonSave.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonSave.Image")));
			this.simpleButtonSave.Location = new System.Drawing.Point(5, 6);
			this.simpleButtonSave.Name = "simpleButtonSave";
			this.simpleButtonSave.Size = new System.Drawing.Size(75, 23);
			this.simpleButtonSave.TabIndex = 2;
			this.simpleButtonSave.Text = "OK";
			this.simpleButtonSave.Click += new System.EventHandler(this.OnSave);
			// 
			// labelStart
			// 
			this.labelStart.Location = new System.Drawing.Point(4, 35);
			this.labelStart.Name = "labelStart";
			this.labelStart.Size = new System.Drawing.Size(51, 13);
			this.labelStart.TabIndex = 0;
			this.labelStart.Text = "Start Time:";
			// 
			// dateEditDate
			// 
			this.dateEditDate.EditValue = null;
			this.dateEditDate.Location = new System.Drawing.Point(68, 32);
			this.dateEditDate.Name = "dateEditDate";
			this.dateEditDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEditDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.dateEditDate.Size = new System.Drawing.Size(129, 20);
			this.dateEditDate.TabIndex = 3;
			// 
			// timeEditTime
			// 
			this.timeEditTime.EditValue = new System.DateTime(2008, 6, 23, 0, 0, 0, 0);
			this.timeEditTime.Location = new System.Drawing.Point(209, 32);
			this.timeEditTime.Name = "timeEditTime";
			this.timeEditTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.timeEditTime.Size = new System.Drawing.Size(129, 20);
			this.timeEditTime.TabIndex = 4;
			// 
			// labelDescription
			// 
			this.labelDescription.Location = new System.Drawing.Point(3, 65);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(57, 13);
			this.labelDescription.TabIndex = 0;
			this.labelDescription.Text = "Description:";
			// 
			// descriptionEdit
			// 
			this.descriptionEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.descriptionEdit.Location = new System.Drawing.Point(2, 110);
			this.descriptionEdit.Name = "descriptionEdit";
			this.descriptionEdit.Size = new System.Drawing.Size(548, 120);
			this.descriptionEdit.TabIndex = 5;
			// 
			// panelControlButtons
			// 
			this.panelControlButtons.Controls.Add(this.simpleButtonSave);
			this.panelControlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControlButtons.Location = new System.Drawing.Point(0, 418);
			this.panelControlButtons.Name = "panelControlButtons";
			this.panelControlButtons.Size = new System.Drawing.Size(556, 34);
			this.panelControlButtons.TabIndex = 6;
			// 
			// panelControlMain
			// 
			this.panelControlMain.Controls.Add(this.groupControlAppointment);
			this.panelControlMain.Controls.Add(this.groupControlRecurrence);
			this.panelControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControlMain.Location = new System.Drawing.Point(0, 0);
			this.panelControlMain.Name = "panelControlMain";
			this.panelControlMain.Size = new System.Drawing.Size(556, 418);
			this.panelControlMain.TabIndex = 7;
			// 
			// groupControlAppointment
			// 
			this.groupControlAppointment.Controls.Add(this.descriptionEdit);
			this.groupControlAppointment.Controls.Add(this.panelControlAppointment);
			this.groupControlAppointment.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupControlAppointment.Location = new System.Drawing.Point(2, 2);
			this.groupControlAppointment.Name = "groupControlAppointment";
			this.groupControlAppointment.Size = new System.Drawing.Size(552, 232);
			this.groupControlAppointment.TabIndex = 7;
			this.groupControlAppointment.Text = "Appointment";
			// 
			// panelControlAppointment
			// 
			this.panelControlAppointment.Controls.Add(this.labelDescription);
			this.panelControlAppointment.Controls.Add(this.labelSubject);
			this.panelControlAppointment.Controls.Add(this.dateEditDate);
			this.panelControlAppointment.Controls.Add(this.labelStart);
			this.panelControlAppointment.Controls.Add(this.textEditSubject);
			this.panelControlAppointment.Controls.Add(this.timeEditTime);
			this.panelControlAppointment.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelControlAppointment.Location = new System.Drawing.Point(2, 20);
			this.panelControlAppointment.Name = "panelControlAppointment";
			this.panelControlAppointment.Size = new System.Drawing.Size(548, 90);
			this.panelControlAppointment.TabIndex = 6;
			// 
			// groupControlRecurrence
			// 
			this.groupControlRecurrence.Controls.Add(this.panelControlRecurrence);
			this.groupControlRecurrence.Controls.Add(this.DialogRadioGroup);
			this.groupControlRecurrence.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupControlRecurrence.Location = new System.Drawing.Point(2, 234);
			this.groupControlRecurrence.Name = "groupControlRecurrence";
			this.groupControlRecurrence.Size = new System.Drawing.Size(552, 182);
			this.groupControlRecurrence.TabIndex = 7;
			this.groupControlRecurrence.Text = "Recurrence";
			// 
			// panelControlRecurrence
			// 
			this.panelControlRecurrence.Location = new System.Drawing.Point(129, 27);
			this.panelControlRecurrence.Name = "panelControlRecurrence";
			this.panelControlRecurrence.Size = new System.Drawing.Size(411, 146);
			this.panelControlRecurrence.TabIndex = 2;
			// 
			// DialogRadioGroup
			// 
			this.DialogRadioGroup.Location = new System.Drawing.Point(13, 27);
			this.DialogRadioGroup.Name = "DialogRadioGroup";
			this.DialogRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Daily"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Weekly"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Monthly"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Yearly")});
			this.DialogRadioGroup.Size = new System.Drawing.Size(100, 146);
			this.DialogRadioGroup.TabIndex = 1;
			this.DialogRadioGroup.SelectedIndexChanged += new System.EventHandler(this.DialogRadioGroup_SelectedIndexChanged);
			// 
			// AppointmentForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(556, 452);
			this.Controls.Add(this.panelControlMain);
			this.Controls.Add(this.panelControlButtons);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "AppointmentForm";
			this.Text = "Appointment";
			((System.ComponentModel.ISupportInitialize)(this.textEditSubject.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditDate.Properties.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timeEditTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.descriptionEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControlButtons)).EndInit();
			this.panelControlButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControlMain)).EndInit();
			this.panelControlMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControlAppointment)).EndInit();
			this.groupControlAppointment.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControlAppointment)).EndInit();
			this.panelControlAppointment.ResumeLayout(false);
			this.panelControlAppointment.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControlRecurrence)).EndInit();
			this.groupControlRecurrence.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControlRecurrence)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DialogRadioGroup.Properties)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region Fields
		private System.ComponentModel.IContainer components = null;

		DevExpress.XtraEditors.LabelControl labelSubject;
		DevExpress.XtraEditors.TextEdit textEditSubject;
		DevExpress.XtraEditors.SimpleButton simpleButtonSave;
		DevExpress.XtraEditors.LabelControl labelStart;
		DevExpress.XtraEditors.DateEdit dateEditDate;
		DevExpress.XtraEditors.TimeEdit timeEditTime;
		DevExpress.XtraEditors.LabelControl labelDescription;
		DevExpress.XtraEditors.MemoEdit descriptionEdit;
		DevExpress.XtraEditors.PanelControl panelControlButtons;
		DevExpress.XtraEditors.PanelControl panelControlMain;
		DevExpress.XtraEditors.GroupControl groupControlAppointment;
		DevExpress.XtraEditors.GroupControl groupControlRecurrence;
		DevExpress.XtraEditors.RadioGroup DialogRadioGroup;
		DevExpress.XtraEditors.PanelControl panelControlRecurrence;
		DevExpress.XtraEditors.PanelControl panelControlAppointment;

		/// <summary>
		/// The appointment being edited; SaveData writes straight into this object.
		/// </summary>
		Appointment appointment;
		/// <summary>
		/// The recurrence editor now in panelControlRecurrence; it is null when no radio item maps
		/// to a RecurrenceType.
		/// </summary>
		RecurrenceControlBase recurrenceControl;
		#endregion

		#region AssignData
		void AssignData() {
			this.textEditSubject.Text = GetAppointment().Subject;
			DateTime start = GetAppointment().Start;
			// The start is split across two editors: the date part goes to the date editor and the
			// time of day to the time editor.
			this.dateEditDate.DateTime = start.Date;
			this.timeEditTime.Time = start;			
			this.descriptionEdit.Text = GetAppointment().Description;
			// A pattern's recurrence is shown for editing: its type picks the control, which takes its settings.
			if (GetAppointment().Type == AppointmentType.Pattern) {
				// The index cast works only because the radio items follow the RecurrenceType
				// order. Setting the index runs the change handler, which replaces the recurrence
				// control, so the next line must come after this one.
				DialogRadioGroup.SelectedIndex = (int)GetAppointment().RecurrenceInfo.Type;
				GetRecurrenceControl().RecurrenceInfo = GetAppointment().RecurrenceInfo;
			}
		}
		#endregion

		#region SaveData
		void SaveData() {
			GetAppointment().Subject = textEditSubject.Text;
			// Adds the time editor's time of day to the picked date, so 2008-06-23 plus 14:30
			// gives 2008-06-23 14:30.
			DateTime start = dateEditDate.DateTime.Add(timeEditTime.Time.TimeOfDay);
			GetAppointment().Start = start;
			GetAppointment().Description = descriptionEdit.Text;
			// Recurrence is written only for pattern appointments that have a recurrence control.
			// AllDay is forced to false, Duration to zero, and Start to the combined start rather
			// than the control's own value.
			if (GetRecurrenceControl() != null && GetAppointment().Type == AppointmentType.Pattern) {
				GetAppointment().RecurrenceInfo.AllDay = false;
				GetAppointment().RecurrenceInfo.DayNumber = GetRecurrenceControl().RecurrenceInfo.DayNumber;
				GetAppointment().RecurrenceInfo.Duration = new TimeSpan(0);
				GetAppointment().RecurrenceInfo.Month = GetRecurrenceControl().RecurrenceInfo.Month;
				GetAppointment().RecurrenceInfo.OccurrenceCount = GetRecurrenceControl().RecurrenceInfo.OccurrenceCount;
				GetAppointment().RecurrenceInfo.Periodicity = GetRecurrenceControl().RecurrenceInfo.Periodicity;
				GetAppointment().RecurrenceInfo.Range = GetRecurrenceControl().RecurrenceInfo.Range;
				GetAppointment().RecurrenceInfo.Start = start;
				GetAppointment().RecurrenceInfo.Type = GetRecurrenceControl().RecurrenceInfo.Type;
				GetAppointment().RecurrenceInfo.WeekDays = GetRecurrenceControl().RecurrenceInfo.WeekDays;
				GetAppointment().RecurrenceInfo.WeekOfMonth = GetRecurrenceControl().RecurrenceInfo.WeekOfMonth;
			}
		} 
		#endregion

		#region Properties
		public Appointment GetAppointment() {
			return appointment;
		}

		public void SetAppointment(Appointment value) {
			appointment = value;
		}

		public RecurrenceControlBase GetRecurrenceControl() {
			return recurrenceControl;
		}

		public void SetRecurrenceControl(RecurrenceControlBase value) {
			recurrenceControl = value;
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Wired to the OK button, whose DialogResult is OK, so the edits are saved as the dialog
		/// closes with OK.
		/// </summary>
		private void OnSave(object sender, EventArgs e) {
			SaveData();
		}

		void DialogRadioGroup_SelectedIndexChanged(object sender, EventArgs e) {
			// Removes the old control before another one is added.
			panelControlRecurrence.Controls.Clear();
			switch ((RecurrenceType)DialogRadioGroup.SelectedIndex) {
				case RecurrenceType.Daily:
					SetRecurrenceControl(new DailyRecurrenceControl());
					break;
				case RecurrenceType.Weekly:
					SetRecurrenceControl(new WeeklyRecurrenceControl());
					break;
				case RecurrenceType.Monthly:
					SetRecurrenceControl(new MonthlyRecurrenceControl());
					break;
				case RecurrenceType.Yearly:
					SetRecurrenceControl(new YearlyRecurrenceControl());
					break;
				// Any index outside 0 to 3, such as -1 when nothing is selected, leaves no
				// recurrence control.
				default:
					SetRecurrenceControl(null);
					break;
			}
			if (GetRecurrenceControl() != null) {
				GetRecurrenceControl().Appearance.BackColor = Color.Transparent;
				GetRecurrenceControl().Appearance.Options.UseBackColor = true;
				GetRecurrenceControl().Location = new System.Drawing.Point(221, 45);
				GetRecurrenceControl().Name = "recurrenceControl1";
				GetRecurrenceControl().Size = new System.Drawing.Size(368, 96);
				GetRecurrenceControl().TabIndex = 0;
				// Fill docking sizes the control to the panel, overriding the Location and Size
				// set above.
				GetRecurrenceControl().Dock = DockStyle.Fill;
				panelControlRecurrence.Controls.Add(GetRecurrenceControl());
			}
		} 
		#endregion

		/// <summary>
		/// Values match the radio item order and are compared against the appointment's recurrence
		/// type by integer value.
		/// </summary>
		private enum RecurrenceType {
			Daily = 0,
			Weekly = 1,
			Monthly = 2,
			Yearly = 3,
		}
	}
}
