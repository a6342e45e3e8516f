/*
 * Processing state of a day-badge refund, with Pending as default 0.
 */
namespace VALMETRO.Domain
{
    public enum DayBadgeRefundStatus
    {
		Pending,
		Closed,
		AwaitingInfo
	}
}
