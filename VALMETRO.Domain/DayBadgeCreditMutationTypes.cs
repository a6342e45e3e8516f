/*
 * Enums for the outcome and the kind of a day-badge credit mutation.
 */
namespace VALMETRO.Domain
{
	public enum DayBadgeCreditMutationStatus
	{
		Pending,
		Succeeded,
		Failed
	}

	public enum DayBadgeCreditMutationType
	{
		Manual,
		Refund,
		DayBadgePayment,
		Credits
	}
}
