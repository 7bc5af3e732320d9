using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Analysis;
using App.Index;
using ColumnMapping;
using Matching;

namespace App.Core
{
    /// <summary>
    /// The persisted list of scheduled batch jobs (one BackupRunner each) that RecordsControl
    /// shows. As an ITableData it gives one row per job and the grid's columns in the order of
    /// RecordsControl's Columns.AddRange: project file, start date, start time, last run,
    /// schedule, active, the three export options, export target and status. It is also each
    /// job's ProgressSink: a job's status change calls StateChanged, possibly from the job's
    /// monitor thread, and the list is saved again.
    /// </summary>
    public class RecordController : ITableData
    {
        public delegate void RecordChangedHandler(JobState state);

        /// <summary>
        /// Called with the new status whenever a job's status changes.
        /// </summary>
        public RecordChangedHandler StateChanged;

        /// <summary>
        /// The columns of the saved list.
        /// </summary>
        private enum StoreColumn
        {
            OutputPath,
            NextRun,
            LastRun,
            Interval,
            Enabled,
            Incremental,
            Differential,
            Full,
            Completed,
            Status,
            Target,
            Schedule
        }

        private readonly List<BackupRunner> records = new List<BackupRunner>();
        private readonly List<BackupRunner> started = new List<BackupRunner>();
        private string filePath;

        public RecordController()
        {
            StateChanged = new RecordChangedHandler(OnRecordChanged);
        }

        /// <summary>
        /// The file the list is saved in; by default in the user's data folder.
        /// </summary>
        public string FilePath
        {
            get
            {
                if (string.IsNullOrEmpty(filePath))
                {
                    filePath = StoragePaths.GetUserDataFolder() + UiText.JobListFileName();
                }
                return filePath;
            }
            set { filePath = value; }
        }

        /// <summary>
        /// Loads the saved jobs and starts the monitor of every active one.
        /// </summary>
        public void Initialize()
        {
            List<BackupRunner> loaded = new List<BackupRunner>();
            if (File.Exists(FilePath))
            {
                DataTable table = new DataTable();
                table.ReadXml(FilePath);
                foreach (DataRow row in table.Rows)
                {
                    loaded.Add(ReadRecord(row));
                }
            }
            lock (records)
            {
                records.Clear();
                records.AddRange(loaded);
            }
            foreach (BackupRunner record in loaded)
            {
                record.ProgressSink = this;
                UpdateMonitor(record);
            }
        }

        /// <summary>
        /// The job at a row, or null for an index that maps to none.
        /// </summary>
        public BackupRunner GetRecord(int index)
        {
            lock (records)
            {
                if (index >= 0 && index < records.Count)
                {
                    return records[index];
                }
            }
            return null;
        }

        public void AddRecord(BackupRunner record)
        {
            record.ProgressSink = this;
            lock (records)
            {
                records.Add(record);
            }
            UpdateMonitor(record);
            Save();
        }

        /// <summary>
        /// Stops the job's monitor and drops it from the list.
        /// </summary>
        public void RemoveRecord(BackupRunner record)
        {
            StopMonitor(record);
            lock (records)
            {
                records.Remove(record);
            }
            Save();
        }

        #region ITableData

        public int RecordCount
        {
            get
            {
                lock (records)
                {
                    return records.Count;
                }
            }
        }

        public int ColumnCount
        {
            get { return 11; }
        }

        /// <summary>
        /// The FieldNames of RecordsControl's columns, by AbsoluteIndex.
        /// </summary>
        public string GetColumnName(int column)
        {
            switch (column)
            {
                case 0:
                    return UiText.ProjectColumnCaption();
                case 1:
                    return UiText.DateColumnCaption();
                case 2:
                    return UiText.TimeColumnCaption();
                case 3:
                    return UiText.InfoColumnCaption();
                case 4:
                    return UiText.ScheduleColumnField();
                case 5:
                    return UiText.ActiveColumnField();
                case 6:
                    return UiText.FirstCheckColumnCaption();
                case 7:
                    return UiText.SecondCheckColumnCaption();
                case 8:
                    return UiText.ThirdCheckColumnCaption();
                case 9:
                    return UiText.ExportColumnCaption();
                default:
                    return UiText.StatusColumnCaption();
            }
        }

