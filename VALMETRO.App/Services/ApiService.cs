/*
 * Turns each server call into an ApiServiceResponse. The public methods build a relative path, or
 * take an absolute link handed out in an earlier reply, choose GET, POST or PUT, and all go
 * through SendAsync. SendAsync adds the device headers, sends the body as JSON and reads the
 * reply. A refused status becomes an error response with the server's text, and any exception
 * becomes an exception response, so callers check the result instead of catching. The day badge
 * calls share one order builder, and those whose result carries its own success flag pass through
 * WithResultErrors. GetMediaAsync adds a step that writes the downloaded file to local storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using VALMETRO.App.Models;
using VALMETRO.App.Sessions;
using VALMETRO.App.ViewModels;
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;
using VALMETRO.Web.MobileApi.Models.Orders;
using VALMETRO.Web.MobileApi.Models.WorkActivities;
using Xamarin.Forms;

namespace VALMETRO.App.Services
{
    /// <summary>
    /// The calls to the app's server. Every request carries the device's identifier and token.
    /// </summary>
    public class ApiService
    {
        /// <summary>
        /// Read on every send, so the server and the session in use at that moment decide where a
        /// request goes and which device token it carries.
        /// </summary>
        private readonly IAppContext context;
        /// <summary>
        /// Asked for a client on every send. This class never disposes the client, only each
        /// response.
        /// </summary>
        private readonly HttpClientFactoryService httpClientFactory;

        public ApiService(IAppContext context, HttpClientFactoryService httpClientFactory)
        {
            this.context = context;
            this.httpClientFactory = httpClientFactory;
        }

        /// <summary>
        /// Login calls go through the same headers and JSON handling as every other request.
        /// </summary>
        public Task<ApiServiceResponse<LoginStepOneResponse>> LoginStepOneAsync(LoginStepOneRequest request) =>
            this.PostAsync<LoginStepOneResponse>("login/stepone", request);

        public Task<ApiServiceResponse<LoginStepTwoResponse>> LoginStepTwoAsync(LoginStepTwoRequest request) =>
            this.PostAsync<LoginStepTwoResponse>("login/steptwo", request);

        /// <summary>
        /// The location is escaped before SendAsync runs. A null partial location, or a null
        /// Location on it, therefore throws to the caller instead of becoming an error response.
        /// </summary>
        public Task<ApiServiceResponse<List<string>>> GetCheckInLocationsAsync(PartialLocation partialLocation) =>
            this.GetAsync<List<string>>("checkins/locations?location=" + Uri.EscapeDataString(partialLocation.Location));

        /// <summary>
        /// The position is sent only when both coordinates are known. A missing check-in date is
        /// sent as null.
        /// </summary>
        public Task<ApiServiceResponse<CheckInResultModel>> CheckInAsync(Guid badgeId, string location, double? latitude, double? longitude, DateTime? checkInDate = null) =>
            this.PostAsync<CheckInResultModel>("checkins", new CheckInModel { BadgeId = badgeId, Location = location, GeoLocation = ToGeoLocation(latitude, longitude), CheckInDate = checkInDate });

        public Task<ApiServiceResponse<CheckOutResultModel>> CheckOutAsync(Guid badgeId, double? latitude, double? longitude, DateTime? checkOutDate = null) =>
            this.PostAsync<CheckOutResultModel>("checkouts", new CheckOutModel { BadgeId = badgeId, GeoLocation = ToGeoLocation(latitude, longitude), CheckOutDate = checkOutDate });

        /// <summary>
        /// The badge whose QR code was scanned; a badge's id serves as its code.
        /// </summary>
        public Task<ApiServiceResponse<BadgeModel>> GetBadgeAsync(string scannedText, bool asInspector) =>
            this.GetAsync<BadgeModel>("badges/scan?code=" + Uri.EscapeDataString(scannedText ?? string.Empty) + "&asInspector=" + asInspector);

        /// <summary>
        /// The flag is written into the query as "True" or "False", as bool formats it.
        /// </summary>
        public Task<ApiServiceResponse<RestPeriodResultModel>> GetRestPeriod(Guid badgeId, bool asInspector) =>
            this.GetAsync<RestPeriodResultModel>($"badges/{badgeId}/restperiod?asInspector={asInspector}");

        /// <summary>
        /// Unlike check-ins, the position is always sent here, and the time is the device's local
        /// clock when the request is built.
        /// </summary>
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

        /// <summary>
        /// The badge id is formatted into the path in the Guid's default hyphenated form.
        /// </summary>
        public Task<ApiServiceResponse<BadgeCheckInHistoryModel>> GetCheckInHistoryAsync(Guid badgeId) =>
            this.GetAsync<BadgeCheckInHistoryModel>($"badges/{badgeId}/checkins");

        /// <summary>
        /// The self variants send no badge id, only the location and the optional position.
        /// </summary>
        public Task<ApiServiceResponse<CheckInResultModel>> SelfCheckInAsync(string location, double? latitude, double? longitude) =>
            this.PostAsync<CheckInResultModel>("checkins/self", new SelfCheckInModel { Location = location, GeoLocation = ToGeoLocation(latitude, longitude) });

        public Task<ApiServiceResponse<CheckOutResultModel>> SelfCheckOutAsync(double? latitude, double? longitude) =>
            this.PostAsync<CheckOutResultModel>("checkouts/self", new CheckOutModel { GeoLocation = ToGeoLocation(latitude, longitude) });

        /// <summary>
        /// The check-ins the user is to check out.
        /// </summary>
        public Task<ApiServiceResponse<List<PendingCheckOutModel>>> GetPendingCheckOutsAsync() =>
            this.GetAsync<List<PendingCheckOutModel>>("checkouts/pending");

        /// <summary>
        /// Sends only the badge id.
        /// </summary>
        public Task<ApiServiceResponse<TurnOverShiftResultModel>> TurnOverShiftAsync(Guid badgeId) =>
            this.PostAsync<TurnOverShiftResultModel>("checkouts/turnover", new TurnOverShiftModel { BadgeId = badgeId });
        /// <summary>
        /// The user's unfinished inspection; no content when there is none.
        /// </summary>
        public Task<ApiServiceResponse<SafetyInspectionModel>> GetSafetyInspectionsAsync() =>
            this.GetAsync<SafetyInspectionModel>("safetyinspections/current");

        /// <summary>
        /// A POST, because the search request goes as the body.
        /// </summary>
        public Task<ApiServiceResponse<ProjectLocationsModel>> GetNearByLocationsAsync(NearByLocationRequest request) =>
            this.PostAsync<ProjectLocationsModel>("locations/nearby", request);

        public Task<ApiServiceResponse<SafetyInspectionContractorListModel>> GetSafetyInspectionContractorsAsync() =>
            this.GetAsync<SafetyInspectionContractorListModel>("safetyinspections/contractors");

        /// <summary>
        /// The content is the started inspection. The new-inspection steps open its timeline from
        /// it.
        /// </summary>
        public Task<ApiServiceResponse<SafetyInspectionModel>> StartSafetyInspectionAsync(StartSafetyInspectionModel model) =>
            this.PostAsync<SafetyInspectionModel>("safetyinspections", model);

        /// <summary>
        /// From here on the addresses come from earlier replies. SendAsync resolves them with the
        /// API link as base, but an absolute address keeps its own host and path. A null Uri throws
        /// before SendAsync and is not turned into an error response.
        /// </summary>
        public Task<ApiServiceResponse<SafetyInspectionReportModel>> GetSafetyInspectionReportAsync(Uri timelineUrl) =>
            this.GetAsync<SafetyInspectionReportModel>(timelineUrl.AbsoluteUri);

        public Task<ApiServiceResponse<SafetyInspectionInspectorListModel>> GetSafetyInspectionInspectorsAsync(Uri inspectorsUrl) =>
            this.GetAsync<SafetyInspectionInspectorListModel>(inspectorsUrl.AbsoluteUri);

        /// <summary>
        /// The body holds only the employment id.
        /// </summary>
        public Task<ApiServiceResponse<ResultModel>> PostSafetyInspectionInspectorAsync(Uri inspectorsUrl, int employmentId) =>
            this.PostAsync<ResultModel>(inspectorsUrl.AbsoluteUri, new PostSafetyInspectorModel { EmploymentId = employmentId });

        public Task<ApiServiceResponse<SafetyInspectionEmployeeListModel>> GetSafetyInspectionEmployeesAsync(Uri employeesUrl) =>
            this.GetAsync<SafetyInspectionEmployeeListModel>(employeesUrl.AbsoluteUri);

        /// <summary>
        /// The body holds only the badge id.
        /// </summary>
        public Task<ApiServiceResponse<ResultModel>> UpdateSafetyOfficerAsync(Uri safetyOfficerUrl, Guid badgeId) =>
            this.PostAsync<ResultModel>(safetyOfficerUrl.AbsoluteUri, new UpdateSafetyOfficerModel { BadgeId = badgeId });

        /// <summary>
        /// Scans a badge into the inspection; with a day badge, the scanned badge becomes its
        /// companion.
        /// </summary>
        public Task<ApiServiceResponse<SafetyInspectionEmployeeModel>> AddSafetyInspectionScanAsync(Uri scanUrl, string scannedText, Guid? dayBadgeId, GeoLocation location) =>
            this.PostAsync<SafetyInspectionEmployeeModel>(scanUrl.AbsoluteUri, new SafetyInspectionScanModel { ScannedText = scannedText, DayBadgeId = dayBadgeId?.ToString(), GeoLocation = location == null ? null : new GeoLocationModel(location.Latitude, location.Longitude) });

        /// <summary>
        /// A plain GET on the employee's own link.
        /// </summary>
        public Task<ApiServiceResponse<SafetyInspectionEmployeeModel>> GetSafetyInspectionEmployeeProfileAsync(Uri employeeUrl) =>
            this.GetAsync<SafetyInspectionEmployeeModel>(employeeUrl.AbsoluteUri);

        /// <summary>
        /// Approves a check at its own address; the content is the check as it now stands.
        /// </summary>
        public Task<ApiServiceResponse<SafetyInspectionEmployeeLsrModel>> ApproveSafetyInspectionCheckAsync(Uri checkSelf, string explanation = null, List<MediaModel> media = null) =>
            this.PostAsync<SafetyInspectionEmployeeLsrModel>(checkSelf.AbsoluteUri, new ProcessSafetyInspectionCheckModel { Status = SafetyInspectionScanCheckStatus.Approved, Explanation = explanation, Media = media ?? new List<MediaModel>() });

        /// <summary>
        /// Rejects a check at its own address, with the gravity, the texts and the uploaded media.
        /// </summary>
        public Task<ApiServiceResponse<SafetyInspectionEmployeeLsrModel>> RejectSafetyInspectionCheckAsync(Uri checkSelf, string explanation = null, string additionalRejectText = null, string organizationRejectText = null, bool isEmployerResponsible = false, string employerExplanation = null, List<MediaModel> media = null) =>
            this.PostAsync<SafetyInspectionEmployeeLsrModel>(checkSelf.AbsoluteUri, new ProcessSafetyInspectionCheckModel
            {
                Status = SafetyInspectionScanCheckStatus.Rejected, Explanation = explanation, AdditionalRejectText = additionalRejectText, OrganizationRejectText = organizationRejectText,
                IsEmployerResponsible = isEmployerResponsible, EmployerExplanation = employerExplanation, Media = media ?? new List<MediaModel>(),
            });

        /// <summary>
        /// The coaching talk of the badge's scan in the inspection whose scan address this is.
        /// </summary>
        public Task<ApiServiceResponse<CoachingTalkModel>> ProcessCoachingTalkAsync(Uri inspectionScanUrl, CoachingTalkModel coachingTalk) =>
            this.SendAsync<CoachingTalkModel>(HttpMethod.Put, inspectionScanUrl.AbsoluteUri, coachingTalk);

        /// <summary>
        /// The new observation is posted with only its type set. The server fills in the rest and
        /// returns it.
        /// </summary>
        public Task<ApiServiceResponse<SafetyInspectionObservationModel>> AddSafetyInspectionObservationAsync(Uri addObservationUrl, SafetyInspectionObservationType type) =>
            this.PostAsync<SafetyInspectionObservationModel>(addObservationUrl.AbsoluteUri, new SafetyInspectionObservationModel { Type = type });

        public Task<ApiServiceResponse<SafetyInspectionObservationModel>> GetSafetyInspectionObservationAsync(Uri getObservationUrl) =>
            this.GetAsync<SafetyInspectionObservationModel>(getObservationUrl.AbsoluteUri);

        /// <summary>
        /// The model carries its own update address and is sent whole with PUT.
        /// </summary>
        public Task<ApiServiceResponse<SafetyInspectionObservationModel>> UpdateSafetyInspectionObservationAsync(SafetyInspectionObservationModel model) =>
            this.SendAsync<SafetyInspectionObservationModel>(HttpMethod.Put, model.UpdateObservationUri.AbsoluteUri, model);

        /// <summary>
        /// The statement may be null when nothing was typed.
        /// </summary>
        public Task<ApiServiceResponse<SafetyInspectionStateModel>> FinishSafetyInspectionAsync(Uri finishUrl, string closingStatement) =>
            this.PostAsync<SafetyInspectionStateModel>(finishUrl.AbsoluteUri, new FinishSafetyInspectionModel { ClosingStatement = closingStatement });

        /// <summary>
        /// Uploads a photo or video; the content is the name the server stored it under.
        /// </summary>
        public Task<ApiServiceResponse<string>> UploadMediaAsync(MediaViewModel media, Uri uploadMediaUrl, string blobContainerName) =>
            this.PostAsync<string>(uploadMediaUrl.AbsoluteUri, new UploadMediaModel { Data = DependencyService.Get<IMediaService>().GetBytesFromPath(media.FilePath), BlobName = media.FileName, BlobContainerName = blobContainerName });

        /// <summary>
        /// Downloads a stored photo or video into the data folder, under its stored name; the
        /// content is the local path.
        /// </summary>
        public async Task<ApiServiceResponse<string>> GetMediaAsync(Uri getMediaUrl, string filename, string blobContainerName)
        {
            // The file name and the container are escaped into the query, and a null container is
            // sent as empty.
            var response = await this.GetAsync<MediaModel>($"{getMediaUrl.AbsoluteUri}?filename={Uri.EscapeDataString(filename)}&container={Uri.EscapeDataString(blobContainerName ?? string.Empty)}");
            if (!response.HasContent)
            {
                // A failure is repackaged with the exception, or the status and message, kept. A
                // successful reply whose content is null also lands here: its status is OK and its
                // message null, so the new response has HasError false yet HasContent false.
                return response.Exception != null ? new ApiServiceResponse<string>(response.Exception) : new ApiServiceResponse<string>(response.StatusCode.Value, response.ErrorMessage);
            }

            // Path.GetFileName drops any folders in the stored name, so "a/b/photo.jpg" is saved
            // as "photo.jpg" in the data folder. A file of the same name is overwritten. A bad
            // Base64 text or a write failure is not caught here and faults the returned task.
            var path = DependencyService.Get<IStorageService>().GetFilePath(Path.GetFileName(response.Content.Filename));
            File.WriteAllBytes(path, Convert.FromBase64String(response.Content.Content));
            return new ApiServiceResponse<string>(path);
        }

        /// <summary>
        /// Both coordinates are needed. One known and one missing gives no position at all.
        /// </summary>
        private static GeoLocationModel ToGeoLocation(double? latitude, double? longitude) =>
            latitude.HasValue && longitude.HasValue ? new GeoLocationModel(latitude.Value, longitude.Value) : null;

        /// <summary>
        /// A GET never has a body, so SendAsync adds no content.
        /// </summary>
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
            // The try also spans building the request, so a failure there becomes an exception
            // response, such as a missing server or session or a body that cannot be serialised.
            try
            {
                var request = new HttpRequestMessage(method, this.context.Server.CreateApiUri(url));
                // One identifier is taken per request and used both in the header and in a token
                // body, so the two always match.
                var deviceIdentifier = DeviceSignature.Create().DeviceIdentifier;
                request.Headers.Add("DeviceIdentifier", deviceIdentifier);
                request.Headers.Add("DeviceToken", this.context.Session.DeviceToken.ToString());

                // A body that is a DeviceAccessToken has its identifier and token overwritten on
                // the caller's own object before it is serialised.
                if (body is DeviceAccessToken token)
                {
                    token.DeviceIdentifier = deviceIdentifier;
                    token.DeviceToken = this.context.Session.DeviceToken;
                }

                if (body != null)
                {
                    // The body goes as UTF-8 JSON with Newtonsoft's default settings.
                    request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                }

                // Only the response is disposed. The client comes from the factory and is left
                // alone.
                using (var response = await this.httpClientFactory.GetHttpClient().SendAsync(request))
                {
                    // The text is read before the status is checked, so a refusal can carry the
                    // server's message.
                    var text = await response.Content.ReadAsStringAsync();

                    if (!response.IsSuccessStatusCode)
                    {
                        // Text of only spaces is dropped, so GetResponseError falls back to the
                        // general server error text.
                        return new ApiServiceResponse<T>(response.StatusCode, string.IsNullOrWhiteSpace(text) ? null : text);
                    }

                    // An empty or "null" body deserialises to the default of T, which gives a
                    // success without content. A text reply such as UploadMediaAsync's must come
                    // back as a JSON string to deserialise.
                    return new ApiServiceResponse<T>(JsonConvert.DeserializeObject<T>(text));
                }
            }
            catch (Exception exception)
            {
                // Timeouts and cancellations arrive as TaskCanceledException, which
                // ApiServiceResponse counts as a connection error.
                return new ApiServiceResponse<T>(exception);
            }
        }

        /// <summary>
        /// Only the first page of 50 candidates is asked for, so further matches are never fetched.
        /// </summary>
        public Task<ApiServiceResponse<List<DayBadgeCandidateModel>>> SearchDayBadgeCandidatesAsync(string searchText) =>
            this.PostAsync<List<DayBadgeCandidateModel>>("daybadges/candidates", new DayBadgeCandidateSearchModel { SearchText = searchText, Page = new PagingModel { PageNumber = 1, PageSize = 50 } });

        public Task<ApiServiceResponse<List<DayBadgeCandidateModel>>> SearchDayBadgeCandidateByFullNameAsync(string initials, string firstName, string lastName) =>
            this.PostAsync<List<DayBadgeCandidateModel>>("daybadges/candidates/byname", new DayBadgeCandidateByFullNameSearchModel { Initials = initials, FirstName = firstName, LastName = lastName });

        /// <summary>
        /// A plain GET by holder id.
        /// </summary>
        public Task<ApiServiceResponse<DayBadgeHolderModel>> GetDayBadgeHolderAsync(int dayBadgeHolderId) =>
            this.GetAsync<DayBadgeHolderModel>($"daybadges/holders/{dayBadgeHolderId}");

        /// <summary>
        /// A plain GET by user id.
        /// </summary>
        public Task<ApiServiceResponse<EmployeeModel>> GetEmployeeAsync(int userId) =>
            this.GetAsync<EmployeeModel>($"employees/{userId}");

        /// <summary>
        /// A badge that is not found or whose name does not match comes back as a response error.
        /// </summary>
        public async Task<ApiServiceResponse<ResultModel<DayBadgeCompanionCandidateModel>>> GetDayBadgeCompanionCandidateAsync(int badgeNumber, string badgeNameCheck) =>
            WithResultErrors(await this.PostAsync<ResultModel<DayBadgeCompanionCandidateModel>>("daybadges/companion", new DayBadgeCompanionCandidateRequestModel { BadgeNumber = badgeNumber, BadgeNameCheck = badgeNameCheck }));

        /// <summary>
        /// Works like the companion lookup: a failed result comes back as an error response with
        /// its first error.
        /// </summary>
        public async Task<ApiServiceResponse<ResultModel<DayBadgeVvfCandidateModel>>> GetDayBadgeVvfCandidateAsync(int badgeNumber, string badgeNameCheck) =>
            WithResultErrors(await this.PostAsync<ResultModel<DayBadgeVvfCandidateModel>>("daybadges/vvf", new DayBadgeVvfCandidateRequestModel { BadgeNumber = badgeNumber, BadgeNameCheck = badgeNameCheck }));

        /// <summary>
        /// No WithResultErrors here, so a refused validation arrives as content whose Success is
        /// false and must be checked by the caller.
        /// </summary>
        public Task<ApiServiceResponse<ResultModel>> ValidateDayBadgeOrderAsync(string location, string projectReference, string initials, string firstName, string lastNamePrefix, string lastName, string organizationName, string email, string phone, string placeOfBirth, DateTime dateOfBirth, DateTime dateOfActivation, Guid? companionBadgeId, string companionName, Guid? vvfBadgeId, string vvfName, bool isWeekend, bool isRestitutionCandidate, int? userId, int? dayBadgeHolderId) =>
            this.PostAsync<ResultModel>("daybadges/orders/validate", new DayBadgeOrderValidateModel { Order = CreateOrder(location, projectReference, initials, firstName, lastNamePrefix, lastName, organizationName, email, phone, placeOfBirth, dateOfBirth, dateOfActivation, companionBadgeId, companionName, vvfBadgeId, vvfName, isWeekend, isRestitutionCandidate, userId, dayBadgeHolderId) });

        /// <summary>
        /// A plain GET with no parameters.
        /// </summary>
        public Task<ApiServiceResponse<PaymentOptionsModel>> GetPaymentOptionsAsync() =>
            this.GetAsync<PaymentOptionsModel>("daybadges/paymentoptions");

        /// <summary>
        /// A refused order comes back as a response error.
        /// </summary>
        public async Task<ApiServiceResponse<DayBadgeIdealCheckoutResultModel>> CheckoutDayBadgeOrderByIdealAsync(string location, string projectReference, string initials, string firstName, string lastNamePrefix, string lastName, string organizationName, string email, string phone, string placeOfBirth, DateTime dateOfBirth, DateTime dateOfActivation, Guid? companionBadgeId, string companionName, Guid? vvfBadgeId, string vvfName, bool isWeekend, bool isRestitutionCandidate, int? userId, int? dayBadgeHolderId, string paymentReference) =>
            WithResultErrors(await this.PostAsync<DayBadgeIdealCheckoutResultModel>("daybadges/orders/ideal", new DayBadgeIdealCheckoutModel { PaymentReference = paymentReference, Order = CreateOrder(location, projectReference, initials, firstName, lastNamePrefix, lastName, organizationName, email, phone, placeOfBirth, dateOfBirth, dateOfActivation, companionBadgeId, companionName, vvfBadgeId, vvfName, isWeekend, isRestitutionCandidate, userId, dayBadgeHolderId) }));

        /// <summary>
        /// The same order as the iDEAL checkout, without a payment reference.
        /// </summary>
        public async Task<ApiServiceResponse<DayBadgeDpcCheckoutResultModel>> CheckoutDayBadgeOrderByDpcAsync(string location, string projectReference, string initials, string firstName, string lastNamePrefix, string lastName, string organizationName, string email, string phone, string placeOfBirth, DateTime dateOfBirth, DateTime dateOfActivation, Guid? companionBadgeId, string companionName, Guid? vvfBadgeId, string vvfName, bool isWeekend, bool isRestitutionCandidate, int? userId, int? dayBadgeHolderId) =>
            WithResultErrors(await this.PostAsync<DayBadgeDpcCheckoutResultModel>("daybadges/orders/dpc", new DayBadgeDpcCheckoutModel { Order = CreateOrder(location, projectReference, initials, firstName, lastNamePrefix, lastName, organizationName, email, phone, placeOfBirth, dateOfBirth, dateOfActivation, companionBadgeId, companionName, vvfBadgeId, vvfName, isWeekend, isRestitutionCandidate, userId, dayBadgeHolderId) }));

        /// <summary>
        /// Validation and both checkouts build their order here, so all three send the same fields
        /// for the same input.
        /// </summary>
        private static DayBadgeOrderModel CreateOrder(string location, string projectReference, string initials, string firstName, string lastNamePrefix, string lastName, string organizationName, string email, string phone, string placeOfBirth, DateTime dateOfBirth, DateTime dateOfActivation, Guid? companionBadgeId, string companionName, Guid? vvfBadgeId, string vvfName, bool isWeekend, bool isRestitutionCandidate, int? userId, int? dayBadgeHolderId) =>
            new DayBadgeOrderModel
            {
                Location = location, ProjectReference = projectReference, Initials = initials, FirstName = firstName, LastNamePrefix = lastNamePrefix, LastName = lastName,
                OrganizationName = organizationName, Email = email, Phone = phone, PlaceOfBirth = placeOfBirth, DateOfBirth = dateOfBirth, DateOfActivation = dateOfActivation,
                CompanionBadgeId = companionBadgeId, CompanionName = companionName, VvfBadgeId = vvfBadgeId, VvfName = vvfName, IsWeekend = isWeekend,
                IsRestitutionCandidate = isRestitutionCandidate, UserId = userId, DayBadgeHolderId = dayBadgeHolderId,
            };

        /// <summary>
        /// A reply whose result holds errors counts as refused, with its first error as the message.
        /// </summary>
        private static ApiServiceResponse<T> WithResultErrors<T>(ApiServiceResponse<T> response)
            where T : ResultModel =>
            response.HasContent && !response.Content.Success ? new ApiServiceResponse<T>(HttpStatusCode.BadRequest, response.Content.Errors.First()) : response;

        /// <summary>
        /// Per location and scanner, the check-ins of the last hours.
        /// </summary>
        public Task<ApiServiceResponse<ResultModel<LocationActivityCollection>>> GetLocationActivitiesAsync(int hoursAgo) =>
            this.PostAsync<ResultModel<LocationActivityCollection>>("workactivities/locations", new LocationActivityFilter { HoursAgo = hoursAgo });

        /// <summary>
        /// Narrows the same hour window to one location and one scanner, giving the workers behind
        /// that scanner's check-ins.
        /// </summary>
        public Task<ApiServiceResponse<ResultModel<LocationWorkers>>> GetLocationWorkersAsync(string locationName, int scannerUserId, int hoursAgo) =>
            this.PostAsync<ResultModel<LocationWorkers>>("workactivities/workers", new LocationWorkersFilter { LocationName = locationName, ScannerUserId = scannerUserId, HoursAgo = hoursAgo });
    }
}
