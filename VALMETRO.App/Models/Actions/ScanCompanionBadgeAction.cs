/*
 * Badge action for a companion scan that also records a day badge; the JsonConstructor parameter
 * dayBadgeId restores the get-only DayBadgeId on deserialization.
 */
using System;
using Newtonsoft.Json;

namespace VALMETRO.App.Models.Actions
{
	[JsonObject(MemberSerialization.OptIn)]
	public class ScanCompanionBadgeAction : BadgeAction
	{
		[JsonConstructor]
		public ScanCompanionBadgeAction(Guid badgeId, Guid dayBadgeId, DateTime creationDateTime, DateTime? completionDatetime = null)
			: base(badgeId, creationDateTime, completionDatetime)
		{
			this.DayBadgeId = dayBadgeId;
		}

		[JsonProperty]
		public Guid DayBadgeId { get; }
	}
}
