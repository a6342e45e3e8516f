/*
 * Validates phone numbers against the shared pattern in ValidationRegularExpressions.
 */
namespace VALMETRO.App.Validators
{
    using VALMETRO.Domain;

    internal class PhoneNumberValidator : RegexValidator
    {
        public PhoneNumberValidator()
            : base(ValidationRegularExpressions.PhoneNumber)
        {
        }
    }
}