        public object GetData(int row, int column)
        {
            BackupRunner record = GetRecord(row);
            if (record == null)
            {
                return null;
            }
            BackupRunner.JobSettings settings = record.Settings;
            switch (column)
            {
                case 0:
                    return settings.OutputPath;
                case 1:
                case 2:
                    // The start date and time columns show the two parts of one moment.
                    return settings.NextRun;
                case 3:
                    // The last run; a job that never ran shows nothing.
                    if (settings.LastRun == DateTime.MinValue)
                    {
                        return null;
                    }
                    return settings.LastRun;
                case 4:
                    return settings.Interval;
                case 5:
                    return settings.Enabled;
                case 6:
                    return settings.Incremental;
                case 7:
                    return settings.Differential;
                case 8:
                    return settings.Full;
                case 9:
                    return settings.Target == null ? null : settings.Target.FilePath;
                default:
                    return settings.Status;
            }
        }

        /// <summary>
        /// Writes an edited cell into its job. The date column keeps the time of day and the time
        /// column keeps the date; the schedule, export target and status are set elsewhere.
        /// </summary>
        public void SetData(object value, int row, int column)
        {
            BackupRunner record = GetRecord(row);
            if (record == null)
            {
                return;
            }
            BackupRunner.JobSettings settings = record.Settings;
            switch (column)
            {
                case 0:
                    settings.OutputPath = value as string;
                    record.Store = null;
                    break;
                case 1:
                    if (value is DateTime)
                    {
                        settings.NextRun = ((DateTime)value).Date + StartTimeOfDay(settings);
                    }
                    break;
                case 2:
                    if (value is DateTime)
                    {
                        settings.NextRun = StartDate(settings) + ((DateTime)value).TimeOfDay;
                    }
                    break;
                case 5:
                    settings.Enabled = Convert.ToBoolean(value);
                    UpdateMonitor(record);
                    break;
                case 6:
                    settings.Incremental = Convert.ToBoolean(value);
                    break;
                case 7:
                    settings.Differential = Convert.ToBoolean(value);
                    break;
                case 8:
                    settings.Full = Convert.ToBoolean(value);
                    break;
                default:
                    return;
            }
            Save();
        }

        #endregion

        /// <summary>
        /// A job without a start yet (NextRun still at its MaxValue default) takes today's date or
        /// midnight for the part not edited.
        /// </summary>
        private static DateTime StartDate(BackupRunner.JobSettings settings)
        {
            return settings.NextRun == DateTime.MaxValue ? DateTime.Today : settings.NextRun.Date;
        }

        private static TimeSpan StartTimeOfDay(BackupRunner.JobSettings settings)
        {
            return settings.NextRun == DateTime.MaxValue ? TimeSpan.Zero : settings.NextRun.TimeOfDay;
        }

        /// <summary>
        /// Runs the job's monitor thread while the job is active, and stops it otherwise.
        /// </summary>
        private void UpdateMonitor(BackupRunner record)
        {
            if (record.Settings.Enabled)
            {
                lock (started)
                {
                    if (started.Contains(record))
                    {
                        return;
                    }
                    started.Add(record);
                }
                record.Start();
            }
            else
            {
                StopMonitor(record);
            }
        }

        private void StopMonitor(BackupRunner record)
        {
            bool running;
            lock (started)
            {
                running = started.Remove(record);
            }
            if (running)
            {
                record.Dispose();
            }
        }

        private void OnRecordChanged(JobState state)
        {
            Save();
        }

