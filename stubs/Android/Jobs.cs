// Host stand-in for Mono.Android's Android.App.Job (not served here): a job scheduler that keeps the
// scheduled jobs by id and runs them when due (a real timer per job) or when a test calls RunNow/RunDue.
// A run creates the JobService subclass and calls OnStartJob with the job's extras.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;

namespace Android.App.Job
{
    public enum NetworkType
    {
        None = 0,
        Any = 1,
        Unmetered = 2,
        NotRoaming = 3,
        Cellular = 4,
    }

    public enum BackoffPolicy
    {
        Linear = 0,
        Exponential = 1,
    }

    public class JobInfo : Java.Lang.Object
    {
        private JobInfo(Builder builder)
        {
            Id = builder.JobId;
            Service = builder.Service;
            Extras = builder.Extras ?? new PersistableBundle();
            // The required network is kept but never waited for; Android holds the job until such
            // a network is available.
            NetworkType = builder.Network;
            IsPeriodic = builder.Interval > 0;
            // Any positive interval is used as is; Android raises periodic intervals below its
            // 15-minute minimum.
            IntervalMillis = builder.Interval;
            InitialBackoffMillis = builder.Backoff;
            BackoffPolicy = builder.Policy;
        }

        public int Id { get; }
        public ComponentName Service { get; }
        public PersistableBundle Extras { get; }
        public NetworkType NetworkType { get; }
        public bool IsPeriodic { get; }
        public long IntervalMillis { get; }
        public long InitialBackoffMillis { get; }
        public BackoffPolicy BackoffPolicy { get; }

        public class Builder : Java.Lang.Object
        {
            internal int JobId;
            internal ComponentName Service;
            internal PersistableBundle Extras;
            internal NetworkType Network;
            internal long Interval;
            internal long Backoff = 30000;
            internal BackoffPolicy Policy = BackoffPolicy.Exponential;

            public Builder(int jobId, ComponentName jobService)
            {
                JobId = jobId;
                Service = jobService ?? throw new ArgumentNullException(nameof(jobService));
            }

            public Builder SetExtras(PersistableBundle extras) { Extras = extras; return this; }
            public Builder SetRequiredNetworkType(NetworkType networkType) { Network = networkType; return this; }
            public Builder SetPeriodic(long intervalMillis) { Interval = intervalMillis; return this; }
            public Builder SetBackoffCriteria(long initialBackoffMillis, BackoffPolicy backoffPolicy) { Backoff = initialBackoffMillis; Policy = backoffPolicy; return this; }
            public JobInfo Build() => new JobInfo(this);
        }
    }

    public class JobParameters : Java.Lang.Object
    {
        internal JobParameters(JobInfo job)
        {
            JobId = job.Id;
            Extras = job.Extras;
        }

        public int JobId { get; }
        public PersistableBundle Extras { get; }

        internal TaskCompletionSource<bool> Finished { get; } = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
    }

    public abstract class JobService : Service
    {
        public abstract bool OnStartJob(JobParameters @params);

        public abstract bool OnStopJob(JobParameters @params);

        public void JobFinished(JobParameters @params, bool needsReschedule) => @params.Finished.TrySetResult(needsReschedule);
    }

    /// <summary>
    /// The system's job scheduler: Application.Context.GetSystemService(Context.JobSchedulerService).
    /// </summary>
    public class JobScheduler : Java.Lang.Object
    {
        public const int ResultFailure = 0;
        public const int ResultSuccess = 1;

        internal static readonly JobScheduler Instance = new JobScheduler();

        private readonly Dictionary<int, Pending> pending = new Dictionary<int, Pending>();

        private JobScheduler()
        {
        }

        public IList<JobInfo> AllPendingJobs
        {
            get { lock (pending) return pending.Values.Select(p => p.Job).ToList(); }
        }

        public JobInfo GetPendingJob(int jobId)
        {
            lock (pending) return pending.TryGetValue(jobId, out var p) ? p.Job : null;
        }

        /// <summary>
        /// Keeps the job, replacing (and stopping) one with the same id. A periodic job is first due
        /// one interval from now, a one-off job at once.
        /// </summary>
        public int Schedule(JobInfo job)
        {
            if (!typeof(JobService).IsAssignableFrom(job.Service.Class.Type))
                return ResultFailure;
            Cancel(job.Id);
            var p = new Pending(this, job);
            lock (pending) pending[job.Id] = p;
            Console.WriteLine($"JOB schedule {job.Id} {job.Service.ClassName}" + (job.IsPeriodic ? $" every {job.IntervalMillis / 1000.0}s" : ""));
            p.Arm(TimeSpan.FromMilliseconds(job.IntervalMillis));
            return ResultSuccess;
        }

