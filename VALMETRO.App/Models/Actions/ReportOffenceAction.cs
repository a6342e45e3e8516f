/*
 * Holds an offence report against a badge so it can be stored as JSON and sent later. The JSON
 * constructor rebuilds it from the stored properties, and SendAsync copies those properties into
 * an OffenceModel for the API call, passing the resulting task through CompleteWhenTakenAsync.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using VALMETRO.App.Services;
using VALMETRO.Web.MobileApi.Models;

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
		/// <summary>
		/// The photo fields and completionDatetime are optional, so a report without a photo keeps
		/// null PhotoData and PhotoMimeType.
		/// </summary>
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

		/// <summary>
		/// Each call builds a new OffenceModel from the current properties; null photo fields or a
		/// null remark are passed on unchanged.
		/// </summary>
		public override Task<ApiServiceResponse> SendAsync(ApiService api) =>
			this.CompleteWhenTakenAsync(api.ReportOffenceAsync(new OffenceModel
			{
				BadgeId = this.BadgeId,
				Location = this.Location,
				OffenceTypeId = this.OffenceTypeId,
				PhotoData = this.PhotoData,
				PhotoMimeType = this.PhotoMimeType,
				Remark = this.Remark,
			}));
	}
}
