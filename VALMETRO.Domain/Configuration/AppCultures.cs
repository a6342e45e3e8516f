/*
 * Sets nl-NL as the process culture for formatting and UI resources.
 */
using System.Globalization;
using System.Threading;

namespace VALMETRO.Domain.Configuration
{
    public static class AppCultures
    {

        public static CultureInfo DutchCultureInfo { get; } = CultureInfo.CreateSpecificCulture("nl-NL");

        public static void SetDutchCulture()
        {
            CultureInfo.DefaultThreadCurrentCulture = DutchCultureInfo;
            CultureInfo.DefaultThreadCurrentUICulture = DutchCultureInfo;

            // The defaults do not change a thread whose culture is already set, so the calling
            // thread is also assigned directly.
            Thread.CurrentThread.CurrentUICulture = DutchCultureInfo;
            Thread.CurrentThread.CurrentCulture = DutchCultureInfo;

        }
    }
}
