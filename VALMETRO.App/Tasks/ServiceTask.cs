using System.Threading.Tasks;
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using VALMETRO.App.Sessions;
using Xamarin.Forms;

namespace VALMETRO.App.Tasks
{
    /// <summary>
    /// A unit of work against the server that tells the user, under its title, what went wrong.
    /// </summary>
    public abstract class ServiceTask<TInput, TOutput>
    {
        protected ServiceTask(string title)
        {
            this.Title = title;
        }

        public string Title { get; }

        protected IAppContext Context => Application.Current as IAppContext;

        /// <summary>
        /// The message for a request the server found nothing for.
        /// </summary>
        protected virtual string DataNotFoundMessage => Alerts.DataNotFound;

        public abstract Task<TOutput> ExecuteAsync(TInput arg);

        /// <summary>
        /// Sends an action through the app's queue, after the ones still pending there, and saves
        /// the queue. Without a connection the action waits in the queue: the message says so and
        /// the answer is null.
        /// </summary>
        protected async Task<ApiServiceResponse<T>> SendQueuedAsync<T>(Models.Actions.Action action, string queuedMessage)
        {
            var response = await this.Context.ActionQueue.SendAsync(action, this.Context.ApiService);
            this.Context.SaveActionQueue();
            if (response.IsConnectionError())
            {
                await this.Context.ShowError(this.Title, queuedMessage);
                return null;
            }

            return (ApiServiceResponse<T>)response;
        }

        /// <summary>
        /// Shows the message that fits a failed response.
        /// </summary>
        protected virtual Task HandleErrors(ApiServiceResponse response)
        {
            string message;

            if (response.IsNotFoundError())
            {
                message = this.DataNotFoundMessage;
            }
            else if (response.IsUnauthorizedError())
            {
                message = Alerts.AccessDeniedForTask;
            }
            else if (response.IsConnectionError())
            {
                message = Alerts.NoInternetConnection;
            }
            else
            {
                message = response.GetResponseError() ?? Alerts.UnexpectedError;
            }

            return this.Context.ShowError(this.Title, message);
        }
    }
}
