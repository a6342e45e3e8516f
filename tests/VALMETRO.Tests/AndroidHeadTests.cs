/*
 * Runs the app's Android head through AppRun and the stubbed platform services. It checks what the
 * scanner reports about its position and covers a few Android-only parts. Positions come from
 * Geolocation.SetPosition, which in these stubs also grants the location permission. A check-in
 * made through BadgeTests chooses the scanner's current location. The tracking job is reached
 * through the system JobScheduler by its id, run on demand with RunNow and checked through the
 * positions the test server recorded.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.App.Job;
using MobileApiServer;
using VALMETRO.App;
using VALMETRO.App.Android;
using VALMETRO.App.Android.CustomRenderers;
using VALMETRO.App.Components;
using VALMETRO.App.Controls;
using VALMETRO.App.Pages;
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Xunit;
using ZXing.Mobile;

namespace VALMETRO.Tests
{
    /// <summary>
    /// The scanner's position (the GPS tile and the tracking job) and the Android head's own parts.
    /// </summary>
    public class AndroidHeadTests
    {
        /// <summary>
        /// The id of the tracking job, used by both GetPendingJob and RunNow.
        /// </summary>
        private const int TrackingJob = 1;

        private static JobScheduler Jobs => (JobScheduler)Android.App.Application.Context.GetSystemService(Android.Content.Context.JobSchedulerService);

        /// <summary>
        /// Checks a badge in at the location, which makes it the scanner's current location.
        /// </summary>
        private static void CheckInAt(AppRun run, string location)
        {
            // Scanning the active badge opens the badge page, where the location is chosen before
            // checking in; waiting for the home page makes sure the check-in has finished.
            var page = BadgeTests.Scan(run, BadgeTests.ActiveBadge);
            page.ViewModel.Location = location;
            BadgeTests.Click(page, "CheckInButton");
            AppRun.Until(() => run.CurrentPage is HomePage);
        }

        [Theory]
        [InlineData("Utrecht Centraal")]
        [InlineData(null)]
        public void TheGpsTileSendsThePositionForTheCurrentLocation(string location)
        {
            using (var run = new AppRun())
            {
                var home = run.StartLoggedIn();
                // Setting a position also grants the location permission in the stubs, so the
                // button gets as far as posting.
                Geolocation.SetPosition(52.0894, 5.1101);
                if (location != null)
                {
                    CheckInAt(run, location);
                }

                // Counting the dialogs first lets the wait below notice a new one, whichever alert
                // it turns out to be.
                var count = FormsAppCompatActivity.Shown.Count;
                ((IButtonController)home.FindByName<MainControl>("GpsControl").FindByName<Button>("UpdateGpsButton")).SendClicked();
                AppRun.Until(() => FormsAppCompatActivity.Shown.Count > count);

                // With no location chosen, the app reports a failure and posts nothing. After a
                // check-in it confirms and the server holds one position under that name with the
                // set latitude; for the null row the same filter counts unnamed positions.
                Assert.Equal(location == null ? Alerts.UpdateLocationFail : Alerts.CurrentLocationUpdated, run.LastDialog);
                Assert.Equal(location == null ? 0 : 1, run.Server.State().ScannerPositions.Values.Count(p => p.LocationName == location && p.Position.Latitude == 52.0894));
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AChosenLocationStartsTheJobThatPostsUntilLogOutOrItsEnd(bool logOut)
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn();
                Geolocation.SetPosition(52.0894, 5.1101);
                CheckInAt(run, "Utrecht Centraal");

                // RunNow runs the job once on demand; after that the server must hold exactly one
                // position, with the checked-in name and the set longitude.
                Assert.False(AppRun.Await(Jobs.RunNow(TrackingJob)));
                var seen = Assert.Single(run.Server.State().ScannerPositions.Values);
                Assert.Equal(("Utrecht Centraal", 5.1101), (seen.LocationName, seen.Position.Longitude));

                if (logOut)
                {
                    // The Yes answers the logout confirmation, so it is queued before the tap.
                    run.Answer(Buttons.Yes);
                    run.Tap(Buttons.LogoutUser);
                }
                else
                {
                    // TerminationTime is stored as DateTime ticks; setting it to a minute in the
                    // past makes the next run find its end time passed.
                    Jobs.GetPendingJob(TrackingJob).Extras.PutLong("TerminationTime", DateTime.Now.AddMinutes(-1).Ticks);
                    AppRun.Await(Jobs.RunNow(TrackingJob));
                }

                // In both cases the job must no longer be scheduled.
                Assert.Null(Jobs.GetPendingJob(TrackingJob));
            }
        }

        [Fact]
        public void ARefusedConnectionReachesTheAppAsAConnectFailure()
        {
            using (var run = new AppRun())
            {
                run.Start();
                // This points the session at a loopback link where the connection is expected to
                // be refused, while the portal stays on the test server.
                run.App.Session.Server = new ServerEnvironment { Name = "Test", ApiUrl = "http://127.0.0.1:9/", PortalUrl = run.ServerUrl, IsCustom = true };

                // The failure comes back inside the response rather than as a thrown exception, so
                // it can be inspected below.
                var response = AppRun.Await(run.App.ApiService.UpdateScannerLocationAsync("Utrecht Centraal", 52.0894, 5.1101));

                var error = Assert.IsType<WebException>(response.Exception);
                Assert.Equal(WebExceptionStatus.ConnectFailure, error.Status);
                // The Android ConnectException is expected as the inner exception of the
                // WebException.
                Assert.IsType<Java.Net.ConnectException>(error.InnerException);
            }
        }

        [Fact]
        public void TheScannerOverlaysBackButtonCancelsTheScan()
        {
            using (var run = new AppRun())
            {
                run.Start();
                var scanner = new MobileBarcodeScanner();
                // The overlay service builds the Android view with the instructions text and sets
                // it as the scanner's custom overlay.
                DependencyService.Get<IScannerOverlayService>().SetCustomOverlay(scanner, Labels.ScanProfileInstructions);
                MobileBarcodeScanner.Queue(BadgeTests.ActiveBadge);

                // The scan is not awaited yet: the back button is pressed while the scan is still
                // waiting, which the stub scanner counts as a cancel.
                var scan = scanner.Scan();
                ((Android.Views.View)scanner.CustomOverlay).FindViewById<Android.Widget.Button>(Resource.Id.back).PerformClick();

                // The cancelled scan gives null without taking the queued code, so the next scan
                // reads it.
                Assert.Null(AppRun.Await(scan));
                Assert.Equal(BadgeTests.ActiveBadge, AppRun.Await(scanner.Scan()).Text);
            }
        }

        /// <summary>
        /// Renderers are visual; this follows the tab effect's name, the resource ids that the
        /// renderers first set by number and the time picker's format.
        /// </summary>
        [Fact]
        public void TheHeadRegistersTheTabEffectAndTheTimePickerShowsItsFormat()
        {
            using (var run = new AppRun())
            {
                run.Start();
                // Effect.Resolve takes the group name and the effect name joined by a dot.
                Assert.IsType<VALMETRO.App.Android.CustomRenderers.TabNoShiftEffect>(Effect.Resolve("VALMETRO.TabNoShiftEffect"));
                // The renderers use these numbers directly, so the generated ids must keep exactly
                // these values.
                Assert.Equal(new[] { 2131427417, 2131427521, 2131165684 }, new[] { Resource.Drawable.line_editor, Resource.Drawable.btn_circle_primary, Resource.Color.cell_background });

                // The renderer is created from the registered handler type, so the cast also
                // checks that NullableTimePicker is registered to NullableTimePickerRenderer.
                var renderer = (NullableTimePickerRenderer)Activator.CreateInstance(Registrar.Registered.GetHandlerType(typeof(NullableTimePicker)), Android.App.Application.Context);
                renderer.SetElement(new NullableTimePicker { Format = "HH:mm", NullableTime = new TimeSpan(7, 5, 0) });

                // Seven hours and five minutes formatted with HH:mm give both parts zero-padded.
                Assert.Equal("07:05", renderer.Control.Text);
            }
        }
    }
}
