namespace VALMETRO.App.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Actions;
    using Action = Actions.Action;
    using Domain;
    using Newtonsoft.Json;
    using Services;

    /// <summary>
    /// Only members marked JsonProperty are serialized, so the private Actions list is what
    /// persists the queue.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ActionQueue
    {
        private List<Action> actions;

#pragma warning disable CS8618
        /// <summary>
        /// Used by the JSON reader as well as by code; a missing or null list becomes an empty one
        /// through the Actions setter.
        /// </summary>
        [JsonConstructor]
        public ActionQueue(List<Action>? actions = null) =>
#pragma warning restore CS8618
            Actions = actions;

        [JsonProperty]
        private List<Action> Actions
        {
            get => this.actions;
            // Keeps the backing list non-null, which every lock below depends on.
            set => this.actions = value ?? new List<Action>();
        }

        public void Add(Action action)
        {
            // Completed actions are never queued; null is silently ignored.
            if (action == null || !action.IsPending)
            {
                return;
            }

            lock (this.actions)
            {
                this.actions.Add(action);
            }
        }

        public void Clear()
        {
            lock (this.actions)
            {
                this.actions.Clear();
            }
        }

        public void Remove(Action action)
        {
            lock (this.actions)
            {
                this.actions.Remove(action);
            }
        }

        public int CountPending()
        {
            lock (this.actions)
            {
                return this.actions.Count(a => a.IsPending);
            }
        }

        public Action[] GetAllActions()
        {
            lock (this.actions)
            {
                // Ordered oldest first by creation time, pending and completed alike.
                return this.actions.OrderBy(x => x.CreationDateTime)
                                   .ToArray();
            }
        }

        public bool IsEmpty()
        {
            lock (this.actions)
            {
                return this.actions.IsNullOrEmpty();
            }
        }

        /// <summary>
        /// Drops actions completed more than 14 hours ago from the list, and returns the
        /// remaining actions.
        /// </summary>
        public Action[] Prune()
        {
            // Read once so every action is judged against the same moment.
            var now = DateTime.Now;

            lock (this.actions)
            {
                this.actions.RemoveAll(x => x.IsStaleAction(now));

                return this.actions.ToArray();
            }
        }

        /// <summary>
        /// Pending actions oldest first, so queued work is replayed in the order it was created.
        /// </summary>
        public Action[] GetPendingActions()
        {
            lock (this.actions)
            {
                return this.actions.Where(a => a.IsPending)
                                   .OrderBy(a => a.CreationDateTime)
                                   .ToArray();
            }
        }

        /// <summary>
        /// Queues the action and sends every pending one, oldest first, so the new one goes last.
        /// The first that finds no connection stops the round: it and the rest stay pending. One
        /// the server refuses leaves the queue. The answer is the last one received, the new
        /// action's when all went through.
        /// </summary>
        public async Task<ApiServiceResponse> SendAsync(Action action, ApiService api)
        {
            this.Add(action);
            ApiServiceResponse response = null;
            foreach (var pending in this.GetPendingActions())
            {
                var answer = await pending.SendAsync(api);
                if (answer == null)
                {
                    continue;
                }

                response = answer;
                if (answer.IsConnectionError())
                {
                    break;
                }

                if (pending.IsPending)
                {
                    this.Remove(pending);
                }
            }

            return response;
        }
    }
}
