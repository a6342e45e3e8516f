using System;
using VALMETRO.App.Resources;
using VALMETRO.App.ViewModels.SafetyInspection;
using VALMETRO.Web.MobileApi.Models;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages.SafetyInspection
{
    /// <summary>
    /// The safety officer (VVF) of an inspection, picked from its scanned employees; a badge not
    /// yet scanned is scanned into the list first.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AssignVvfPage : BaseContentPage
    {
        private readonly AssignVvfPageViewModel viewModel;

        public AssignVvfPage(SafetyInspectionModel inspection)
        {
            InitializeComponent();
            BindingContext = viewModel = new AssignVvfPageViewModel(inspection);
        }

        protected override async void OnAppearingActive()
        {
            base.OnAppearingActive();
            await viewModel.LoadAsync();
        }

        private async void OnAssignButtonClicked(object sender, EventArgs e)
        {
            await InvokeWhenIdleAsync(() => viewModel.MakeCurrentSecurityOfficerAsync(), AssignButton);
        }

        /// <summary>
        /// No scan is recorded without the device's position.
        /// </summary>
        private async void OnScanButtonClicked(object sender, EventArgs e)
        {
            await InvokeWhenIdleAsync(async () =>
            {
                var position = await GetLocationService().GetPositionAsync();
                if (!position.IsSuccess)
                {
                    await position.DisplayFailureAsync();
                    return;
                }

                var result = await Scan(Labels.ScanProfileInstructions);
                if (result != null)
                {
                    await viewModel.ScanSecurityOfficerAsync(result.Text, position.Location);
                }
            }, ScanButton);
        }
    }
}
