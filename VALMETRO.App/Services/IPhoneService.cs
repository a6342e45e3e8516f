/*
 * Contract for dialing a phone number on the device.
 */
using VALMETRO.Domain;

namespace VALMETRO.App.Services
{
    public interface IPhoneService
    {
        void Dial(PhoneNumber phoneNumber);
    }
}
