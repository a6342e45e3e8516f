/*
 * Connects an InspectionScanViewModel to a tabbed page. Setting ViewModel makes the model the
 * binding context and passes it unchanged to the badge tab. The certificates and call tabs get
 * their own models, built from the model's BadgeStatus. The certificates tab's visibility is then
 * set from the badge type before RemoveHiddenTabs is called.
 */
using VALMETRO.App.ViewModels;
using VALMETRO.App.ViewModels.SafetyInspection;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages.SafetyInspection
{
    [XamlCompilation( XamlCompilationOptions.Compile )]
    public partial class EmployeeInspectionPage : Controls.DefaultTabbedPage
    {
        [DesignOnly( true )]  // Dummy constructor required for using local Xaml preview in Xamarin Studio https://developer.xamarin.com/guides/cross-platform/xamarin-studio/previewers/
        public EmployeeInspectionPage()
        {
            InitializeComponent();
        }

        public EmployeeInspectionPage( InspectionScanViewModel viewModel )
        {
            InitializeComponent();
            ViewModel = viewModel;
        }

        InspectionScanViewModel viewModel;

        public InspectionScanViewModel ViewModel
        {
            get { return viewModel; }
            set
            {
                viewModel = value;
                BindingContext = value;

                TabBadge.ViewModel = value;
                // The setter reads value.BadgeStatus, so both value and its BadgeStatus must be
                // non-null.
                TabCertificates.ViewModel = CertificatesViewModel.Create( value.BadgeStatus );
                TabCall.ViewModel = CallViewModel.Create( value.BadgeStatus );

                // This runs before RemoveHiddenTabs, so the certificates tab's IsVisible has
                // already been set from the current badge.
                DatabindingWorkaround();
                RemoveHiddenTabs();
            }
        }

        private void DatabindingWorkaround()
        {
            // Example: a day badge (IsDayBadge true) sets IsVisible to false; any other badge sets
            // it to true.
            TabCertificates.IsVisible = !ViewModel.BadgeStatus.IsDayBadge;
        }
    }
}
