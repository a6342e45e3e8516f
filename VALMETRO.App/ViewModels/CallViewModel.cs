/*
 * Builds, from a badge status, the holder's name and phone number and a command that dials that
 * number.
 */
namespace VALMETRO.App.ViewModels
{
    using System.Windows.Input;
    using VALMETRO.Domain;
    using Xamarin.Forms;

    /// <summary>
    /// Phoning a badge's holder; without a valid number there is nothing to dial.
    /// </summary>
    public class CallViewModel : BaseViewModel
    {
        private CallViewModel(string name, string phoneNumber)
        {
            this.Name = name;
            this.PhoneNumber = phoneNumber;
            // The command's can-execute check uses the same validity test as CanCall, so a missing
            // or invalid number disables it.
            this.CallCommand = new Command(() => this.GetPhoneService().Dial(new PhoneNumber(this.PhoneNumber)), () => this.CanCall);
        }

        public string Name { get; }

        public string PhoneNumber { get; }

        public bool CanCall => VALMETRO.Domain.PhoneNumber.IsValid(this.PhoneNumber);

        public ICommand CallCommand { get; }

        public static CallViewModel Create(BadgeStatusViewModel badgeStatus) =>
            new CallViewModel(badgeStatus.UserName, badgeStatus.Badge.BadgeHolder?.PhoneNumber);
    }
}
