using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using VALMETRO.App.Resources;

namespace VALMETRO.App.Services
{
    /// <summary>
    /// The outcome of a server call: a status code, or the exception that kept it from arriving.
    /// </summary>
    public class ApiServiceResponse
    {
        public ApiServiceResponse(HttpStatusCode statusCode, string errorMessage = null)
        {
            this.StatusCode = statusCode;
            this.ErrorMessage = errorMessage;
        }

        public ApiServiceResponse(Exception exception)
        {
            this.Exception = exception;
        }

        public HttpStatusCode? StatusCode { get; }

        public Exception Exception { get; }

        /// <summary>
        /// The message the server gave with a refused request, if any.
        /// </summary>
        public string ErrorMessage { get; }

        public bool HasError => this.Exception != null || (int)this.StatusCode < 200 || (int)this.StatusCode > 299;

        public bool IsNotFoundError() => this.StatusCode == HttpStatusCode.NotFound;

        public bool IsUnauthorizedError() => this.StatusCode == HttpStatusCode.Unauthorized || this.StatusCode == HttpStatusCode.Forbidden;

        /// <summary>
        /// The server could not be reached, or did not answer in time.
        /// </summary>
        public bool IsConnectionError() =>
            this.Exception is WebException || this.Exception is HttpRequestException || this.Exception is TaskCanceledException;

        public bool HasResponseErrors() => this.HasError;

        /// <summary>
        /// The text to show for a failed call; null when the call succeeded.
        /// </summary>
        public string GetResponseError()
        {
            if (!this.HasError)
            {
                return null;
            }

            if (this.IsConnectionError())
            {
                return Alerts.NoInternetConnection;
            }

            return string.IsNullOrWhiteSpace(this.ErrorMessage) ? Alerts.ServerError : this.ErrorMessage;
        }
    }

    public class ApiServiceResponse<T> : ApiServiceResponse
    {
        public ApiServiceResponse(T content)
            : base(HttpStatusCode.OK) =>
            this.Content = content;

        public ApiServiceResponse(HttpStatusCode statusCode, string errorMessage = null)
            : base(statusCode, errorMessage) { }

        public ApiServiceResponse(Exception exception)
            : base(exception) { }

        public T Content { get; }

        public bool HasContent => !this.HasError && this.Content != null;
    }
}
