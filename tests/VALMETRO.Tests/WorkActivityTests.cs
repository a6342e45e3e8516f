/*
 * Tests the activity map against check-ins seeded straight into the server state before the app
 * logs in, so the map's first load already sees them. OpenMap taps the home button and waits until
 * the expected pin count appears. Select clicks a pin and waits until that location's workers are
 * grouped. The tests cover time filtering, worker grouping and the phone call, list search, a
 * refused load and a reload. They also cover the hours and region remembered across visits,
 * leaving during a held-back load, and starting an inspection from a location.
 */
using System;
using System.Linq;
using MobileApiServer;
using VALMETRO.App.Controls;
using VALMETRO.App.Pages;
using VALMETRO.App.Pages.SafetyInspection;
using VALMETRO.App.Pages.WorkActivities;
using VALMETRO.App.Resources;
using VALMETRO.App.ViewModels.WorkActivities;
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xunit;

namespace VALMETRO.Tests
{
    /// <summary>
    /// The activity map: the locations where the VVF Sanne Bakker checked people in, their workers,
    /// the list, and an inspection started at a location.
    /// </summary>
    public class WorkActivityTests
    {
        /// <summary>
        /// This badge is checked in and then out again, so it stays listed at its location, but in
        /// the second worker group.
        /// </summary>
        private const string CheckedOutBadge = "20000000-0000-0000-0000-000000000003";

        /// <summary>
        /// Sanne checked Jan in at Utrecht 2 hours ago, Tom there 3 hours ago (out an hour ago) and
        /// Mark at Amersfoort 6 hours ago; her phone last reported from Utrecht.
        /// </summary>
        private static void CheckIns(AppRun run)
        {
            // All three check-ins are recorded with user 14 as the one who checked people in.
            var state = run.Server.State();
            var sanne = state.Users.Single(u => u.UserId == 14);
            state.CheckIn(state.FindBadge(BadgeTests.ActiveBadge), "Utrecht Centraal", DateTime.Now.AddHours(-2), sanne, null);
            state.CheckIn(state.FindBadge(CheckedOutBadge), "Utrecht Centraal", DateTime.Now.AddHours(-3), sanne, null);
            // The check-out keeps the badge at Utrecht Centraal but removes it from the pending
            // count, which is why that location reports 1 pending check-out.
            state.CheckOut(state.FindBadge(CheckedOutBadge), DateTime.Now.AddHours(-1));
            state.CheckIn(state.FindBadge("20000000-0000-0000-0000-000000000002"), "Amersfoort Centraal", DateTime.Now.AddHours(-6), sanne, null);
            // The first test expects the Utrecht pin at exactly this reported position.
            state.UpdateScannerPosition(new CheckInScannerPositionUpdate { LocationName = "Utrecht Centraal", DeviceIdentifier = "sanne", When = DateTime.Now, Position = new GeoLocationModel(52.1, 5.2) }, sanne);
        }

        /// <summary>
        /// Loading is asynchronous, so the helper waits for the pin count. Passing 0 is satisfied
        /// at once, which is why the refused-load test also waits for IsBusy to clear. The view
        /// model is taken from the page's BindingContext.
        /// </summary>
        private static (ActivityMapPage, BindableMap, LocationActivitiesViewModel) OpenMap(AppRun run, int pins)
        {
            run.Tap(Buttons.WorkActivity);
            var page = InspectionTests.WaitFor<ActivityMapPage>(run);
            var map = page.FindByName<BindableMap>("WorkMap");
            AppRun.Until(() => map.Pins.Count == pins);
            return (page, map, (LocationActivitiesViewModel)page.BindingContext);
        }

        private static LocationActivityViewModel Select(LocationActivitiesViewModel viewModel, BindableMap map, string location)
        {
            // SendMarkerClick stands in for a tap on the pin. The wait covers both the selection
            // and the filling of its worker groups.
            map.Pins.Single(p => p.Label == location).SendMarkerClick();
            AppRun.Until(() => viewModel.SelectedLocation?.LocationName == location && viewModel.SelectedLocation.WorkersGrouped.Count > 0);
            return viewModel.SelectedLocation;
        }

