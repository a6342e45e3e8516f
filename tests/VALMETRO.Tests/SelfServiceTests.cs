/*
 * Covers the signed-in user's own side of the app: profile and certificate warnings, self check-in
 * and check-out, pending check-outs, turning over the shift, and settings with licences. Tests
 * seed the server's state directly with check-ins and badges, before or after login, then open a
 * page from a home tile with Open and compare what the page and the server show. Tap and the other
 * SendClicked calls raise button clicks without a renderer, and CardTexts reads a badge card's
 * labels in layout order for comparison.
 */
using System;
using System.Linq;
using MobileApiServer;
using Rg.Plugins.Popup.Services;
using VALMETRO.App.Controls;
using VALMETRO.App.Pages;
using VALMETRO.App.Resources;
using VALMETRO.App.ViewModels;
using VALMETRO.App.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using ZXing.Mobile;

namespace VALMETRO.Tests
{
    /// <summary>
    /// The own profile, self check-in and check-out, pending check-outs, turning over the shift,
    /// settings and licences.
    /// </summary>
    public class SelfServiceTests
    {
        /// <summary>
        /// Logins for two other users in the test server's data, used by the theory rows and the
        /// self-registration tests.
        /// </summary>
        private const string Colleague = "toezichthouder@voorbeeld.nl";
        private const string SelfRegistrant = "medewerker@voorbeeld.nl";

        private static void Tap(NavBar navBar, string button) => ((IButtonController)navBar.FindByName<Button>(button)).SendClicked();

        /// <summary>
        /// The first user checks this badge in, so that it is theirs to check out.
        /// </summary>
        private static void CheckInByFirstUser(AppRun run, string badge, DateTime date)
        {
            var state = run.Server.State();
            // Makes user 1, the default login, responsible for the check-in, so the badge appears
            // among that user's pending check-outs.
            state.CheckIn(state.FindBadge(badge), "Utrecht Centraal", date, state.Users.Single(u => u.UserId == 1), null);
        }

        /// <summary>
        /// The texts that the badge card of this name on the page shows.
        /// </summary>
        private static string[] CardTexts(Page page, string card) => page.FindByName<Badge>(card).Descendants().OfType<Label>().Select(l => l.Text).ToArray();

        private static T Open<T>(AppRun run, string tile)
            where T : Page
        {
            // The page type is asserted straight after the tap, with no polling.
            run.Tap(tile);
            return Assert.IsType<T>(run.CurrentPage);
        }

        /// <summary>
        /// warning holds the resource name of the expected popup title, or null for no popup.
        /// groups null means the profile has no certificates tab, while 0 means the tab is there
        /// with no groups.
        /// </summary>
        [Theory]
        [InlineData(AppRun.Email, "Ingrid Inspecteur", nameof(Labels.ProlongCertificateTitle), 2)]
        [InlineData(Colleague, "Tom Toezichthouder", nameof(Labels.AlmostExpiredCertificateTitle), 1)]
        [InlineData(SelfRegistrant, "Mark Medewerker", null, null)]
        [InlineData("sanne.bakker@voorbeeld.nl", "Sanne Bakker", null, 0)]
        public void TheProfileShowsTheOwnBadgeAndWarnsOfCertificates(string email, string name, string warning, int? groups)
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn(email);
                var state = run.Server.State();
                var user = state.Users.Single(u => u.Email == email);
                // Checks the user's own badge in so the history tab has exactly one stay to show.
                state.CheckIn(state.OwnBadge(user.UserId), "Zwolle emplacement", DateTime.Now, user, null);
                // Popups are counted before opening the profile so the checks below compare
                // against this starting count.
                var popups = PopupNavigation.Instance.PopupStack.Count;

                var page = Open<ProfilePage>(run, Buttons.Profile);

                var badgeTab = Assert.IsType<MyBadgeTabPage>(page.CurrentPage);
                Assert.Equal(name, badgeTab.ViewModel.UserName);
                var certificates = page.Children.OfType<CertificatesTabPage>().SingleOrDefault();
                // The null-conditional gives null when there is no certificates tab, which matches
                // the rows whose groups is null.
                Assert.Equal(groups, certificates?.ViewModel.Groups.Count);
                if (warning == null)
                {
                    Assert.Equal(popups, PopupNavigation.Instance.PopupStack.Count);
                }
                else
                {
                    var popup = Assert.IsType<PopupWarningView>(PopupNavigation.Instance.PopupStack.Last());
                    // Looks the expected title up by its resource name, so the check follows the
                    // current culture's text.
                    Assert.Equal(Labels.ResourceManager.GetString(warning), popup.ViewModel.Title);
                    ((IButtonController)popup.FindByName<Button>("CloseButton")).SendClicked();
                    Assert.Equal(popups, PopupNavigation.Instance.PopupStack.Count);
                }

