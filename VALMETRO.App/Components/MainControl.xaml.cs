/*
 * Sends the device's GPS position to the API for the session's location when the control is
 * tapped. The handler gets a position from the location service, sends its coordinates while the
 * busy indicator runs, and then shows a success or failure alert.
 */
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using Microsoft.AppCenter.Analytics;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainControl : ContentView
    {
        public MainControl()
        {
            InitializeComponent();
        }

        private async void UpdateGps_Click(object sender, System.EventArgs e)
        {
            Analytics.TrackEvent("UpdateGpsCoordinates");
            var position = await DependencyService.Get<ILocationService>().GetPositionAsync();
            BusyIndicator.IsRunning = true;
            // The position is sent for the current location; without a fix nothing is sent.
            var app = (App)App.Current;
            var result = position.IsSuccess ? await app.ApiService.UpdateScannerLocationAsync(app.Session.Location, position.Location.Latitude, position.Location.Longitude) : null;
            BusyIndicator.IsRunning = false;
            // The failure alert also shows when the result is null, as when no fix was taken, when
            // the response has no content, or when Success is false.
            if (result?.HasContent == true && result.Content.Success)
            {
                await App.Current.MainPage.DisplayAlert(Alerts.LocationAlertTitle, Alerts.CurrentLocationUpdated, Buttons.OK);
            }
            else
            {
                await App.Current.MainPage.DisplayAlert(Alerts.LocationAlertTitle, Alerts.UpdateLocationFail, Buttons.OK);
            }
        }
    }
}
