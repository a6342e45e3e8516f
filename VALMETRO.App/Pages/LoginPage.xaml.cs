/*
 * Login page that anyone can open without signing in; it binds to a LoginViewModel except in the
 * designer, and turns on the view model's extended mode after seven quick taps.
 */
using System;
using VALMETRO.App.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages
{
	[XamlCompilation( XamlCompilationOptions.Compile )]
    public partial class LoginPage : BaseContentPage
    {
        private DateTime? lastTap;
        private int tapCount;

		public LoginPage()
		{
            AllowAnonymousAccess = true;
            InitializeComponent();

            //Prevent crash where the Designer cannot use the DI Container.
            if ( DesignMode.IsDesignModeEnabled ) return;

			BindingContext = new LoginViewModel(App);
        }

        public LoginViewModel ViewModel => BindingContext as LoginViewModel;

        private void OnExtendedMode(object sender, EventArgs args)
        {
            var timestamp = DateTime.Now;

            // A gap over one second restarts counting, so taps at 0, 0.5 and 2.0 seconds leave the
            // count at 1.
            if (!lastTap.HasValue || (timestamp - lastTap.Value).TotalMilliseconds > 1_000) {
                tapCount = 1;
                lastTap = timestamp;
                return;
            }

            // The seventh tap, each within a second of the previous one, falls through to enable
            // extended mode.
            if (++tapCount < 7) {
                lastTap = timestamp;
                return;
            }

            // Resetting means the next tap begins a new sequence.
            lastTap = null;
            tapCount = 0;
            ViewModel.IsExtendedMode = true;
        }
    }
}
