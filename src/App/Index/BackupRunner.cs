/*
 * Runs scheduled export jobs for project files. A BackupRunner owns one JobSettings and a
 * background thread that runs JobMonitor.MonitorLoop with the runner. HasPendingAppointments tells
 * whether a run is due, and TryRun loads a fresh ProjectDocument from the job's OutputPath and
 * exports, each by its own flag, per-source originals, per-source match results and the duplicate
 * data. JobSettings keeps the schedule, flags and export target, and reports status changes
 * through the owner's ProgressSink. Cell is a small weighted holder for a filter and an index.
 */
namespace App.Index
{
	using System;
	using System.Data;
	using App.Core;
	using App.Grid;
	using Analysis;
	using ColumnMapping;
	using Matching;

	public class Cell
	{
		public readonly FilterBase Source;

		public readonly int Index;

		public double Weight;

		private double offset;

		public Cell(FilterBase source, int index, double weight)
		{
			Source = source;
			Index = index;
			Weight = weight;
		}

		public double Offset
		{
			get
			{
				return offset;
			}
			set
			{
				offset = value;
			}
		}

		/// <summary>
		/// False when Source.Pattern equals either the value from z.A() or the one from z.a();
		/// Source must not be null.
		/// </summary>
		public bool IsValid
		{
			get
			{
				bool valid = this.Source.Pattern != global::App.Grid.z.A() && this.Source.Pattern != global::App.Grid.z.a();
				return valid;
			}
		}
	}

	public class BackupRunner : IDisposable
	{
		/// <summary>
		/// Created by Start; Dispose uses it, so Start must run before Dispose.
		/// </summary>
		private System.Threading.Thread thread;

		private App.Core.RecordController progressSink;

		private BackupRunner.JobSettings settings;

		private ProjectDocument store;

		private DataTable pageTable;

		public BackupRunner(BackupRunner.JobSettings settings)
		{
			this.settings = settings;
			// Gives the settings a way back to this runner, whose ProgressSink the Status setter
			// notifies.
			this.settings.Owner = this;
		}

		public void Start()
		{
			this.thread = null;
			// A background thread, so it does not keep the process alive; MonitorLoop receives
			// this runner as its argument.
			this.thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(JobMonitor.MonitorLoop));
			this.thread.IsBackground = true;
			this.thread.Priority = System.Threading.ThreadPriority.Normal;
			this.thread.Start(this);
		}

		/// <summary>
		/// Runs only when a target is set and the project file exists; the document steps run in
		/// this fixed order before any export, and the exports follow as Incremental, Differential,
		/// Full. Any exception is swallowed and reported as false, so false does not tell which
		/// step failed.
		/// </summary>
		public bool TryRun()
		{
			bool succeeded = false;
			try
			{
				if (this.Settings.Target != null && System.IO.File.Exists(this.Settings.OutputPath))
				{
					bool reset = true;
					ProjectDocument store = this.Load(reset);
					store.ValidateFieldCounts();
					store.ReloadSources();
					store.BuildControls();
					store.SaveOptionsTo(App.Data.DeduplicationMode.SingleGrid.ToString());
					store.FindSelectedSource().b().OutputFieldsList.A(false);
					store.ExecuteReader(UiText.BQ(), true);
					store.MarkFieldsForRead();
					if (this.Settings.Incremental)
					{
						this.ExportOriginals(store);
					}
					if (this.Settings.Differential)
					{
						this.ExportMatchResults(store);
					}
					if (this.Settings.Full)
					{
						this.ExportMatchedData(store);
					}
					succeeded = true;
				}
			}
			catch 
			{
			}
			return succeeded;
		}

		public void Prepare(bool reset)
		{
			this.Store = this.Load(reset);
		}

		/// <summary>
		/// A document of its own from the project file. A run works on one of these, not on Store,
		/// which the job list loads and replaces on the UI thread while the run goes on.
		/// </summary>
		private ProjectDocument Load(bool reset)
		{
			ProjectDocument store = new ProjectDocument();
			store.LoadFile(this.Settings.OutputPath, reset);
			if (this.PageTable != null)
			{
				store.Catalog().A(this.PageTable);
			}
			return store;
		}

		/// <summary>
		/// For each source, appends UiText.DV(), the source's own target DataType and UiText.hk()
		/// to the shared target's DataType for one export, then restores the base value so the next
		/// source starts from it.
		/// </summary>
		private void ExportOriginals(ProjectDocument store)
		{
			for (int i = 0; i < store.SourceCount; i++)
			{
				DataSource xThis = store.SourceAt(i);
				ExportTarget sourceTarget = xThis.c().A();
				string sOutFileNameOriginal = this.Settings.Target.DataType;
				ExportTarget eExportOptions = this.Settings.Target;
				eExportOptions.DataType = eExportOptions.DataType + UiText.DV() + sourceTarget.DataType + UiText.hk();
				ExportDialog.RunExport(xThis.B().D(), this.Settings.Target);
				this.Settings.Target.DataType = sOutFileNameOriginal;
			}
		}

