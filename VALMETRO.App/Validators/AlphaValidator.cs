/*
 * Accepts one or more letters, spaces or dots, with case ignored.
 */
namespace VALMETRO.App.Validators
{
    using System;
    internal class AlphaValidator : RegexValidator
    {
        private const String AlphaRegex = @"^[a-zA-Z .]+$";

        public AlphaValidator()
            : base(AlphaRegex)
        {
        }
    }
}
