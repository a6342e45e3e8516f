/*
 * A queued compliment on a badge with a location, a life saving rule, a remark and an optional
 * photo; it is serialized with the queue and rebuilt into a ComplimentModel when sent.
 */
namespace VALMETRO.App.Models.Actions
{
    using System;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using VALMETRO.App.Services;
    using VALMETRO.Web.MobileApi.Models;

    [JsonObject(MemberSerialization.OptIn)]
    public class GiveComplimentAction : BadgeAction
    {
        /// <summary>
        /// Photo and completion are optional, so a compliment without a photo, or one still
        /// pending, is restored with those values null.
        /// </summary>
        [JsonConstructor]
        public GiveComplimentAction(
            Guid badgeId,
            string location,
            int lifeSavingRuleId,
            string remark,
            DateTime creationDateTime,
            string? photoData = null,
            string? photoMimeType = null,
            DateTime? completionDatetime = default)
            : base(badgeId, creationDateTime, completionDatetime)
        {
            this.Location = location;
            this.LifeSavingRuleId = lifeSavingRuleId;
            this.Remark = remark;
            this.PhotoData = photoData;
            this.PhotoMimeType = photoMimeType;
        }

        [JsonProperty]
        public int LifeSavingRuleId { get; private set; }

        [JsonProperty]
        public string Location { get; private set; }

        /// <summary>
        /// Photo content is held as a string next to its MIME type; both stay null when no photo is
        /// attached.
        /// </summary>
        [JsonProperty]
        public string? PhotoData { get; private set; }

        [JsonProperty]
        public string? PhotoMimeType { get; private set; }

        [JsonProperty]
        public string Remark { get; private set; }

        /// <summary>
        /// Only the compliment fields go into the model and the creation date is not sent; a
        /// successful result marks the action completed.
        /// </summary>
        public override Task<ApiServiceResponse> SendAsync(ApiService api) =>
            this.CompleteWhenTakenAsync(api.GiveComplimentAsync(new ComplimentModel
            {
                BadgeId = this.BadgeId,
                Location = this.Location,
                LifeSavingRuleId = this.LifeSavingRuleId,
                PhotoData = this.PhotoData,
                PhotoMimeType = this.PhotoMimeType,
                Remark = this.Remark,
            }));
    }
}
