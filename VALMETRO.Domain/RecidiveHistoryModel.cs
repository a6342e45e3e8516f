using System;

namespace VALMETRO.Domain
{
    /// <summary>
    /// One past offence, taken from a scan, in a badge's repeat-offence history.
    /// </summary>
    public class RecidiveHistoryModel
    {
        /// <summary>
        /// Date of the offense
        /// </summary>
        public DateTime DateOfScan { get; set; }

        /// <summary>
        /// The rule number of the offense
        /// </summary>
        public string LifeSavingRuleNumber { get; set; }

        /// <summary>
        /// The title of the rule
        /// </summary>
        public string LifeSavingRuleTitle { get; set; }

        /// <summary>
        /// How severe was the offense
        /// </summary>
        public string Gravity { get; set; }

        /// <summary>
        /// Well the number of the offense
        /// </summary>
        public int ScanId { get; set; }

        public int DossierId { get; set; }
        /// <summary>
        /// Built from the date and ScanId. For example, a scan on 5 March 2021 with id 42 gives
        /// "20210305/42".
        /// </summary>
        public string DossierNumber => $"{DateOfScan:yyyyMMdd}/{ScanId}";

        public string LocationName { get; set; }

        public int SafetyInspectionId { get; set; }

        /// <summary>
        /// A raw integer state. Its meaning is not given here.
        /// </summary>
        public int ScanState { get; set; }
    }
}
