/*
 * Starts the Android app: Forms is set up with this activity, the Android classes behind the
 * shared service interfaces are registered with DependencyService, and only then is the shared App
 * built, because its constructor already fetches the storage and HTTP client factory services.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using VALMETRO.App.Android.Jobs;
using VALMETRO.App.Android.Services;
using VALMETRO.App.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace VALMETRO.App.Android
{
    /// <summary>
    /// The app's start: sets up Forms, registers the head's services and loads the app.
    /// </summary>
    [Activity(Label = "VALMETRO", Theme = "@style/MainTheme", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Forms.Init(this, savedInstanceState);

            // Shared code looks each service up by its interface, so a service left out here comes
            // back as null from DependencyService.Get.
            DependencyService.Register<IAudioService, AudioService>();
            DependencyService.Register<IStorageService, StorageService>();
            DependencyService.Register<ILoggingService, LoggingService>();
            DependencyService.Register<IMediaService, MediaService>();
            DependencyService.Register<IScannerOverlayService, ScannerOverlayService>();
            // The shared HttpClientFactoryService is a class rather than an interface, and it is
            // mapped to its Android subclass.
            DependencyService.Register<VALMETRO.App.Services.HttpClientFactoryService, Services.HttpClientFactoryService>();
            DependencyService.Register<ILocationTrackingSchedulerService, LocationTrackingSchedulerService>();
            DependencyService.Register<ILocationService, LocationService>();
            DependencyService.Register<IPhoneService, PhoneService>();
            DependencyService.Register<IDialogService, DialogService>();

            LoadApplication(new App());
        }
    }
}
