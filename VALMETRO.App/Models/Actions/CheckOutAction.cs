/*
 * A queued badge check-out that keeps the check-out time and optional coordinates, so it can be
 * stored as JSON and sent later exactly as recorded.
 */
namespace VALMETRO.App.Models.Actions
{
    using System;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using VALMETRO.App.Services;

    [JsonObject(MemberSerialization.OptIn)]
    public class CheckOutAction : BadgeAction
    {
        /// <summary>
        /// Newtonsoft matches JSON keys to these parameter names when it restores a stored action;
        /// completionDatetime stays null for a new, pending check-out.
        /// </summary>
        [JsonConstructor]
        public CheckOutAction(
            Guid badgeId,
            DateTime checkOutDate,
            DateTime creationDateTime,
            DateTime? completionDatetime = null,
            double? latitude = null,
            double? longitude = null)
            : base(badgeId, creationDateTime, completionDatetime)
        {
            this.Latitude = latitude;
            this.Longitude = longitude;
            this.CheckOutDate = checkOutDate;
        }

        [JsonProperty]
        public double? Latitude { get; private set; }

        [JsonProperty]
        public double? Longitude { get; private set; }

        [JsonProperty]
        public DateTime CheckOutDate { get; private set; }

        /// <summary>
        /// Sends the recorded check-out date, not the moment of sending, so a late retry reports
        /// when the check-out happened; a successful result marks the action completed.
        /// </summary>
        public override Task<ApiServiceResponse> SendAsync(ApiService api) =>
            this.CompleteWhenTakenAsync(api.CheckOutAsync(this.BadgeId, this.Latitude, this.Longitude, this.CheckOutDate));
    }
}
