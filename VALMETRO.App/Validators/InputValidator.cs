/*
 * Contract for checking whether a string input is valid.
 */
namespace VALMETRO.App.Validators
{
    internal interface InputValidator
    {
        bool IsValid(string value);
    }
}
