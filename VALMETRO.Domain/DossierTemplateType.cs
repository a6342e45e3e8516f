/*
 * Dossier template kinds, with separate ones for dismissed badge holders and organizations.
 */
namespace VALMETRO.Domain
{
	public enum DossierTemplateType
    {
		BadgeHolder,
		Organization,
		InfraManagers,
		DismissedBadgeHolder,
		DismissedOrganization
    }
}
