/*
 * Specializes the Valmetro badge candidate view model for DayBadgeVvfCandidateModel and adds
 * nothing.
 */
using VALMETRO.Web.MobileApi.Models.Orders;

namespace VALMETRO.App.ViewModels.DayBadges
{
    public class DayBadgeVvfCandidateViewModel : DayBadgeValmetroBadgeCandidateViewModel<DayBadgeVvfCandidateModel>
    {
    }
}
