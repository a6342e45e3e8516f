using VALMETRO.Web.MobileApi.Models.Orders;

namespace VALMETRO.App.ViewModels.DayBadges
{
    /// <summary>
    /// Binds the generic badge-check view model to companion candidate models and adds no members.
    /// </summary>
    public class DayBadgeCompanionCandidateViewModel : DayBadgeValmetroBadgeCandidateViewModel<DayBadgeCompanionCandidateModel>
    {
    }
}
