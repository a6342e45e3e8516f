/*
 * Summary of one inspection: its date, counts of scanned badges and rejected rules, the event list
 * and the inspector names; the constructor makes both lists empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace VALMETRO.Web.MobileApi.Models
{
    public class SafetyInspectionReportModel
    {
        public SafetyInspectionReportModel()
        {
            Events = new List<SafetyInspectionEventModel>();
            SafetyInspectors = new List<SafetyInspectorNameModel>();
        }

        public int RejectedRulesCount { get; set; }

        public DateTime SafetyInspectionDate { get; set; }

        public int ScannedBadgesCount { get; set; }

        public List<SafetyInspectionEventModel> Events { get; set; }

        public List<SafetyInspectorNameModel> SafetyInspectors { get; set; }
    }
}
