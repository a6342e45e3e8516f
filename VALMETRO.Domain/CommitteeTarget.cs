/*
 * Target kinds for committee work: an employee or an organization.
 */
namespace VALMETRO.Domain
{
	public enum CommitteeTarget
    {
		EMPLOYEE,
		ORGANIZATION
    }
}
