using System.Threading.Tasks;

namespace VALMETRO.App.Tasks
{
    /// <summary>
    /// Checks the user's own badge in; the server knows which badge that is, so the request's
    /// BadgeId is not used.
    /// </summary>
    public class SelfCheckInTask : CheckInTask
    {
        public override async Task<bool> ExecuteAsync(CheckInRequest arg)
        {
            var result = await this.Context.ApiService.SelfCheckInAsync(arg.LocationName, arg.Position?.Latitude, arg.Position?.Longitude);

            return await ProcessResultAsync(result);
        }
    }
}
