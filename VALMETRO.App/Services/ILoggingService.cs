/*
 * Contract for logging events, handled exceptions with optional properties, and plain diagnostics
 * lines, each under an area and action.
 */
using System;
using System.Collections.Generic;

namespace VALMETRO.App.Services
{
    public interface ILoggingService
    {
        void LogHandledException(string area, string action, Exception exception, IDictionary<string, string> properties = null);

        void LogEvent(string area, string action);

        void LogDiagnostics(string message);
    }
}
