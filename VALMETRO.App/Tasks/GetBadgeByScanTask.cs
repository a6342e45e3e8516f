using System.Threading.Tasks;
using VALMETRO.App.Resources;
using VALMETRO.App.ViewModels;

namespace VALMETRO.App.Tasks
{
    /// <summary>
    /// Fetches a scanned badge and checks its holder's rest. It returns null after any failure,
    /// once the error has been shown.
    /// </summary>
    public class GetBadgeByScanTask : BadgeTask<GetBadgeByScanRequest, BadgeStatusViewModel>
    {
        public GetBadgeByScanTask()
            : base(Alerts.ScanAlertTitle) { }

        protected override string DataNotFoundMessage => Alerts.ScanBadgeNotFound;

        public override async Task<BadgeStatusViewModel> ExecuteAsync(GetBadgeByScanRequest arg)
        {
            var result = await this.Context.ApiService.GetBadgeAsync(arg.ScannedText, arg.ViewAsInspector);
            if (!result.HasContent)
            {
                await this.HandleErrors(result);
                return null;
            }

            var badge = new BadgeStatusViewModel(result.Content);
            await this.CheckRestRegulationAsync(badge, arg.ViewAsInspector);
            return badge;
        }
    }
}
