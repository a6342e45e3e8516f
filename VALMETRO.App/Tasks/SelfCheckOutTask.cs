using System.Threading.Tasks;

namespace VALMETRO.App.Tasks
{
    /// <summary>
    /// Checks the user's own badge out; the request's BadgeId is not used.
    /// </summary>
    public class SelfCheckOutTask : CheckoutTask
    {
        public override async Task<bool> ExecuteAsync(CheckoutRequest arg)
        {
            var result = await this.Context.ApiService.SelfCheckOutAsync(arg.Position?.Latitude, arg.Position?.Longitude);

            return await ProcessResultAsync(result);
        }
    }
}
