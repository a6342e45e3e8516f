/*
 * Queue action with no badge id, deriving from Action rather than BadgeAction; Newtonsoft builds
 * it through the same constructor when reading JSON.
 */
using System;
using Newtonsoft.Json;

namespace VALMETRO.App.Models.Actions
{
	[JsonObject(MemberSerialization.OptIn)]
	public class ScanInvalidBadgeIdAction : Action
	{
		[JsonConstructor]
		public ScanInvalidBadgeIdAction(DateTime creationDateTime, DateTime? completionDateTime = null)
			: base(creationDateTime, completionDateTime)
		{
			// Invalid scans are marked completed immediately
			this.SetCompleted();
		}
	}
}
