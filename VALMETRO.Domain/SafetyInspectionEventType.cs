/*
 * Kinds of safety-inspection event, numbered explicitly from 1, so the default 0 matches no member
 * and the numbers stay fixed.
 */
namespace VALMETRO.Domain
{
    public enum SafetyInspectionEventType
    {
		InspectionStarted = 1,
		InspectionCompleted = 2,
		BadgeScanned = 3,
		BadgeMismatch = 4,
		EmployeeMissing = 5,
		LifeSavingRuleRejected = 6,
		LifeSavingRuleSkipped = 7,
		ObservationReported = 8,
		SafetyOfficerAdded = 9,
		ContractorAdded = 10,
		ThemeQuestion = 11,
		InspectorAdded = 12
	}
}
