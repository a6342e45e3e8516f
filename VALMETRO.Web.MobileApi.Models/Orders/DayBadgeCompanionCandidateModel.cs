namespace VALMETRO.Web.MobileApi.Models.Orders
{
    /// <summary>
    /// A VALMETRO badge holder found as a possible companion.
    /// </summary>
    public class DayBadgeCompanionCandidateModel : DayBadgeValmetroBadgeCandidateModel
    {
    }
}
