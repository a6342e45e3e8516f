namespace VALMETRO.App.Models.Actions
{
    using System;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using VALMETRO.App.Services;
    using VALMETRO.Domain;

    /// <summary>
    /// Base of every queued offline action; pending until a completion time is set, and only
    /// JsonProperty members persist.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public abstract class Action
    {
        protected Action(DateTime creationDateTime, DateTime? completionDateTime)
        {
            this.CreationDateTime = creationDateTime;
            this.CompletionDateTime = completionDateTime;
        }

        [JsonProperty]
        public DateTime? CompletionDateTime { get; private set; }

        [JsonProperty]
        public DateTime CreationDateTime { get; private set; }

        public bool IsCompleted => this.CompletionDateTime.HasValue;

        public bool IsPending => !this.CompletionDateTime.HasValue;

        /// <summary>
        /// True only for actions completed more than 14 hours before now; pending actions are never
        /// stale.
        /// </summary>
        public bool IsStaleAction(DateTime now) =>
            this.CompletionDateTime.HasValue && this.CompletionDateTime.Value.AddHours(14) < now;

        /// <summary>
        /// Pending actions always return false.
        /// </summary>
        public bool WasCompletedBefore(DateTime since) =>
            this.CompletionDateTime.HasValue && this.CompletionDateTime.Value < since;

        /// <summary>
        /// Uses local time, matching the local DateTime.Now used when pruning.
        /// </summary>
        public void SetCompleted() => this.CompletionDateTime = DateTime.Now;

        /// <summary>
        /// Sends the action as it was made, with its own dates. An action of a kind the queue does
        /// not send answers null.
        /// </summary>
        public virtual Task<ApiServiceResponse> SendAsync(ApiService api) => Task.FromResult<ApiServiceResponse>(null);

        /// <summary>
        /// The action is completed once the server has taken it; a refusal leaves it pending.
        /// </summary>
        protected async Task<ApiServiceResponse> CompleteWhenTakenAsync<T>(Task<ApiServiceResponse<T>> call)
            where T : ResultModel
        {
            var response = await call;
            if (response.HasContent && response.Content.Success)
            {
                this.SetCompleted();
            }

            return response;
        }
    }
}
