/*
 * Sends compliments and violation reports from a scanned badge page, and checks the action queue
 * that keeps actions the server did not receive. Pointing App.Server.ApiUrl at the address from
 * StoppedServer makes sends fail so that they are queued; setting it back to run.ServerUrl lets
 * queued actions go through. Report pre-answers the two dialogs of the report flow in the order
 * they appear, clicks, and waits for the page to stop being busy.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using MobileApiServer;
using VALMETRO.App.Models.ActionQueueListItems;
using VALMETRO.App.Models.Actions;
using VALMETRO.App.Pages;
using VALMETRO.App.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace VALMETRO.Tests
{
    /// <summary>
    /// Compliments and violation reports on a scanned badge, and the queue that keeps what could
    /// not be sent.
    /// </summary>
    public class ReportsTests
    {
        /// <summary>
        /// A loopback address that nothing listens on: the server as the app sees it when stopped.
        /// </summary>
        private static string StoppedServer()
        {
            // Port 0 lets the operating system pick a free port; stopping the listener right away
            // leaves a port on which nothing accepts connections.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return $"http://127.0.0.1:{port}/";
        }

        /// <summary>
        /// Picks the rule or type on the sheet and types the remark.
        /// </summary>
        private static void Report(BadgePage page, string button, string choice, string remark)
        {
            // The answers are consumed in order: the rule or type sheet first, then the remark
            // prompt, so both are queued before the click.
            FormsAppCompatActivity.Answer(choice);
            FormsAppCompatActivity.Answer(remark);
            BadgeTests.Click(page, button);
            AppRun.Until(() => !page.IsBusy);
        }

        [Theory]
        [InlineData("GiveComplimentButton", "Blijf buiten het spoor tenzij het spoor is vrijgegeven")]
        [InlineData("ReportViolationButton", "Onbevoegd in het spoor")]
        public void AComplimentAndAReportReachTheServerAgainstTheBadge(string button, string choice)
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn();
                var page = BadgeTests.Scan(run, BadgeTests.ActiveBadge);
                page.ViewModel.Location = "Utrecht Centraal";

                Report(page, button, choice, "Netjes afgezet");

                var state = run.Server.State();
                // The two rows are stored in different server collections, so each is projected to
                // the same tuple shape before a single assertion compares them.
                var compliment = button == "GiveComplimentButton";
                var sent = compliment
                    ? state.Compliments.Select(c => (c.BadgeId, c.LifeSavingRuleId, c.Location, c.Remark))
                    : state.Offences.Select(o => (o.BadgeId, o.OffenceTypeId, o.Location, o.Remark));
                // Both rows expect id 2 for the chosen entry, the scanned badge's id, the location
                // and the remark.
                Assert.Equal((page.ViewModel.BadgeId, 2, "Utrecht Centraal", "Netjes afgezet"), Assert.Single(sent));
                Assert.Equal(compliment ? Alerts.GiveComplimentSuccess : Alerts.ViolationReportSuccess, run.LastDialog);
                // Even a report sent at once passes through the action queue and is left there
                // marked completed.
                Assert.True(Assert.Single(run.App.ActionQueue.GetAllActions()).IsCompleted);
            }
        }

        [Fact]
        public void ACheckInWithoutServerWaitsAcrossARestartAndIsSentWithItsOwnDate()
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn();
                var page = BadgeTests.Scan(run, BadgeTests.ActiveBadge);
                page.ViewModel.Location = "Utrecht Centraal";
                // From here the check-in cannot reach the server and must be queued.
                run.App.Server.ApiUrl = StoppedServer();

                BadgeTests.Click(page, "CheckInButton");

                Assert.Equal(Alerts.NoConnectionCheckInInActionQueue, run.LastDialog);
                var queued = Assert.IsType<CheckInAction>(Assert.Single(run.App.ActionQueue.GetPendingActions()));
                Assert.Empty(run.Server.State().CheckIns);

                // Restarts the app; the queue counter on the home page shows the check-in survived
                // the restart.
                run.Start();
                run.App.Server.ApiUrl = run.ServerUrl;
                Assert.Equal(1, ((HomePage)run.CurrentPage).ViewModel.Actions.Single(a => a.Text == Buttons.Queue).Counter);
                page = BadgeTests.Scan(run, BadgeTests.ActiveBadge);
                BadgeTests.Click(page, "CheckOutButton");

                // Checking out with the server reachable sends the queued check-in first, so the
                // server ends up with one complete stay.
                Assert.Equal(Alerts.CheckOutSuccess, run.LastDialog);
                var stay = Assert.Single(run.Server.State().CheckIns);
                // The stored check-in date is the one captured when the action was queued, not the
                // time it was finally sent.
                Assert.Equal((queued.CheckInDate, "Utrecht Centraal"), (stay.CheckInDate, stay.Location));
                Assert.True(stay.CheckOutDate > stay.CheckInDate);
                Assert.Equal(0, run.App.ActionQueue.CountPending());
            }
        }

        [Fact]
        public void TheQueuePageListsTheActionsInOrderAndADoneOneOpensItsBadge()
        {
            using (var run = new AppRun())
            {
                run.StartLoggedIn();
                var page = BadgeTests.Scan(run, BadgeTests.ActiveBadge);
                Report(page, "GiveComplimentButton", "Draag de voorgeschreven beschermingsmiddelen", "Goed");
                // The compliment has already been sent, so only the check-out below fails and is
                // left pending in the queue.
                run.App.Server.ApiUrl = StoppedServer();
                BadgeTests.Click(page, "CheckOutButton");
                run.App.Server.ApiUrl = run.ServerUrl;
                run.App.MainPage.Navigation.PopAsync();

                run.Tap(Buttons.Queue);

                var list = Assert.IsType<ActionQueuePage>(run.CurrentPage).FindByName<ListView>("QueueListView");
                var items = list.ItemsSource.Cast<IActionQueueListItem>().ToList();
                // Items appear in the order the actions were made: the sent compliment, then the
                // pending check-out.
                Assert.Equal(new[] { Labels.QueueGiveComplimentOk, "Pashouder " + Labels.CheckOutPending }, items.Select(i => i.Text));
                // Tapping the pending row shows an alert only; tapping the done row opens the
                // badge it was made for.
                list.NotifyRowTapped(1);
                AppRun.Until(() => run.LastDialog == Alerts.QueuedActionPending);
                list.NotifyRowTapped(0);
                AppRun.Until(() => run.CurrentPage is BadgePage);
                Assert.Equal("Jan de Vries", ((BadgePage)run.CurrentPage).ViewModel.UserName);
            }
        }
    }
}
