/*
 * Walks the day-badge order flow. The test opens the order page from the home tile, fills in or
 * searches a person, and picks companion and VVF badges on selector pages. It then goes on to the
 * pay page and pays by iDEAL or with the organisation's credits. Each helper clicks and then pumps
 * the main loop until a page change or a new dialog, and ToPayment chains them into a whole order.
 * Assertions compare the order and pay view models with the orders, credits and badges on the
 * server. One test lowers the server's credit balance before the flow starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using MobileApiServer;
using VALMETRO.App.Controls;
using VALMETRO.App.Pages;
using VALMETRO.App.Pages.DayBadges;
using VALMETRO.App.Resources;
using VALMETRO.App.ViewModels.DayBadges;
using VALMETRO.Domain;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace VALMETRO.Tests
{
    /// <summary>
    /// Order a day badge and pay for it by iDEAL or with the organisation's day-badge credits.
    /// </summary>
    public class DayBadgeTests
    {
        /// <summary>
        /// The session location is set before the tile is tapped so the order page starts with it.
        /// Passing null leaves it unset, and the test then chooses it in the location field.
        /// </summary>
        private static DayBadgeOrder Open(AppRun run, string location = "Utrecht Centraal")
        {
            run.StartLoggedIn();
            run.App.Session.Location = location;
            run.Tap(Buttons.DayBadge);
            return Assert.IsType<DayBadgeOrder>(run.CurrentPage);
        }

        /// <summary>
        /// Depth-first over logical children, element first, so Type and TapRow find controls by
        /// type anywhere under a page.
        /// </summary>
        private static IEnumerable<Element> All(Element element) =>
            new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(All));

        /// <summary>
        /// Single throws unless exactly one ValidatingEditor has this placeholder.
        /// </summary>
        private static void Type(Page page, string placeholder, string text) =>
            All(page).OfType<ValidatingEditor>().Single(e => e.Placeholder == placeholder).Entry.Text = text;

        /// <summary>
        /// Clicks a button that leads to another page, or to an alert when one is expected.
        /// </summary>
        private static void Press(AppRun run, Page page, string button, bool alert = false)
        {
            // Waits for earlier work on the page to finish, so the wait below measures only this
            // click.
            AppRun.Until(() => !page.IsBusy);
            var count = FormsAppCompatActivity.Shown.Count;
            ((IButtonController)page.FindByName<Button>(button)).SendClicked();
            // With alert set, the wait needs a new dialog. Otherwise it needs a different current
            // page. A click producing neither fails after 20 seconds.
            AppRun.Until(() => alert ? FormsAppCompatActivity.Shown.Count > count : run.CurrentPage != page);
        }

        private static DayBadgePersonSearch Search(AppRun run, DayBadgeOrder order, string text)
        {
            Press(run, order, "SearchPersonButton");
            var search = Assert.IsType<DayBadgePersonSearch>(run.CurrentPage);
            var count = FormsAppCompatActivity.Shown.Count;
            // The text is set before the search button is pressed so the search runs with it.
            search.FindByName<SearchBar>("SearchEditor").Text = text;
            ((ISearchBarController)search.FindByName<SearchBar>("SearchEditor")).OnSearchButtonPressed();
            // Ends on a search result or on a dialog, as with the too-short search in
            // ASearchNeedsThreeCharacters.
            AppRun.Until(() => ((DayBadgeCreateViewModel)search.BindingContext).Result != null || FormsAppCompatActivity.Shown.Count > count);
            return search;
        }

        private static void TapRow(AppRun run, Page page)
        {
            AppRun.Until(() => !page.IsBusy);
            var count = FormsAppCompatActivity.Shown.Count;
            // Taps row 0. The wait ends on navigation back, or on a dialog when the person is
            // refused.
            All(page).OfType<ListView>().Single().NotifyRowTapped(0);
            AppRun.Until(() => run.CurrentPage != page || FormsAppCompatActivity.Shown.Count > count);
        }

        /// <summary>
        /// Types a name check and badge number on the companion or VVF page and clicks OK.
        /// </summary>
        private static Page ChooseBadge(AppRun run, DayBadgeOrder order, string button, string number, string nameCheck)
        {
            Press(run, order, button);
            var selector = run.CurrentPage;
            // The page type picks the field prefix, for example "VvfBadgeNameCheck" on the VVF
            // selector and "CompanionBadgeNameCheck" otherwise.
            var kind = selector is DayBadgeVvfSelector ? "Vvf" : "Companion";
            // The two-letter name check is compared with the badge holder's name,
            // case-insensitively per BadgeNameCheckComparesTheFirstTwoLetters.
            selector.FindByName<LineEntry>(kind + "BadgeNameCheck").Text = nameCheck;
            selector.FindByName<LineEntry>(kind + "BadgeNumberStr").Text = number;
            var count = FormsAppCompatActivity.Shown.Count;
            ((IButtonController)selector.FindByName<Button>("OkButton")).SendClicked();
            // Ends back on the order page when the badge is accepted, or on a dialog with the
            // selector still open when it is refused.
            AppRun.Until(() => run.CurrentPage == order || FormsAppCompatActivity.Shown.Count > count);
            return selector;
        }

        private static void ActivateTomorrow(DayBadgeOrder order)
        {
            // Activation is tomorrow at 09:00. The credit test expects the badge to stay valid
            // until the day after, at 09:00.
            order.FindByName<NullableDatePicker>("ActivationDatePicker").NullableDate = DateTime.Today.AddDays(1);
            order.FindByName<NullableTimePicker>("ActivationTimePicker").NullableTime = new TimeSpan(9, 0, 0);
        }

        /// <summary>
        /// Types a new person, to start tomorrow; the name is initials, first name, prefix and last name,
        /// one space apart (two without a prefix).
        /// </summary>
        private static void NewPerson(DayBadgeOrder order, string name, string organization, string placeOfBirth, DateTime dateOfBirth)
        {
            // Splitting on single spaces keeps an empty part for a double space. "A. Bo  Cee"
            // gives "A.", "Bo", "", "Cee", so the prefix field gets an empty string.
            var parts = name.Split(' ');
            var fields = new[] { Labels.Initials, Labels.FirstName, Labels.LastNamePrefix, Labels.LastName, Labels.OrganizationName, Labels.PlaceOfBirth };
            // Zip pairs the six field labels with the four name parts plus organisation and place
            // of birth. Any extra parts are dropped.
            foreach (var (field, text) in fields.Zip(parts.Concat(new[] { organization, placeOfBirth })))
            {
                Type(order, field, text);
            }

            order.FindByName<NullableDatePicker>("DateOfBirthPicker").NullableDate = dateOfBirth;
            ActivateTomorrow(order);
        }

        /// <summary>
        /// A new person, to start tomorrow with Jan de Vries as companion, on to the pay page.
        /// </summary>
        private static DayBadgePay ToPayment(AppRun run, DayBadgeOrder order)
        {
            NewPerson(order, "E. Eva  Visser", "Schoonmaak BV", "Delft", new DateTime(1990, 3, 1));
            // Companion badge 1001 with name check "ja".
            ChooseBadge(run, order, "SearchCompanionButton", "1001", "ja");
            Press(run, order, "ToPaymentButton");
            return Assert.IsType<DayBadgePay>(run.CurrentPage);
        }

        private static void PayWithCredits(AppRun run, DayBadgePay pay)
        {
            // Tapping the DpcOption gesture selects payment with credits before PayButton is
            // pressed.
            var option = pay.FindByName<StackLayout>("DpcOption");
            ((TapGestureRecognizer)option.GestureRecognizers.Single()).SendTapped(option);
            // A zero balance on the server's first credit record means a refusal dialog is
            // expected. Otherwise the click should navigate to the checkout.
            Press(run, pay, "PayButton", run.Server.State().DayBadgeCredits[0].Balance == 0);
        }

        [Fact]
        public void AnOrderForAPersonOnRecordReachesThePayPage()
        {
            using (var run = new AppRun())
            {
                // Opened without a session location, so it is chosen in the field with "Utre".
                var order = Open(run, null);
                BadgeTests.ChooseLocation(order.FindByName<LocationSelectorControl>("LocationField"), "Utre", "Utrecht Centraal");
                TapRow(run, Search(run, order, "kok"));
                ActivateTomorrow(order);
                ChooseBadge(run, order, "SearchCompanionButton", "1001", "Ja");
                ChooseBadge(run, order, "AddVvfButton", "1004", "Sa");

                Press(run, order, "ToPaymentButton");

                var pay = Assert.IsType<DayBadgePay>(run.CurrentPage);
                var person = (DayBadgeOrderViewModel)order.BindingContext;
                // Searching "kok" and tapping the first row selects the holder with id 1 and fills
                // in name and birth date. The location comes from the field.
                Assert.Equal((1, "Kok", new DateTime(1985, 4, 12), "Utrecht Centraal"), (person.SelectedDayBadgeHolderId, person.LastName, person.DateOfBirth, person.Location));
                Assert.Equal("00001001 Jan de Vries", person.CompanionBadgeInformation);
                Assert.Equal("00001004 Sanne Bakker", person.VvfBadgeInformation);
                var options = (DayBadgePayViewModel)pay.BindingContext;
                // The pay page shows the unit price including tax, a credit balance of 3, and the
                // payment reference field.
                Assert.Equal((30.25m, 3, true), (options.UnitPriceTaxIncluded, options.DpcBalance, options.ShowPaymentReference));
            }
        }

        [Fact]
        public void PayingByIdealShowsTheUnpaidPaymentPage()
        {
            using (var run = new AppRun())
            {
                var pay = ToPayment(run, Open(run));
                Type(pay, Labels.PaymentReference, "PO-123");

                Press(run, pay, "PayButton");

                var checkout = Assert.IsType<DayBadgeOrderIdealCheckout>(run.CurrentPage);
                // Only the root home page and the checkout are left on the stack, so the order and
                // pay pages were removed.
                Assert.Equal(2, checkout.Navigation.NavigationStack.Count);
                var browser = checkout.FindByName<WebView>("browser");
                // The WebView source is set asynchronously, so the test waits before reading the
                // URL.
                AppRun.Until(() => browser.Source != null);
                var url = ((UrlWebViewSource)browser.Source).Url;
                // The page at that URL is fetched over HTTP and must report the order as unpaid.
                Assert.Contains("Niet betaald.", new HttpClient().GetStringAsync(url).Result);
                var stored = run.Server.State().DayBadgeOrders.Single();
                // Stored as a pending iDEAL order with the typed reference and no badge yet. The
                // credit balance below stays at 3.
                Assert.Equal((PaymentType.IDeal, PaymentStatusType.Pending, "PO-123", (Guid?)null), (stored.PaymentType, stored.PaymentStatus, stored.CustomerReference, stored.BadgeId));
                Assert.Equal(3, run.Server.State().DayBadgeCredits[0].Balance);
            }
        }

        [Fact]
        public void PayingWithCreditsTakesOneAndMakesAScannableDayBadge()
        {
            using (var run = new AppRun())
            {
                var pay = ToPayment(run, Open(run));

                PayWithCredits(run, pay);

                var checkout = Assert.IsType<DayBadgeOrderDpcCheckout>(run.CurrentPage);
                Assert.Equal(1, ((DayBadgeOrderDpcCheckoutViewModel)checkout.BindingContext).OrderId);
                // One credit was taken, so the balance went from 3 to 2.
                Assert.Equal(2, run.Server.State().DayBadgeCredits[0].Balance);
                var stored = run.Server.State().DayBadgeOrders.Single();
                Assert.Equal(PaymentStatusType.Success, stored.PaymentStatus);
                Press(run, checkout, "BackButton");
                Assert.IsType<HomePage>(run.CurrentPage);
                // The stored order's BadgeId works as a scannable badge code.
                var badge = BadgeTests.Scan(run, stored.BadgeId.ToString());
                Assert.Equal("Eva Visser", badge.ViewModel.UserName);
                // Tomorrow 09:00 plus one day, in line with
                // DayBadgePeriodLastsOneDayFromTheStartMinute.
                Assert.Equal(DateTime.Today.AddDays(2).AddHours(9), run.Server.State().FindBadge(stored.BadgeId.ToString()).DayBadge.ValidUntil);
            }
        }

        [Fact]
        public void PayingWithoutCreditsIsRefused()
        {
            using (var run = new AppRun())
            {
                // Set on the server before the flow, so the pay page offers credits that the
                // server then refuses.
                run.Server.State().DayBadgeCredits[0].Balance = 0;
                var pay = ToPayment(run, Open(run));

                PayWithCredits(run, pay);

                Assert.Equal("Er is geen dagpastegoed meer.", run.LastDialog);
                Assert.Same(pay, run.CurrentPage);
                // A refused credit payment stores no order.
                Assert.Empty(run.Server.State().DayBadgeOrders);
                ((IButtonController)pay.Descendants().OfType<NavBar>().Single().FindByName<Button>("HomeButton")).SendClicked();
                AppRun.Until(() => run.CurrentPage is HomePage);
            }
        }

        [Fact]
        public void ASearchNeedsThreeCharacters()
        {
            using (var run = new AppRun())
            {
                // Two characters, one short of the three the test name requires.
                Search(run, Open(run), "ab");

                Assert.Equal(ErrorMessages.InvalidSearchPersonField, run.LastDialog);
            }
        }

        [Fact]
        public void AValmetroBadgeHolderCannotBeChosenInTheSearch()
        {
            using (var run = new AppRun())
            {
                // This search finds a person who holds a VALMETRO badge, whom the app refuses when
                // the row is tapped.
                var search = Search(run, Open(run), "vries");

                TapRow(run, search);

                Assert.Equal(ErrorMessages.DayBadgeNotAllowedForPerson, run.LastDialog);
                Assert.Same(search, run.CurrentPage);
            }
        }

        /// <summary>
        /// Rows cover a wrong name check, an unknown badge number, an inactive badge, and a non-VVF
        /// badge chosen as VVF.
        /// </summary>
        [Theory]
        [InlineData("SearchCompanionButton", "1001", "Pi", "De naam komt niet overeen met de pas.")]
        [InlineData("SearchCompanionButton", "1003", "Ja", "Pas 00001003 is niet gevonden.")]
        [InlineData("SearchCompanionButton", "1002", "Pi", "De pas van Piet Jansen is niet actief.")]
        [InlineData("AddVvfButton", "1001", "Ja", "Jan de Vries is geen VVF.")]
        public void AWrongBadgeOrNameCheckIsShownAndNotTaken(string button, string number, string nameCheck, string error)
        {
            using (var run = new AppRun())
            {
                var order = Open(run);

                var selector = ChooseBadge(run, order, button, number, nameCheck);

                Assert.Equal(error, run.LastDialog);
                Assert.Same(selector, run.CurrentPage);
                var chosen = (DayBadgeOrderViewModel)order.BindingContext;
                // String concatenation treats null as empty, so this holds whether each field is
                // empty or null.
                Assert.Equal(string.Empty, chosen.CompanionBadgeInformation + chosen.VvfBadgeInformation);
            }
        }

        /// <summary>
        /// The duplicate-name page lets anyone be chosen; the server then refuses a VALMETRO badge holder.
        /// </summary>
        [Fact]
        public void AnInvalidOrderShowsTheServersFirstError()
        {
            using (var run = new AppRun())
            {
                var order = Open(run);
                // The new person's name matches a holder on record, so the first press leads to
                // the duplicate-name page instead of the pay page.
                NewPerson(order, "J. Jan de Vries", "Spoorbouw BV", "Utrecht", new DateTime(1980, 5, 17));
                ChooseBadge(run, order, "SearchCompanionButton", "1004", "Sa");
                Press(run, order, "ToPaymentButton");
                // Choosing the match returns to the order page. Pressing on now expects the
                // server's refusal as a dialog.
                TapRow(run, Assert.IsType<DayBadgeCandidateMatch>(run.CurrentPage));

                Press(run, order, "ToPaymentButton", true);

                Assert.Equal("Jan de Vries heeft een geldige VALMETRO-pas en krijgt geen dagpas.", run.LastDialog);
                Assert.Same(order, run.CurrentPage);
            }
        }
    }
}
