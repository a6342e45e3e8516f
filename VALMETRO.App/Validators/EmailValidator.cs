/*
 * Checks email address format against a fixed pattern, with case ignored and the RegexValidator
 * timeout applied. A null address passes.
 */
namespace VALMETRO.App.Validators
{
    using System;
    internal class EmailValidator : RegexValidator
    {
        private const String EmailRegex = "^(?(\")(\".+?(?<!\\\\)\"@)|(([0-9a-z]((\\.(?!\\.))|[-!#\\$%&'\\*\\+/=\\?\\^`\\{\\}\\|~\\w])*)(?<=[0-9a-z])@))(?(\\[)(\\[(\\d{1,3}\\.){3}\\d{1,3}\\])|(([0-9a-z][-\\w]*[0-9a-z]*\\.)+[a-z0-9][\\-a-z0-9]{0,22}[a-z0-9]))$";

        public EmailValidator() : base(EmailRegex)
        {
        }
    }
}
