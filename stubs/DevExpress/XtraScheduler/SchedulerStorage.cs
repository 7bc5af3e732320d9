// Stand-in for part of the DevExpress WinForms suite: the scheduler storage, which holds appointments and keeps them in a bound data table.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace DevExpress.XtraScheduler
{
    public delegate void PersistentObjectsEventHandler(object sender, PersistentObjectsEventArgs e);

    public delegate void PersistentObjectCancelEventHandler(object sender, PersistentObjectCancelEventArgs e);

    public class PersistentObjectsEventArgs : EventArgs
    {
        public PersistentObjectsEventArgs(IList<Appointment> objects)
        {
            Objects = objects;
        }

        public IList<Appointment> Objects { get; private set; }
    }

    public class PersistentObjectCancelEventArgs : CancelEventArgs
    {
        public PersistentObjectCancelEventArgs(object obj)
        {
            Object = obj;
        }

        public object Object { get; private set; }
    }

    /// <summary>Which column of the bound table holds each appointment property.</summary>
    public class AppointmentMappingInfo
    {
        private readonly Dictionary<string, string> columns = new Dictionary<string, string>();

        /// <summary>Raised when a mapping changes, so the appointments are read again.</summary>
        internal event EventHandler Changed;

        public string AllDay { get { return Get("AllDay"); } set { Set("AllDay", value); } }
        public string Description { get { return Get("Description"); } set { Set("Description", value); } }
        public string End { get { return Get("End"); } set { Set("End", value); } }
        public string Label { get { return Get("Label"); } set { Set("Label", value); } }
        public string Location { get { return Get("Location"); } set { Set("Location", value); } }
        public string RecurrenceInfo { get { return Get("RecurrenceInfo"); } set { Set("RecurrenceInfo", value); } }
        public string ReminderInfo { get { return Get("ReminderInfo"); } set { Set("ReminderInfo", value); } }
        public string ResourceId { get { return Get("ResourceId"); } set { Set("ResourceId", value); } }
        public string Start { get { return Get("Start"); } set { Set("Start", value); } }
        public string Status { get { return Get("Status"); } set { Set("Status", value); } }
        public string Subject { get { return Get("Subject"); } set { Set("Subject", value); } }
        public string Type { get { return Get("Type"); } set { Set("Type", value); } }

        private string Get(string property)
        {
            string column;
            return columns.TryGetValue(property, out column) ? column : null;
        }

        private void Set(string property, string column)
        {
            columns[property] = column;
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    public class ResourceMappingInfo
    {
        public string Caption { get; set; }
        public string Id { get; set; }
        public string Image { get; set; }
        public string Color { get; set; }
    }

    /// <summary>The resources: a data source and its mappings, held as set.</summary>
    public class ResourceStorage
    {
        public ResourceStorage()
        {
            Mappings = new ResourceMappingInfo();
        }

        /// <summary>
        /// The data source and mappings are only held in this stub and no resources are ever read
        /// from them, while the suite loads its resources from the bound data source.
        /// </summary>
        public object DataSource { get; set; }
        public ResourceMappingInfo Mappings { get; private set; }
    }

    /// <summary>
    /// The appointments. Bound to a DataTable they are read from its rows through Mappings, and
    /// every addition, change or removal is written back to the table.
    /// </summary>
    public class AppointmentStorage
    {
        private readonly SchedulerStorage storage;
        private readonly List<Appointment> items = new List<Appointment>();
        private object dataSource;
        private bool reading;
        private bool stale;

        internal AppointmentStorage(SchedulerStorage storage)
        {
            this.storage = storage;
            Mappings = new AppointmentMappingInfo();
            Mappings.Changed += delegate { MarkStale(); };
        }

        public AppointmentMappingInfo Mappings { get; private set; }

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; MarkStale(); }
        }

        public int Count
        {
            get { EnsureLoaded(); return items.Count; }
        }

        public Appointment this[int index]
        {
            get { EnsureLoaded(); return items[index]; }
        }

        /// <summary>The table or its mappings changed: the appointments are read again when next asked for.</summary>
        private void MarkStale()
        {
            stale = true;
            storage.OnChanged();
        }

        private void EnsureLoaded()
        {
            if (stale)
            {
                Read();
            }
        }

        /// <summary>
        /// Only a DataTable or a DataView gives a table in this stub. Any other DataSource, such as
        /// a BindingSource or a list of objects that the suite can bind to, gives null here, so no
        /// appointments are read from it or written to it.
        /// </summary>
        private DataTable Table
        {
            get
            {
                DataView view = dataSource as DataView;
                return view != null ? view.Table : dataSource as DataTable;
            }
        }

        /// <summary>Adds an appointment unless an AppointmentInserting handler cancels it.</summary>
        public int Add(Appointment appointment)
        {
            EnsureLoaded();
            if (!storage.OnAppointmentInserting(appointment))
            {
                return -1;
            }
            DataTable table = Table;
            if (table != null)
            {
                appointment.Row = table.NewRow();
                appointment.Owner = this;
                WriteRow(appointment);
                table.Rows.Add(appointment.Row);
            }
            items.Add(appointment);
            storage.OnAppointmentsInserted(appointment);
            return items.Count - 1;
        }

        /// <summary>Removes every appointment, and its row.</summary>
        public void Clear()
        {
            EnsureLoaded();
            foreach (Appointment appointment in items)
            {
                if (appointment.Row != null && appointment.Row.RowState != DataRowState.Deleted && appointment.Row.RowState != DataRowState.Detached)
                {
                    appointment.Row.Delete();
                }
                appointment.Owner = null;
                appointment.Row = null;
            }
            items.Clear();
            storage.OnChanged();
        }

        /// <summary>Reads the appointments again from the bound table and tells the viewers.</summary>
        internal void Load()
        {
            Read();
            storage.OnChanged();
        }

        /// <summary>Reads the appointments from the bound table.</summary>
        private void Read()
        {
            stale = false;
            items.Clear();
            DataTable table = Table;
            if (table != null)
            {
                reading = true;
                try
                {
                    foreach (DataRow row in table.Rows)
                    {
                        if (row.RowState != DataRowState.Deleted)
                        {
                            items.Add(ReadRow(row));
                        }
                    }
                }
                finally
                {
                    reading = false;
                }
            }
        }

        private Appointment ReadRow(DataRow row)
        {
            AppointmentType type = (AppointmentType)Convert.ToInt32(Get(row, Mappings.Type) ?? 0);
            DateTime start = Convert.ToDateTime(Get(row, Mappings.Start) ?? DateTime.Now);
            DateTime end = Convert.ToDateTime(Get(row, Mappings.End) ?? start);
            Appointment appointment = new Appointment(type, start, end);
            appointment.AllDay = Convert.ToBoolean(Get(row, Mappings.AllDay) ?? false);
            appointment.Subject = Convert.ToString(Get(row, Mappings.Subject) ?? "");
            appointment.Description = Convert.ToString(Get(row, Mappings.Description) ?? "");
            appointment.Location = Convert.ToString(Get(row, Mappings.Location) ?? "");
            appointment.ReminderInfo = Get(row, Mappings.ReminderInfo) as string;
            appointment.LabelId = Convert.ToInt32(Get(row, Mappings.Label) ?? 0);
            appointment.StatusId = Convert.ToInt32(Get(row, Mappings.Status) ?? 0);
            appointment.ResourceId = Get(row, Mappings.ResourceId);
            string recurrence = Get(row, Mappings.RecurrenceInfo) as string;
            if (type == AppointmentType.Pattern && !string.IsNullOrEmpty(recurrence))
            {
                RecurrenceInfo info = new RecurrenceInfo();
                info.FromXml(recurrence);
                appointment.SetRecurrenceInfo(info);
            }
            appointment.Row = row;
            appointment.Owner = this;
            return appointment;
        }

        /// <summary>Writes an appointment's properties into its row.</summary>
        internal void WriteRow(Appointment appointment)
        {
            DataRow row = appointment.Row;
            if (reading || row == null || row.RowState == DataRowState.Deleted)
            {
                return;
            }
            Set(row, Mappings.Type, (int)appointment.Type);
            Set(row, Mappings.Start, appointment.Start);
            Set(row, Mappings.End, appointment.End);
            Set(row, Mappings.AllDay, appointment.AllDay);
            Set(row, Mappings.Subject, appointment.Subject);
            Set(row, Mappings.Description, appointment.Description);
            Set(row, Mappings.Location, appointment.Location);
            Set(row, Mappings.ReminderInfo, appointment.ReminderInfo);
            Set(row, Mappings.Label, appointment.LabelId);
            Set(row, Mappings.Status, appointment.StatusId);
            Set(row, Mappings.ResourceId, appointment.ResourceId);
            Set(row, Mappings.RecurrenceInfo, appointment.RecurrenceInfo == null ? null : appointment.RecurrenceInfo.ToXml());
            storage.OnChanged();
        }

        /// <summary>The value of a mapped column; null when unmapped, missing or empty.</summary>
        private static object Get(DataRow row, string column)
        {
            if (string.IsNullOrEmpty(column) || !row.Table.Columns.Contains(column) || row.IsNull(column))
            {
                return null;
            }
            return row[column];
        }

        private static void Set(DataRow row, string column, object value)
        {
            if (string.IsNullOrEmpty(column) || !row.Table.Columns.Contains(column))
            {
                return;
            }
            Type type = row.Table.Columns[column].DataType;
            row[column] = value == null ? DBNull.Value : type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
        }
    }

    /// <summary>Holds the appointments and resources a scheduler shows.</summary>
    public class SchedulerStorage : Component, ISupportInitialize
    {
        public SchedulerStorage()
        {
            Appointments = new AppointmentStorage(this);
            Resources = new ResourceStorage();
        }

        public SchedulerStorage(IContainer container) : this()
        {
            container.Add(this);
        }

        public event PersistentObjectCancelEventHandler AppointmentInserting;
        public event PersistentObjectsEventHandler AppointmentsInserted;

        /// <summary>Raised when appointments are added, changed, removed or read again.</summary>
        internal event EventHandler Changed;

        public AppointmentStorage Appointments { get; private set; }
        public ResourceStorage Resources { get; private set; }

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub. In the suite they bracket designer
        /// initialization, so binding and loading wait until EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Reads the appointments again from the bound table.</summary>
        public void RefreshData()
        {
            Appointments.Load();
        }

        internal bool OnAppointmentInserting(Appointment appointment)
        {
            PersistentObjectCancelEventArgs e = new PersistentObjectCancelEventArgs(appointment);
            PersistentObjectCancelEventHandler handler = AppointmentInserting;
            if (handler != null)
            {
                handler(this, e);
            }
            return !e.Cancel;
        }

        internal void OnAppointmentsInserted(Appointment appointment)
        {
            PersistentObjectsEventHandler handler = AppointmentsInserted;
            if (handler != null)
            {
                handler(this, new PersistentObjectsEventArgs(new Appointment[] { appointment }));
            }
            OnChanged();
        }

        internal void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
