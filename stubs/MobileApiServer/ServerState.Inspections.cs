// Stand-in for the app's server (not on these machines): the safety inspections it keeps in
// memory, with the contractors, inspectors and project locations seeded from seed.json.
using VALMETRO.Web.MobileApi.Models;

namespace MobileApiServer
{
    /// <summary>
    /// An employee who may inspect, linked to the user who signs in.
    /// </summary>
    public class SeedInspector
    {
        public int EmploymentId { get; set; }
        public int UserId { get; set; }
        public string FullName { get; set; }
        public string OrganizationName { get; set; }
    }

    public class InspectionScan
    {
        public BadgeModel Badge { get; set; }
        public DateTime ScanDate { get; set; }
        public bool IsVvf { get; set; }
    }

    /// <summary>
    /// One inspection; open until it has a finish date. Observation n is Observations[n - 1].
    /// </summary>
    public class InspectionRecord
    {
        public int Id { get; set; }
        public int PrimaryUserId { get; set; }
        public List<int> InspectorUserIds { get; } = new List<int>();
        public string Location { get; set; }
        public DateTime StartedUtc { get; set; }
        public DateTime? FinishedUtc { get; set; }
        public string FinishedBy { get; set; }
        public string ClosingStatement { get; set; }
        public List<SafetyInspectionEventModel> Events { get; } = new List<SafetyInspectionEventModel>();
        public List<InspectionScan> Scans { get; } = new List<InspectionScan>();
        public List<SafetyInspectionObservationModel> Observations { get; } = new List<SafetyInspectionObservationModel>();
        public Dictionary<string, byte[]> Media { get; } = new Dictionary<string, byte[]>();

        public string BlobContainerName => "inspection-" + Id;
    }

    public partial class ServerState
    {
        public List<SafetyInspectionContractorListModel.Contractor> Contractors { get; set; } = new List<SafetyInspectionContractorListModel.Contractor>();
        public List<SeedInspector> Inspectors { get; set; } = new List<SeedInspector>();
        public List<ProjectLocationModel> ProjectLocations { get; set; } = new List<ProjectLocationModel>();
        public List<InspectionRecord> SafetyInspections { get; } = new List<InspectionRecord>();

        /// <summary>
        /// The open inspection this user leads or joined.
        /// </summary>
        public InspectionRecord OpenInspection(SeedUser user) =>
            this.SafetyInspections.FirstOrDefault(i => i.FinishedUtc == null && i.InspectorUserIds.Contains(user.UserId));
    }
}
