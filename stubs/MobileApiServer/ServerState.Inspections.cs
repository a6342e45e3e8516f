// Stand-in for the app's server (not on these machines): the safety inspections it keeps in
// memory, with the contractors, inspectors, project locations and inspection themes seeded from
// seed.json.
using VALMETRO.Domain;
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

    /// <summary>
    /// A badge scanned into an inspection: check n is Checks[n - 1], one per life-saving rule and
    /// current theme question.
    /// </summary>
    public class InspectionScan
    {
        public int Id { get; set; }
        public BadgeModel Badge { get; set; }
        public DateTime ScanDate { get; set; }
        public bool IsVvf { get; set; }
        public BadgeModel Companion { get; set; }
        public List<SafetyInspectionEmployeeLsrModel> Checks { get; } = new List<SafetyInspectionEmployeeLsrModel>();
        public bool HadCoachingTalk { get; set; }
        public string CoachingTalkText { get; set; }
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
        public List<InspectionThemeModel> InspectionThemes { get; set; } = new List<InspectionThemeModel>();

        /// <summary>
        /// The open inspection this user leads or joined.
        /// </summary>
        public InspectionRecord OpenInspection(SeedUser user) =>
            this.SafetyInspections.FirstOrDefault(i => i.FinishedUtc == null && i.InspectorUserIds.Contains(user.UserId));

        /// <summary>
        /// The checks of a new scan: the life-saving rules by number, then the questions of the
        /// themes that run today.
        /// </summary>
        public IEnumerable<SafetyInspectionEmployeeLsrModel> NewChecks() =>
            this.LifeSavingRules.OrderBy(r => r.Key).Select(r => new SafetyInspectionEmployeeLsrModel { LifeSavingRuleNumber = r.Key.ToString(), LifeSavingRuleTitle = r.Value })
                .Concat(this.InspectionThemes.Where(t => t.StartDate <= DateTime.Today && DateTime.Today <= t.EndDate)
                    .SelectMany(t => t.ThemeQuestions.Select(q => new SafetyInspectionEmployeeLsrModel { LifeSavingRuleNumber = q.Number, LifeSavingRuleTitle = q.Title, LifeSavingRuleThemeId = t.ThemeId })));

        /// <summary>
        /// A badge's rejected life-saving rules and its coaching talks, over all inspections.
        /// </summary>
        public BadgeRecidiveHistoryModel RecidiveHistory(Guid badgeId)
        {
            var scans = this.SafetyInspections.SelectMany(i => i.Scans.Where(s => s.Badge.BadgeId == badgeId).Select(s => (Inspection: i, Scan: s))).ToList();
            return new BadgeRecidiveHistoryModel
            {
                Histories = scans.SelectMany(x => x.Scan.Checks.Where(c => c.Status == SafetyInspectionScanCheckStatus.Rejected && c.LifeSavingRuleThemeId == null).Select(c => new RecidiveHistoryModel
                {
                    DateOfScan = x.Scan.ScanDate,
                    LifeSavingRuleNumber = c.LifeSavingRuleNumber,
                    LifeSavingRuleTitle = c.LifeSavingRuleTitle,
                    Gravity = c.Explanation,
                    ScanId = x.Scan.Id,
                    LocationName = x.Inspection.Location,
                    SafetyInspectionId = x.Inspection.Id,
                })).ToList(),
                CoachingTalks = scans.Where(x => x.Scan.HadCoachingTalk).Select(x => new RecidiveCoachingTalk { ScanId = x.Scan.Id, ScanDate = x.Scan.ScanDate, CoachingTalkText = x.Scan.CoachingTalkText }).ToList(),
            };
        }
    }
}