		/// <summary>
		/// Same naming scheme as ExportOriginals with UiText.hL() as the ending, exporting each
		/// source's grid view.
		/// </summary>
		private void ExportMatchResults(ProjectDocument store)
		{
			for (int i = 0; i < store.SourceCount; i++)
			{
				DataSource xThis = store.SourceAt(i);
				ExportTarget sourceTarget = xThis.c().A();
				string sOutFileNameOriginal = this.Settings.Target.DataType;
				ExportTarget eExportOptions = this.Settings.Target;
				eExportOptions.DataType = eExportOptions.DataType + UiText.DV() + sourceTarget.DataType + UiText.hL();
				ExportDialog.RunExport(xThis.b().GridView, this.Settings.Target);
				this.Settings.Target.DataType = sOutFileNameOriginal;
			}
		}

		/// <summary>
		/// The duplicate search must run ReadPages, Recalculate and FindDuplicates in that order
		/// before its results are read. Two exports follow: the duplicates with UiText.hM() and the
		/// copied pages with UiText.hm() appended to the base name. Each option call after them
		/// runs only when its store flag is set.
		/// </summary>
		private void ExportMatchedData(ProjectDocument store)
		{
			DuplicateFinder finder = new DuplicateFinder(store, store.Layout, store.TotalRecordCount, store.HorizontalScale, store.VerticalScale, store.Navigator());
			finder.ReadPages();
			finder.Recalculate();
			finder.FindDuplicates();
			string sOutFileNameOriginal = this.Settings.Target.DataType;
			this.Settings.Target.DataType = sOutFileNameOriginal + UiText.hM();
			ExportDialog.RunExport(finder.Duplicates, this.Settings.Target);
			RecordSource xTmp = finder.CopyPages();
			this.Settings.Target.DataType = sOutFileNameOriginal + UiText.hm();
			ExportDialog.RunExport(xTmp, this.Settings.Target);
			if (store.ShowDetails)
			{
				finder.ApplyOptions(false, store.ShowSummary, store.AllowExport, false, false);
			}
			if (store.ReadOnly)
			{
				finder.ApplyOptions(true, store.ShowSummary, store.AllowExport, false, false);
			}
			if (store.ShowIndicator)
			{
				finder.UpdateSelectionFlags();
			}
			if (store.WordWrap)
			{
				finder.ApplyOptions(true, store.ShowSummary, store.AllowExport, true, false);
			}
			// Restores the base name for later runs.
			this.Settings.Target.DataType = sOutFileNameOriginal;
		}

		public App.Core.RecordController ProgressSink
		{
			get
			{
				return this.progressSink;
			}
			set
			{
				this.progressSink = value;
			}
		}

		public BackupRunner.JobSettings Settings
		{
			get
			{
				return this.settings;
			}
		}

		public ProjectDocument Store
		{
			get
			{
				return this.store;
			}
			set
			{
				this.store = value;
			}
		}

		/// <summary>
		/// A completed job is pending when the project file exists and TryBackup(true) succeeds.
		/// Otherwise a nonzero interval, then appointment rows, then the single NextRun time
		/// decide, in that order.
		/// </summary>
		public bool HasPendingAppointments
		{
			get
			{
				bool pending = false;
				if (this.Settings.Completed)
				{
					if (System.IO.File.Exists(this.Settings.OutputPath))
					{
						pending = this.Settings.TryBackup(true);
					}
				}
				else
				{
					TimeSpan interval = this.Settings.Interval;
					if (interval.Ticks != 0L)
					{
						// Finds the latest scheduled time not after now. Example: NextRun 08:00,
						// interval 1 hour and now 10:30 give 2 whole periods and a due time of
						// 10:00, which is pending if LastRun is before 10:00.
						TimeSpan elapsed = DateTime.Now.Subtract(this.Settings.NextRun);
						long periods = elapsed.Ticks / this.Settings.Interval.Ticks;
						TimeSpan shift = new TimeSpan(periods * this.Settings.Interval.Ticks);
						DateTime dueTime = this.Settings.NextRun.Add(shift);
						pending = this.Settings.NextRun < DateTime.Now && dueTime > this.Settings.LastRun;
					}
					else if (this.Settings.Table.Rows.Count > 0)
					{
						// The appointments are rebuilt from the job's table in a new storage on
						// each check.
						DevExpress.XtraScheduler.SchedulerStorage storage = new DevExpress.XtraScheduler.SchedulerStorage();
						SchedulerForm.BindStorage(storage, this.Settings.Table);
						for (int i = 0; i < storage.Appointments.Count; i++)
						{
							DevExpress.XtraScheduler.Appointment appointment = storage.Appointments[i];
							if (this.IsAppointmentDue(appointment))
							{
								pending = true;
								break;
							}
						}
					}
					else
					{
						// NextRun starts at DateTime.MaxValue, so a job with no schedule set never
						// comes due here.
						pending = this.Settings.NextRun < DateTime.Now;
					}
				}
				return pending;
			}
		}

