using System;
using System.Net.Http;
using VALMETRO.App.Models;

namespace VALMETRO.App.Services
{
    /// <summary>
    /// Makes the one HttpClient the app talks to its server with; a platform gives its own handler.
    /// </summary>
    public class HttpClientFactoryService
    {
        private HttpClient httpClient;

        public HttpClient GetHttpClient()
        {
            if (this.httpClient == null)
            {
                var client = this.CreateHttpClient();
                client.Timeout = TimeSpan.FromSeconds(30);
                client.DefaultRequestHeaders.UserAgent.TryParseAdd(DeviceSignature.UserAgent);
                this.httpClient = client;
            }

            return this.httpClient;
        }

        protected virtual HttpClient CreateHttpClient()
        {
            return new HttpClient();
        }
    }
}
