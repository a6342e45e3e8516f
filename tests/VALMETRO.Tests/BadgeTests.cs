/*
 * Drives the app through AppRun: scan a badge from the home tile, read its holder, and check the
 * badge in and out at a location. The tests then check both the app's view models and the state of
 * the server that AppRun started. Scan, ChooseLocation and Click are shared with the day-badge and
 * inspection tests. Each helper does one UI action and then pumps the main loop with AppRun.Until
 * until the effect shows. Every test builds and disposes its own AppRun, so server state and the
 * data folder start fresh each time.
 */
using System.Linq;
using Android.Media;
using MobileApiServer;
using Telerik.XamarinForms.Input;
using VALMETRO.App.Controls;
using VALMETRO.App.Pages;
using VALMETRO.App.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using ZXing.Mobile;

namespace VALMETRO.Tests
{
    /// <summary>
    /// Scan a badge, check it in at a location and out again.
    /// </summary>
    public class BadgeTests
    {
        /// <summary>
        /// The assertions below tie these codes to an active badge, an inactive badge and a day
        /// badge whose holder also has a pass.
        /// </summary>
        public const string ActiveBadge = "10000000-0000-0000-0000-000000000001";
        public const string InactiveBadge = "10000000-0000-0000-0000-000000000002";
        public const string DayBadgeOfPassHolder = "10000000-0000-0000-0000-000000000003";

        /// <summary>
        /// The camera reads the code from the home tile; the badge page shows when it is known.
        /// </summary>
        internal static BadgePage Scan(AppRun run, string code)
        {
            // The code is queued before the tap so the scan started by the tile's command reads
            // it.
            MobileBarcodeScanner.Queue(code);
            run.Tap(Buttons.ScanBadge);
            // The `as` gives null when no badge page opened, which AnUnknownCodeIsNotFound
            // asserts.
            return run.CurrentPage as BadgePage;
        }

        /// <summary>
        /// Types in the location field, the rest while the server is searching for the first four
        /// letters, and picks the server's suggestion, as a user would.
        /// </summary>
        internal static void ChooseLocation(LocationSelectorControl field, string typed, string suggestion)
        {
            var autoComplete = field.FindByName<RadAutoCompleteView>("locationAutoCompleteView");
            // Setting four letters first and then the full text reproduces typing while the first
            // search is still running.
            autoComplete.Text = typed.Substring(0, 4);
            autoComplete.Text = typed;
            // Waiting for both the open suggestion list and LocationName equal to the full text
            // ensures the chosen suggestion belongs to the final text.
            AppRun.Until(() => autoComplete.IsSuggestionViewOpen && field.LocationName == typed);
            autoComplete.SelectSuggestion(suggestion);
        }

        internal static void Click(Page page, string button)
        {
            // The dialog count is read before the click, so the wait needs a new dialog. A button
            // that shows none makes Until fail after its 20 seconds.
            var count = FormsAppCompatActivity.Shown.Count;
            ((IButtonController)page.FindByName<Button>(button)).SendClicked();
            AppRun.Until(() => FormsAppCompatActivity.Shown.Count > count);
        }

        [Theory]
        [InlineData(ActiveBadge, false)]
        [InlineData(InactiveBadge, true)]
        public void AScannedBadgeShowsItsHolderAndAnInactiveOneBeeps(string code, bool beeps)
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn();
                // MediaPlayer.Played is not cleared between runs, so only sounds played after this
                // count are checked at the last assertion.
                var played = MediaPlayer.Played.Count;

                var page = Scan(run, code);

