/*
 * Checks how a failed server call is reported to the user, both on the raw response and through a
 * task's shared error handling. StartAt builds a run whose session either points at the run's own
 * server or at an API URL nothing answers, with a random or empty device token. Each test then
 * makes one call and checks how it is classified and which alert text it maps to. The theory
 * drives a CheckInTask the same way and compares the dialog the run last recorded.
 */
using System;
using System.Threading.Tasks;
using VALMETRO.App;
using VALMETRO.App.Models;
using VALMETRO.App.Resources;
using VALMETRO.App.Tasks;
using Xunit;

namespace VALMETRO.Tests
{
    /// <summary>
    /// How a failed server call reaches the user: through the response and the tasks' shared
    /// error handling, over the head's HTTP handler.
    /// </summary>
    public class ServerErrorTests
    {
        /// <summary>
        /// A null apiUrl falls back to the run's own server URL, and the portal URL is always that
        /// server. withToken picks between a fresh random device token and Guid.Empty. The session
        /// is set after Start, on the running app.
        /// </summary>
        private static AppRun StartAt(string apiUrl, bool withToken)
        {
            var run = new AppRun();
            run.Start();
            run.App.Session.Server = new ServerEnvironment { Name = "Test", ApiUrl = apiUrl ?? run.ServerUrl, PortalUrl = run.ServerUrl, IsCustom = true };
            run.App.Session.DeviceToken = withToken ? Guid.NewGuid() : Guid.Empty;
            return run;
        }

        [Fact]
        public void ACallWithoutADeviceTokenIsUnauthorized()
        {
            using (var run = StartAt(null, false))
            {
                var response = AppRun.Await(run.App.ApiService.GetCheckInLocationsAsync(PartialLocation.Create("Utrecht")));

                // With the server reachable but no token, the response is classed as unauthorized,
                // carries no content, and maps to the generic ServerError alert.
                Assert.True(response.IsUnauthorizedError());
                Assert.False(response.HasContent);
                Assert.Equal(Alerts.ServerError, response.GetResponseError());
            }
        }

        [Fact]
        public void AnUnreachableServerIsAConnectionError()
        {
            using (var run = StartAt("http://127.0.0.1:9/", true))
            {
                var response = AppRun.Await(run.App.ApiService.GetCheckInLocationsAsync(PartialLocation.Create("Utrecht")));

                // When the API URL gets no answer, the response is classed as a connection error
                // rather than unauthorized, and the alert becomes NoInternetConnection.
                Assert.True(response.IsConnectionError());
                Assert.Equal(Alerts.NoInternetConnection, response.GetResponseError());
            }
        }

        /// <summary>
        /// The expected alert is passed as a resource name because attribute arguments must be
        /// constants, and it is looked up through ResourceManager. No token on a reachable server
        /// gives AccessDeniedForTask; a token on an unreachable server gives
        /// NoConnectionCheckInInActionQueue.
        /// </summary>
        [Theory]
        [InlineData(false, true, nameof(Alerts.AccessDeniedForTask))]
        [InlineData(true, false, nameof(Alerts.NoConnectionCheckInInActionQueue))]
        public void ATaskShowsTheMessageThatFitsTheFailure(bool withToken, bool reachable, string expected)
        {
            using (var run = StartAt(reachable ? null : "http://127.0.0.1:9/", withToken))
            {
                var done = AppRun.Await(new CheckInTask().ExecuteAsync(new CheckInTask.CheckInRequest { BadgeId = Guid.NewGuid(), LocationName = "Utrecht Centraal" }));

                // The task reports failure as false and shows its message as a dialog, which the
                // run keeps as LastDialog.
                Assert.False(done);
                Assert.Equal(Alerts.ResourceManager.GetString(expected), run.LastDialog);
            }
        }
    }
}