		/// <summary>
		/// A Normal appointment is due when it started after LastRun and before now. A Pattern
		/// appointment walks its occurrences from index 0 and stops at the first one that starts
		/// after LastRun (due) or after now (not due). Every other appointment type is never due.
		/// </summary>
		private bool IsAppointmentDue(DevExpress.XtraScheduler.Appointment appointment)
		{
			bool due = false;
			if (appointment.Type == DevExpress.XtraScheduler.AppointmentType.Normal)
			{
				due = appointment.Start < DateTime.Now && appointment.Start > this.Settings.LastRun;
			}
			else if (appointment.Type == DevExpress.XtraScheduler.AppointmentType.Pattern)
			{
				int index = 0;
				while (true)
				{
					DevExpress.XtraScheduler.Appointment occurrence = appointment.GetOccurrence(index);
					// GetOccurrence gives null past the end of the pattern's range.
					if (occurrence == null || occurrence.Start > DateTime.Now)
					{
						break;
					}
					due = occurrence.Start > this.Settings.LastRun;
					if (due)
					{
						break;
					}
					index++;
				}
			}
			return due;
		}

		public DataTable PageTable
		{
			get
			{
				return this.pageTable;
			}
			set
			{
				this.pageTable = value;
			}
		}

		public void Dispose()
		{
			// Then waits, polling once a second, until the monitor thread has ended.
			this.thread.Abort();
			// A stopped background thread reports Background | Stopped under Mono, so the Stopped bit is tested.
			while ((this.thread.ThreadState & System.Threading.ThreadState.Stopped) == 0)
			{
				System.Threading.Thread.Sleep(1000);
			}
		}

		public class JobSettings
		{
			public enum SlotKind
			{
				Slot0,
				Slot1,
				Slot2,
				Slot3,
				Slot4,
				Slot5,
				Slot6,
				Slot7,
				Slot8,
				Slot9,
				Slot10,
				Slot11
			}

			private string outputPath;

			private DateTime nextRun = System.DateTime.MaxValue;

			private bool incremental;

			private bool differential;

			private bool full;

			private ExportTarget target;

			private DataTable table;

			private JobState status;

			private bool completed;

			private BackupRunner owner;

			private DateTime lastRun;

			private TimeSpan interval = new TimeSpan(0L);

			private bool enabled;

			public JobSettings()
			{
				this.CreateTable();
			}

			/// <summary>
			/// Loads the project without reset and asks whether its sources are unchanged since
			/// LastRun, or since DateTime.MinValue when sinceLastRun is false. A missing file or
			/// any exception gives false, and the document is disposed either way.
			/// </summary>
			public bool TryBackup(bool sinceLastRun)
			{
				bool result = false;
				try
				{
					if (System.IO.File.Exists(this.OutputPath))
					{
						using (ProjectDocument dbAccessLayerExcel = new ProjectDocument())
						{
							dbAccessLayerExcel.LoadFile(this.OutputPath, false);
							DateTime date = sinceLastRun ? this.LastRun : DateTime.MinValue;
							result = dbAccessLayerExcel.AreSourcesUnchangedSince(date);
						}
					}
				}
				catch
				{
				}
				return result;
			}

