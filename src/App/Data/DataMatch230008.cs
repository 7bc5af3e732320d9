using System;
using System.Collections.Generic;
using System.Threading;
using App.Index;

namespace App.Data
{
	/// <summary>
	/// Ordered list of snapshot readers; an out-of-range index throws from the inner list.
	/// </summary>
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
	/// <summary>
	/// Base for text filters; subclasses decide how Pattern is used.
	/// </summary>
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
	/// <summary>
	/// Background loop that polls one job every minute.
	/// </summary>
	internal class JobMonitor
	{
		public static void MonitorLoop(object state)
		{
			try
			{
				// A state of another type yields null and the first call throws.
				App.Index.c job = state as App.Index.c;
				while (true)
				{
					// Run only when enabled and idle.
					if (job.E() && job.D().G() == JobState.Idle)
					{
						JobMonitor.RunJob(job);
					}
					else if (!job.E() && job.D().G() == JobState.Failed)
					{
						// Disabled failed jobs reset to idle.
						job.D().A(JobState.Idle);
					}
					else if (job.D().g() && job.D().A(true) && job.D().G() == JobState.Failed)
					{
						job.D().A(JobState.Idle);
					}
					// Sleep between polls; a thread abort ends the loop quietly.
					Thread.Sleep(60000);
				}
			}
			catch (ThreadAbortException)
			{
			}
		}

		/// <summary>
		/// Marks working first, then sets the final state from the result.
		/// </summary>
		private static void RunJob(App.Index.c job)
		{
			job.D().A(JobState.Working);
			if (job.a())
			{
				job.D().a(DateTime.Now);
				if (!job.D().g())
				{
					// No time value and no rows means nothing remains, so complete.
					if (job.D().I().Ticks == 0L && job.D().F().Rows.Count == 0)
					{
						job.D().A(JobState.Completed);
					}
					else
					{
						job.D().A(JobState.Idle);
					}
				}
				else
				{
					job.D().A(JobState.Idle);
				}
			}
			else
			{
				// A false result marks failure, retried later by the loop.
				job.D().A(JobState.Failed);
			}
		}
	}
}
