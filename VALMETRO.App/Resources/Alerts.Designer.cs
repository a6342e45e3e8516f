namespace VALMETRO.App.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Alerts {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Alerts() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VALMETRO.App.Resources.Alerts", typeof(Alerts).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AccessDeniedForTask {
            get {
                return ResourceManager.GetString("AccessDeniedForTask", resourceCulture);
            }
        }
        
        internal static string ActivateDeviceAlert {
            get {
                return ResourceManager.GetString("ActivateDeviceAlert", resourceCulture);
            }
        }
        
        internal static string ActivateDeviceAlertTitle {
            get {
                return ResourceManager.GetString("ActivateDeviceAlertTitle", resourceCulture);
            }
        }
        
        internal static string AddMediaDescription {
            get {
                return ResourceManager.GetString("AddMediaDescription", resourceCulture);
            }
        }
        
        internal static string AddMediaTitle {
            get {
                return ResourceManager.GetString("AddMediaTitle", resourceCulture);
            }
        }
        
        internal static string AddObservationActionSheetTitle {
            get {
                return ResourceManager.GetString("AddObservationActionSheetTitle", resourceCulture);
            }
        }
        
        internal static string AddRemarkDescription {
            get {
                return ResourceManager.GetString("AddRemarkDescription", resourceCulture);
            }
        }
        
        internal static string AddRemarkError {
            get {
                return ResourceManager.GetString("AddRemarkError", resourceCulture);
            }
        }
        
        internal static string AddRemarkSuccess {
            get {
                return ResourceManager.GetString("AddRemarkSuccess", resourceCulture);
            }
        }
        
        internal static string AddRemarkTitle {
            get {
                return ResourceManager.GetString("AddRemarkTitle", resourceCulture);
            }
        }
        
        internal static string AddVffSuccess {
            get {
                return ResourceManager.GetString("AddVffSuccess", resourceCulture);
            }
        }
        
        internal static string AddVvfAlertTitle {
            get {
                return ResourceManager.GetString("AddVvfAlertTitle", resourceCulture);
            }
        }
        
        internal static string AnUnexpectedErrorOccurred {
            get {
                return ResourceManager.GetString("AnUnexpectedErrorOccurred", resourceCulture);
            }
        }
        
        internal static string ApproveFailedTitle {
            get {
                return ResourceManager.GetString("ApproveFailedTitle", resourceCulture);
            }
        }
        
        internal static string CheckInAlertTitle {
            get {
                return ResourceManager.GetString("CheckInAlertTitle", resourceCulture);
            }
        }
        
        internal static string CheckInFail {
            get {
                return ResourceManager.GetString("CheckInFail", resourceCulture);
            }
        }
        
        internal static string CheckInNoPermission {
            get {
                return ResourceManager.GetString("CheckInNoPermission", resourceCulture);
            }
        }
        
        internal static string CheckInsAlertTitle {
            get {
                return ResourceManager.GetString("CheckInsAlertTitle", resourceCulture);
            }
        }
        
        internal static string CheckInShouldHaveValmetroBadge {
            get {
                return ResourceManager.GetString("CheckInShouldHaveValmetroBadge", resourceCulture);
            }
        }
        
        internal static string CheckInSuccess {
            get {
                return ResourceManager.GetString("CheckInSuccess", resourceCulture);
            }
        }
        
        internal static string CheckInSuccessWasCheckedIn {
            get {
                return ResourceManager.GetString("CheckInSuccessWasCheckedIn", resourceCulture);
            }
        }
        
        internal static string CheckOutAlertTitle {
            get {
                return ResourceManager.GetString("CheckOutAlertTitle", resourceCulture);
            }
        }
        
        internal static string CheckOutFail {
            get {
                return ResourceManager.GetString("CheckOutFail", resourceCulture);
            }
        }
        
        internal static string CheckOutNoPermission {
            get {
                return ResourceManager.GetString("CheckOutNoPermission", resourceCulture);
            }
        }
        
        internal static string CheckOutSuccess {
            get {
                return ResourceManager.GetString("CheckOutSuccess", resourceCulture);
            }
        }
        
        internal static string ContractorAlertTitle {
            get {
                return ResourceManager.GetString("ContractorAlertTitle", resourceCulture);
            }
        }
        
        internal static string ContractorEnterFail {
            get {
                return ResourceManager.GetString("ContractorEnterFail", resourceCulture);
            }
        }
        
        internal static string ContractorSelectFail {
            get {
                return ResourceManager.GetString("ContractorSelectFail", resourceCulture);
            }
        }
        
        internal static string CreateDayBadgeFail {
            get {
                return ResourceManager.GetString("CreateDayBadgeFail", resourceCulture);
            }
        }
        
        internal static string CreateDayBadgeNoPermission {
            get {
                return ResourceManager.GetString("CreateDayBadgeNoPermission", resourceCulture);
            }
        }
        
        internal static string CreateDayBadgeShouldHaveValmetroBadge {
            get {
                return ResourceManager.GetString("CreateDayBadgeShouldHaveValmetroBadge", resourceCulture);
            }
        }
        
        internal static string CreateDayBadgeSuccess {
            get {
                return ResourceManager.GetString("CreateDayBadgeSuccess", resourceCulture);
            }
        }
        
        internal static string CurrentLocationUpdated {
            get {
                return ResourceManager.GetString("CurrentLocationUpdated", resourceCulture);
            }
        }
        
        internal static string DataNotFound {
            get {
                return ResourceManager.GetString("DataNotFound", resourceCulture);
            }
        }
        
        internal static string DayBadgeAlertTitle {
            get {
                return ResourceManager.GetString("DayBadgeAlertTitle", resourceCulture);
            }
        }
        
        internal static string DayBadgeCompanionChanged {
            get {
                return ResourceManager.GetString("DayBadgeCompanionChanged", resourceCulture);
            }
        }
        
        internal static string DayBadgeMatch {
            get {
                return ResourceManager.GetString("DayBadgeMatch", resourceCulture);
            }
        }
        
        internal static string DeleteImageBody {
            get {
                return ResourceManager.GetString("DeleteImageBody", resourceCulture);
            }
        }
        
        internal static string DeleteImageTitle {
            get {
                return ResourceManager.GetString("DeleteImageTitle", resourceCulture);
            }
        }

        internal static string EditRemarkSuccessful {
            get {
                return ResourceManager.GetString("EditRemarkSuccessful", resourceCulture);
            }
        }

        internal static string EditRemarkTitle {
            get {
                return ResourceManager.GetString("EditRemarkTitle", resourceCulture);
            }
        }

        internal static string EnterLocation {
            get {
                return ResourceManager.GetString("EnterLocation", resourceCulture);
            }
        }
        
        internal static string ErrorDescription {
            get {
                return ResourceManager.GetString("ErrorDescription", resourceCulture);
            }
        }
        
        internal static string ErrorLoadingLicense {
            get {
                return ResourceManager.GetString("ErrorLoadingLicense", resourceCulture);
            }
        }
        
        internal static string ErrorTitle {
            get {
                return ResourceManager.GetString("ErrorTitle", resourceCulture);
            }
        }
        
        internal static string ErrorUpdatingContractor {
            get {
                return ResourceManager.GetString("ErrorUpdatingContractor", resourceCulture);
            }
        }
        
        internal static string ErrorUpdatingSafetyOfficer {
            get {
                return ResourceManager.GetString("ErrorUpdatingSafetyOfficer", resourceCulture);
            }
        }
        
        internal static string FlashAlertTitle {
            get {
                return ResourceManager.GetString("FlashAlertTitle", resourceCulture);
            }
        }
        
        internal static string FlashSettingsUpdated {
            get {
                return ResourceManager.GetString("FlashSettingsUpdated", resourceCulture);
            }
        }
        
        internal static string FoundUsersAlert {
            get {
                return ResourceManager.GetString("FoundUsersAlert", resourceCulture);
            }
        }

        internal static string GetCheckInsFailed {
            get {
                return ResourceManager.GetString("GetCheckInsFailed", resourceCulture);
            }
        }

        internal static string GetGeoLocationFail {
            get {
                return ResourceManager.GetString("GetGeoLocationFail", resourceCulture);
            }
        }
        
        internal static string GiveComplimentAlertTitle {
            get {
                return ResourceManager.GetString("GiveComplimentAlertTitle", resourceCulture);
            }
        }
        
        internal static string GiveComplimentFail {
            get {
                return ResourceManager.GetString("GiveComplimentFail", resourceCulture);
            }
        }
        
        internal static string GiveComplimentNoInternet {
            get {
                return ResourceManager.GetString("GiveComplimentNoInternet", resourceCulture);
            }
        }
        
        internal static string GiveComplimentNoPermission {
            get {
                return ResourceManager.GetString("GiveComplimentNoPermission", resourceCulture);
            }
        }
        
        internal static string GiveComplimentSuccess {
            get {
                return ResourceManager.GetString("GiveComplimentSuccess", resourceCulture);
            }
        }
        
        internal static string GpsLocationUnknown {
            get {
                return ResourceManager.GetString("GpsLocationUnknown", resourceCulture);
            }
        }
        
        internal static string GpsUnauthorizedError {
            get {
                return ResourceManager.GetString("GpsUnauthorizedError", resourceCulture);
            }
        }
        
        internal static string GpsUnknownError {
            get {
                return ResourceManager.GetString("GpsUnknownError", resourceCulture);
            }
        }
        
        internal static string InfoTitle {
            get {
                return ResourceManager.GetString("InfoTitle", resourceCulture);
            }
        }
        
        internal static string InvalidServerLinks {
            get {
                return ResourceManager.GetString("InvalidServerLinks", resourceCulture);
            }
        }
        
        internal static string LocationAlertTitle {
            get {
                return ResourceManager.GetString("LocationAlertTitle", resourceCulture);
            }
        }
        
        internal static string LoginAuthenticationCodeFailedAlert {
            get {
                return ResourceManager.GetString("LoginAuthenticationCodeFailedAlert", resourceCulture);
            }
        }
        
        internal static string LoginEnterAuthenticationCode {
            get {
                return ResourceManager.GetString("LoginEnterAuthenticationCode", resourceCulture);
            }
        }
        
        internal static string LoginEnterCredentials {
            get {
                return ResourceManager.GetString("LoginEnterCredentials", resourceCulture);
            }
        }
        
        internal static string LoginFailedAlert {
            get {
                return ResourceManager.GetString("LoginFailedAlert", resourceCulture);
            }
        }
        
        internal static string LoginFailedAlertTitle {
            get {
                return ResourceManager.GetString("LoginFailedAlertTitle", resourceCulture);
            }
        }
        
        internal static string LoginResendAuthenticationCodeAlert {
            get {
                return ResourceManager.GetString("LoginResendAuthenticationCodeAlert", resourceCulture);
            }
        }
        
        internal static string LoginTitle {
            get {
                return ResourceManager.GetString("LoginTitle", resourceCulture);
            }
        }
        
        internal static string LogoutAlertTitle {
            get {
                return ResourceManager.GetString("LogoutAlertTitle", resourceCulture);
            }
        }
        
        internal static string LogoutConfirm {
            get {
                return ResourceManager.GetString("LogoutConfirm", resourceCulture);
            }
        }
        
        internal static string LsrDescription {
            get {
                return ResourceManager.GetString("LsrDescription", resourceCulture);
            }
        }
        
        internal static string NoConnectionActionInActionQueue {
            get {
                return ResourceManager.GetString("NoConnectionActionInActionQueue", resourceCulture);
            }
        }
        
        internal static string NoConnectionCheckInInActionQueue {
            get {
                return ResourceManager.GetString("NoConnectionCheckInInActionQueue", resourceCulture);
            }
        }
        
        internal static string NoConnectionCheckOutInActionQueue {
            get {
                return ResourceManager.GetString("NoConnectionCheckOutInActionQueue", resourceCulture);
            }
        }
        
        internal static string NoInternet {
            get {
                return ResourceManager.GetString("NoInternet", resourceCulture);
            }
        }
        
        internal static string NoInternetConnection {
            get {
                return ResourceManager.GetString("NoInternetConnection", resourceCulture);
            }
        }
        
        internal static string NotAuthorizedApprovingLSR {
            get {
                return ResourceManager.GetString("NotAuthorizedApprovingLSR", resourceCulture);
            }
        }
        
        internal static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        internal static string PickPhotoAlert {
            get {
                return ResourceManager.GetString("PickPhotoAlert", resourceCulture);
            }
        }
        
        internal static string PickPhotoAlertTitle {
            get {
                return ResourceManager.GetString("PickPhotoAlertTitle", resourceCulture);
            }
        }
        
        internal static string ProfileValmetroBadgeFetchTitle {
            get {
                return ResourceManager.GetString("ProfileValmetroBadgeFetchTitle", resourceCulture);
            }
        }
        
        internal static string ProfileNoValmetroBadgeError {
            get {
                return ResourceManager.GetString("ProfileNoValmetroBadgeError", resourceCulture);
            }
        }
        
        internal static string QueuedActionPending {
            get {
                return ResourceManager.GetString("QueuedActionPending", resourceCulture);
            }
        }
        
        internal static string ReportViolationAlertTitle {
            get {
                return ResourceManager.GetString("ReportViolationAlertTitle", resourceCulture);
            }
        }
        
        internal static string ReportViolationNoPermission {
            get {
                return ResourceManager.GetString("ReportViolationNoPermission", resourceCulture);
            }
        }
        
        internal static string SafetyInspectionAlertTitle {
            get {
                return ResourceManager.GetString("SafetyInspectionAlertTitle", resourceCulture);
            }
        }
        
        internal static string SafetyInspectionError {
            get {
                return ResourceManager.GetString("SafetyInspectionError", resourceCulture);
            }
        }
        
        internal static string SafetyInspectionFinished {
            get {
                return ResourceManager.GetString("SafetyInspectionFinished", resourceCulture);
            }
        }
        
        internal static string SafetyInspectionFinishNotAllowed {
            get {
                return ResourceManager.GetString("SafetyInspectionFinishNotAllowed", resourceCulture);
            }
        }
        
        internal static string SafetyInspectionFinishTitle {
            get {
                return ResourceManager.GetString("SafetyInspectionFinishTitle", resourceCulture);
            }
        }
        
        internal static string SafetyInspectionFound {
            get {
                return ResourceManager.GetString("SafetyInspectionFound", resourceCulture);
            }
        }
        
        internal static string SafetyInspectionUnableToResume {
            get {
                return ResourceManager.GetString("SafetyInspectionUnableToResume", resourceCulture);
            }
        }
        
        internal static string SafetyInspectorAdded {
            get {
                return ResourceManager.GetString("SafetyInspectorAdded", resourceCulture);
            }
        }
        
        internal static string ScanAlertTitle {
            get {
                return ResourceManager.GetString("ScanAlertTitle", resourceCulture);
            }
        }
        
        internal static string ScanBadgeNoPermission {
            get {
                return ResourceManager.GetString("ScanBadgeNoPermission", resourceCulture);
            }
        }
        
        internal static string ScanBadgeNotFound {
            get {
                return ResourceManager.GetString("ScanBadgeNotFound", resourceCulture);
            }
        }
        
        internal static string ScanCompanionBadgeUnsuccessful {
            get {
                return ResourceManager.GetString("ScanCompanionBadgeUnsuccessful", resourceCulture);
            }
        }
        
        internal static string ScanCompanionDayBadgeAlertTitle {
            get {
                return ResourceManager.GetString("ScanCompanionDayBadgeAlertTitle", resourceCulture);
            }
        }
        
        internal static string ScanDeviceFailedAlert {
            get {
                return ResourceManager.GetString("ScanDeviceFailedAlert", resourceCulture);
            }
        }
        
        internal static string ScanFailed {
            get {
                return ResourceManager.GetString("ScanFailed", resourceCulture);
            }
        }
        
        internal static string ScanLocationAlertTitle {
            get {
                return ResourceManager.GetString("ScanLocationAlertTitle", resourceCulture);
            }
        }
        
        internal static string ScanLocationNoInternet {
            get {
                return ResourceManager.GetString("ScanLocationNoInternet", resourceCulture);
            }
        }
        
        internal static string ScanNoInternet {
            get {
                return ResourceManager.GetString("ScanNoInternet", resourceCulture);
            }
        }
        
        internal static string ScanVvfSuccess {
            get {
                return ResourceManager.GetString("ScanVvfSuccess", resourceCulture);
            }
        }
        
        internal static string ServerError {
            get {
                return ResourceManager.GetString("ServerError", resourceCulture);
            }
        }
        
        internal static string StartSafetyInspectionFail {
            get {
                return ResourceManager.GetString("StartSafetyInspectionFail", resourceCulture);
            }
        }
        
        internal static string TakePhotoAlert {
            get {
                return ResourceManager.GetString("TakePhotoAlert", resourceCulture);
            }
        }
        
        internal static string TakePhotoAlertTitle {
            get {
                return ResourceManager.GetString("TakePhotoAlertTitle", resourceCulture);
            }
        }
        
        internal static string TakePhotoSuccess {
            get {
                return ResourceManager.GetString("TakePhotoSuccess", resourceCulture);
            }
        }
        
        internal static string TechnicalNetworkError {
            get {
                return ResourceManager.GetString("TechnicalNetworkError", resourceCulture);
            }
        }
        
        internal static string TurnOverShiftSuccess {
            get {
                return ResourceManager.GetString("TurnOverShiftSuccess", resourceCulture);
            }
        }
        
        internal static string UnexpectedError {
            get {
                return ResourceManager.GetString("UnexpectedError", resourceCulture);
            }
        }
        
        internal static string UpdateLocationFail {
            get {
                return ResourceManager.GetString("UpdateLocationFail", resourceCulture);
            }
        }
        
        internal static string UpdateLocationSuccess {
            get {
                return ResourceManager.GetString("UpdateLocationSuccess", resourceCulture);
            }
        }
        
        internal static string ViolationReportFail {
            get {
                return ResourceManager.GetString("ViolationReportFail", resourceCulture);
            }
        }
        
        internal static string ViolationReportSuccess {
            get {
                return ResourceManager.GetString("ViolationReportSuccess", resourceCulture);
            }
        }
        
        internal static string WarningGps {
            get {
                return ResourceManager.GetString("WarningGps", resourceCulture);
            }
        }
        
        internal static string WarningTitle {
            get {
                return ResourceManager.GetString("WarningTitle", resourceCulture);
            }
        }
    }
}
