/*
 * Shows self-service check-in as tabs, using the same pattern as the profile page. Setting
 * ViewModel sets the page title and gives the check-in tab the view model. It builds the
 * certificates and history tabs from its BadgeStatus, hides certificates for day badges, and then
 * removes the hidden tabs.
 */
using System.ComponentModel;
using VALMETRO.App.Controls;
using VALMETRO.App.Resources;
using VALMETRO.App.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages
{
  [XamlCompilation (XamlCompilationOptions.Compile)]
  public partial class SelfServiceCheckInPage : DefaultTabbedPage
  {
    private SelfServiceCheckInViewModel viewModel;

    [DesignOnly (true)]
    public SelfServiceCheckInPage()
    {
      InitializeComponent ();
    }

    public SelfServiceCheckInPage (SelfServiceCheckInViewModel viewModel)
    {
      InitializeComponent ();
      this.ViewModel = viewModel;
    }

    public SelfServiceCheckInViewModel ViewModel
    {
      get => this.viewModel;
      set
      {
        this.viewModel = value;
        this.BindingContext = value;

        this.Title = value.PageTitle;
        this.TabSelfServiceCheckIn.ViewModel = value;
        this.TabCertificates.ViewModel = CertificatesViewModel.Create (value.BadgeStatus);
        // Both value and value.BadgeStatus must be non-null here, since both are dereferenced.
        this.TabCertificates.IsVisible = !value.BadgeStatus.IsDayBadge;
        this.TabCheckInHistory.ViewModel = CheckInHistoryViewModel.Create (value.BadgeStatus);

        this.RemoveHiddenTabs ();
      }
    }
  }
}
