using System.Threading.Tasks;
using VALMETRO.App.Resources;
using VALMETRO.App.ViewModels;
using VALMETRO.App.ViewModels.SafetyInspection;

namespace VALMETRO.App.Tasks
{
    /// <summary>
    /// Fetches an employee of the inspection with its checks and checks the holder's rest. It
    /// returns null after any failure, once the error has been shown.
    /// </summary>
    public class GetBadgeForInspectionTask : BadgeTask<GetBadgeForInspectionRequest, InspectionScanViewModel>
    {
        public GetBadgeForInspectionTask()
            : base(Alerts.SafetyInspectionAlertTitle) { }

        protected override string DataNotFoundMessage => Alerts.ScanBadgeNotFound;

        public override async Task<InspectionScanViewModel> ExecuteAsync(GetBadgeForInspectionRequest arg)
        {
            var result = await this.Context.ApiService.GetSafetyInspectionEmployeeProfileAsync(arg.ProfileUrl);
            if (!result.HasContent)
            {
                await this.HandleErrors(result);
                return null;
            }

            var badge = new BadgeStatusViewModel(result.Content.Badge);
            await this.CheckRestRegulationAsync(badge, asInspector: true);
            return new InspectionScanViewModel(arg.InspectionScanUrl, result.Content.Self, new InspectionBadgeViewModel(result.Content), badge);
        }
    }
}
