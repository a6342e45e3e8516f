/*
 * Reasons for a day-badge refund request; each Description holds Dutch display text.
 */
using System.ComponentModel;
namespace VALMETRO.Domain
{
    public enum DayBadgeRefundRequestReason
    {
		[Description("Journalist, TV, e.d.")]
		Media,
		[Description("Scholier, Student, e.d.")]
		Student,
		[Description("Anders, zie motivatie.")]
		Other
	}
}
