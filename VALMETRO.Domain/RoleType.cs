namespace VALMETRO.Domain
{
    /// <summary>
    /// Roles defined in LogicalResourceSet.
    /// </summary>
    /// <remarks>
    /// A logical resource set is the identifier of a set of roles
    /// </remarks>
    public static class RoleType
    {
        /// <summary>
        /// Mega Superuser
        /// </summary>
        public const string MegaSuperUserRoleResourceCode = "Role1";

        /// <summary>
        /// Superuser
        /// </summary>
        public const string SuperUserRoleResourceCode = "Role2";

        /// <summary>
        /// Manage Organizations 
        /// </summary>
        public const string ManageOrganizationsRoleResourceCode = "Role3";

        /// <summary>
        /// Key user of an organization
        /// </summary>
        public const string KeyUserOrganizationResourceCode = "Role4";

        /// <summary>
        /// Mag een overtreding vastleggen
        /// </summary>
        public const string RegisterOffenceRoleResourceCode = "Role6";

        /// <summary>
        /// Mag de detectiestation bedienen (Docklight staat hierbinnen)
        /// </summary>
        public const string LogOnLogOffRoleResourceCode = "Role7";

        /// <summary>
        /// Must have at least this role to be able to logon.
        /// </summary>
        public const string StandardRoleResourceCode = "Role8";

        /// <summary>
        /// Codes are strings and not in numeric order. Role5 and the codes from Role12 to Role18
        /// are not listed here.
        /// </summary>
        public const string ReviewerResourceCode = "Role10";

        public const string SafetyInspectorResourceCode = "Role11";

        /// <summary>
        /// Unlike the other constants, this name has no ResourceCode suffix.
        /// </summary>
        public const string CoordinatorVir = "Role15";

        public const string SupplyDayBadgeResourceCode = "Role9";
        
        public const string MandateAdminResourceCode = "Role19";
        
        public const string InspectionFindingsAdminResourceCode = "Role20";

        public const string KeyUserPurchaseDayBadgeResourceCode = "Role21";

        public const string FinancialAdministratorResourceCode = "Role22";

        public const string AppTesterResourceCode = "Role23";

        /// <summary>
        /// The roles from here to the end have no description.
        /// </summary>
        public const string SelfSafetyResourceCode = "Role24";

        public const string RailAlertUserResourceCode = "Role25";

        public const string RailAlertSuperUserResourceCode = "Role26";

        public const string ReviewCommitteeResourceCode = "Role27";

        public const string InfrastructureManagerResourceCode = "Role28";

        #region Static Methods

        /// <summary>
        /// Returns an array of all Role Resource Codes that can be selected
        /// </summary>
        public static readonly string[] SelectableRoles = new string[] {
            ManageOrganizationsRoleResourceCode, // Beheerder Kostenplaats
            KeyUserOrganizationResourceCode, // Keyuser
            SupplyDayBadgeResourceCode, // Voucherbeheerder
            LogOnLogOffRoleResourceCode, // Uitvoerder
            SafetyInspectorResourceCode, // Inspecteur
            ReviewerResourceCode, // FA
            CoordinatorVir, // COORD
            MandateAdminResourceCode, // Beheerder kostenplaats
            InspectionFindingsAdminResourceCode, // AFOR
            KeyUserPurchaseDayBadgeResourceCode, // Keyuser met boeken
            FinancialAdministratorResourceCode, // Financieel administrateur
            AppTesterResourceCode, // QA
            SelfSafetyResourceCode,
            RailAlertUserResourceCode,
            RailAlertSuperUserResourceCode,
            ReviewCommitteeResourceCode,
            InfrastructureManagerResourceCode
        };

        #endregion
    }
}
