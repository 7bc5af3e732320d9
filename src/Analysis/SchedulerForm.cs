/*
 * Shows a modal dialog with two tabs: a month-view scheduler whose storage BindStorage binds to a
 * caller's DataTable, and a page of day, hour and minute spinners read and written through
 * Duration. Built-in appointment editing and creation are switched off, so new appointments come
 * only from the custom entries OnPreparePopupMenu adds to the time-ruler menu. These go through
 * AppointmentForm and reach storage only after OK. The storage's insert events then force each new
 * appointment to zero length and accept the table's pending changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Data;
using DevExpress.XtraScheduler;
using System.Drawing;

namespace Analysis
{
    public class SchedulerForm : Matching.BaseDialog
    {
        /// <summary>
        /// The table given to the second constructor; OnAppointmentsInserted accepts its changes
        /// after each insert.
        /// </summary>
        private DataTable appointmentTable;

        private DevExpress.XtraEditors.SpinEdit daysEdit;
        private DevExpress.XtraEditors.SpinEdit hoursEdit;
        private DevExpress.XtraEditors.SpinEdit minutesEdit;
        private DevExpress.XtraEditors.LabelControl daysLabel;
        private DevExpress.XtraEditors.LabelControl hoursLabel;
        private DevExpress.XtraEditors.LabelControl minutesLabel;
        private DevExpress.XtraScheduler.SchedulerControl schedulerControl;
        private DevExpress.XtraScheduler.SchedulerStorage schedulerStorage;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage durationPage;
        private DevExpress.XtraTab.XtraTabPage schedulerPage;
        private DevExpress.XtraEditors.PanelControl durationPanel;
        private DevExpress.XtraScheduler.DateNavigator dateNavigator;
        private ToolStripMenuItem menuItem1;
        private ToolStripMenuItem menuItem2;
        private System.ComponentModel.IContainer components;
        private DevExpress.Utils.ImageCollection menuImages;

        /// <summary>
        /// Runs InitializeComponent first, since the settings below overwrite values it assigns,
        /// such as the designer location of baq.
        /// </summary>
        public SchedulerForm()
        {
            this.InitializeComponent();
            this.schedulerControl.OptionsCustomization.AllowAppointmentEdit = DevExpress.XtraScheduler.UsedAppointmentType.None;
            this.schedulerControl.OptionsCustomization.AllowAppointmentCreate = DevExpress.XtraScheduler.UsedAppointmentType.None;
            this.baq.Left = 250;
            this.tabControl.SelectedTabPage = this.schedulerPage;

        }

        /// <summary>
        /// Chains to the parameterless constructor so the storage exists before it is bound to the
        /// table.
        /// </summary>
        public SchedulerForm(DataTable table)
            : this()
        {
            this.appointmentTable = table;
            SchedulerForm.BindStorage(this.schedulerStorage, table);
        }

        /// <summary>
        /// Static, so any SchedulerStorage can be bound the same way. Each appointment field maps
        /// to a column name from UiText, and resources come from a GridDataSource over a new
        /// App.Grid.E built on each call.
        /// </summary>
        public static void BindStorage(DevExpress.XtraScheduler.SchedulerStorage storage, DataTable table)
        {
            storage.Appointments.DataSource = table;
            storage.Appointments.Mappings.AllDay = UiText.hn();
            storage.Appointments.Mappings.Description = UiText.hH();
            storage.Appointments.Mappings.End = UiText.hO();
            storage.Appointments.Mappings.Label = UiText.ho();
            storage.Appointments.Mappings.Location = UiText.hP();
            storage.Appointments.Mappings.RecurrenceInfo = UiText.hp();
            storage.Appointments.Mappings.ReminderInfo = UiText.hQ();
            storage.Appointments.Mappings.ResourceId = UiText.hq();
            storage.Appointments.Mappings.Start = UiText.hR();
            storage.Appointments.Mappings.Status = UiText.hr();
            storage.Appointments.Mappings.Subject = UiText.hS();
            storage.Appointments.Mappings.Type = UiText.aN();
            App.Grid.E gridSource;
            gridSource = new App.Grid.E();
            storage.Resources.DataSource = new App.Index.GridDataSource(gridSource);
            storage.Resources.Mappings.Caption = UiText.aby();
            storage.Resources.Mappings.Id = UiText.abZ();
            storage.Resources.Mappings.Image = UiText.abz();
            storage.Resources.Mappings.Color = UiText.aCA();
        }

        public System.TimeSpan Duration
        {
            get
            {
                // Adds the three spinner values; example: 1 day, 2 hours and 30 minutes give
                // 1.02:30:00. The spinner limits let hours reach 24, so 0 days and 24 hours read
                // as one day.
                TimeSpan duration = TimeSpan.FromDays((double)(double)this.daysEdit.Value) + 
                             TimeSpan.FromHours((double)(double)this.hoursEdit.Value) +
                             TimeSpan.FromMinutes((double)(double)this.minutesEdit.Value);
                return duration;
            }
            set
            {
                // Splits the span into its day, hour and minute components and drops the seconds;
                // example: 90 minutes sets hours to 1 and minutes to 30.
                this.daysEdit.Value = (int)value.Days;
                this.hoursEdit.Value = (int)value.Hours;
                this.minutesEdit.Value = (int)value.Minutes;
            }
        }


        private void OnOkClick(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void OnDurationPageResize(object sender, System.EventArgs e)
        {
            // Centres the panel in the page; example: a page 639 wide and a panel 200 wide give
            // Left 219 by integer division.
            this.durationPanel.Left = (this.durationPage.Width - this.durationPanel.Width) / 2;
            this.durationPanel.Top = (this.durationPage.Height - this.durationPanel.Height) / 2;
        }

        private void OnAppointmentsInserted(object sender, DevExpress.XtraScheduler.PersistentObjectsEventArgs e)
        {
            this.appointmentTable.AcceptChanges();
        }

        /// <summary>
        /// Runs for every appointment added to storage, including those from CreateAppointment. End
        /// is set back to Start and AllDay is cleared, whatever the dialog left in them.
        /// </summary>
        private void OnAppointmentInserting(object sender, DevExpress.XtraScheduler.PersistentObjectCancelEventArgs e)
        {
            Appointment appointment = e.Object as Appointment;
            appointment.AllDay = false;
            appointment.End = appointment.Start;
        }

        private void OnPreparePopupMenu(object sender, DevExpress.XtraScheduler.PreparePopupMenuEventArgs e)
        {
            // Only the time-ruler menu is changed; other scheduler menus keep their built-in
            // items.
            if (e.Menu.Id == DevExpress.XtraScheduler.SchedulerMenuItemId.RulerMenu)
            {
                e.Menu.RemoveMenuItem(DevExpress.XtraScheduler.SchedulerMenuItemId.NewAppointment);
                e.Menu.RemoveMenuItem(DevExpress.XtraScheduler.SchedulerMenuItemId.RestoreOccurrence);
                e.Menu.RemoveMenuItem(DevExpress.XtraScheduler.SchedulerMenuItemId.EditSeries);
                e.Menu.RemoveMenuItem(DevExpress.XtraScheduler.SchedulerMenuItemId.NewAllDayEvent);

                // Each item is inserted at index 0, so the final order is the reverse of the code:
                // new event, new meeting, then clear, using images 0, 1 and 2.
                DevExpress.Utils.Menu.DXMenuItem item = new DevExpress.Utils.Menu.DXMenuItem(UiText.aCa(), new EventHandler(this.OnClearAppointmentsClick), this.menuImages.Images[2]);
                e.Menu.Items.Insert(0, item);
                item = new DevExpress.Utils.Menu.DXMenuItem(UiText.aCB(), new EventHandler(this.OnNewMeetingClick), this.menuImages.Images[1]);
                e.Menu.Items.Insert(0, item);
                item = new DevExpress.Utils.Menu.DXMenuItem(UiText.aCb(), new EventHandler(this.OnNewEventClick), this.menuImages.Images[0]);
                e.Menu.Items.Insert(0, item);
            }
        }

        protected void OnClearAppointmentsClick(object sender, System.EventArgs e)
        {
            // Removes every appointment in storage at once, without a prompt.
            this.schedulerStorage.Appointments.Clear();
        }

        protected void OnNewMeetingClick(object sender, System.EventArgs e)
        {
            this.CreateAppointment(DevExpress.XtraScheduler.AppointmentType.Pattern);
        }

        protected void OnNewEventClick(object sender, System.EventArgs e)
        {
            this.CreateAppointment(DevExpress.XtraScheduler.AppointmentType.Normal);
        }

        /// <summary>
        /// The appointment starts and ends now, with ResourceId 1. It is added to storage only when
        /// the dialog returns OK, and RefreshData then refreshes the storage data.
        /// </summary>
        private void CreateAppointment(AppointmentType type)
        {
            Appointment appointment =
                new DevExpress.XtraScheduler.Appointment(type, System.DateTime.Now, System.DateTime.Now);
            appointment.ResourceId = 1;
            AppointmentForm form = new AppointmentForm(appointment);
            form.ShowDialog();
            if (form.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                this.schedulerStorage.Appointments.Add(appointment);
                this.schedulerStorage.RefreshData();
            }
        }

        /// <summary>
        /// Only the first selected appointment is opened, and the dialog result is not read here.
        /// </summary>
        private void OnSchedulerDoubleClick(object sender, System.EventArgs e)
        {
            DevExpress.XtraScheduler.AppointmentBaseCollection selected = this.schedulerControl.SelectedAppointments;
            if (selected.Count > 0)
            {
                DevExpress.XtraScheduler.Appointment appointment = selected[0];
                AppointmentForm form = new AppointmentForm(appointment);
                form.ShowDialog();
            }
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
        /// Designer layout. It creates the controls, wires baq to OnCancelClick and bar to
        /// OnOkClick, and hooks the popup-menu, double-click, resize and storage insert handlers.
        /// It caps the spinners at 10000 days, 24 hours and 60 minutes and loads the menu images
        /// from resources. The BeginInit and EndInit pairs hold off initialization until all
        /// properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraScheduler.TimeRuler timeRuler1 = new DevExpress.XtraScheduler.TimeRuler();
            DevExpress.XtraScheduler.TimeRuler timeRuler2 = new DevExpress.XtraScheduler.TimeRuler();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(SchedulerForm));
            this.daysEdit = new DevExpress.XtraEditors.SpinEdit();
            this.hoursEdit = new DevExpress.XtraEditors.SpinEdit();
            this.minutesEdit = new DevExpress.XtraEditors.SpinEdit();
            this.daysLabel = new DevExpress.XtraEditors.LabelControl();
            this.hoursLabel = new DevExpress.XtraEditors.LabelControl();
            this.minutesLabel = new DevExpress.XtraEditors.LabelControl();
            this.schedulerControl = new DevExpress.XtraScheduler.SchedulerControl();
            this.schedulerStorage = new DevExpress.XtraScheduler.SchedulerStorage(this.components);
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.schedulerPage = new DevExpress.XtraTab.XtraTabPage();
            this.dateNavigator = new DevExpress.XtraScheduler.DateNavigator();
            this.durationPage = new DevExpress.XtraTab.XtraTabPage();
            this.durationPanel = new DevExpress.XtraEditors.PanelControl();
            this.menuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuImages = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bas)).BeginInit();
            this.bas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.daysEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hoursEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minutesEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.schedulerControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.schedulerStorage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.schedulerPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateNavigator)).BeginInit();
            this.durationPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.durationPanel)).BeginInit();
            this.durationPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.menuImages)).BeginInit();
            this.SuspendLayout();
            // 
            // baq
            // 
            this.baq.Location = new System.Drawing.Point(2699, 4);
            this.baq.Click += new EventHandler(this.OnCancelClick);
            // 
            // bar
            // 
            this.bar.Click += new EventHandler(this.OnOkClick);
            // 
            // bas
            // 
            this.bas.Location = new System.Drawing.Point(0, 606);
            this.bas.Size = new System.Drawing.Size(648, 30);
            // 
            // daysEdit
            // 
            this.daysEdit.EditValue = new decimal(new int[4]
                                                     {
                                                              0,
                                                              0,
                                                              0,
                                                              0
                                                     });
            this.daysEdit.Location = new System.Drawing.Point(81, 18);
            this.daysEdit.Name = UiText.aCC();
            this.daysEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
                                                         {
                                                                  new DevExpress.XtraEditors.Controls.
                                                                      EditorButton()
                                                         });
            this.daysEdit.Properties.IsFloatValue = false;
            this.daysEdit.Properties.Mask.EditMask = UiText.O();
            this.daysEdit.Properties.MaxValue = new decimal(new int[4]
                                                           {
                                                                    10000,
                                                                    0,
                                                                    0,
                                                                    0
                                                           });
            this.daysEdit.Size = new System.Drawing.Size(100, 20);
            this.daysEdit.TabIndex = 0;
            // 
            // hoursEdit
            // 
            this.hoursEdit.EditValue = new decimal(new int[4]
                                                     {
                                                              0,
                                                              0,
                                                              0,
                                                              0
                                                     });
            this.hoursEdit.Location = new System.Drawing.Point(81, 47);
            this.hoursEdit.Name = UiText.aCc();
            this.hoursEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
                                                         {
                                                                  new DevExpress.XtraEditors.Controls.
                                                                      EditorButton()
                                                         });
            this.hoursEdit.Properties.IsFloatValue = false;
            this.hoursEdit.Properties.Mask.EditMask = UiText.O();
            this.hoursEdit.Properties.MaxValue = new decimal(new int[4]
                                                           {
                                                                    24,
                                                                    0,
                                                                    0,
                                                                    0
                                                           });
            this.hoursEdit.Size = new System.Drawing.Size(100, 20);
            this.hoursEdit.TabIndex = 0;
            // 
            // minutesEdit
            // 
            this.minutesEdit.EditValue = new decimal(new int[4]
                                                     {
                                                              0,
                                                              0,
                                                              0,
                                                              0
                                                     });
            this.minutesEdit.Location = new System.Drawing.Point(81, 76);
            this.minutesEdit.Name = UiText.aCD();
            this.minutesEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
                                                         {
                                                                  new DevExpress.XtraEditors.Controls.
                                                                      EditorButton()
                                                         });
            this.minutesEdit.Properties.IsFloatValue = false;
            this.minutesEdit.Properties.Mask.EditMask = UiText.O();
            this.minutesEdit.Properties.MaxValue = new decimal(new int[4]
                                                           {
                                                                    60,
                                                                    0,
                                                                    0,
                                                                    0
                                                           });
            this.minutesEdit.Size = new System.Drawing.Size(100, 20);
            this.minutesEdit.TabIndex = 0;
            // 
            // daysLabel
            // 
            this.daysLabel.Location = new System.Drawing.Point(18, 22);
            this.daysLabel.Name = UiText.B();
            this.daysLabel.Size = new System.Drawing.Size(28, 13);
            this.daysLabel.TabIndex = 1;
            this.daysLabel.Text = UiText.aCd();
            // 
            // hoursLabel
            // 
            this.hoursLabel.Location = new System.Drawing.Point(18, 51);
            this.hoursLabel.Name = UiText.l();
            this.hoursLabel.Size = new System.Drawing.Size(32, 13);
            this.hoursLabel.TabIndex = 1;
            this.hoursLabel.Text = UiText.aCE();
            // 
            // minutesLabel
            // 
            this.minutesLabel.Location = new System.Drawing.Point(18, 80);
            this.minutesLabel.Name = UiText.j();
            this.minutesLabel.Size = new System.Drawing.Size(41, 13);
            this.minutesLabel.TabIndex = 1;
            this.minutesLabel.Text = UiText.aCe();
            // 
            // schedulerControl
            // 
            this.schedulerControl.ActiveViewType = DevExpress.XtraScheduler.SchedulerViewType.Month;
            this.schedulerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.schedulerControl.Location = new System.Drawing.Point(0, 0);
            this.schedulerControl.Name = UiText.aCF();
            this.schedulerControl.Size = new System.Drawing.Size(447, 605);
            this.schedulerControl.Start = new System.DateTime(2008, 6, 16, 0, 0, 0, 0);
            this.schedulerControl.Storage = this.schedulerStorage;
            this.schedulerControl.TabIndex = 2;
            this.schedulerControl.Text = UiText.aCf();
            this.schedulerControl.Views.DayView.TimeRulers.Add(timeRuler1);
            this.schedulerControl.Views.WorkWeekView.TimeRulers.Add(timeRuler2);
            this.schedulerControl.PreparePopupMenu += new DevExpress.XtraScheduler.PreparePopupMenuEventHandler(this.OnPreparePopupMenu);
            this.schedulerControl.DoubleClick += new EventHandler(this.OnSchedulerDoubleClick);
            // 
            // schedulerStorage
            // 
            this.schedulerStorage.AppointmentsInserted += new DevExpress.XtraScheduler.PersistentObjectsEventHandler(this.OnAppointmentsInserted);
            this.schedulerStorage.AppointmentInserting += new DevExpress.XtraScheduler.PersistentObjectCancelEventHandler(this.OnAppointmentInserting);
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = UiText.D();
            this.tabControl.SelectedTabPage = this.schedulerPage;
            this.tabControl.Size = new System.Drawing.Size(648, 636);
            this.tabControl.TabIndex = 3;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[]
                                               {
                                                        this.schedulerPage,
                                                        this.durationPage
                                               });
            this.tabControl.Text = UiText.aCG();
            // 
            // schedulerPage
            // 
            this.schedulerPage.Controls.Add(this.schedulerControl);
            this.schedulerPage.Controls.Add(this.dateNavigator);
            this.schedulerPage.Name = UiText.aCg();
            this.schedulerPage.Size = new System.Drawing.Size(639, 605);
            this.schedulerPage.Text = UiText.aCH();
            // 
            // dateNavigator
            // 
            this.dateNavigator.Dock = System.Windows.Forms.DockStyle.Right;
            this.dateNavigator.Location = new System.Drawing.Point(447, 0);
            this.dateNavigator.Name = UiText.aCh();
            this.dateNavigator.SchedulerControl = this.schedulerControl;
            this.dateNavigator.Size = new System.Drawing.Size(192, 605);
            this.dateNavigator.TabIndex = 3;
            this.dateNavigator.View = DevExpress.XtraEditors.Controls.DateEditCalendarViewType.MonthInfo;
            // 
            // durationPage
            // 
            this.durationPage.Controls.Add(this.durationPanel);
            this.durationPage.Name = UiText.aCI();
            this.durationPage.Size = new System.Drawing.Size(639, 605);
            this.durationPage.Text = UiText.aCi();
            this.durationPage.Resize += new EventHandler(this.OnDurationPageResize);
            // 
            // durationPanel
            // 
            this.durationPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.durationPanel.Controls.Add(this.daysLabel);
            this.durationPanel.Controls.Add(this.daysEdit);
            this.durationPanel.Controls.Add(this.minutesLabel);
            this.durationPanel.Controls.Add(this.hoursEdit);
            this.durationPanel.Controls.Add(this.hoursLabel);
            this.durationPanel.Controls.Add(this.minutesEdit);
            this.durationPanel.Location = new System.Drawing.Point(360, 185);
            this.durationPanel.Name = UiText.aCJ();
            this.durationPanel.Size = new System.Drawing.Size(200, 120);
            this.durationPanel.TabIndex = 2;
            // 
            // menuItem1
            // 
            this.menuItem1.Name = UiText.aCj();
            this.menuItem1.Size = new System.Drawing.Size(174, 22);
            this.menuItem1.Text = UiText.aCK();
            // 
            // menuItem2
            // 
            this.menuItem2.Name = UiText.aCk();
            this.menuItem2.Size = new System.Drawing.Size(174, 22);
            this.menuItem2.Text = UiText.aCL();
            // 
            // menuImages
            // 
            this.menuImages.ImageStream =
                ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject(UiText.aCl())));
            // 
            // SchedulerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(648, 636);
            this.Controls.Add(this.tabControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(UiText.ae())));
            this.Name = UiText.aCM();
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = UiText.aCm();
            this.Controls.SetChildIndex(this.tabControl, 0);
            this.Controls.SetChildIndex(this.bas, 0);
            ((System.ComponentModel.ISupportInitialize)(this.bas)).EndInit();
            this.bas.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.daysEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hoursEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minutesEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.schedulerControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.schedulerStorage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.schedulerPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dateNavigator)).EndInit();
            this.durationPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.durationPanel)).EndInit();
            this.durationPanel.ResumeLayout(false);
            this.durationPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.menuImages)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
