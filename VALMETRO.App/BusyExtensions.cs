/*
 * Marks a page busy for the span of a using block: StartBusy sets IsBusy and returns a scope whose
 * Dispose clears it again.
 */
using System;
using Xamarin.Forms;

namespace VALMETRO.App
{
    public static class BusyExtensions
    {
        /// <summary>
        /// Sets the page busy until the returned scope is disposed.
        /// </summary>
        public static IDisposable StartBusy(this Page page)
        {
            page.IsBusy = true;

            return new BusyScope(() => page.IsBusy = false);
        }

        internal sealed class BusyScope : IDisposable
        {
            private Action end;

            public BusyScope(Action end)
            {
                this.end = end;
            }

            public void Dispose()
            {
                this.end?.Invoke();
                // Dropping the action makes a second Dispose do nothing.
                this.end = null;
            }
        }
    }
}
