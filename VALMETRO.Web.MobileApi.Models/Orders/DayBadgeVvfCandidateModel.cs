namespace VALMETRO.Web.MobileApi.Models.Orders
{
    /// <summary>
    /// A VALMETRO badge holder found as a possible VVF.
    /// </summary>
    public class DayBadgeVvfCandidateModel : DayBadgeValmetroBadgeCandidateModel
    {
    }
}
