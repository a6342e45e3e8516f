/*
 * Validity display states, with None as the default 0.
 */
namespace VALMETRO.Domain
{
	public enum ValidityStates
	{
		None,
		AlmostExpired,
		GracePeriod,
		ShowingAfterExpiration
	}
}
