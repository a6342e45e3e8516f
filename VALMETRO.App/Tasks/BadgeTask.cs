/*
 * Base for badge service tasks. It adds a step that fills in whether a badge holder had enough
 * rest.
 */
using VALMETRO.App.Services;
using VALMETRO.App.ViewModels;
using System.Threading.Tasks;

namespace VALMETRO.App.Tasks
{
    public abstract class BadgeTask<TInput, TOutput> : ServiceTask<TInput, TOutput>
    {
        protected BadgeTask(string title)
            : base(title) { }

        protected virtual async Task CheckRestRegulationAsync(BadgeStatusViewModel badge, bool asInspector)
        {
            // The API is called only when the badge allows rest regulation to be seen.
            if (badge.CanSeeRestRegulation)
            {
                var rest = await this.Context.ApiService.GetRestPeriod(badge.Badge.BadgeId, asInspector);
                // Without content, HadEnoughRest keeps its previous value and no alert is shown
                // here.
                if (rest.HasContent)
                {
                    badge.HadEnoughRest = rest.Content.HadEnoughRest;
                }
            }
        }
    }
}
