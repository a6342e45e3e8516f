/*
 * The two factories build the same task with different titles and messages. ExecuteAsync sends the
 * badge action through the queue and sorts the answer into queued, refused, accepted or failed. A
 * message is shown for every outcome except accepted, so callers only act on the returned flag.
 */
using System.Linq;
using System.Threading.Tasks;
using VALMETRO.App.Models.Actions;
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using VALMETRO.Domain;

namespace VALMETRO.App.Tasks
{
    /// <summary>
    /// Sends a compliment or a violation report on a badge through the action queue. It returns
    /// true when the server took it.
    /// </summary>
    public class BadgeReportTask : ServiceTask<BadgeAction, bool>
    {
        private readonly string queuedMessage;
        private readonly string noPermissionMessage;

        private BadgeReportTask(string title, string queuedMessage, string noPermissionMessage)
            : base(title)
        {
            this.queuedMessage = queuedMessage;
            this.noPermissionMessage = noPermissionMessage;
        }

        protected override string DataNotFoundMessage => Alerts.ScanBadgeNotFound;

        public static BadgeReportTask Compliment() =>
            new BadgeReportTask(Alerts.GiveComplimentAlertTitle, Alerts.GiveComplimentNoInternet, Alerts.GiveComplimentNoPermission);

        public static BadgeReportTask Offence() =>
            new BadgeReportTask(Alerts.ReportViolationAlertTitle, Alerts.NoConnectionActionInActionQueue, Alerts.ReportViolationNoPermission);

        public override async Task<bool> ExecuteAsync(BadgeAction arg)
        {
            // A null result means the action stayed in the queue for lack of a connection, and the
            // queued message has already been shown.
            var result = await this.SendQueuedAsync<ResultModel>(arg, this.queuedMessage);
            if (result == null)
            {
                return false;
            }

            // When the server refuses, only its first error message is shown.
            if (result.HasContent && !result.Content.Success)
            {
                await this.Context.ShowError(this.Title, result.Content.Errors.First());
                return false;
            }

            if (result.HasContent)
            {
                return true;
            }

            // Reached only when the answer has no content, such as a not-found or server error,
            // which HandleErrors turns into a message.
            await this.HandleErrors(result);
            return false;
        }

        /// <summary>
        /// An unauthorized answer gets the report's own no-permission message instead of the
        /// general access-denied one; every other failure goes to the base handling.
        /// </summary>
        protected override Task HandleErrors(ApiServiceResponse response) =>
            response.IsUnauthorizedError() ? this.Context.ShowError(this.Title, this.noPermissionMessage) : base.HandleErrors(response);
    }
}
