/*
 * Lists pending check-outs: the view model passed to the constructor becomes the binding source,
 * and each time the page appears it clears the list selection and reloads data while the view
 * model is marked busy.
 */
using Xamarin.Forms.Xaml;
using VALMETRO.App.ViewModels;
using Xamarin.Forms;
using System;

namespace VALMETRO.App.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PendingCheckOutsPage : BaseContentPage
    {
        readonly PendingCheckOutsViewModel viewModel;
        public PendingCheckOutsPage()
        {
            InitializeComponent();
        }



        public PendingCheckOutsPage(PendingCheckOutsViewModel viewModel)
        {
            InitializeComponent();

            // In the designer nothing is bound, so only the XAML renders.
            if (DesignMode.IsDesignModeEnabled)
                return;

            this.viewModel = viewModel;
            BindingContext = viewModel;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Clears any leftover highlight so the same row can be selected again.
            CheckInsListView.SelectedItem = null;

            await InvokeWhenIdleAsync(async () =>
            {
                // The busy scope is disposed once LoadAsync finishes, even if it throws.
                using (viewModel.StartBusy())
                    await viewModel.LoadAsync();
            });
        }
    }
}
