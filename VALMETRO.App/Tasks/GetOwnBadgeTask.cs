using System.Threading.Tasks;
using VALMETRO.App.Resources;
using VALMETRO.App.ViewModels;

namespace VALMETRO.App.Tasks
{
    /// <summary>
    /// Fetches the user's own badge; the argument is not used. It returns null after any failure,
    /// once the error has been shown.
    /// </summary>
    public class GetOwnBadgeTask : ServiceTask<object, BadgeStatusViewModel>
    {
        public GetOwnBadgeTask()
            : base(Alerts.ProfileValmetroBadgeFetchTitle) { }

        protected override string DataNotFoundMessage => Alerts.ProfileNoValmetroBadgeError;

        public override async Task<BadgeStatusViewModel> ExecuteAsync(object arg)
        {
            var result = await this.Context.ApiService.GetOwnBadgeAsync();
            if (!result.HasContent)
            {
                await this.HandleErrors(result);
                return null;
            }

            return new BadgeStatusViewModel(result.Content);
        }
    }
}
