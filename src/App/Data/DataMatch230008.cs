/*
 * Keeps SnapshotReader items in a list, gives text filters a shared pattern field, and runs a
 * polling loop that checks a BackupRunner once a minute and moves its Settings.Status between
 * Idle, Working, Failed and Completed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using App.Index;

namespace App.Data
{
	public class FilterCollection
	{
		private List<SnapshotReader> items = new List<SnapshotReader>();

		public FilterCollection()
		{
		}

		public SnapshotReader this[int index]
		{
			get
			{
				return this.items[index];
			}
		}

		public int Count
		{
			get
			{
				return this.items.Count;
			}
		}

		public void Add(SnapshotReader item)
		{
			this.items.Add(item);
		}

		public void Clear()
		{
			this.items.Clear();
		}
	}
}

namespace App.Core
{
	public abstract class FilterBase
	{
		public string Pattern
		{
			get
			{
				return this.pattern;
			}
			set
			{
				this.pattern = value;
			}
		}

		public abstract bool Matches(string field);

		protected string pattern;
	}
}

namespace App.Core
{
	internal class JobMonitor
	{
		/// <summary>
		/// state must be a BackupRunner; otherwise job is null and the first check throws. The
		/// branches are tested in order each minute, and the loop ends only through
		/// ThreadAbortException, which is swallowed.
		/// </summary>
		public static void MonitorLoop(object state)
		{
			try
			{
				App.Index.BackupRunner job = state as App.Index.BackupRunner;
				while (true)
				{
					if (job.HasPendingAppointments && job.Settings.Status == JobState.Idle)
					{
						JobMonitor.RunJob(job);
					}
					else if (!job.HasPendingAppointments && job.Settings.Status == JobState.Failed)
					{
						job.Settings.Status = JobState.Idle;
					}
					else if (job.Settings.Completed && job.Settings.TryBackup(true) && job.Settings.Status == JobState.Failed)
					{
						job.Settings.Status = JobState.Idle;
					}
					Thread.Sleep(60000);
				}
			}
			catch (ThreadAbortException)
			{
			}
		}

		/// <summary>
		/// Sets Working before TryRun. On success it stamps LastRun; a job whose Settings.Completed
		/// is false, with zero Interval and no Table rows, becomes Completed, and any other success
		/// becomes Idle. Failure sets Failed for MonitorLoop to reset.
		/// </summary>
		private static void RunJob(App.Index.BackupRunner job)
		{
			job.Settings.Status = JobState.Working;
			if (job.TryRun())
			{
				job.Settings.LastRun = DateTime.Now;
				if (!job.Settings.Completed)
				{
					if (job.Settings.Interval.Ticks == 0L && job.Settings.Table.Rows.Count == 0)
					{
						job.Settings.Status = JobState.Completed;
					}
					else
					{
						job.Settings.Status = JobState.Idle;
					}
				}
				else
				{
					job.Settings.Status = JobState.Idle;
				}
			}
			else
			{
				job.Settings.Status = JobState.Failed;
			}
		}
	}
}
