/*
 * Shows a WarningViewModel's title and message as a popup page bound to it. The close button pops
 * the topmost popup.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Views
{
    /// <summary>
    /// A warning over the page, until it is closed.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupWarningView : PopupPage
    {
        public PopupWarningView(WarningViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = viewModel;
        }

        /// <summary>
        /// Gives null once BindingContext holds anything other than a WarningViewModel.
        /// </summary>
        public WarningViewModel ViewModel => BindingContext as WarningViewModel;

        private async void OnCloseButtonClicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync();
        }
    }
}
