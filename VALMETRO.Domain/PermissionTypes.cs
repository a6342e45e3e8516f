/*
 * Declares permission names as string constants, mostly grouped by App and Portal prefixes. Two
 * enums follow: one classifies reviews by kind, and the other by subject.
 */
namespace VALMETRO.Domain
{

	/// <summary>
	/// Permission names are compared as strings; the constant name need not match its value, as
	/// PortalValmetroSettings maps to "PortalVALMETROSettings".
	/// </summary>
	public static class PermissionType
	{
		/// <summary>
		/// These are const, so each value is compiled into every assembly that uses it, and
		/// changing a value needs those callers rebuilt.
		/// </summary>
		public const string AppAddDayBadge                      = "AppAddDayBadge";
		public const string AppAutoCompleteLocation             = "AppAutoCompleteLocation";
		public const string AppCheckInCheckOut                  = "AppCheckInCheckOut";
		public const string AppPerformSafetyInspection          = "AppPerformSafetyInspection";
		public const string AppRegisterOffence                  = "AppRegisterOffence";
		public const string DeleteUser                          = "DeleteUser";
		public const string PortalActivateScanApp               = "PortalActivateScanApp";
		public const string PortalAddDayBadge                   = "PortalAddDayBadge";
		public const string PortalAddOffence                    = "PortalAddOffence";
		public const string PortalAddSuperUser                  = "PortalAddSuperUser";
		public const string PortalAddUser                       = "PortalAddUser";
		/// <summary>
		/// By their names, the CurrentOrganization entries pair with the ShowAll and ShowAny
		/// entries, separating the user's own organization from every organization.
		/// </summary>
		public const string PortalAddUserCurrentOrganization    = "PortalAddUserCurrentOrganization";
		public const string PortalBadges                        = "PortalBadges";
		public const string PortalValmetroSettings                   = "PortalVALMETROSettings";
		public const string PortalEditCertificates              = "PortalEditCertificates";
		public const string PortalSanctionDayBadgeHolder        = "PortalSanctionDayBadgeHolder";
		public const string PortalShowAllDayBadges              = "PortalShowAllDayBadges";
		public const string PortalShowAllOffences               = "PortalShowAllOffences";
		public const string PortalShowAllOrganizations          = "PortalShowAllOrganizations";
		public const string PortalShowAnyOrganizationEmployees  = "PortalShowAnyOrganizationEmployees";
		public const string PortalShowCurrentOrganization       = "PortalShowCurrentOrganization";
		public const string PortalShowCurrentOrganizationDayBadges= "PortalShowCurrentOrganizationDayBadges";
		public const string PortalShowCurrentOrganizationEmployees= "PortalShowCurrentOrganizationEmployees";
		public const string PortalShowCurrentOrganizationOffences = "PortalShowCurrentOrganizationOffences";
		public const string PortalShowDashboard                 = "PortalShowDashboard";
		public const string PortalShowProfile                   = "PortalShowProfile";
		public const string PortalShowSelfRegisteredOffences    = "PortalShowSelfRegisteredOffences";
		public const string PortalUpdateCurrentOrganization     = "PortalUpdateCurrentOrganization";
		public const string PortalUpdateProfile                 = "PortalUpdateProfile";
		/// <summary>
		/// SuperUser, RailAlertUser and RailAlertSuperUser carry no App or Portal prefix; only the
		/// string value is compared, not the position or group.
		/// </summary>
		public const string SuperUser                           = "SuperUser";
		public const string RailAlertUser                       = "RailAlertUser";
		public const string RailAlertSuperUser                  = "RailAlertSuperUser";
		public const string ImposeSanctionsFromEmployer			= "ImposeSanctionsFromEmployer";
		public const string CoordinatorVir						= "CoordinatorVir";
		public const string PortalTrackInspectionStates			= "PortalTrackInspectionStates";
		public const string PortalPostReviewComment             = "PortalPostReviewComment";
		public const string PortalPostReviewAppeal              = "PortalPostReviewAppeal";
		public const string PortalManageMandates				= "PortalManageMandates";
		public const string PortalAdministerMandates            = "PortalAdministerMandates";
		public const string PortalKeyUserPurchaseDayBadge       = "PortalKeyUserPurchaseDayBadge";
		public const string PortalFinancialAdministrator        = "PortalFinancialAdministrator";
		/// <summary>
		/// AppTester and AppSelfRegister are App-prefixed but sit apart from the first App group;
		/// their order here has no effect on matching.
		/// </summary>
		public const string AppTester                           = "AppTester";
		public const string AppSelfRegister                     = "AppSelfRegister";

		/// <summary>
		/// User is allowed to see and do reviews and appeals on organizations and personnel.
		/// This also includes all versions of the banning list.
		/// </summary>
		public const string ReviewCommittee                     = "ReviewCommittee";

		/// <summary>
		/// User is allowed to see requests for bans for organizations and personnel.
		/// This only includes the current and future banning list.
		/// </summary>
		public const string SanctionCommittee                   = "SanctionCommittee";

    }

	/// <summary>
	/// Members have explicit numbers, and DECISION = 1 and ADJUSTMENT = 2 equal those in
	/// SanctionType. Casting between the two enums by number therefore maps each member to its
	/// counterpart, with REVIEW going to SANCTION.
	/// </summary>
	public enum ReviewType
	{
		REVIEW = 0,
		DECISION = 1,
		ADJUSTMENT = 2,
	}

	/// <summary>
	/// Personnel is 0 and Employer 1 implicitly; adding a member before Employer would renumber it.
	/// </summary>
	public enum ReviewTypeEnum
	{
		Personnel,
		Employer
	}
}
