/*
 * Sends a companion scan of a day badge to an inspection and turns the reply into an
 * InspectionScanViewModel. ExecuteAsync calls the API and checks the reply in order. An error
 * reply goes to HandleErrors, an empty reply shows a scan-failed alert, and a complete reply has
 * the badge's rest status looked up before the result is built. Each failure path shows an alert
 * and then returns null.
 */
using VALMETRO.App.Models;
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using VALMETRO.App.ViewModels;
using VALMETRO.App.ViewModels.SafetyInspection;
using VALMETRO.Web.MobileApi.Models;
using System.Threading.Tasks;

namespace VALMETRO.App.Tasks
{
    public class AddInspectionCompanionScanTask : BadgeTask<AddInspectionCompanionScanRequest, InspectionScanViewModel>
    {
        public AddInspectionCompanionScanTask()
            : base(Alerts.ScanAlertTitle) { }

        protected override string DataNotFoundMessage
        {
            get { return Alerts.ScanBadgeNotFound; }
        }

        public override async Task<InspectionScanViewModel> ExecuteAsync(AddInspectionCompanionScanRequest arg)
        {
            // The companion badge ID goes in the third argument, where the plain scan task passes
            // null.
            var result = await this.Context.ApiService.AddSafetyInspectionScanAsync(arg.InspectionUrl, arg.DayBadgeQrCode, arg.CompanionBadgeId, arg.GeoLocation);
            if (result.HasError)
            {
                await this.HandleErrors(result);
                return null;
            }

            if (result.Content == null)
            {
                await this.Context.ShowError(Alerts.ScanAlertTitle, Alerts.ScanFailed);
                return null;
            }

            var badge = new BadgeStatusViewModel(result.Content.Badge);
            // This runs before the result is built, so HadEnoughRest is already filled in when the
            // caller receives the badge view model.
            await CheckRestRegulationAsync(badge, asInspector: true);
            return new InspectionScanViewModel(
                arg.InspectionUrl,
                result.Content.Self,
                new InspectionBadgeViewModel(result.Content),
                badge
            );
        }

        /// <summary>
        /// Not-found and unauthorized replies both show the badge-not-found alert, so the user sees
        /// the same message for either. Any other error falls through to the base handler.
        /// </summary>
        protected override async Task HandleErrors(ApiServiceResponse result)
        {
            if (result.IsNotFoundError())
            {
                await Context.ShowError(Alerts.ScanAlertTitle, Alerts.ScanBadgeNotFound);
                return;
            }

            if (result.IsUnauthorizedError())
            {
                await Context.ShowError(Alerts.ScanAlertTitle, Alerts.ScanBadgeNotFound);
                return;
            }

            await base.HandleErrors(result);
        }
    }
}
