/*
 * Badge action for a scan, stored as JSON; with OptIn only members marked JsonProperty are
 * written.
 */
using System;
using Newtonsoft.Json;

namespace VALMETRO.App.Models.Actions
{
	[JsonObject(MemberSerialization.OptIn)]
	public class ScanAction : BadgeAction
	{
		[JsonConstructor]
		public ScanAction(Guid badgeId, DateTime creationDateTime, DateTime? completionDatetime = null)
			: base(badgeId, creationDateTime, completionDatetime)
		{
		}
	}
}
