/*
 * Holds a check-in for a badge that waits in the offline queue and is rebuilt from the persisted
 * JSON. SendAsync passes the stored location, optional coordinates and original check-in date to
 * the check-in call. The base class marks the action completed only when the server reports
 * success, so a refusal or an empty answer leaves it pending.
 */
namespace VALMETRO.App.Models.Actions
{
    using System;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using VALMETRO.App.Services;

    [JsonObject(MemberSerialization.OptIn)]
    public class CheckInAction : BadgeAction
    {
        /// <summary>
        /// Parameter names match the serialized property names so the JSON reader can rebuild a
        /// queued action; completionDatetime binds to CompletionDateTime case-insensitively.
        /// </summary>
        [JsonConstructor]
        public CheckInAction(
            Guid badgeId,
            DateTime checkInDate,
            string location,
            DateTime creationDateTime,
            double? latitude = null,
            double? longitude = null,
            DateTime? completionDatetime = null)
            : base(badgeId, creationDateTime, completionDatetime)
        {
            this.Location = location;
            this.Latitude = latitude;
            this.Longitude = longitude;
            this.CheckInDate = checkInDate;
        }

        [JsonProperty]
        public DateTime CheckInDate { get; set; }

        /// <summary>
        /// Coordinates are optional and stay null when no position was given.
        /// </summary>
        [JsonProperty]
        public double? Latitude { get; private set; }

        [JsonProperty]
        public string Location { get; private set; }

        [JsonProperty]
        public double? Longitude { get; private set; }

        /// <summary>
        /// The stored check-in date, not the send time, goes to the server, so a check-in replayed
        /// hours later keeps its own moment.
        /// </summary>
        public override Task<ApiServiceResponse> SendAsync(ApiService api) =>
            this.CompleteWhenTakenAsync(api.CheckInAsync(this.BadgeId, this.Location, this.Latitude, this.Longitude, this.CheckInDate));
    }
}
