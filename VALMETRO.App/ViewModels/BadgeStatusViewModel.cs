using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using VALMETRO.Web.MobileApi.Models;
using Xamarin.Forms;

namespace VALMETRO.App.ViewModels
{
    /// <summary>
    /// A badge as the app shows it: its holder, its state, its certificates and the holder's rest.
    /// </summary>
    public class BadgeStatusViewModel : BaseViewModel
    {
        private bool hadEnoughRest = true;
        private string location;

        public BadgeStatusViewModel(BadgeModel badge)
        {
            this.Badge = badge;
            this.location = (Application.Current as App)?.Session.Location;
        }

        public BadgeModel Badge { get; }

        public Guid BadgeId => this.Badge.BadgeId;

        public string UserName => this.Badge.BadgeHolder?.GetFullName();

        public string CompanionName => this.Badge.CompanionName;

        public bool IsDayBadge => this.Badge.IsDayBadge;

        public bool IsActive => this.Badge.IsActive();

        /// <summary>
        /// Only the rest of someone who may work, an active badge's holder, is checked.
        /// </summary>
        public bool CanSeeRestRegulation => this.IsActive;

        public bool HadEnoughRest
        {
            get => this.hadEnoughRest;
            set
            {
                if (SetProperty(ref this.hadEnoughRest, value))
                {
                    OnPropertyChanged(nameof(this.RestPeriod));
                }
            }
        }

        public string RestPeriod => this.HadEnoughRest ? Labels.EnoughRest : Labels.NotEnoughRest;

        public string CheckInState => this.Badge.PendingCheckIn == null
            ? Labels.NotCheckedIn
            : string.Format(Labels.CheckedInAt, this.Badge.PendingCheckIn.Location, this.Badge.PendingCheckIn.DateCheckedIn);

        /// <summary>
        /// Who checks the holder out, while checked in.
        /// </summary>
        public string CheckOutResponsible => this.Badge.PendingCheckIn == null
            ? null
            : string.Format(Labels.CheckOutResponsible, this.Badge.PendingCheckIn.CheckOutResponsibleName);

        /// <summary>
        /// The holder checks in when not checked in, at a location chosen then, and out when checked in.
        /// </summary>
        public bool CanSelfCheckIn => !this.Badge.IsCheckedIn;

        public bool CanSelfCheckOut => this.Badge.IsCheckedIn;

        public bool ShowLocationControl => this.CanSelfCheckIn;

        public List<CertificateModel> Certificates =>
            this.Badge.BadgeHolder?.RailAlertCertificates?.SelectMany(g => g.Certificates ?? new List<CertificateModel>()).ToList() ?? new List<CertificateModel>();

        /// <summary>
        /// The location to check in at; it starts at the one chosen last.
        /// </summary>
        public string Location
        {
            get => this.location;
            set => SetProperty(ref this.location, value);
        }

        /// <summary>
        /// The scanner beeps for a badge that is not active.
        /// </summary>
        public Task BeepWhenInactiveAsync() =>
            this.IsActive ? Task.CompletedTask : DependencyService.Get<IAudioService>()?.BadgeErrorSoundAsync() ?? Task.CompletedTask;
    }
}
