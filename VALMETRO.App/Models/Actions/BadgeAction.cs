/*
 * Base for queued actions tied to one badge: it passes both dates to Action, keeps the badge id,
 * and stores both properties when the queue is serialized.
 */
namespace VALMETRO.App.Models.Actions
{
    using System;
    using Newtonsoft.Json;

    [JsonObject(MemberSerialization.OptIn)]
    public abstract class BadgeAction : Action
    {
        protected BadgeAction(Guid badgeId, DateTime creationDateTime, DateTime? completionDatetime)
            : base(creationDateTime, completionDatetime) =>
            this.BadgeId = badgeId;

        [JsonProperty]
        public Guid BadgeId { get; private set; }

        [JsonProperty]
        public bool ViewAsInspector { get; private set; }
    }
}
