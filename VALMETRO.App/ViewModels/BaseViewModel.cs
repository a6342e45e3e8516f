using System;
using System.Linq;
using System.Threading.Tasks;
using VALMETRO.App.Services;
using VALMETRO.App.Sessions;
using Xamarin.Forms;

namespace VALMETRO.App.ViewModels
{
    /// <summary>
    /// Base of the view models: busy state, and the app's services and navigation.
    /// </summary>
    public abstract class BaseViewModel : Bindable
    {
        private bool isBusy;
        private string isBusyLabel;

        public bool IsBusy
        {
            get => this.isBusy;
            set => SetProperty(ref this.isBusy, value);
        }

        public string IsBusyLabel
        {
            get => this.isBusyLabel;
            set => SetProperty(ref this.isBusyLabel, value);
        }

        /// <summary>
        /// The navigation of the page the app shows.
        /// </summary>
        public INavigation Navigation => Application.Current?.MainPage?.Navigation;

        /// <summary>
        /// The page on top of the stack shows the dialogs.
        /// </summary>
        protected IDialogService DialogService =>
            this.Navigation?.NavigationStack.LastOrDefault() as IDialogService ?? DependencyService.Get<IDialogService>();

        protected ILoggingService LoggingService => DependencyService.Get<ILoggingService>();

        /// <summary>
        /// Busy until the returned scope is disposed; the label shows on the busy overlay.
        /// </summary>
        public IDisposable StartBusy(string label = null)
        {
            this.IsBusyLabel = label;
            this.IsBusy = true;

            return new BusyExtensions.BusyScope(() =>
            {
                this.IsBusy = false;
                this.IsBusyLabel = null;
            });
        }

        protected IAppContext GetAppContext() => Application.Current as IAppContext;

        protected ApiService GetApiService() => this.GetAppContext().ApiService;

        protected IPhoneService GetPhoneService() => DependencyService.Get<IPhoneService>();

        /// <summary>
        /// A command that does nothing while the view model is busy, and is busy while it runs.
        /// </summary>
        protected Command CreateIfNotBusyAsyncCommand(Func<Task> execute)
        {
            return new Command(async () =>
            {
                if (this.IsBusy)
                {
                    return;
                }

                using (this.StartBusy())
                {
                    await execute();
                }
            });
        }
    }
}
