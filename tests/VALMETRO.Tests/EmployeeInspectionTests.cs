/*
 * Works through a safety inspection on top of the statically imported InspectionTests helpers. An
 * inspection is started, badges are scanned from its timeline into an employee page, and the five
 * life-saving rules are decided by swipe, on a decision page, or through the rejection wizard.
 * OpenRules builds the common start: login, inspection, the active badge scanned, and its rules
 * page opened. Row and Statuses read the same checks from the app's list and from the server's
 * single scan, so assertions can compare the two. The coaching talk, phone call, companion link,
 * history popup and refusals reuse that start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MobileApiServer;
using Rg.Plugins.Popup.Services;
using Telerik.XamarinForms.DataControls;
using VALMETRO.App.Models.LifeSavingRulesRejectReasons;
using VALMETRO.App.Pages;
using VALMETRO.App.Pages.SafetyInspection;
using VALMETRO.App.Resources;
using VALMETRO.App.ViewModels.SafetyInspection;
using VALMETRO.App.Views;
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using ZXing.Mobile;
using static VALMETRO.Tests.InspectionTests;

namespace VALMETRO.Tests
{
    /// <summary>
    /// Employees scanned into a safety inspection: their status, the life-saving rules approved or
    /// rejected, the coaching talk and the history.
    /// </summary>
    public class EmployeeInspectionTests
    {
        private static EmployeeInspectionPage ScanInto(AppRun run, TimelinePage timeline, string code)
        {
            // The code is queued before the scan button is pressed so the scan reads it.
            MobileBarcodeScanner.Queue(code);
            Press(timeline.FindByName<Button>("ScanBadgeButton"));
            return WaitFor<EmployeeInspectionPage>(run);
        }

        /// <summary>
        /// Scans Jan de Vries's badge from the timeline and opens his rules from the status tab.
        /// </summary>
        private static EmployeeInspectionLifeSavingRulesPage OpenRules(AppRun run, out TimelinePage timeline)
        {
            run.StartLoggedIn();
            timeline = StartInspection(run);
            var status = ScanInto(run, timeline, BadgeTests.ActiveBadge).FindByName<EmployeeInspectionStatusPage>("TabBadge");
            // The status tab loads asynchronously, and Inspect is pressed only after it is no
            // longer busy.
            AppRun.Until(() => !status.ViewModel.IsBusy);
            Press(status.FindByName<Button>("InspectButton"));
            return WaitFor<EmployeeInspectionLifeSavingRulesPage>(run);
        }

        private static InspectionCheckViewModel Row(EmployeeInspectionLifeSavingRulesPage page, string number) =>
            ((IEnumerable<InspectionCheckViewModel>)RulesList(page).ItemsSource).Single(c => c.LifeSavingRuleNumber == number);

        private static RadListView RulesList(EmployeeInspectionLifeSavingRulesPage page) => page.FindByName<RadListView>("LifeSavingRulesListView");

        private static List<SafetyInspectionScanCheckStatus> Statuses(AppRun run) =>
            run.Server.State().SafetyInspections.Single().Scans.Single().Checks.Select(c => c.Status).ToList();

        [Fact]
        public void RulesAreApprovedBySwipeOrOnTheirPageAndAThemeQuestionIsRejectedAtOnce()
        {
            using (var run = new AppRun())
            {
                var rules = OpenRules(run, out _);

                // A positive swipe offset approves rule 1 directly. Negative offsets go to
                // rejection: rule 4 is rejected at once, and rule 3 opens the wizard in the next
                // test.
                RulesList(rules).SwipeItem(Row(rules, "1"), 200);
                AppRun.Until(() => Row(rules, "1").Status == SafetyInspectionScanCheckStatus.Approved);
                // Rule 2 is approved on its decision page instead of by swipe.
                RulesList(rules).TapItem(Row(rules, "2"));
                Press(WaitFor<EmployeeInspectionCheckDecisionPage>(run).FindByName<Button>("ApproveButton"));
                AppRun.Until(() => run.CurrentPage == rules);
                RulesList(rules).TapItem(Row(rules, "5"));
                var question = WaitFor<EmployeeInspectionCheckDecisionPage>(run, rules);
                Press(question.FindByName<Button>("RejectButton"));
                Press(question.FindByName<Button>("RejectButton"));
                AppRun.Until(() => run.CurrentPage == rules);
                RulesList(rules).SwipeItem(Row(rules, "4"), -200);

                AppRun.Until(() => Row(rules, "4").Status == SafetyInspectionScanCheckStatus.Rejected);
                Assert.Equal(new[] { "bulletgreen.png", "bulletgreen.png" }, new[] { "1", "2" }.Select(n => Row(rules, n).SafetyInspectionScanCheckStatusColor));
                Assert.Same(rules, run.CurrentPage);
                var approved = SafetyInspectionScanCheckStatus.Approved;
                var rejected = SafetyInspectionScanCheckStatus.Rejected;
                // Rules 1 and 2 are approved, 3 is untouched, and 4 and 5 are rejected. The two
                // ThemeQuestion events match the two rejections made without the wizard.
                Assert.Equal(new[] { approved, approved, SafetyInspectionScanCheckStatus.Pending, rejected, rejected }, Statuses(run));
                Assert.Equal(2, run.Server.State().SafetyInspections.Single().Events.Count(e => e.EventType == SafetyInspectionEventType.ThemeQuestion));
            }
        }

        private static T Next<T>(AppRun run, Page page)
            where T : Page
        {
            // Presses NextButton on the current wizard step and waits for the page type T.
            Press(page.FindByName<Button>("NextButton"));
            return WaitFor<T>(run, page);
        }

        private static void Choose(Page page, string reason)
        {
            var list = page.FindByName<ListView>("LifeSavingRulesRejectReasonsListView");
            // Selects the reason by its text. Single throws unless exactly one reason matches.
            list.SelectedItem = list.ItemsSource.Cast<LifeSavingRulesRejectReason>().Single(r => r.Reason == reason);
        }

        /// <summary>
        /// Rule 3 rejected through every step, with one of two photos kept; the timeline then opens
        /// the rejected rule, whose history holds the rejection.
        /// </summary>
        [Fact]
        public void ARuleIsRejectedThroughTheWizardWithAPhotoAndJoinsTheHistory()
        {
            using (var run = new AppRun())
            {
                var rules = OpenRules(run, out var timeline);
                // A negative swipe on rule 3 opens the first page of the rejection wizard.
                RulesList(rules).SwipeItem(Row(rules, "3"), -200);
                var check = WaitFor<EmployeeInspectionCheckPage>(run);
                Choose(check, "Hoog");
                check.FindByName<Switch>("EmployerResponsible").IsToggled = true;
                var organization = Next<OrganizationInspectionCheckPage>(run, check);
                Choose(organization, "Laag");
                var holder = Next<EmployeeInspectionBadgeHolderResponsiblePage>(run, organization);
                holder.FindByName<Editor>("AdditionalRejectEditor").Text = "Geen vergunning bij zich";
                var employer = Next<EmployeeInspectionEmployerResponsiblePage>(run, holder);
                employer.FindByName<Editor>("AdditionalRejectEditor").Text = "Geen vergunning uitgereikt";
                var finish = Next<EmployeeInspectionCheckFinishPage>(run, employer);
                // Each round answers TakePhoto to the sheet before AddMediaButton is pressed, then
                // waits for the i-th photo to appear.
                for (var i = 1; i <= 2; i++)
                {
                    run.Answer(Buttons.TakePhoto);
                    Press(finish.FindByName<Button>("AddMediaButton"));
                    AppRun.Until(() => finish.Media.Count == i);
                }

                // Deletes the first photo, so one of the two is stored.
                DeleteMedia(run, finish, 0);
                AppRun.Until(() => finish.Media.Count == 1);
                Press(finish.FindByName<Button>("SaveButton"));

                AppRun.Until(() => run.CurrentPage == rules);
                Assert.Equal("bulletred.png", Row(rules, "3").SafetyInspectionScanCheckStatusColor);
                // Index 2 is rule 3, because the checks are zero-based in rule order.
                var stored = run.Server.State().SafetyInspections.Single().Scans.Single().Checks[2];
                Assert.Equal(("Hoog", "Laag", true), (stored.Explanation, stored.EmployerExplanation, stored.IsEmployerResponsible));
                // The badge-holder page's text lands in AdditionalRejectText and the employer
                // page's text in OrganizationRejectText.
                Assert.Equal(("Geen vergunning bij zich", "Geen vergunning uitgereikt"), (stored.AdditionalRejectText, stored.OrganizationRejectText));
                Assert.EndsWith(".png", Assert.Single(stored.MediaItems).Filename);

                // Saving the rules returns to the employee page. Popping that page returns to the
                // timeline, where the rejection event is awaited.
                Press(rules.FindByName<Button>("SaveButton"));
                AppRun.Until(() => run.CurrentPage is EmployeeInspectionPage);
                run.CurrentPage.Navigation.PopAsync();
                UntilEvent(run, timeline, Events.LifeSavingRuleRejectedTitle);
                var rejected = Timeline(timeline).Single(e => e.Title == Events.LifeSavingRuleRejectedTitle);
                // Runs the event's tap command with its EventInfo, as tapping the timeline row
                // would.
                rejected.TapCommand.Execute(rejected.EventInfo);
                var again = WaitFor<EmployeeInspectionLifeSavingRulesPage>(run, rules);
                // The history link is the last Label in the first StackLayout of the page's grid,
                // so a change to that layout breaks this lookup.
                var history = ((StackLayout)((Grid)again.Content).Children[0]).Children.OfType<Label>().Last();
                ((TapGestureRecognizer)history.GestureRecognizers[0]).SendTapped(history);
                AppRun.Until(() => PopupNavigation.Instance.PopupStack.LastOrDefault() is PopupRecidiveHistoryView);

                var row = Assert.Single(((PopupRecidiveHistoryView)PopupNavigation.Instance.PopupStack.Last()).ViewModel.RecidiveHistory);
                // The history has one row, for rule 3, with the gravity chosen in the wizard.
                Assert.Equal(("3", "Hoog"), (row.LifeSavingRuleNumber, Assert.Single(row.Details).Gravity));
            }
        }

        [Fact]
        public void AScannedDayBadgeShowsItsStatusAndGetsACompanion()
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn();
                var timeline = StartInspection(run);

                var page = ScanInto(run, timeline, BadgeTests.DayBadgeOfPassHolder);

                var status = page.FindByName<EmployeeInspectionStatusPage>("TabBadge");
                AppRun.Until(() => !status.ViewModel.IsBusy);
                // A day badge can still be inspected, but its page has no certificates tab.
                Assert.True(status.FindByName<Button>("InspectButton").IsVisible);
                Assert.DoesNotContain(page.FindByName<CertificatesTabPage>("TabCertificates"), page.Children);
                var scan = run.Server.State().SafetyInspections.Single().Scans.Single();
                // The server scan holds one check for each of rules 1 to 5.
                Assert.Equal(new[] { "1", "2", "3", "4", "5" }, scan.Checks.Select(c => c.LifeSavingRuleNumber));

                // The companion's badge is queued before the link button is pressed, and Click
                // waits for the confirmation dialog.
                MobileBarcodeScanner.Queue(BadgeTests.ActiveBadge);
                BadgeTests.Click(status, "LinkCompanionButton");

                Assert.Equal(string.Format(Alerts.DayBadgeCompanionChanged, "Jan de Vries"), run.LastDialog);
                Assert.Equal("Jan de Vries", ((InspectionScanViewModel)status.BindingContext).BadgeStatus.CompanionName);
                // The companion is stored on the server's scan as well as shown on the status tab.
                Assert.Equal(BadgeTests.ActiveBadge, scan.Companion.BadgeId.ToString());
            }
        }

        [Fact]
        public void TheCoachingTalkIsSwitchedOnAndItsTextSaved()
        {
            using (var run = new AppRun())
            {
                var rules = OpenRules(run, out _);
                var scan = run.Server.State().SafetyInspections.Single().Scans.Single();

                rules.FindByName<Switch>("CoachingTalkToggle").IsToggled = true;
                // Waits for the switch to reach the server's scan before the text is written.
                AppRun.Until(() => scan.HadCoachingTalk);
                // The talk button is the only visible Button in the second StackLayout of the
                // content grid.
                Press(((StackLayout)((Grid)rules.Content).Children[1]).Children.OfType<Button>().Single(b => b.IsVisible));
                var talk = WaitFor<EmployeeInspectionCoachingTalk>(run);
                talk.FindByName<Editor>("AdditionalRejectEditor").Text = "Vergunning besproken";
                Press(talk.FindByName<Button>("SaveButton"));

                AppRun.Until(() => run.CurrentPage == rules);
                Assert.Equal("Vergunning besproken", scan.CoachingTalkText);
            }
        }

        [Fact]
        public void TheTimelineOpensAScannedEmployeeWhoCanBePhoned()
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn();
                var timeline = StartInspection(run);
                var first = ScanInto(run, timeline, BadgeTests.ActiveBadge);
                first.Navigation.PopAsync();
                UntilEvent(run, timeline, Events.BadgeScannedTitle);

                var scanned = Timeline(timeline).Single(e => e.Title == Events.BadgeScannedTitle);
                scanned.TapCommand.Execute(scanned.EventInfo);
                var page = WaitFor<EmployeeInspectionPage>(run, first);
                // The call command on the call tab dials the holder's number, which PhoneDialer
                // records.
                page.FindByName<CallPage>("TabCall").ViewModel.CallCommand.Execute(null);

                Assert.Equal("Jan de Vries", page.ViewModel.BadgeStatus.UserName);
                Assert.Equal("0612345678", PhoneDialer.LastNumber);
            }
        }

        [Fact]
        public void ApprovingOnceTheInspectionIsFinishedIsNotAllowed()
        {
            using (var run = new AppRun())
            {
                var rules = OpenRules(run, out _);
                // The inspection is finished on the server only after the rules page is open, so
                // the app still offers the swipe and the server refuses it.
                run.Server.State().SafetyInspections.Single().FinishedUtc = DateTime.UtcNow;

                RulesList(rules).SwipeItem(Row(rules, "1"), 200);

                AppRun.Until(() => run.LastDialog == Alerts.NotAuthorizedApprovingLSR);
                Assert.Equal(SafetyInspectionScanCheckStatus.Pending, Statuses(run)[0]);
            }
        }

        [Fact]
        public void ARejectionWithoutItsGravityIsNotSaved()
        {
            using (var run = new AppRun())
            {
                var rules = OpenRules(run, out _);
                // The finish page is pushed for rule 1 without the wizard, so no gravity was
                // chosen and Save is refused.
                var finish = new EmployeeInspectionCheckFinishPage(Row(rules, "1"));
                rules.Navigation.PushAsync(finish);

                BadgeTests.Click(WaitFor<EmployeeInspectionCheckFinishPage>(run), "SaveButton");

                Assert.Equal(Alerts.LsrDescription, run.LastDialog);
                Assert.Equal(SafetyInspectionScanCheckStatus.Pending, Statuses(run)[0]);
            }
        }

        [Fact]
        public void StoredMediaThatCannotBeFetchedAreNotShown()
        {
            using (var run = new AppRun())
            {
                var rules = OpenRules(run, out _);
                // The listed media file is not on the server. Fetching it fails with an error
                // dialog and the page shows no media.
                Row(rules, "1").MediaItems = new List<MediaModel> { new MediaModel { Filename = "weg.png" } };
                rules.Navigation.PushAsync(new EmployeeInspectionCheckFinishPage(Row(rules, "1")));

                var finish = WaitFor<EmployeeInspectionCheckFinishPage>(run);
                AppRun.Until(() => run.LastDialog == Alerts.ErrorDescription);
                Assert.Empty(finish.Media);
            }
        }

        [Fact]
        public void AnUnknownBadgeIsNotFound()
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn();
                var timeline = StartInspection(run);
                // A badge code the server does not know, so the scan adds nothing to the
                // inspection.
                MobileBarcodeScanner.Queue("10000000-0000-0000-0000-000000000099");

                BadgeTests.Click(timeline, "ScanBadgeButton");

                Assert.Equal(Alerts.ScanBadgeNotFound, run.LastDialog);
                Assert.Empty(run.Server.State().SafetyInspections.Single().Scans);
            }
        }
    }
}
