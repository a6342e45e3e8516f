/*
 * Formats events and handled exceptions as "area/action" lines and hands them to LogDiagnostics,
 * which writes to the console unless a subclass overrides it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALMETRO.App.Services
{
    /// <summary>
    /// Writes events and handled exceptions as diagnostics lines; a platform sends them on.
    /// </summary>
    public class DefaultLoggingService : ILoggingService
    {
        public void LogHandledException(string area, string action, Exception exception, IDictionary<string, string> properties = null)
        {
            // Properties become key=value pairs joined by commas; for example {Id=7, Mode=scan}
            // appends " Id=7, Mode=scan" after the exception text.
            var details = properties == null ? string.Empty : " " + string.Join(", ", properties.Select(p => $"{p.Key}={p.Value}"));
            this.LogDiagnostics($"{area}/{action}: {exception}{details}");
        }

        public void LogEvent(string area, string action)
        {
            this.LogDiagnostics($"{area}/{action}");
        }

        public virtual void LogDiagnostics(string message)
        {
            Console.WriteLine(message);
        }
    }
}
