using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using VALMETRO.App.Models;
using VALMETRO.App.Sessions;
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;

namespace VALMETRO.App.Services
{
    /// <summary>
    /// The calls to the app's server. Every request carries the device's identifier and token.
    /// </summary>
    public class ApiService
    {
        private readonly IAppContext context;
        private readonly HttpClientFactoryService httpClientFactory;

        public ApiService(IAppContext context, HttpClientFactoryService httpClientFactory)
        {
            this.context = context;
            this.httpClientFactory = httpClientFactory;
        }

        public Task<ApiServiceResponse<LoginStepOneResponse>> LoginStepOneAsync(LoginStepOneRequest request) =>
            this.PostAsync<LoginStepOneResponse>("login/stepone", request);

        public Task<ApiServiceResponse<LoginStepTwoResponse>> LoginStepTwoAsync(LoginStepTwoRequest request) =>
            this.PostAsync<LoginStepTwoResponse>("login/steptwo", request);

        public Task<ApiServiceResponse<List<string>>> GetCheckInLocationsAsync(PartialLocation partialLocation) =>
            this.GetAsync<List<string>>("checkins/locations?location=" + Uri.EscapeDataString(partialLocation.Location));

        public Task<ApiServiceResponse<CheckInResultModel>> CheckInAsync(Guid badgeId, string location, double? latitude, double? longitude, DateTime? checkInDate = null) =>
            this.PostAsync<CheckInResultModel>("checkins", new CheckInModel { BadgeId = badgeId, Location = location, GeoLocation = ToGeoLocation(latitude, longitude), CheckInDate = checkInDate });

        public Task<ApiServiceResponse<CheckOutResultModel>> CheckOutAsync(Guid badgeId, double? latitude, double? longitude, DateTime? checkOutDate = null) =>
            this.PostAsync<CheckOutResultModel>("checkouts", new CheckOutModel { BadgeId = badgeId, GeoLocation = ToGeoLocation(latitude, longitude), CheckOutDate = checkOutDate });

        /// <summary>
        /// The badge whose QR code was scanned; a badge's id serves as its code.
        /// </summary>
        public Task<ApiServiceResponse<BadgeModel>> GetBadgeAsync(string scannedText, bool asInspector) =>
            this.GetAsync<BadgeModel>("badges/scan?code=" + Uri.EscapeDataString(scannedText ?? string.Empty) + "&asInspector=" + asInspector);

        public Task<ApiServiceResponse<RestPeriodResultModel>> GetRestPeriod(Guid badgeId, bool asInspector) =>
            this.GetAsync<RestPeriodResultModel>($"badges/{badgeId}/restperiod?asInspector={asInspector}");

        public Task<ApiServiceResponse<ResultModel>> UpdateScannerLocationAsync(string locationName, double latitude, double longitude) =>
            this.PostAsync<ResultModel>("scanners/position", new CheckInScannerPositionUpdate { LocationName = locationName, When = DateTime.Now, Position = new GeoLocationModel(latitude, longitude) });

        public Task<ApiServiceResponse<ResultModel>> GiveComplimentAsync(ComplimentModel compliment) =>
            this.PostAsync<ResultModel>("compliments", compliment);

        public Task<ApiServiceResponse<ResultModel>> ReportOffenceAsync(OffenceModel offence) =>
            this.PostAsync<ResultModel>("offences", offence);

        /// <summary>
        /// The badge of the user this device is logged in for.
        /// </summary>
        public Task<ApiServiceResponse<BadgeModel>> GetOwnBadgeAsync() =>
            this.GetAsync<BadgeModel>("badges/own");

        public Task<ApiServiceResponse<BadgeCheckInHistoryModel>> GetCheckInHistoryAsync(Guid badgeId) =>
            this.GetAsync<BadgeCheckInHistoryModel>($"badges/{badgeId}/checkins");

        public Task<ApiServiceResponse<CheckInResultModel>> SelfCheckInAsync(string location, double? latitude, double? longitude) =>
            this.PostAsync<CheckInResultModel>("checkins/self", new SelfCheckInModel { Location = location, GeoLocation = ToGeoLocation(latitude, longitude) });

        public Task<ApiServiceResponse<CheckOutResultModel>> SelfCheckOutAsync(double? latitude, double? longitude) =>
            this.PostAsync<CheckOutResultModel>("checkouts/self", new CheckOutModel { GeoLocation = ToGeoLocation(latitude, longitude) });

        /// <summary>
        /// The check-ins the user is to check out.
        /// </summary>
        public Task<ApiServiceResponse<List<PendingCheckOutModel>>> GetPendingCheckOutsAsync() =>
            this.GetAsync<List<PendingCheckOutModel>>("checkouts/pending");

        public Task<ApiServiceResponse<TurnOverShiftResultModel>> TurnOverShiftAsync(Guid badgeId) =>
            this.PostAsync<TurnOverShiftResultModel>("checkouts/turnover", new TurnOverShiftModel { BadgeId = badgeId });

        private static GeoLocationModel ToGeoLocation(double? latitude, double? longitude) =>
            latitude.HasValue && longitude.HasValue ? new GeoLocationModel(latitude.Value, longitude.Value) : null;

        private Task<ApiServiceResponse<T>> GetAsync<T>(string relativeUrl) =>
            this.SendAsync<T>(HttpMethod.Get, relativeUrl, null);

        private Task<ApiServiceResponse<T>> PostAsync<T>(string relativeUrl, object body) =>
            this.SendAsync<T>(HttpMethod.Post, relativeUrl, body);

        /// <summary>
        /// Relative addresses resolve against the API link of the chosen server; an absolute one,
        /// such as a link the server handed out, is used as it is.
        /// </summary>
        private async Task<ApiServiceResponse<T>> SendAsync<T>(HttpMethod method, string url, object body)
        {
            try
            {
                var request = new HttpRequestMessage(method, this.context.Server.CreateApiUri(url));
                var deviceIdentifier = DeviceSignature.Create().DeviceIdentifier;
                request.Headers.Add("DeviceIdentifier", deviceIdentifier);
                request.Headers.Add("DeviceToken", this.context.Session.DeviceToken.ToString());

                if (body is DeviceAccessToken token)
                {
                    token.DeviceIdentifier = deviceIdentifier;
                    token.DeviceToken = this.context.Session.DeviceToken;
                }

                if (body != null)
                {
                    request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                }

                using (var response = await this.httpClientFactory.GetHttpClient().SendAsync(request))
                {
                    var text = await response.Content.ReadAsStringAsync();

                    if (!response.IsSuccessStatusCode)
                    {
                        return new ApiServiceResponse<T>(response.StatusCode, string.IsNullOrWhiteSpace(text) ? null : text);
                    }

                    return new ApiServiceResponse<T>(JsonConvert.DeserializeObject<T>(text));
                }
            }
            catch (Exception exception)
            {
                return new ApiServiceResponse<T>(exception);
            }
        }
    }
}