                Assert.Equal(code == ActiveBadge ? "Jan de Vries" : "Piet Jansen", page.ViewModel.UserName);
                Assert.Equal(code == ActiveBadge ? 1 : 0, page.ViewModel.Certificates.Count);
                // Before any check-in the rest period reads EnoughRest. After the check-out below
                // it reads NotEnoughRest.
                Assert.Equal(Labels.EnoughRest, page.ViewModel.RestPeriod);
                Assert.Equal(beeps, MediaPlayer.Played.Skip(played).Contains("scanner_error"));
            }
        }

        [Fact]
        public void AnUnknownCodeIsNotFound()
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn();

                Assert.Null(Scan(run, "onbekende code"));
                Assert.Equal(Alerts.ScanBadgeNotFound, run.LastDialog);
            }
        }

        [Fact]
        public void CheckingInAtAChosenLocationAndOutAgainReachesTheServer()
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn();
                var page = Scan(run, ActiveBadge);
                var field = page.FindByName<LocationSelectorControl>("LocationField");

                // Three letters with a 200 ms pause leave LocationNames null, so no names are
                // loaded yet. The four letters typed by ChooseLocation then bring the suggestion.
                field.FindByName<RadAutoCompleteView>("locationAutoCompleteView").Text = "Utr";
                System.Threading.Thread.Sleep(200);
                Assert.Null(field.LocationNames);
                ChooseLocation(field, "utrecht", "Utrecht Centraal");
                Click(page, "CheckInButton");

                Assert.Equal(Alerts.CheckInSuccess, run.LastDialog);
                // This is the server's badge object itself, so the later null check on
                // PendingCheckIn sees the check-out clear it on the server.
                var badge = run.Server.State().FindBadge(ActiveBadge);
                Assert.Equal("Utrecht Centraal", badge.PendingCheckIn.Location);
                Assert.Equal("Utrecht Centraal", run.App.Session.Location);

                // A new scan shows the remembered location, which the check-out then uses.
                page = Scan(run, ActiveBadge);
                Assert.Equal("Utrecht Centraal", page.ViewModel.Location);
                Click(page, "CheckOutButton");

                Assert.Equal(Alerts.CheckOutSuccess, run.LastDialog);
                Assert.Null(badge.PendingCheckIn);
                Assert.Equal(Labels.NotEnoughRest, Scan(run, ActiveBadge).ViewModel.RestPeriod);
            }
        }

        [Fact]
        public void ACheckInAtAnotherLocationMovesIt()
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn();
                var page = Scan(run, ActiveBadge);
                // The location is set on the view model directly, bypassing the autocomplete
                // field.
                page.ViewModel.Location = "Amersfoort Centraal";
                Click(page, "CheckInButton");
                page = Scan(run, ActiveBadge);
                page.ViewModel.Location = "Zwolle emplacement";

                Click(page, "CheckInButton");
                // Click returns on the first new dialog. Waiting until CheckInSuccess is the last
                // one lets the test also find the earlier message that names the previous
                // location.
                AppRun.Until(() => run.LastDialog == Alerts.CheckInSuccess);

                Assert.Contains(FormsAppCompatActivity.Shown, d => d.Message == string.Format(Alerts.CheckInSuccessWasCheckedIn, "Amersfoort Centraal"));
                // The server now holds the second location, so the check-in moved rather than
                // duplicated.
                Assert.Equal("Zwolle emplacement", run.Server.State().FindBadge(ActiveBadge).PendingCheckIn.Location);
            }
        }

        /// <summary>
        /// Three refusals: checking out an active badge that never checked in, checking in an
        /// inactive badge, and checking in a day badge. A null message stands for
        /// Alerts.CheckInShouldHaveValmetroBadge.
        /// </summary>
        [Theory]
        [InlineData(ActiveBadge, "CheckOutButton", "Jan de Vries is niet ingecheckt.")]
        [InlineData(InactiveBadge, "CheckInButton", "De pas van Piet Jansen is niet actief.")]
        [InlineData(DayBadgeOfPassHolder, "CheckInButton", null)]
        public void ARefusalShowsWhyAndKeepsThePageOpen(string code, string button, string message)
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn();
                var page = Scan(run, code);
                page.ViewModel.Location = "Utrecht Centraal";

                Click(page, button);

                Assert.Equal(message ?? Alerts.CheckInShouldHaveValmetroBadge, run.LastDialog);
                // The badge page stays open, and the server records no check-in.
                Assert.Same(page, run.CurrentPage);
                Assert.Null(run.Server.State().FindBadge(code).PendingCheckIn);
            }
        }
    }
}