        public void Cancel(int jobId)
        {
            Pending p;
            lock (pending)
            {
                if (!pending.TryGetValue(jobId, out p))
                    return;
                pending.Remove(jobId);
            }
            Console.WriteLine($"JOB cancel {jobId}");
            p.Stop();
        }

        public void CancelAll()
        {
            foreach (var job in AllPendingJobs)
                Cancel(job.Id);
        }

        /// <summary>
        /// Host only: runs the pending job now. The task ends when the job calls JobFinished (or its
        /// OnStartJob returns false) and tells whether it asked to be rescheduled.
        /// </summary>
        public Task<bool> RunNow(int jobId)
        {
            Pending p;
            lock (pending)
            {
                if (!pending.TryGetValue(jobId, out p))
                    throw new InvalidOperationException($"No job {jobId} is scheduled.");
            }
            return p.Run();
        }

        /// <summary>
        /// Host only: runs every pending job whose time has come, and waits for them.
        /// </summary>
        public Task RunDue()
        {
            List<Pending> due;
            lock (pending) due = pending.Values.Where(p => p.DueAt <= DateTime.UtcNow).ToList();
            return Task.WhenAll(due.Select(p => p.Run()));
        }

        private sealed class Pending
        {
            private readonly JobScheduler owner;
            private readonly Timer timer;
            private Task<bool> running;
            private JobService service;
            private JobParameters parameters;
            private int failures;
            private bool stopped;

            public Pending(JobScheduler owner, JobInfo job)
            {
                this.owner = owner;
                Job = job;
                timer = new Timer(_ => Run());
            }

            public JobInfo Job { get; }

            public DateTime DueAt { get; private set; }

            public void Arm(TimeSpan delay)
            {
                lock (this)
                {
                    DueAt = DateTime.UtcNow + delay;
                    if (!stopped)
                        timer.Change(delay, Timeout.InfiniteTimeSpan);
                }
            }

            public Task<bool> Run()
            {
                lock (this)
                {
                    if (running != null || stopped)
                        return running ?? Task.FromResult(false);
                    timer.Change(Timeout.Infinite, Timeout.Infinite);
                    running = RunOnce();
                    return running;
                }
            }

            public void Stop()
            {
                JobService s;
                JobParameters p;
                lock (this)
                {
                    stopped = true;
                    timer.Dispose();
                    s = service;
                    p = parameters;
                }
                if (s != null && !p.Finished.Task.IsCompleted)
                {
                    s.OnStopJob(p);
                    p.Finished.TrySetResult(false);
                }
            }

            private async Task<bool> RunOnce()
            {
                bool reschedule = false;
                try
                {
                    await Task.Yield();
                    Console.WriteLine($"JOB run {Job.Id} {Job.Service.ClassName}");
                    var p = new JobParameters(Job);
                    var s = (JobService)Activator.CreateInstance(Job.Service.Class.Type);
                    lock (this)
                    {
                        service = s;
                        parameters = p;
                    }
                    // OnStartJob runs on a pool thread here; Android calls it on the app's main
                    // thread.
                    if (s.OnStartJob(p))
                        reschedule = await p.Finished.Task.ConfigureAwait(false);
                    Console.WriteLine($"JOB finished {Job.Id} reschedule={reschedule}");
                    return reschedule;
                }
                finally
                {
                    lock (this)
                    {
                        running = null;
                        service = null;
                        parameters = null;
                    }
                    Next(reschedule);
                }
            }

            private void Next(bool reschedule)
            {
                lock (owner.pending)
                {
                    if (!owner.pending.TryGetValue(Job.Id, out var current) || current != this)
                        return;
                    if (!reschedule && !Job.IsPeriodic)
                    {
                        owner.pending.Remove(Job.Id);
                        lock (this)
                        {
                            stopped = true;
                            timer.Dispose();
                        }
                        return;
                    }
                }
                failures = reschedule ? failures + 1 : 0;
                // Backoff grows with failures in a row: from 30000 ms, linear gives 30, 60, 90 s
                // and exponential 30, 60, 120 s. Only the shift limit bounds it here; Android caps
                // the delay at five hours.
                long backoff = Job.BackoffPolicy == BackoffPolicy.Linear
                    ? Job.InitialBackoffMillis * failures
                    : Job.InitialBackoffMillis << Math.Min(failures - 1, 20);
                Arm(TimeSpan.FromMilliseconds(reschedule ? backoff : Job.IntervalMillis));
                if (reschedule)
                    Console.WriteLine($"JOB retry {Job.Id} in {backoff / 1000.0}s");
            }
        }
    }
}
