namespace VALMETRO.App.ViewModels
{
    using VALMETRO.App.Resources;

    /// <summary>
    /// The user's own badge, checked in at a location or out by the user.
    /// </summary>
    public class SelfServiceCheckInViewModel : BaseViewModel
    {
        private string location;

        public SelfServiceCheckInViewModel(BadgeStatusViewModel badgeStatus)
        {
            this.BadgeStatus = badgeStatus;
            this.location = badgeStatus.Location;
        }

        public BadgeStatusViewModel BadgeStatus { get; }

        public string PageTitle => Buttons.SelfRegister;

        public string Location
        {
            get => this.location;
            set => SetProperty(ref this.location, value);
        }
    }
}
