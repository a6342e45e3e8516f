/*
 * Payment outcome states; New is 0 and so the enum default.
 */
namespace VALMETRO.Domain
{
	public enum PaymentStatusType
	{
		New,
		Success,
		Pending,
		Cancelled,
		Failure,
		Rejected
	}
}
