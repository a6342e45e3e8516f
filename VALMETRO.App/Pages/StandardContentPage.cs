/*
 * Base page that applies the app background, hides the navigation bar and exposes its alerts
 * through IDialogService. The back and home handlers run through InvokeWhenIdleAsync, call
 * OnPageRemove to clear the binding context and mark the page removed, and then navigate. Once
 * removed, OnAppearing no longer calls OnAppearingActive, so subclasses put their appearance work
 * there. InvokeWhenIdleAsync ignores calls made while the page is busy, so repeated taps during an
 * action are dropped. The service getters resolve through DependencyService on every call.
 */
namespace VALMETRO.App.Pages
{
    using System;
    using System.Threading.Tasks;
    using VALMETRO.App.Services;
    using Xamarin.Forms;

    public class StandardContentPage : ContentPage, IDialogService, INavigationNotification
    {
        public StandardContentPage()
        {
            this.BackgroundColor = AppConstants.AppBackgroundColor;
            NavigationPage.SetHasNavigationBar(this, false);
        }

        /// <summary>
        /// Only OnPageRemove sets this, and nothing in this class clears it again.
        /// </summary>
        public bool IsPageRemoved { get; private set; }

        public virtual void OnPageRemove()
        {
            // Detaching the binding context stops the page's bindings from reaching the view model
            // once the page is being removed.
            this.BindingContext = null;
            this.IsPageRemoved = true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (!this.IsPageRemoved)
            {
                this.OnAppearingActive();
            }
        }

        protected virtual void OnAppearingActive()
        {
        }

        protected virtual async void OnBackButtonTapped(object sender, EventArgs args)
        {
            await this.InvokeWhenIdleAsync(async () =>
            {
                // Marking the page removed before PopAsync means any later OnAppearing on this
                // page skips OnAppearingActive.
                OnPageRemove();
                await this.Navigation.PopAsync();
            });
        }

        protected virtual async void OnHomeButtonTapped(object sender, EventArgs args)
        {
            await this.InvokeWhenIdleAsync(async () =>
            {
                OnPageRemove();
                await this.Navigation.PopToRootAsync();
            });
        }

        protected async Task InvokeWhenIdleAsync(Func<Task> action, Button buttonToDisable = null)
        {
            // While the page is busy, a second call returns at once without running or queuing its
            // action.
            if (this.IsBusy)
            {
                return;
            }

            using (this.StartBusy())
            {
                if (buttonToDisable != null)
                {
                    buttonToDisable.IsEnabled = false;
                }

                // The finally block re-enables the button even when the action throws. The
                // exception still reaches the awaiting handler.
                try
                {
                    await action();
                }
                finally
                {
                    if (buttonToDisable != null)
                    {
                        buttonToDisable.IsEnabled = true;
                    }
                }
            }
        }

        protected bool SetProperty<T>(
           ref T storage,
           T value,
           string propertyName)
        {
            // The static Equals treats two nulls as equal, so an unchanged value raises no
            // notification and returns false.
            if (Equals(storage, value))
            {
                return false;
            }

            storage = value;
            this.OnPropertyChanged(propertyName);

            return true;
        }

        protected ILoggingService GetLoggingService()
        {
            return this.GetService<ILoggingService>();
        }

        protected ILocationService GetLocationService()
        {
            return this.GetService<ILocationService>();
        }

        protected IPhoneService GetPhoneService()
        {
            return this.GetService<IPhoneService>();
        }

        protected IAudioService GetAudioService()
        {
            return this.GetService<IAudioService>();
        }

        private T GetService<T>()
            where T : class
        {
            return DependencyService.Get<T>();
        }

        /// <summary>
        /// These explicit implementations forward to ContentPage's DisplayAlert, so code holding an
        /// IDialogService shows alerts on this page.
        /// </summary>
        Task IDialogService.DisplayAlert(string title, string message, string cancel)
        {
            return base.DisplayAlert(title, message, cancel);
        }

        Task<bool> IDialogService.DisplayAlert(string title, string message, string accept, string cancel)
        {
            return base.DisplayAlert(title, message, accept, cancel);
        }
    }
}
