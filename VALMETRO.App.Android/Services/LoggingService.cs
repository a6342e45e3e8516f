using VALMETRO.App.Services;
using Android.Util;

namespace VALMETRO.App.Android.Services
{
    public class LoggingService : DefaultLoggingService
    {
        public override void LogDiagnostics(string message)
        {
            // Diagnostics go to the Android log at debug level under the tag VALMETRO.
            Log.Debug("VALMETRO", message);
        }
    }
}
