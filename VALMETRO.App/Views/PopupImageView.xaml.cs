using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using VALMETRO.App.ViewModels;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Views
{
    /// <summary>
    /// A photo, or a video's thumbnail, over the page; a tap closes it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupImageView : PopupPage
    {
        public PopupImageView(MediaViewModel media)
        {
            InitializeComponent();
            BindingContext = media;
        }

        private async void OnTapped(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAsync();
        }
    }
}
