/*
 * Validates text against one regular expression, built once per instance, with case ignored and a
 * 250 ms match timeout.
 */
namespace VALMETRO.App.Validators
{
    using System;
    using System.Text.RegularExpressions;
    internal class RegexValidator : InputValidator
    {
        private readonly Regex regex;

        public RegexValidator(String expression)
        {
            this.regex = new Regex(
                expression,
                RegexOptions.IgnoreCase,
                TimeSpan.FromMilliseconds(250));
        }

        /// <summary>
        /// Null counts as valid. An empty string passes only if the pattern matches it. A match
        /// that runs past the timeout counts as invalid instead of throwing.
        /// </summary>
        public virtual bool IsValid(string value)
        {
            if (value == null)
            {
                return true;
            }

            try
            {
                return this.regex.IsMatch(value);
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }
    }
}
