/*
 * One entry of an inspection timeline: event type and message, inspector name, rule number and
 * text, observation text, time of occurrence, scanned badge name and id, links to the employee and
 * the observations, contractor name and companion.
 */
using System;
using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    public class SafetyInspectionEventModel
    {
        public string EventMessage { get; set; }

        public SafetyInspectionEventType EventType { get; set; }

        public string InspectorName { get; set; }

        public string LifeSavingRuleNumber { get; set; }

        public string LifeSavingRuleText { get; set; }

        public string ObservationText { get; set; }

        public DateTime OccuredOn { get; set; }

        public string ScannedBadgeName { get; set; }

        public Guid ScannedBadgeId { get; set; }

        public Uri EmployeeUrl { get; set; }

        public Uri GetObservationUrl { get; set; }

        public string ContractorName { get; set; }

        public string Companion { get; set; }
    }
}
