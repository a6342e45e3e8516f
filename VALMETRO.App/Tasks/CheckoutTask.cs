/*
 * Checks a badge out through a queued action stamped with the current local time and optional
 * coordinates. It returns true only when the reply has content marked successful.
 */
using System;

namespace VALMETRO.App.Tasks
{
    using System.Linq;
    using System.Threading.Tasks;
    using VALMETRO.App.Models;
    using VALMETRO.App.Models.Actions;
    using VALMETRO.App.Resources;
    using VALMETRO.App.Services;
    using VALMETRO.Web.MobileApi.Models;

    public class CheckoutTask : ServiceTask<CheckoutTask.CheckoutRequest, bool>
    {
        public class CheckoutRequest
        {
            public GeoLocation Position { get; set; }

            public Guid BadgeId { get; set; }
        }

        public CheckoutTask()
            : base(Alerts.CheckOutAlertTitle) { }

        protected override string DataNotFoundMessage
        {
            get { return Alerts.ScanBadgeNotFound; }
        }

        public override async Task<bool> ExecuteAsync(CheckoutRequest arg)
        {
            var now = DateTime.Now;
            // A missing Position gives null coordinates through null-conditional access. The same
            // timestamp is passed for both time arguments.
            var action = new CheckOutAction(arg.BadgeId, now, now, latitude: arg.Position?.Latitude, longitude: arg.Position?.Longitude);
            var result = await this.SendQueuedAsync<CheckOutResultModel>(action, Alerts.NoConnectionCheckOutInActionQueue);

            // A null reply yields false without calling ProcessResultAsync.
            return result != null && await ProcessResultAsync(result);
        }

        /// <summary>
        /// A failed reply shows its first error message, and a reply without content is passed to
        /// HandleErrors. Both cases return false.
        /// </summary>
        protected async Task<bool> ProcessResultAsync(ApiServiceResponse<CheckOutResultModel> result)
        {
            if (result.HasContent && !result.Content.Success)
            {
                await this.Context.ShowError(this.Title, result.Content.Errors.First());
                return false;
            }
            else if (result.HasContent && result.Content.Success)
            {
                return true;
            }

            await HandleErrors(result);
            return false;
        }
    }
}
