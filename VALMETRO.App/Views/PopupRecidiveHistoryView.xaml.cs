using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using VALMETRO.App.ViewModels.SafetyInspection;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Views
{
    /// <summary>
    /// A badge's earlier rejections per rule and its coaching talks, over the page, until it is
    /// closed.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupRecidiveHistoryView : PopupPage
    {
        public PopupRecidiveHistoryView(PopupRecidiveHistoryViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = viewModel;
        }

        public PopupRecidiveHistoryViewModel ViewModel => BindingContext as PopupRecidiveHistoryViewModel;

        private async void OnCloseButtonClicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync();
        }
    }
}
