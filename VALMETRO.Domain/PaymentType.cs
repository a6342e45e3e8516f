/*
 * Payment methods are numbered from 1, so the default 0 matches no member.
 */
namespace VALMETRO.Domain
{
	public enum PaymentType
	{
		IDeal = 1,
		EMandate = 2,
		DayBadgeCredits = 3
	}
}
