using System;
using Newtonsoft.Json;

namespace VALMETRO.App.Models.Actions
{
	/// <summary>
	/// Only members marked [JsonProperty] are serialised. The [JsonConstructor] parameter names
	/// must keep matching these property names, or the values come back empty when the queue is
	/// loaded.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class ReportOffenceAction : BadgeAction
	{
		[JsonConstructor]
		public ReportOffenceAction(
			Guid badgeId,
			string location,
			int offenceTypeId,
			string remark,
			DateTime creationDateTime,
			string photoData = null,
			string photoMimeType = null,
			DateTime? completionDatetime = null)
			: base(badgeId, creationDateTime, completionDatetime)
		{
			this.Location = location;
			this.OffenceTypeId = offenceTypeId;
			this.Remark = remark;
			this.PhotoData = photoData;
			this.PhotoMimeType = photoMimeType;
		}

		[JsonProperty]
		public string Location { get; private set; }

		[JsonProperty]
		public int OffenceTypeId { get; private set; }

		[JsonProperty]
		public string PhotoData { get; private set; }

		[JsonProperty]
		public string PhotoMimeType { get; private set; }
		
		[JsonProperty]
		public string Remark { get; private set; }
	}
}
