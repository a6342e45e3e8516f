using VALMETRO.App.DataSource;
using VALMETRO.Web.MobileApi.Contracts.Models;
using VALMETRO.Web.MobileApi.Contracts.Models.NavisModel;
using VALMETRO.Web.MobileApi.Contracts.Models.Request;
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

        /// <summary>
        /// Runs as an async void event handler, so an exception thrown after an await is not caught
        /// here and reaches the UI thread's context.
        /// </summary>
        private async void UpdateGps_Click(object sender, System.EventArgs e)
        {
            // Tracked before the location is read, so every tap is counted whatever the outcome.
            Analytics.TrackEvent(AnalyticEvents.UpdateGpsCoordinates);
            var t = await DependencyService.Get<ILocationService>().GetLastLocation();
            // Turned on only after the location lookup, so the indicator covers just the upload.
            BusyIndicator.IsActive = true;
            // Longitude is passed before latitude.
            var result = await ValmetroSource.Instance.UpdateCurrentPosition(t.Longitude, t.Latitude);
            BusyIndicator.IsActive = false;
            if (result)
            {
                await App.Current.MainPage.DisplayAlert(AppResources.NotificationAlertTitle, AppResources.MessageGpsCoordinatesUpdated, AppResources.LabelOk);
            }
            else
            {
                await App.Current.MainPage.DisplayAlert(AppResources.NotificationAlertTitle, AppResources.MessageGpsCoordinatesUpdated, AppResources.LabelOk);
            }
        }
    }
}
