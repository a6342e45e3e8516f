/*
 * Checks the ActionQueue model directly and, in the last test, through a started app that saves
 * the queue and reads it back after a restart. All times in a test are built from one
 * DateTime.Now, so the offsets between actions are exact. The shared Badge id only fills the badge
 * field, and no assert depends on its value.
 */
using System;
using System.Linq;
using VALMETRO.App.Models;
using VALMETRO.App.Models.Actions;
using Xunit;

namespace VALMETRO.Tests
{
    /// <summary>
    /// The offline action queue: what is pending, what is pruned, and what survives a restart.
    /// </summary>
    public class ActionQueueTests
    {
        private static readonly Guid Badge = Guid.NewGuid();

        [Fact]
        public void PendingActionsComeOldestFirstAndCompletedOnesAreNotQueued()
        {
            var queue = new ActionQueue();
            var now = DateTime.Now;
            // The actions are added out of date order: the check-out is dated one minute back and
            // the check-in five, so a queue that kept insertion order would fail the order
            // asserts.
            queue.Add(new CheckOutAction(Badge, now, now.AddMinutes(-1)));
            queue.Add(new CheckInAction(Badge, now, "Utrecht Centraal", now.AddMinutes(-5)));
            // This action has a completion time, so it counts as done and is left out of both the
            // count and the pending list.
            queue.Add(new CheckInAction(Badge, now, "Zwolle", now, completionDatetime: now));

            var pending = queue.GetPendingActions();

            Assert.Equal(2, queue.CountPending());
            Assert.IsType<CheckInAction>(pending[0]);
            Assert.IsType<CheckOutAction>(pending[1]);
        }

        [Fact]
        public void PruneDropsOnlyActionsCompletedMoreThanFourteenHoursAgo()
        {
            var now = DateTime.Now;
            // Completed 15 hours ago, just past the 14-hour limit, so Prune drops it; recent,
            // completed 13 hours ago, is just inside the limit and stays.
            var old = new CheckInAction(Badge, now, "Oud", now.AddDays(-1), completionDatetime: now.AddHours(-15));
            var recent = new CheckInAction(Badge, now, "Recent", now.AddDays(-1), completionDatetime: now.AddHours(-13));
            // Has no completion time, so Prune keeps it even though it dates from two days back.
            var pending = new CheckInAction(Badge, now, "Open", now.AddDays(-2));
            var queue = new ActionQueue(new System.Collections.Generic.List<VALMETRO.App.Models.Actions.Action> { old, recent, pending });

            var left = queue.Prune();

            Assert.DoesNotContain(old, left);
            Assert.Contains(recent, left);
            Assert.Contains(pending, left);
            // The list gave recent before pending, yet the queue returns pending first; with dates
            // two days and one day back, that matches oldest first.
            Assert.Equal(new[] { pending, recent }, queue.GetAllActions());
        }

        [Fact]
        public void AMixedQueueIsKeptAcrossRestarts()
        {
            using (var run = new AppRun())
            {
                run.Start();
                var now = DateTime.Now;
                var dayBadge = Guid.NewGuid();
                run.App.ActionQueue.Add(new CheckInAction(Badge, now, "Utrecht Centraal", now, 52.09, 5.11));
                run.App.ActionQueue.Add(new ScanCompanionBadgeAction(Badge, dayBadge, now.AddSeconds(1)));
                run.App.ActionQueue.Add(new GiveComplimentAction(Badge, "Zwolle", 2, "Netjes", now.AddSeconds(2)));
                // The queue is written out here so that the restart below can read it back.
                run.App.SaveActionQueue();

                // Starting again rebuilds the app, so each action below comes from the saved queue
                // and must come back as its own type with its own fields.
                run.Start();
                var actions = run.App.ActionQueue.GetAllActions();

                // Latitude is nullable on a check-in; here it was set to 52.09 and must survive
                // the round trip.
                var checkIn = Assert.IsType<CheckInAction>(actions[0]);
                Assert.Equal(("Utrecht Centraal", 52.09, Badge), (checkIn.Location, checkIn.Latitude.Value, checkIn.BadgeId));
                Assert.Equal(dayBadge, Assert.IsType<ScanCompanionBadgeAction>(actions[1]).DayBadgeId);
                Assert.Equal(2, Assert.IsType<GiveComplimentAction>(actions[2]).LifeSavingRuleId);
            }
        }
    }
}
