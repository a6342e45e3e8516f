/*
 * Shows the shift turn-over screen bound to the view model given at construction. Each time the
 * page appears, it awaits the badge-status check inside the view model's busy scope.
 */
namespace VALMETRO.App.Pages
{
    using System;
    using VALMETRO.App.Events;
    using VALMETRO.App.ViewModels;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TurnOverShiftPage : BaseContentPage
    {
        private readonly TurnOverShiftViewModel viewModel;

        /// <summary>
        /// This constructor loads no XAML and assigns no view model.
        /// </summary>
        public TurnOverShiftPage()
        {
        }

        public TurnOverShiftPage(TurnOverShiftViewModel viewModel)
        {
            this.InitializeComponent();

            this.viewModel = viewModel;
            this.BindingContext = this.viewModel;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // OnAppearing reads viewModel, so it depends on the constructor that takes a view
            // model.
            using (this.viewModel.StartBusy())
            {
                await this.viewModel.BadgeStatus.BeepWhenInactiveAsync();
            }
        }
    }
}
