/*
 * Holds an organization's credit balance, an optional original balance and a change flag, all
 * plain settable properties with no logic.
 */
namespace VALMETRO.Domain {
    public class OrganizationDayBadgeCredits {
        #region Properties

        public int OrganizationId { get; set; }

        public string OrganizationName { get; set; }

        public int Balance { get; set; }

        public int? OriginalBalance { get; set; }

        public bool WasChanged { get; set; }

        #endregion
    }
}
