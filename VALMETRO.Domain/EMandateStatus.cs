/*
 * States an e-mandate can take; New is 0, the enum default.
 */
namespace VALMETRO.Domain
{
	public enum EMandateStatus
	{
		New,
		Pending,
		Active,
		Failed,
		Cancelled,
		Rejected,
		Withdrawn,
	}
}