        [Fact]
        public void PinsShowTheCheckInsOfTheLastHoursAndOpenTheirWorkersAndTheVvfsPhone()
        {
            using (var run = new AppRun())
            {
                CheckIns(run);
                run.StartLoggedIn();
                // The device position is set so the map can show the user's own location.
                Geolocation.SetPosition(52.09, 5.11);

                // Two pins are expected because both Utrecht badges share one location pin.
                var (page, map, viewModel) = OpenMap(run, 2);
                Assert.True(map.IsShowingUser);
                Assert.Equal(new Position(52.1, 5.2), map.Pins.Single(p => p.Label == "Utrecht Centraal").Position);
                Assert.Equal(new Position(52.1533, 5.3736), map.Pins.Single(p => p.Label == "Amersfoort Centraal").Position);

                // With the window cut to 5 hours, Amersfoort, checked in 6 hours ago, drops off.
                // Utrecht stays with its 2- and 3-hour-old check-ins.
                page.FindByName<IntegerSlider>("timeSlider").Value = 5;
                Assert.Equal("Utrecht Centraal", map.Pins.Single().Label);

                var utrecht = Select(viewModel, map, "Utrecht Centraal");
                // The checked-in group comes first and the already-checked-out group second, each
                // holding one worker here.
                Assert.Equal(new[] { "Aangemeld", "Reeds afgemeld" }, utrecht.WorkersGrouped.Select(g => g.Key));
                Assert.Equal("Jan de Vries", utrecht.WorkersGrouped[0].Single().ScannedFullName);
                Assert.Equal("Tom Toezichthouder", utrecht.WorkersGrouped[1].Single().ScannedFullName);
                Assert.Equal(1, utrecht.NumberOfPendingCheckOuts);
                Assert.Contains("De VVF is Sanne Bakker", utrecht.SummaryText);

                // The command dials the number of the user who checked people in, and the test
                // waits for the dialer to receive it.
                viewModel.MakePhoneCallCommand.Execute(null);
                AppRun.Until(() => PhoneDialer.LastNumber == "0687654321");
            }
        }

        [Fact]
        public void TheListFindsALocationByNameAndShowsItOnTheMap()
        {
            using (var run = new AppRun())
            {
                CheckIns(run);
                run.StartLoggedIn();
                var (page, map, viewModel) = OpenMap(run, 2);

                // The list opens from the map's view model. The search box only becomes visible
                // after the toggle command.
                viewModel.ActivityListTappedCommand.Execute(null);
                var list = InspectionTests.WaitFor<ActivityListPage>(run);
                viewModel.ToggleSearchBoxCommand.Execute(null);
                Assert.True(list.FindByName<SearchBar>("SearchBox").IsVisible);
                // The lower-case "amers" still matches "Amersfoort Centraal", leaving a single
                // row.
                list.FindByName<SearchBar>("SearchBox").Text = "amers";
                var shown = list.FindByName<ListView>("LocationsList");
                var amersfoort = Assert.Single(shown.ItemsSource.Cast<LocationActivityViewModel>());
                Assert.Equal("Amersfoort Centraal", amersfoort.LocationName);

                // Tapping the row returns to the same map page instance, selects the location and
                // centres the visible region on its pin.
                shown.NotifyRowTapped(0, null);

                Assert.Same(page, InspectionTests.WaitFor<ActivityMapPage>(run));
                AppRun.Until(() => viewModel.SelectedLocation?.WorkersGrouped.Count > 0);
                Assert.Equal(new Position(52.1533, 5.3736), map.VisibleRegion.Center);
            }
        }

        /// <summary>
        /// A refused load leaves the map empty, and the slider still works.
        /// </summary>
        [Fact]
        public void TheSliderWorksAfterAFailedLoad()
        {
            using (var run = new AppRun())
            {
                CheckIns(run);
                run.StartLoggedIn();
                // Removing this permission from user 1 makes the server refuse the activity load.
                run.Server.State().Users.Single(u => u.UserId == 1).Permissions.Remove(PermissionType.AppPerformSafetyInspection);
                var (page, map, viewModel) = OpenMap(run, 0);
                AppRun.Until(() => !viewModel.IsBusy);

                // A slider change after a refused load must leave the map empty and HasLiveData
                // false, not fail.
                page.FindByName<IntegerSlider>("timeSlider").Value = 5;

                Assert.Empty(map.Pins);
                Assert.False(viewModel.HasLiveData);
            }
        }

