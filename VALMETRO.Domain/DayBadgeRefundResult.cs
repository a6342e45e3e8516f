/*
 * Outcome of a day-badge refund; Pending is 0, the enum default.
 */
namespace VALMETRO.Domain
{
	public enum DayBadgeRefundResult
	{
		Pending,
		Denied,
		Granted,
		AwaitingInfo
	}
}