			/// <summary>
			/// Builds the 12-column table that HasPendingAppointments binds to a scheduler storage;
			/// each column passes UiText.BQ() as its expression and uses element mapping.
			/// </summary>
			private void CreateTable()
			{
				this.Table = new DataTable(UiText.hN());
				DataColumn dataColumn = new DataColumn(UiText.hn(), typeof(bool), UiText.BQ(), MappingType.Element);
				this.Table.Columns.Add(dataColumn);
				dataColumn = new DataColumn(UiText.hH(), typeof(string), UiText.BQ(), MappingType.Element);
				this.Table.Columns.Add(dataColumn);
				dataColumn = new DataColumn(UiText.hO(), typeof(DateTime), UiText.BQ(), MappingType.Element);
				this.Table.Columns.Add(dataColumn);
				dataColumn = new DataColumn(UiText.ho(), typeof(int), UiText.BQ(), MappingType.Element);
				this.Table.Columns.Add(dataColumn);
				dataColumn = new DataColumn(UiText.hP(), typeof(string), UiText.BQ(), MappingType.Element);
				this.Table.Columns.Add(dataColumn);
				dataColumn = new DataColumn(UiText.hp(), typeof(string), UiText.BQ(), MappingType.Element);
				this.Table.Columns.Add(dataColumn);
				dataColumn = new DataColumn(UiText.hQ(), typeof(string), UiText.BQ(), MappingType.Element);
				this.Table.Columns.Add(dataColumn);
				dataColumn = new DataColumn(UiText.hq(), typeof(int), UiText.BQ(), MappingType.Element);
				this.Table.Columns.Add(dataColumn);
				dataColumn = new DataColumn(UiText.hR(), typeof(System.DateTime), UiText.BQ(), MappingType.Element);
				this.Table.Columns.Add(dataColumn);
				dataColumn = new DataColumn(UiText.hr(), typeof(int), UiText.BQ(), MappingType.Element);
				this.Table.Columns.Add(dataColumn);
				dataColumn = new DataColumn(UiText.hS(), typeof(string), UiText.BQ(), MappingType.Element);
				this.Table.Columns.Add(dataColumn);
				dataColumn = new DataColumn(UiText.aN(), typeof(int), UiText.BQ(), MappingType.Element);
				this.Table.Columns.Add(dataColumn);
			}

			public bool OutputExists()
			{
				return System.IO.File.Exists(this.OutputPath);
			}

			public bool HasTarget()
			{
				return this.Target != null;
			}

			public bool IsReady()
			{
				bool result = this.OutputExists() && this.HasTarget();
				return result;
			}

			public string OutputPath
			{
				get
				{
					return this.outputPath;
				}
				// Setting the path or the target moves Status to Idle once both are valid, and
				// that also notifies the owner.
				set
				{
					this.outputPath = value;
					if (this.IsReady())
					{
						this.Status = JobState.Idle;
					}
				}
			}

			public DateTime NextRun
			{
				get
				{
					return this.nextRun;
				}
				set
				{
					this.nextRun = value;
				}
			}

			public bool Incremental
			{
				get
				{
					return this.incremental;
				}
				set
				{
					this.incremental = value;
				}
			}

			public bool Differential
			{
				get
				{
					return this.differential;
				}
				set
				{
					this.differential = value;
				}
			}

			public bool Full
			{
				get
				{
					return this.full;
				}
				set
				{
					this.full = value;
				}
			}

			public ExportTarget Target
			{
				get
				{
					return this.target;
				}
				set
				{
					this.target = value;
					if (this.IsReady())
					{
						this.Status = JobState.Idle;
					}
				}
			}

			public DataTable Table
			{
				get
				{
					return this.table;
				}
				set
				{
					this.table = value;
				}
			}

			/// <summary>
			/// Also true for an empty table; rows marked Deleted but not yet accepted are still in
			/// Rows and are skipped here.
			/// </summary>
			public bool AllRowsDeleted
			{
				get
				{
					bool result = true;
					foreach (DataRow dataRow in this.Table.Rows)
					{
						if (dataRow.RowState != DataRowState.Deleted)
						{
							result = false;
							break;
						}
					}
					return result;
				}
			}

			/// <summary>
			/// Reads as Undefined while the output file is missing or no target is set, whatever
			/// value was stored.
			/// </summary>
			public JobState Status
			{
				get
				{
					if (!this.IsReady())
					{
						return JobState.Undefined;
					}
					return this.status;
				}
				// Raises StateChanged with the new value; once Owner is set, its ProgressSink must
				// be set too, because it is dereferenced without a check.
				set
				{
					this.status = value;
					if (this.Owner != null && this.Owner.ProgressSink.StateChanged != null)
					{
						this.Owner.ProgressSink.StateChanged(this.status);
					}
				}
			}

			public bool Completed
			{
				get
				{
					return this.completed;
				}
				set
				{
					this.completed = value;
				}
			}

			/// <summary>
			/// Whether the job's monitor runs (the active column; RecordController starts and stops it).
			/// </summary>
			public bool Enabled
			{
				get
				{
					return this.enabled;
				}
				set
				{
					this.enabled = value;
				}
			}

			public BackupRunner Owner
			{
				get
				{
					return this.owner;
				}
				set
				{
					this.owner = value;
				}
			}

			public System.DateTime LastRun
			{
				get
				{
					return this.lastRun;
				}
				set
				{
					this.lastRun = value;
				}
			}

			/// <summary>
			/// Reads as zero while Completed; the stored value comes back once Completed is
			/// cleared.
			/// </summary>
			public System.TimeSpan Interval
			{
				get
				{
					TimeSpan result;
					if (this.Completed)
					{
						result = new TimeSpan(0L);
					}
					else
					{
						result = this.interval;
					}
					return result;
				}
				set
				{
					this.interval = value;
				}
			}
		}
	}
}
