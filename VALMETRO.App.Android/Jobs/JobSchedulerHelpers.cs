/*
 * Extension that starts a JobInfo builder for the given job id, pointing it at the Java class of
 * the JobService type T in the calling context's package.
 */
using Android.App;
using Android.App.Job;
using Android.Content;
using System;
using JObject = Java.Lang.Object;
using JClass = Java.Lang.Class;

namespace VALMETRO.App.Android.Jobs
{
    public static class JobSchedulerHelpers
    {
        public static JobInfo.Builder CreateJobBuilderUsingJobId<T>(this Context context, int jobId) where T : JobService
        {
            var jobServiceClass = JClass.FromType(typeof(T));
            var jobServiceComponent = new ComponentName(context, jobServiceClass);
            return new JobInfo.Builder(jobId, jobServiceComponent);
        }
    }
}
