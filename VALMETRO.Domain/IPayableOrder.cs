/*
 * Settable members that payable orders share: the payment transaction id, status and method,
 * purchase date, and the requesting organization, employment, user and email.
 */
using System;

namespace VALMETRO.Domain
{
	public interface IPayableOrder
	{
		int OrderId { get; set; }
		string BuckarooTransactionId { get; set; }
		PaymentStatusType PaymentStatus { get; set; }
		PaymentType PaymentType { get; set; }
		DateTime PurchaseDate { get; set; }
		int RequestOrganizationId { get; set; }
		int RequestEmploymentId { get; set; }
		int RequestUserId { get; set; }
		string CustomerReference { get; set; }
		string RequestEmail { get; set; }
	}
}
