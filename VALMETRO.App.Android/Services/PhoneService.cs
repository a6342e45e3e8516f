/*
 * Opens the device's phone dialer on the number's value, through Xamarin.Essentials' PhoneDialer.
 */
using VALMETRO.App.Services;
using VALMETRO.Domain;
using Xamarin.Essentials;

namespace VALMETRO.App.Android.Services
{
    public class PhoneService : IPhoneService
    {
        public void Dial(PhoneNumber phoneNumber)
        {
            PhoneDialer.Open(phoneNumber.Value);
        }
    }
}
