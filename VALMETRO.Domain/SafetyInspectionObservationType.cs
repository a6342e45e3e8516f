/*
 * Categories of safety-inspection observation; Generic is 0, the default.
 */
namespace VALMETRO.Domain
{
    public enum SafetyInspectionObservationType
    {
		Generic,
		DangerousSituation,
		Deviation,
		Compliment
    }
}
