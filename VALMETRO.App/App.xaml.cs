/*
 * Builds the shared app. It sets the Dutch culture and restores the session and the action queue
 * from JSON files through the platform storage service. It then creates the API service and picks
 * the first page by login state. The session and queue stay in memory and are written back only
 * when SaveSession or SaveActionQueue is called. Sleep and resume are passed on as events through
 * AppEventBroker.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using VALMETRO.App.Events;
using VALMETRO.App.Models;
using VALMETRO.App.Pages;
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using VALMETRO.App.Sessions;
using VALMETRO.Domain.Configuration;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]

namespace VALMETRO.App
{
    /// <summary>
    /// The app: its resources, the saved session and action queue, and the server it talks to.
    /// </summary>
    public partial class App : Application, IAppContext
    {
        private const string SessionFile = "session.json";
        private const string ActionQueueFile = "actionqueue.json";

        /// <summary>
        /// The queue holds actions of several types, so each one is saved with its type name.
        /// </summary>
        private static readonly JsonSerializerSettings QueueSettings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };

        private readonly IStorageService storage;

        public App()
        {
            InitializeComponent();
            AppCultures.SetDutchCulture();

            this.storage = DependencyService.Get<IStorageService>();
            // A missing or empty file makes Load return null, so a first run starts with a new,
            // empty session and queue.
            this.Session = this.Load<Session>(SessionFile, null) ?? new Session();
            this.ActionQueue = this.Load<ActionQueue>(ActionQueueFile, QueueSettings) ?? new ActionQueue();
            // The queue is saved right after Prune, so the stored file matches what is in memory.
            this.ActionQueue.Prune();
            this.SaveActionQueue();
            // Falls back to the shared factory when no platform factory is registered.
            this.ApiService = new ApiService(this, DependencyService.Get<HttpClientFactoryService>() ?? new HttpClientFactoryService());
            // A saved, logged-in session skips the login page.
            this.MainPage = new NavigationPage(this.Session.IsLoggedIn ? new HomePage() : (Page)new LoginPage());
        }

        public ApiService ApiService { get; }

        public Session Session { get; set; }

        public ServerEnvironment Server => this.Session.Server;

        public ActionQueue ActionQueue { get; }

        public CameraService CameraService { get; } = new CameraService();

        public Task ShowError(string title, string message)
        {
            return this.MainPage.DisplayAlert(title, message, Alerts.Ok);
        }

        public void SaveSession()
        {
            // Without a storage service nothing is written, and Load then returns null on the next
            // start.
            this.storage?.WriteFile(SessionFile, JsonConvert.SerializeObject(this.Session));
        }

        public void SaveActionQueue()
        {
            this.storage?.WriteFile(ActionQueueFile, JsonConvert.SerializeObject(this.ActionQueue, QueueSettings));
        }

        protected override void OnSleep()
        {
            AppEventBroker.Send(new AppSleepingEvent());
        }

        protected override void OnResume()
        {
            AppEventBroker.Send(new AppResumedEvent());
        }

        private T Load<T>(string name, JsonSerializerSettings settings)
            where T : class
        {
            var text = this.storage?.ReadFile(name);

            return string.IsNullOrEmpty(text) ? null : JsonConvert.DeserializeObject<T>(text, settings);
        }
    }
}
