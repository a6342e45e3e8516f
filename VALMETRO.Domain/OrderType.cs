/*
 * Order kinds; Unknown is fixed at 100, apart from values 0 to 3.
 */
namespace VALMETRO.Domain
{
	public enum OrderType
	{
		EMandate,
		DayBadge,
		DayBadgeCredits,
		EMandateWithdraw,
		Unknown = 100
	}
}
