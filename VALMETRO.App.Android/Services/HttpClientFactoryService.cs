/*
 * Makes the base factory's clients use ValmetroAndroidClientHandler, so their Java network errors
 * surface as WebException.
 */
using VALMETRO.App.Services;
using VALMETRO.App.Android.Net;
using System.Net.Http;

namespace VALMETRO.App.Android.Services
{
    public class HttpClientFactoryService : VALMETRO.App.Services.HttpClientFactoryService
    {
        protected override HttpClient CreateHttpClient()
        {
            return new HttpClient(new ValmetroAndroidClientHandler());
        }
    }
}
