/*
 * Checks a badge in at a named location through a queued action and turns the reply into a true or
 * false outcome, with alerts. ExecuteAsync stamps the action with the current local time and hands
 * it to SendQueuedAsync along with the no-connection message. Any non-null reply then goes to
 * ProcessResultAsync.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using VALMETRO.App.Models;
using VALMETRO.App.Models.Actions;
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using VALMETRO.Web.MobileApi.Models;

namespace VALMETRO.App.Tasks
{
    public class CheckInTask : ServiceTask<CheckInTask.CheckInRequest, bool>
    {
        public class CheckInRequest
        {
            public string LocationName { get; set; }

            public GeoLocation Position { get; set; }

            public Guid BadgeId { get; set; }
        }

        public CheckInTask()
            : base(Alerts.CheckInAlertTitle) { }

        protected override string DataNotFoundMessage
        {
            get { return Alerts.ScanBadgeNotFound; }
        }

        public override async Task<bool> ExecuteAsync(CheckInRequest arg)
        {
            var now = DateTime.Now;
            // The same timestamp fills both time arguments, so they always agree. A null Position
            // leaves latitude and longitude null.
            var action = new CheckInAction(arg.BadgeId, now, arg.LocationName, now, arg.Position?.Latitude, arg.Position?.Longitude);
            var result = await this.SendQueuedAsync<CheckInResultModel>(action, Alerts.NoConnectionCheckInInActionQueue);

            // A null reply short-circuits to false, and ProcessResultAsync is not called.
            return result != null && await ProcessResultAsync(result);
        }

        /// <summary>
        /// Checks run in order. A rejected reply shows its first error and returns false. A reply
        /// flagged ShouldHaveValmetroBadge also returns false. A previous check-in location is
        /// shown as a notice but still counts as success. A reply without content goes to
        /// HandleErrors and returns false.
        /// </summary>
        protected async Task<bool> ProcessResultAsync(ApiServiceResponse<CheckInResultModel> result)
        {
            if (result.HasContent && !result.Content.Success)
            {
                await this.Context.ShowError(this.Title, result.Content.Errors.First());
                return false;
            }
            else if (result.HasContent)
            {
                if (result.Content.ShouldHaveValmetroBadge)
                {
                    await this.Context.ShowError(this.Title, Alerts.CheckInShouldHaveValmetroBadge);
                    return false;
                }

                if (!String.IsNullOrWhiteSpace(result.Content.WasCheckedInAtLocation))
                {
                    var message = string.Format(Alerts.CheckInSuccessWasCheckedIn, result.Content.WasCheckedInAtLocation);
                    // The notice uses the error dialog, yet the method still returns true.
                    await this.Context.ShowError(Alerts.CheckInAlertTitle, message);
                    return true;
                }

                return true;
            }

            await HandleErrors(result);
            return false;
        }
    }
}