        /// <summary>
        /// Saves the list: one row per job, the schedule table and export target as XML text.
        /// </summary>
        public void Save()
        {
            lock (records)
            {
                DataTable table = CreateStoreTable();
                foreach (BackupRunner record in records)
                {
                    table.Rows.Add(WriteRecord(table.NewRow(), record));
                }
                string folder = Path.GetDirectoryName(FilePath);
                if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                // Shared, so a save from a job's monitor thread never meets a locked file.
                using (FileStream stream = new FileStream(FilePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                {
                    table.WriteXml(stream, XmlWriteMode.WriteSchema);
                }
            }
        }

        private static DataTable CreateStoreTable()
        {
            DataTable table = new DataTable(typeof(RecordController).Name);
            table.Columns.Add(StoreColumn.OutputPath.ToString(), typeof(string));
            table.Columns.Add(StoreColumn.NextRun.ToString(), typeof(DateTime));
            table.Columns.Add(StoreColumn.LastRun.ToString(), typeof(DateTime));
            table.Columns.Add(StoreColumn.Interval.ToString(), typeof(long));
            table.Columns.Add(StoreColumn.Enabled.ToString(), typeof(bool));
            table.Columns.Add(StoreColumn.Incremental.ToString(), typeof(bool));
            table.Columns.Add(StoreColumn.Differential.ToString(), typeof(bool));
            table.Columns.Add(StoreColumn.Full.ToString(), typeof(bool));
            table.Columns.Add(StoreColumn.Completed.ToString(), typeof(bool));
            table.Columns.Add(StoreColumn.Status.ToString(), typeof(int));
            table.Columns.Add(StoreColumn.Target.ToString(), typeof(string));
            table.Columns.Add(StoreColumn.Schedule.ToString(), typeof(string));
            return table;
        }

        private static DataRow WriteRecord(DataRow row, BackupRunner record)
        {
            BackupRunner.JobSettings settings = record.Settings;
            row[StoreColumn.OutputPath.ToString()] = (object)settings.OutputPath ?? DBNull.Value;
            row[StoreColumn.NextRun.ToString()] = settings.NextRun;
            row[StoreColumn.LastRun.ToString()] = settings.LastRun;
            row[StoreColumn.Interval.ToString()] = settings.Interval.Ticks;
            row[StoreColumn.Enabled.ToString()] = settings.Enabled;
            row[StoreColumn.Incremental.ToString()] = settings.Incremental;
            row[StoreColumn.Differential.ToString()] = settings.Differential;
            row[StoreColumn.Full.ToString()] = settings.Full;
            row[StoreColumn.Completed.ToString()] = settings.Completed;
            row[StoreColumn.Status.ToString()] = (int)settings.Status;
            row[StoreColumn.Target.ToString()] = settings.Target == null ? (object)DBNull.Value : settings.Target.ToString();
            StringWriter schedule = new StringWriter();
            settings.Table.WriteXml(schedule, XmlWriteMode.WriteSchema);
            row[StoreColumn.Schedule.ToString()] = schedule.ToString();
            return row;
        }

        private static BackupRunner ReadRecord(DataRow row)
        {
            BackupRunner.JobSettings settings = new BackupRunner.JobSettings();
            if (!row.IsNull(StoreColumn.Schedule.ToString()))
            {
                settings.Table.Clear();
                settings.Table.ReadXml(new StringReader((string)row[StoreColumn.Schedule.ToString()]));
                settings.Table.AcceptChanges();
            }
            settings.NextRun = (DateTime)row[StoreColumn.NextRun.ToString()];
            settings.LastRun = (DateTime)row[StoreColumn.LastRun.ToString()];
            settings.Interval = new TimeSpan((long)row[StoreColumn.Interval.ToString()]);
            settings.Enabled = (bool)row[StoreColumn.Enabled.ToString()];
            settings.Incremental = (bool)row[StoreColumn.Incremental.ToString()];
            settings.Differential = (bool)row[StoreColumn.Differential.ToString()];
            settings.Full = (bool)row[StoreColumn.Full.ToString()];
            settings.Completed = (bool)row[StoreColumn.Completed.ToString()];
            if (!row.IsNull(StoreColumn.OutputPath.ToString()))
            {
                settings.OutputPath = (string)row[StoreColumn.OutputPath.ToString()];
            }
            if (!row.IsNull(StoreColumn.Target.ToString()))
            {
                ExportTarget target = new ExportTarget();
                target.LoadFromXml((string)row[StoreColumn.Target.ToString()]);
                settings.Target = target;
            }
            // A job that was working when the list was last saved has no run going on now, so it
            // is idle again; completed and failed jobs keep their status.
            JobState status = (JobState)(int)row[StoreColumn.Status.ToString()];
            settings.Status = status == JobState.Working ? JobState.Idle : status;
            return new BackupRunner(settings);
        }
    }
}
