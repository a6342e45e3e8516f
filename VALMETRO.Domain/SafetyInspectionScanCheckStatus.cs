/*
 * Review state of a safety-inspection scan check; Pending is default 0.
 */
namespace VALMETRO.Domain
{
	public enum SafetyInspectionScanCheckStatus
	{
		Pending,
		Approved,
		Rejected,
	}
}
