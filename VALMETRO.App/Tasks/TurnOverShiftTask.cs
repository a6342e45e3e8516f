using System;
using System.Linq;
using System.Threading.Tasks;
using VALMETRO.App.Resources;

namespace VALMETRO.App.Tasks
{
    /// <summary>
    /// Hands the user's pending check-outs to the holder of a badge. It returns true when the
    /// server took them over.
    /// </summary>
    public class TurnOverShiftTask : ServiceTask<Guid, bool>
    {
        public TurnOverShiftTask()
            : base(Buttons.TurnOverShift) { }

        public override async Task<bool> ExecuteAsync(Guid badgeId)
        {
            var result = await this.Context.ApiService.TurnOverShiftAsync(badgeId);
            if (!result.HasContent)
            {
                await this.HandleErrors(result);
                return false;
            }

            if (!result.Content.Success)
            {
                await this.Context.ShowError(this.Title, result.Content.Errors.First());
                return false;
            }

            return true;
        }
    }
}