        /// <summary>
        /// The reload every few minutes brings the new counts of the locations that stay.
        /// </summary>
        [Fact]
        public void AReloadRefreshesTheLocationsOnTheMap()
        {
            using (var run = new AppRun())
            {
                CheckIns(run);
                run.StartLoggedIn();
                var (_, map, viewModel) = OpenMap(run, 2);
                var state = run.Server.State();
                // A new check-in at Utrecht Centraal is added after the map has loaded. It falls
                // within the window, so the pending count there should rise from 1 to 2.
                state.CheckIn(state.FindBadge(BadgeTests.DayBadgeOfPassHolder), "Utrecht Centraal", DateTime.Now, state.Users.Single(u => u.UserId == 14), null);

                // The load is called directly, instead of waiting for the periodic reload.
                AppRun.Await(viewModel.LoadLiveDataAsync(run.App));

                AppRun.Until(() => viewModel.FilteredLocations.Single(l => l.LocationName == "Utrecht Centraal").NumberOfPendingCheckOuts == 2);
                // No new location appears, so the pin count stays at 2.
                Assert.Equal(2, map.Pins.Count);
            }
        }

        /// <summary>
        /// The next visit shows the hours and region the map was left with, and leaving it before
        /// its first load has ended goes home.
        /// </summary>
        [Fact]
        public void TheMapKeepsItsHoursAndRegionAndCanBeLeftAtOnce()
        {
            using (var run = new AppRun())
            {
                CheckIns(run);
                var home = run.StartLoggedIn();
                var (page, map, viewModel) = OpenMap(run, 2);
                page.FindByName<IntegerSlider>("timeSlider").Value = 5;
                map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(52.5, 6.1), Distance.FromKilometers(3)));
                viewModel.DashBoardTappedCommand.Execute(null);
                // The slider value is stored in Preferences under this key, and 8 is only the
                // fallback passed to Get. Waiting on both conditions makes sure the store happened
                // before the map is opened again.
                AppRun.Until(() => run.CurrentPage is HomePage && Preferences.Get("actmap.zoomFactorInHours", 8) == 5);

                // The server holds the load back until the map is left.
                ActivityMapPage again;
                // Holding the server state's check-in collection keeps the load from completing,
                // so the whole second visit happens while its first load is still pending.
                lock (run.Server.State().CheckIns)
                {
                    home.ViewModel.Actions.Single(a => a.Text == Buttons.WorkActivity).Command.Execute(null);
                    again = InspectionTests.WaitFor<ActivityMapPage>(run);
                    // The second visit restores the stored 5 hours and the region moved to
                    // earlier, before any data has arrived.
                    Assert.Equal(5, again.FindByName<IntegerSlider>("timeSlider").Value);
                    Assert.Equal(new Position(52.5, 6.1), again.FindByName<BindableMap>("WorkMap").VisibleRegion.Center);
                    ((LocationActivitiesViewModel)again.BindingContext).DashBoardTappedCommand.Execute(null);
                    // A null Parent shows the page really left the navigation stack, not just lost
                    // focus.
                    AppRun.Until(() => run.CurrentPage is HomePage && again.Parent == null);
                }

                // Once the lock is released, the pending load still completes on the page that was
                // already left.
                AppRun.Until(() => ((LocationActivitiesViewModel)again.BindingContext).HasLiveData);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AnInspectionStartsAtALocationUnlessOneIsOpen(bool oneIsOpen)
        {
            using (var run = new AppRun())
            {
                CheckIns(run);
                run.StartLoggedIn();
                if (oneIsOpen)
                {
                    // An inspection is started and left open by going back to the home page.
                    InspectionTests.StartInspection(run);
                    run.CurrentPage.Navigation.PopAsync();
                    InspectionTests.WaitFor<HomePage>(run);
                }

                var (page, map, viewModel) = OpenMap(run, 2);
                // Amersfoort is chosen because its pin position is known, so the coordinates
                // passed to the inspection can be checked.
                Select(viewModel, map, "Amersfoort Centraal");
                viewModel.StartInspectionCommand.Execute(null);

                if (oneIsOpen)
                {
                    // With an inspection already open, a SafetyInspectionFound dialog appears and
                    // the map page stays current.
                    AppRun.Until(() => run.LastDialog == Alerts.SafetyInspectionFound);
                    Assert.Same(page, run.CurrentPage);
                }
                else
                {
                    var step = InspectionTests.WaitFor<NewInspectionContractorStepPage>(run);
                    Assert.Equal("Amersfoort Centraal", step.Location.LocationName);
                    // Coordinates are compared to 6 decimal places and must match the Amersfoort
                    // pin's position.
                    Assert.Equal(52.1533, step.Location.GeoLocation.Latitude, 6);
                    Assert.Equal(5.3736, step.Location.GeoLocation.Longitude, 6);
                }
            }
        }
    }
}
