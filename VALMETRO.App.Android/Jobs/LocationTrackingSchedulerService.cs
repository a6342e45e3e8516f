/*
 * Schedules and cancels a periodic location job run by LocationTrackingJob, keeping the scheduled
 * JobInfo so Stop can cancel it.
 */
using VALMETRO.App.Services;
using Android.App;
using Android.App.Job;
using Android.Content;
using System;

namespace VALMETRO.App.Android.Jobs
{
    public class LocationTrackingSchedulerService : ILocationTrackingSchedulerService
    {
        private JobInfo currentJobInfo;

        public void Start(string locationName)
        {
            // Cancels the previous job before scheduling a new one.
            if (currentJobInfo != null)
                Stop();

            var extras = new global::Android.OS.PersistableBundle();
            extras.PutString("LocationName", locationName);
            // The job reads this as ticks and ends itself once four hours have passed.
            extras.PutLong("TerminationTime", DateTime.Now.AddHours(4).Ticks);

            // Job id 1 is fixed for every Start; the job runs every 15 minutes (900,000 ms) on
            // unmetered networks, with a linear 5-minute backoff.
            var info = Application.Context.CreateJobBuilderUsingJobId<LocationTrackingJob>(1)
                .SetExtras(extras)
                .SetRequiredNetworkType(NetworkType.Unmetered)
                .SetPeriodic(15 * 60 * 1000)
                .SetBackoffCriteria(5 * 60 * 1000, BackoffPolicy.Linear)
                .Build();

            var jobScheduler = GetJobScheduler();
            if (jobScheduler.Schedule(info) != JobScheduler.ResultSuccess)
                throw new InvalidOperationException("Job can't be started");

            // Stored only after a successful schedule, so a failed Start leaves nothing for Stop
            // to cancel.
            currentJobInfo = info;
        }

        public void Stop()
        {
            var job = currentJobInfo;
            currentJobInfo = null;
            if (job != null)
                GetJobScheduler().Cancel(job.Id);
        }

        private JobScheduler GetJobScheduler()
            => (JobScheduler)Application.Context.GetSystemService(Context.JobSchedulerService);
    }
}
