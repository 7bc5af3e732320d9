using System;
using System.Data;
using System.IO;
using System.Threading;
using App.Core;
using App.Editors;
using App.Index;
using ColumnMapping;
using DevExpress.XtraScheduler;
using Matching;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// Batch jobs: a job (BackupRunner with its JobSettings) in the persisted job list
    /// (RecordController), its monitor loop (JobMonitor) and its schedule (SchedulerForm's table).
    /// </summary>
    public class SchedulerTests
    {
        /// <summary>
        /// A saved project with one CSV source whose Name field is matched.
        /// </summary>
        private static string SaveProject(string folder)
        {
            Analysis.DataCache.DefaultFolder = folder;
            string csvPath = Path.Combine(folder, "people.csv");
            File.WriteAllText(csvPath, "Name,City\nAnn,Oslo\nBob,Rome\nAnn,Oslo\n");
            ProjectDocument doc = new ProjectDocument();
            CsvDataSource csv = new CsvDataSource(csvPath, true, ',', '"', '"', '#', "utf-8");
            csv.SetFieldSelected(csv.GetCurrentField(), true);
            DataSource ds = new DataSource(doc);
            ds.A(csv);
            ds.j();
            doc.AddLoadedSource(ds);
            doc.SelectSource(ds);
            doc.Host.Refresh();
            string project = Path.Combine(folder, "project.xml");
            doc.SaveToFile(project);
            doc.Dispose();
            return project;
        }

        /// <summary>
        /// A CSV export target the way the export dialog prepares it in batch mode.
        /// </summary>
        private static ExportTarget CsvTarget(string folder)
        {
            string file = Path.Combine(folder, "export.csv");
            IMapperDataSource writer = DataSource.PrepareExport(null, DataSourceType.CSV, ref file, null, true);
            return writer.GetCurrentField();
        }

        private static RecordController NewController(string folder)
        {
            RecordController controller = new RecordController();
            controller.FilePath = Path.Combine(folder, "jobs.xml");
            return controller;
        }

        /// <summary>
        /// Waits (at most 30 s) until the condition holds, for what the monitor threads do.
        /// </summary>
        private static void WaitUntil(Func<bool> condition, string what)
        {
            DateTime limit = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                Assert.True(DateTime.Now < limit, what);
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Waits until the monitor has settled the job after a run.
        /// </summary>
        private static void WaitForRun(BackupRunner job)
        {
            WaitUntil(() => job.Settings.Status != JobState.Working
                && (job.Settings.LastRun != DateTime.MinValue || job.Settings.Status == JobState.Failed), "the job did not run");
        }

        [Fact]
        public void DueJobRunsAndExportsAndAJobNotDueDoesNot()
        {
            // A job of the same list that is not due for an hour.
            string later = FoundationTests.NewFolder();
            BackupRunner.JobSettings notDue = new BackupRunner.JobSettings();
            notDue.OutputPath = SaveProject(later);
            notDue.Target = CsvTarget(later);
            notDue.Incremental = true;
            notDue.Enabled = true;
            notDue.NextRun = DateTime.Now.AddHours(1);
            BackupRunner waiting = new BackupRunner(notDue);
            Assert.False(waiting.HasPendingAppointments);

            string folder = FoundationTests.NewFolder();
            BackupRunner.JobSettings settings = new BackupRunner.JobSettings();
            settings.OutputPath = SaveProject(folder);
            settings.Target = CsvTarget(folder);
            settings.Incremental = true;
            settings.Differential = true;
            settings.Full = true;
            settings.Enabled = true;
            // Recurring every minute from a moment just past, so the first poll finds it due.
            settings.NextRun = DateTime.Now.AddSeconds(-1);
            settings.Interval = TimeSpan.FromMinutes(1);
            BackupRunner job = new BackupRunner(settings);
            Assert.Equal(JobState.Idle, settings.Status);
            Assert.True(job.HasPendingAppointments);

            RecordController controller = NewController(folder);
            JobState reported = JobState.Undefined;
            controller.StateChanged += delegate(JobState state) { reported = state; };
            // The job list loads the focused job's project into Store on the UI thread; a run loads its own.
            job.Prepare(false);
            ProjectDocument shown = job.Store;
            // Each monitor polls as it starts; the due job's run takes far longer than that poll.
            controller.AddRecord(waiting);
            controller.AddRecord(job);
            WaitForRun(job);
            Assert.Same(shown, job.Store);
            // The status reaches the list from the job's own thread.
            WaitUntil(() => reported == JobState.Idle, "the list was not told");
            controller.RemoveRecord(job);
            controller.RemoveRecord(waiting);

            Assert.Equal(JobState.Idle, settings.Status);
            Assert.NotEmpty(Directory.GetFiles(folder, "export*"));
            // Each part goes to its own file in the target's folder, named after the part.
            Func<string, string> part = name => Path.Combine(folder, App.Index.ExportDialog.SanitizeFileName(name) + ".csv");
            Assert.Equal(new[] { "Name,City", "Ann,Oslo", "Bob,Rome", "Ann,Oslo" }, File.ReadAllLines(part("export" + UiText.DV() + "people" + UiText.hk())));
            Assert.Equal(4, File.ReadAllLines(part("export" + UiText.DV() + "people" + UiText.hL())).Length);
            Assert.True(File.Exists(part("export" + UiText.hM())));
            Assert.True(File.Exists(part("export" + UiText.hm())));
            Assert.False(File.Exists(Path.Combine(folder, "export.csv")));
            // Run for this turn: the next one is a minute after the start.
            Assert.False(job.HasPendingAppointments);
            Assert.Equal(JobState.Idle, notDue.Status);
            Assert.Equal(DateTime.MinValue, notDue.LastRun);
            Assert.Empty(Directory.GetFiles(later, "export*"));
        }

        [Fact]
        public void ScheduledAppointmentsDecideWhenAJobIsDue()
        {
            BackupRunner.JobSettings settings = new BackupRunner.JobSettings();
            BackupRunner job = new BackupRunner(settings);
            SchedulerStorage storage = new SchedulerStorage();
            Analysis.SchedulerForm.BindStorage(storage, settings.Table);

            // A one-off appointment still to come is not due.
            storage.Appointments.Add(new Appointment(AppointmentType.Normal, DateTime.Now.AddHours(2), DateTime.Now.AddHours(2)));
            Assert.False(job.HasPendingAppointments);

            // A daily pattern of three occurrences that all lie before the last run is not due;
            // one that began yesterday is due again today until it has run.
            Appointment pattern = new Appointment(AppointmentType.Pattern, DateTime.Now.AddDays(-10), DateTime.Now.AddDays(-10));
            pattern.RecurrenceInfo.Range = RecurrenceRange.OccurrenceCount;
            pattern.RecurrenceInfo.OccurrenceCount = 3;
            storage.Appointments.Add(pattern);
            settings.LastRun = DateTime.Now.AddDays(-5);
            Assert.False(job.HasPendingAppointments);

            Appointment daily = new Appointment(AppointmentType.Pattern, DateTime.Now.AddDays(-1).AddMinutes(-1), DateTime.Now.AddDays(-1).AddMinutes(-1));
            storage.Appointments.Add(daily);
            Assert.True(job.HasPendingAppointments);
            settings.LastRun = DateTime.Now;
            Assert.False(job.HasPendingAppointments);
        }

        [Fact]
        public void JobListKeepsItsJobsAndSchedules()
        {
            string folder = FoundationTests.NewFolder();
            RecordController controller = NewController(folder);
            BackupRunner.JobSettings settings = new BackupRunner.JobSettings();
            settings.OutputPath = SaveProject(folder);
            settings.Target = CsvTarget(folder);
            settings.Full = true;
            settings.NextRun = new DateTime(2030, 1, 2, 3, 4, 0);
            SchedulerStorage storage = new SchedulerStorage();
            Analysis.SchedulerForm.BindStorage(storage, settings.Table);
            Appointment weekly = new Appointment(AppointmentType.Pattern, settings.NextRun, settings.NextRun);
            weekly.RecurrenceInfo.Type = RecurrenceType.Weekly;
            weekly.RecurrenceInfo.WeekDays = WeekDays.Monday | WeekDays.Friday;
            storage.Appointments.Add(weekly);
            controller.AddRecord(new BackupRunner(settings));
            // The time column keeps the date.
            controller.SetData(new DateTime(2000, 1, 1, 5, 6, 0), 0, 2);

            RecordController reloaded = NewController(folder);
            reloaded.Initialize();
            Assert.Equal(1, reloaded.RecordCount);
            Assert.Null(reloaded.GetRecord(1));
            BackupRunner.JobSettings loaded = reloaded.GetRecord(0).Settings;
            Assert.Equal(settings.OutputPath, reloaded.GetData(0, 0));
            Assert.Equal(new DateTime(2030, 1, 2, 5, 6, 0), loaded.NextRun);
            Assert.True(loaded.Full);
            Assert.False(loaded.Enabled);
            Assert.Equal(settings.Target.FilePath, reloaded.GetData(0, 9));
            Assert.Equal(JobState.Idle, reloaded.GetData(0, 10));
            SchedulerStorage reread = new SchedulerStorage();
            Analysis.SchedulerForm.BindStorage(reread, loaded.Table);
            Assert.Equal(1, reread.Appointments.Count);
            Assert.Equal(WeekDays.Monday | WeekDays.Friday, reread.Appointments[0].RecurrenceInfo.WeekDays);
        }

        [Fact]
        public void RecurringScheduleComesBackInTheAppointmentFormAndIsSavedAsItWas()
        {
            BackupRunner.JobSettings settings = new BackupRunner.JobSettings();
            SchedulerStorage storage = new SchedulerStorage();
            Analysis.SchedulerForm.BindStorage(storage, settings.Table);
            Appointment weekly = new Appointment(AppointmentType.Pattern, DateTime.Now, DateTime.Now);
            weekly.RecurrenceInfo.Type = RecurrenceType.Weekly;
            weekly.RecurrenceInfo.Periodicity = 2;
            weekly.RecurrenceInfo.WeekDays = WeekDays.Monday | WeekDays.Wednesday;
            storage.Appointments.Add(weekly);

            // Reopened from the table, the form shows the weekly pattern, and its OK keeps it.
            SchedulerStorage reread = new SchedulerStorage();
            Analysis.SchedulerForm.BindStorage(reread, settings.Table);
            using (Analysis.AppointmentForm form = new Analysis.AppointmentForm(reread.Appointments[0]))
            {
                RecurrenceInfo shown = form.GetRecurrenceControl().RecurrenceInfo;
                Assert.Equal(RecurrenceType.Weekly, shown.Type);
                Assert.Equal(2, shown.Periodicity);
                Assert.Equal(WeekDays.Monday | WeekDays.Wednesday, shown.WeekDays);
                typeof(Analysis.AppointmentForm).GetMethod("OnSave", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(form, new object[] { form, EventArgs.Empty });
            }
            SchedulerStorage saved = new SchedulerStorage();
            Analysis.SchedulerForm.BindStorage(saved, settings.Table);
            Assert.Equal(RecurrenceType.Weekly, saved.Appointments[0].RecurrenceInfo.Type);
            Assert.Equal(2, saved.Appointments[0].RecurrenceInfo.Periodicity);
            Assert.Equal(WeekDays.Monday | WeekDays.Wednesday, saved.Appointments[0].RecurrenceInfo.WeekDays);
        }

        [Fact]
        public void JobWithoutProjectOrTargetIsNotReadyAndAFailedRunIsMarked()
        {
            string folder = FoundationTests.NewFolder();
            RecordController controller = NewController(folder);
            BackupRunner.JobSettings settings = new BackupRunner.JobSettings();
            BackupRunner job = new BackupRunner(settings);
            controller.AddRecord(job);
            // No project file and no export target: not ready, and a run does nothing.
            Assert.False(settings.IsReady());
            Assert.Equal(JobState.Undefined, settings.Status);
            Assert.False(job.TryRun());
            settings.Target = CsvTarget(folder);
            Assert.False(settings.IsReady());

            // A project without sources: the due run fails and is marked failed.
            string empty = Path.Combine(folder, "empty.xml");
            ProjectDocument doc = new ProjectDocument();
            doc.SaveToFile(empty);
            doc.Dispose();
            settings.OutputPath = empty;
            settings.NextRun = DateTime.Now.AddSeconds(-1);
            // Ticking the active column starts the job's monitor.
            controller.SetData(true, 0, 5);
            WaitForRun(job);
            controller.RemoveRecord(job);
            Assert.Equal(JobState.Failed, settings.Status);
            Assert.Equal(DateTime.MinValue, settings.LastRun);
        }

        [Fact]
        public void JobListStaysDisabledInTheUnregisteredTrial()
        {
            Assert.False(ApplicationState.IsLicensed);
            using (App.Grid.RecordsControl control = new App.Grid.RecordsControl())
            {
                Assert.False(control.Enabled);
            }
        }
    }
}
