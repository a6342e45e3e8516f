/*
 * Shows a badge holder's profile as tabs for the badge, its certificates and its check-in history,
 * all fed from one BadgeStatusViewModel. Setting ViewModel rebinds the page, builds a view model
 * for each tab from that status and hides the certificates tab for day badges. When the page
 * appears it stays busy while it either shows one certificate warning popup or calls
 * BeepWhenInactiveAsync.
 */
using System.ComponentModel;
using System.Linq;
using VALMETRO.App.Controls;
using VALMETRO.App.Resources;
using VALMETRO.App.ViewModels;
using VALMETRO.App.Views;
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages
{
  [XamlCompilation (XamlCompilationOptions.Compile)]
  public partial class ProfilePage : DefaultTabbedPage
  {
    private BadgeStatusViewModel viewModel;

    [DesignOnly (true)]
    public ProfilePage()
    {
      InitializeComponent ();
    }

    public ProfilePage (BadgeStatusViewModel viewModel)
    {
      InitializeComponent ();
      this.ViewModel = viewModel;
    }

    public BadgeStatusViewModel ViewModel
    {
      get => this.viewModel;
      // The value must not be null, because IsDayBadge is read from it.
      set
      {
        this.viewModel = value;
        this.BindingContext = value;

        this.TabBadge.ViewModel = value;
        this.TabCertificates.ViewModel = CertificatesViewModel.Create (value);
        this.TabCertificates.IsVisible = !value.IsDayBadge;
        this.TabCheckInHistory.ViewModel = CheckInHistoryViewModel.Create (value);

        // Runs last, after the certificates tab's visibility has been set from the badge type.
        this.RemoveHiddenTabs ();
      }
    }

    /// <summary>
    /// True when any certificate in any RailAlertCertificates group is AlmostExpired. It needs
    /// ViewModel to be set first.
    /// </summary>
    private bool HasAlmostExpiredCertificates =>
      viewModel.Badge.BadgeHolder.RailAlertCertificates.Any (
        c => c.Certificates.Any (r => r.ValidityState == ValidityStates.AlmostExpired));

    private bool HasExpiredCertificates =>
      viewModel.Badge.BadgeHolder.RailAlertCertificates.Any (
        c => c.Certificates.Any (r => r.ValidityState == ValidityStates.ShowingAfterExpiration));

    protected override async void OnAppearing ()
    {
      base.OnAppearing ();

      // The busy scope is disposed once the popup push or the beep finishes, and also if either
      // throws.
      using (this.ViewModel.StartBusy ())
      {
        // Expired certificates are checked first, so at most one popup appears and it takes
        // precedence over almost-expired ones.
        if (this.HasExpiredCertificates)
        {
          var message = new WarningViewModel ()
          {
            Message = Labels.AlmostExpiredCertificateMessage,
            Title = Labels.AlmostExpiredCertificateTitle,
          };
          await PopupNavigation.Instance.PushAsync (new PopupWarningView (message));
        }
        else if (this.HasAlmostExpiredCertificates)
        {
          var message = new WarningViewModel ()
          {
            Message = Labels.ProlongCertificateMessage,
            Title = Labels.ProlongCertificateTitle,
          };
          await PopupNavigation.Instance.PushAsync (new PopupWarningView (message));
        }
        else
        {
          // The beep happens only when there is no certificate warning to show.
          await this.ViewModel.BeepWhenInactiveAsync ();
        }
      }
    }
  }
}
