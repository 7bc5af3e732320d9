// Stand-in for part of the DevExpress WinForms suite: the scheduler control, here a plain list of the storage's appointments with its popup menu.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraScheduler
{
    public class TimeRuler
    {
    }

    public class TimeRulerCollection : List<TimeRuler>
    {
    }

    public class SchedulerViewBase
    {
        public SchedulerViewBase()
        {
            TimeRulers = new TimeRulerCollection();
        }

        public TimeRulerCollection TimeRulers { get; private set; }
    }

    public class SchedulerViewRepository
    {
        public SchedulerViewRepository()
        {
            DayView = new SchedulerViewBase();
            WorkWeekView = new SchedulerViewBase();
        }

        public SchedulerViewBase DayView { get; private set; }
        public SchedulerViewBase WorkWeekView { get; private set; }
    }

    public class SchedulerOptionsCustomization
    {
        public SchedulerOptionsCustomization()
        {
            AllowAppointmentCreate = UsedAppointmentType.All;
            AllowAppointmentEdit = UsedAppointmentType.All;
        }

        public UsedAppointmentType AllowAppointmentCreate { get; set; }
        public UsedAppointmentType AllowAppointmentEdit { get; set; }
    }

    public class AppointmentBaseCollection : List<Appointment>
    {
    }

    /// <summary>A menu item of the scheduler's own, known by its id.</summary>
    public class SchedulerMenuItem : DXMenuItem
    {
        public SchedulerMenuItem(string caption, SchedulerMenuItemId id, EventHandler click) : base(caption, click)
        {
            Id = id;
        }

        public SchedulerMenuItemId Id { get; private set; }
    }

    /// <summary>A popup menu of the scheduler; Id tells which one.</summary>
    public class SchedulerPopupMenu : DXPopupMenu
    {
        public SchedulerPopupMenu(SchedulerMenuItemId id)
        {
            Id = id;
        }

        public SchedulerMenuItemId Id { get; private set; }

        /// <summary>Removes the scheduler's own item with the given id, if the menu has it.</summary>
        public void RemoveMenuItem(SchedulerMenuItemId id)
        {
            Items.RemoveAll(item => item is SchedulerMenuItem && ((SchedulerMenuItem)item).Id == id);
        }
    }

    public delegate void PreparePopupMenuEventHandler(object sender, PreparePopupMenuEventArgs e);

    public class PreparePopupMenuEventArgs : EventArgs
    {
        public PreparePopupMenuEventArgs(SchedulerPopupMenu menu)
        {
            Menu = menu;
        }

        public SchedulerPopupMenu Menu { get; private set; }
    }

    /// <summary>
    /// Lists the appointments of its storage (start, end, subject), selectable. A right click on an
    /// appointment opens the (empty) appointment menu; elsewhere, the list having no time cells, its
    /// empty area stands for the time ruler and opens the ruler menu. PreparePopupMenu lets the
    /// owner change a menu before it shows. A double click on the list is the control's.
    /// </summary>
    public class SchedulerControl : UserControl, ISupportInitialize
    {
        /// <summary>
        /// A ListView stands in for the views; DevExpress draws a time grid of day, week or month
        /// views, whereas here ActiveViewType, Views and Start change nothing shown.
        /// </summary>
        private readonly ListView list = new ListView();
        private SchedulerStorage storage;

        public SchedulerControl()
        {
            OptionsCustomization = new SchedulerOptionsCustomization();
            Views = new SchedulerViewRepository();
            list.View = View.Details;
            list.FullRowSelect = true;
            list.HideSelection = false;
            list.Dock = DockStyle.Fill;
            list.Columns.Add("Start", 130);
            list.Columns.Add("End", 130);
            list.Columns.Add("Subject", 200);
            // A double click only raises the control's DoubleClick; DevExpress also opens the edit
            // form of a double-clicked appointment.
            list.DoubleClick += delegate { OnDoubleClick(EventArgs.Empty); };
            list.MouseUp += OnListMouseUp;
            Controls.Add(list);
        }

        public event PreparePopupMenuEventHandler PreparePopupMenu;

        public SchedulerOptionsCustomization OptionsCustomization { get; private set; }
        public SchedulerViewRepository Views { get; private set; }
        public SchedulerViewType ActiveViewType { get; set; }

        /// <summary>The first day shown, held as set.</summary>
        public DateTime Start { get; set; }

        public SchedulerStorage Storage
        {
            get { return storage; }
            set
            {
                if (storage != null)
                {
                    storage.Changed -= OnStorageChanged;
                }
                storage = value;
                if (storage != null)
                {
                    storage.Changed += OnStorageChanged;
                }
                RefreshList();
            }
        }

        public AppointmentBaseCollection SelectedAppointments
        {
            get
            {
                AppointmentBaseCollection selected = new AppointmentBaseCollection();
                foreach (ListViewItem item in list.SelectedItems)
                {
                    selected.Add((Appointment)item.Tag);
                }
                return selected;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void OnStorageChanged(object sender, EventArgs e)
        {
            RefreshList();
        }

        private void RefreshList()
        {
            list.BeginUpdate();
            list.Items.Clear();
            if (storage != null)
            {
                for (int i = 0; i < storage.Appointments.Count; i++)
                {
                    Appointment appointment = storage.Appointments[i];
                    ListViewItem item = new ListViewItem(appointment.Start.ToString());
                    item.SubItems.Add(appointment.End.ToString());
                    item.SubItems.Add(appointment.Subject);
                    item.Tag = appointment;
                    list.Items.Add(item);
                }
            }
            list.EndUpdate();
        }

        private void OnListMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            ListViewItem hit = list.GetItemAt(e.X, e.Y);
            SchedulerPopupMenu menu;
            if (hit != null)
            {
                hit.Selected = true;
                // DevExpress fills this menu with items such as Open and Delete; here it starts
                // empty, so the check before ShowPopup lets it show only if a PreparePopupMenu
                // handler adds items.
                menu = new SchedulerPopupMenu(SchedulerMenuItemId.AppointmentMenu);
            }
            else
            {
                menu = new SchedulerPopupMenu(SchedulerMenuItemId.RulerMenu);
                if (OptionsCustomization.AllowAppointmentCreate != UsedAppointmentType.None)
                {
                    menu.Items.Add(new SchedulerMenuItem("New Appointment", SchedulerMenuItemId.NewAppointment, delegate { NewAppointment(false); }));
                    menu.Items.Add(new SchedulerMenuItem("New All Day Event", SchedulerMenuItemId.NewAllDayEvent, delegate { NewAppointment(true); }));
                }
            }
            PreparePopupMenuEventHandler handler = PreparePopupMenu;
            if (handler != null)
            {
                handler(this, new PreparePopupMenuEventArgs(menu));
            }
            if (menu.Items.Count > 0)
            {
                menu.ShowPopup(list, e.Location);
            }
        }

        private void NewAppointment(bool allDay)
        {
            if (storage == null)
            {
                return;
            }
            DateTime now = DateTime.Now;
            // The appointment starts at the current time, or today's date for an all-day event,
            // and goes straight into the storage; DevExpress instead opens the appointment form
            // for the selected time interval.
            Appointment appointment = new Appointment(AppointmentType.Normal, allDay ? now.Date : now, allDay ? now.Date.AddDays(1) : now.AddHours(1));
            appointment.AllDay = allDay;
            storage.Appointments.Add(appointment);
        }
    }
}
