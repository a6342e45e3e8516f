using Android.App;
using Android.App.Job;
using VALMETRO.App.Services;
using VALMETRO.App.Sessions;
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace VALMETRO.App.Android.Jobs
{
    /// <summary>
    /// JobScheduler only accepts job services protected by BIND_JOB_SERVICE.
    /// </summary>
    [Service(Name = "com.quarinia.valmetro.jobs.LocationTackingJob", Permission = "android.permission.BIND_JOB_SERVICE")]
    public class LocationTrackingJob : JobService
    {
        private Task locationPusher;
        private CancellationTokenSource locationPusherToken;

        public override bool OnStartJob(JobParameters jobParams)
        {
            locationPusherToken = new CancellationTokenSource();
            locationPusher = LocationPusherAsync(jobParams, locationPusherToken.Token);
            // True tells the system that the work continues on a background task, which ends with
            // JobFinished.
            return true;
        }

        public override bool OnStopJob(JobParameters jobParams)
        {
            if (locationPusherToken != null)
            {
                // Cancelling makes the pending position request throw, and that path finishes the
                // job without reschedule.
                locationPusherToken.Cancel();
                locationPusherToken = null;
                locationPusher = null;
            }
            // False means no reschedule is requested when the system stops the job.
            return false;
        }

        private async Task LocationPusherAsync(JobParameters jobParams, CancellationToken cancellationToken)
        {
            var locationName = jobParams.Extras.GetString("LocationName");
            // A missing TerminationTime becomes DateTime.MinValue, so the job ends after one run.
            var terminationTime = new DateTime(jobParams.Extras.GetLong("TerminationTime", DateTime.MinValue.Ticks));
            var appContext = Xamarin.Forms.Application.Current as IAppContext;
            // The job ends when there is no app context, the user is logged out, or the location
            // name is empty. A null Session does not end it.
            if ((appContext == null) || (appContext.Session?.IsLoggedIn == false) || string.IsNullOrEmpty(locationName))
            {
                EndJob(jobParams);
                return;
            }

            try
            {
                var current = await DependencyService.Get<ILocationService>().GetPositionAsync(cancellationToken);
                // A failed position fix or a missing API service skips the upload but still counts
                // as a normal run.
                if (current.IsSuccess && appContext.ApiService != null)
                    await appContext.ApiService.UpdateScannerLocationAsync(locationName, current.Location.Latitude, current.Location.Longitude).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                JobFinished(jobParams, needsReschedule: false);
                return;
            }
            catch (ObjectDisposedException)
            {
                JobFinished(jobParams, needsReschedule: false);
                return;
            }
            catch (Exception)
            {
            }

            // The job runs again on its period until the termination time set in Start.
            if (DateTime.Now < terminationTime)
                JobFinished(jobParams, needsReschedule: false);
            else
                EndJob(jobParams);
        }

        /// <summary>
        /// A periodic job keeps its period whatever JobFinished says, so ending it means cancelling it.
        /// </summary>
        private void EndJob(JobParameters jobParams)
        {
            JobFinished(jobParams, needsReschedule: false);
            ((JobScheduler)GetSystemService(JobSchedulerService)).Cancel(jobParams.JobId);
        }
    }
}
