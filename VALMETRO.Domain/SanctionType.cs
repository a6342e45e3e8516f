/*
 * Sanction entry kinds; ADJUSTMENT takes the implicit value 2, after DECISION = 1.
 */
namespace VALMETRO.Domain
{
	public enum SanctionType
    {
		SANCTION = 0,
		DECISION = 1,
		ADJUSTMENT
    }
}
