/*
 * Accepts a value only when it is not null, empty or whitespace.
 */
namespace VALMETRO.App.Validators
{
    using System;

    internal class RequiredValidator : InputValidator
    {
        public bool IsValid(string value)
        {
            return !String.IsNullOrWhiteSpace(value);
        }
    }
}