                var history = page.Children.OfType<CheckInHistoryTabPage>().Single();
                page.CurrentPage = history;
                AppRun.Until(() => history.ViewModel.Items.Count == 1);
                Assert.Equal("Zwolle emplacement", history.ViewModel.Items[0].Location);
                // The cell's view is a StackLayout whose second child is the label that shows the
                // check-in time.
                var stay = (Label)((StackLayout)((ViewCell)history.FindByName<ListView>("CheckInsListView").TemplatedItems[0]).View).Children[1];
                // The label must show the check-in time formatted as day-month-year hours:minutes.
                Assert.Equal($"{history.ViewModel.Items[0].CheckInDate:dd-MM-yyyy HH:mm}", stay.FormattedText.ToString());

                page.CurrentPage = badgeTab;
                Tap(badgeTab.FindByName<NavBar>("NavBar"), "BackButton");
                AppRun.Until(() => run.CurrentPage is HomePage);
            }
        }

        [Fact]
        public void SelfCheckInAtALocationAndOutAgainReachesTheServerAndTheHomePage()
        {
            using (var run = new AppRun())
            {
                var home = run.StartLoggedIn();
                // The counter action object is kept and read again later, as its Counter changes
                // after each check-in and check-out.
                var counter = home.ViewModel.Actions.Single(a => a.Text == Buttons.PendingCheckOuts);
                var badge = run.Server.State().OwnBadge(1);
                Geolocation.SetPosition(52.09, 5.11);
                // The position is cleared in finally so that a failing assertion does not leave it
                // set for later tests.
                try
                {
                    var tab = (SelfServiceCheckInTabPage)Open<SelfServiceCheckInPage>(run, Buttons.SelfRegister).CurrentPage;
                    // Before any check-in only the check-in button is shown; after one, only the
                    // check-out button is.
                    Assert.False(tab.FindByName<Button>("CheckOutButton").IsVisible);
                    Assert.Equal(new[] { "Ingrid Inspecteur", "Spoorbouw BV", "Actief" }, CardTexts(tab, "BadgeControl"));
                    BadgeTests.ChooseLocation(tab.FindByName<LocationSelectorControl>("LocationAutoComplete"), "amersfoort", "Amersfoort Centraal");
                    ((IButtonController)tab.FindByName<Button>("CheckInButton")).SendClicked();

                    AppRun.Until(() => run.CurrentPage is HomePage && counter.Counter == 1);
                    Assert.Equal("Amersfoort Centraal", badge.PendingCheckIn.Location);
                    // The fixed device position is sent along with the check-in and stored on the
                    // server.
                    Assert.Equal(52.09, run.Server.State().CheckIns.Single().GeoLocation.Latitude);

                    tab = (SelfServiceCheckInTabPage)Open<SelfServiceCheckInPage>(run, Buttons.SelfRegister).CurrentPage;
                    Assert.False(tab.FindByName<Button>("CheckInButton").IsVisible);
                    Assert.Equal(string.Format(Labels.CheckOutResponsible, "Ingrid Inspecteur"), tab.ViewModel.BadgeStatus.CheckOutResponsible);
                    ((IButtonController)tab.FindByName<Button>("CheckOutButton")).SendClicked();

                    AppRun.Until(() => run.CurrentPage is HomePage && counter.Counter == 0);
                    Assert.Null(badge.PendingCheckIn);
                }
                finally
                {
                    Geolocation.ClearPosition();
                }
            }
        }

        [Fact]
        public void ASelfCheckInWithoutLocationSaysSo()
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn(SelfRegistrant);
                var tab = (SelfServiceCheckInTabPage)Open<SelfServiceCheckInPage>(run, Buttons.SelfRegister).CurrentPage;

                BadgeTests.Click(tab, "CheckInButton");

                Assert.Equal(ErrorMessages.MustHaveLocation, run.LastDialog);
                // The tabbed page must still show the same tab, so a missing location keeps the
                // user on the check-in form.
                Assert.Same(tab, ((TabbedPage)run.CurrentPage).CurrentPage);
                Assert.Null(run.Server.State().OwnBadge(2).PendingCheckIn);
            }
        }

        [Fact]
        public void PendingCheckOutsListWhomThisUserIsToCheckOutAndARowChecksOut()
        {
            using (var run = new AppRun())
            {
                // A check-in made 13 hours back, which the row must mark as overdue.
                CheckInByFirstUser(run, BadgeTests.ActiveBadge, DateTime.Now.AddHours(-13));
                var state = run.Server.State();
                // A second badge checked in under user 3 must not appear in user 1's list, so both
                // the counter and the list stay at one.
                state.CheckIn(state.FindBadge(BadgeTests.InactiveBadge), "Zwolle emplacement", DateTime.Now, state.Users.Single(u => u.UserId == 3), null);
                var home = run.StartLoggedIn();
                AppRun.Until(() => home.ViewModel.Actions.Single(a => a.Text == Buttons.PendingCheckOuts).Counter == 1);

                var page = Open<PendingCheckOutsPage>(run, Buttons.PendingCheckOuts);
                var viewModel = (PendingCheckOutsViewModel)page.BindingContext;
                AppRun.Until(() => viewModel.CheckIns.Count == 1);
                var row = viewModel.CheckIns.Single();
                Assert.Equal("Jan de Vries", row.Name);
                Assert.True(row.CheckOutTimeOverdue);
                Assert.Equal("Ingrid Inspecteur", row.CheckInResponsibleName);
                // The list view must be bound to the view model's collection instance itself, so
                // removals show without rebinding.
                Assert.Same(viewModel.CheckIns, page.FindByName<AlternatingListView>("CheckInsListView").ItemsSource);

                // Opens the row's badge page; checking out there returns to this page with the row
                // gone.
                viewModel.NavigateToProfileCommand.Execute(row);
                AppRun.Until(() => run.CurrentPage is BadgePage);
                BadgeTests.Click(run.CurrentPage, "CheckOutButton");

                AppRun.Until(() => run.CurrentPage == page && viewModel.CheckIns.Count == 0);
                Assert.Null(state.FindBadge(BadgeTests.ActiveBadge).PendingCheckIn);
            }
        }

        /// <summary>
        /// The first row scans a colleague who may take over, so responsibility moves to user 3 and
        /// the list page shows again. The second row is refused with the given text, and
        /// responsibility stays with user 1.
        /// </summary>
        [Theory]
        [InlineData("20000000-0000-0000-0000-000000000003", nameof(Alerts.TurnOverShiftSuccess), 3)]
        [InlineData("30000000-0000-0000-0000-000000000001", null, 1)]
        public void TurningOverTheShiftMovesThePendingCheckOutsToTheColleague(string scanned, string message, int responsible)
        {
            using (var run = new AppRun())
            {
                CheckInByFirstUser(run, BadgeTests.ActiveBadge, DateTime.Now);
                run.StartLoggedIn();
                var pending = Open<PendingCheckOutsPage>(run, Buttons.PendingCheckOuts);
                AppRun.Until(() => ((PendingCheckOutsViewModel)pending.BindingContext).CheckIns.Count == 1);
                ((IButtonController)pending.FindByName<Button>("TurnOverShiftButton")).SendClicked();
                AppRun.Until(() => run.CurrentPage is TurnOverShiftPage);
                Assert.Contains("Ingrid Inspecteur", CardTexts(run.CurrentPage, "Badge"));

                MobileBarcodeScanner.Queue(scanned);
                BadgeTests.Click(run.CurrentPage, "TurnOverShiftButton");

                Assert.Equal(message == null ? "Deze pas is niet van een collega die mag uitchecken." : Alerts.TurnOverShiftSuccess, run.LastDialog);
                Assert.Equal(responsible, run.Server.State().FindBadge(BadgeTests.ActiveBadge).PendingCheckIn.CheckOutResponsibleUserId);
                // is binds tighter than ==, so this compares whether the list page is showing with
                // whether the turnover succeeded.
                AppRun.Until(() => run.CurrentPage is PendingCheckOutsPage == (message != null));
            }
        }

        [Fact]
        public void SettingsShowTheVersionAndTheLicences()
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn();

                var settings = Open<SettingsPage>(run, Buttons.Settings);
                // Formatting the version label with an empty string gives its fixed prefix, which
                // the real version text must start with.
                Assert.StartsWith(string.Format(Labels.Version, string.Empty), settings.ViewModel.Version);
                ((IButtonController)settings.FindByName<Button>("LicensesButton")).SendClicked();
                AppRun.Until(() => run.CurrentPage is LicensesPage);
                var licenses = (LicensesPage)run.CurrentPage;

                // The licence list loads asynchronously, so the wait is for it to be non-empty
                // before it is searched.
                AppRun.Until(() => licenses.ViewModel.Packages.Count > 0);
                Assert.Contains(licenses.ViewModel.Packages, p => p.Title == "Xamarin.Forms" && p.HasLicenseUrl);
                // The nav bar is found among the content's logical children, and its home button
                // must lead back to the home page.
                Tap(licenses.Content.LogicalChildren.OfType<NavBar>().Single(), "HomeButton");
                AppRun.Until(() => run.CurrentPage is HomePage);
            }
        }
    }
}
