/*
 * Turns safety inspection models into Dutch-formatted display text for a timeline: a start line
 * for the inspection, and a title plus a message for each event. Both event methods switch on
 * EventType over the same nine types and return an empty string for any other. They fill resource
 * format strings whose placeholder order must match the arguments given here.
 */
using VALMETRO.App.Formatters;
using VALMETRO.App.Resources;
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;

namespace VALMETRO.App.Extensions
{
	using Events = VALMETRO.App.Resources.Events;

	public static class TimelineExtensions
	{
		/// <summary>
		/// Where the inspection runs and when it started, in the device's time.
		/// </summary>
		public static string GetInspectionStartInfo(this SafetyInspectionModel model)
		{
			// The UTC start time is moved to device-local time before formatting; {0} is the time
			// text and {1} the location.
			return string.Format(Labels.InspectionStartInfo, DateTimeFormatter.FormatShortTimeWithDateShortNames(model.StartedDateTimeUtc.ToLocalTime()), model.Location);
		}

		public static string GetEventMessage(this SafetyInspectionEventModel model)
		{
			// OccuredOn is formatted as it stands, with no time-zone conversion, and is computed
			// once even for cases that do not use it.
			var formattedDateTime = DateTimeFormatter.FormatShortTimeWithDateShortNames(model.OccuredOn);
			switch (model.EventType)
			{
				case SafetyInspectionEventType.InspectionStarted:
					return string.Format(Events.InspectionStartedMessage, formattedDateTime, model.InspectorName);
				case SafetyInspectionEventType.InspectionCompleted:
					return string.Format(Events.InspectionCompletedMessage, formattedDateTime);
				case SafetyInspectionEventType.BadgeScanned:
					return string.Format(Events.BadgeScannedMessage, formattedDateTime, model.ScannedBadgeName);
				case SafetyInspectionEventType.LifeSavingRuleRejected:
					return string.Format(Events.LifeSavingRuleRejectedMessage, formattedDateTime, model.LifeSavingRuleNumber, model.LifeSavingRuleText, model.ScannedBadgeName, model.Companion);
				case SafetyInspectionEventType.ObservationReported:
					return string.Format(Events.ObservationReportedMessage, formattedDateTime, model.EventMessage);
				case SafetyInspectionEventType.SafetyOfficerAdded:
					// Here the badge name is argument {0} and the time is {1}, the reverse of most
					// other cases.
					return string.Format(Events.SafetyOfficerAddedMessage, model.ScannedBadgeName, formattedDateTime);
				case SafetyInspectionEventType.ContractorAdded:
					// Contractor and inspector messages take no time text.
					return string.Format(Events.ContractorAddedMessage, model.ContractorName);
				case SafetyInspectionEventType.ThemeQuestion:
					// LifeSavingRuleText fills the second placeholder here too, not only for
					// rejected rules.
					return string.Format(Events.ThemeQuestionMessage, model.ScannedBadgeName, model.LifeSavingRuleText);
				case SafetyInspectionEventType.InspectorAdded:
					return string.Format(Events.InspectorAddedMessage, model.InspectorName);
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Gives the resource title for the event type; add any new type here and in
		/// GetEventMessage together.
		/// </summary>
		public static string GetEventTitle(this SafetyInspectionEventModel model)
		{
			switch (model.EventType)
			{
				case SafetyInspectionEventType.InspectionStarted:
					return Events.InspectionStartedTitle;
				case SafetyInspectionEventType.InspectionCompleted:
					return Events.InspectionCompletedTitle;
				case SafetyInspectionEventType.BadgeScanned:
					return Events.BadgeScannedTitle;
				case SafetyInspectionEventType.LifeSavingRuleRejected:
					return Events.LifeSavingRuleRejectedTitle;
				case SafetyInspectionEventType.ObservationReported:
					return Events.ObservationReportedTitle;
				case SafetyInspectionEventType.SafetyOfficerAdded:
					return Events.SafetyOfficerAddedTitle;
				case SafetyInspectionEventType.ContractorAdded:
					return Events.ContractorAddedTitle;
				case SafetyInspectionEventType.ThemeQuestion:
					return Events.ThemeQuestionTitle;
				case SafetyInspectionEventType.InspectorAdded:
					return Events.InspectorAddedTitle;
				default:
					return string.Empty;
			}
		}
	}
}
