/*
 * Builds display names for a person from separate name parts, leaving out any part that is null or
 * whitespace so no stray spaces or parentheses appear. FormatFormalName and FormatName both build
 * the surname through FormatLastName, and the formal variant also builds the first part through
 * FormatFirstName.
 */
using System.Runtime.CompilerServices;

namespace VALMETRO.Domain.Data
{
    public static class PersonNameFormatter
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string FormatFormalName(string initials, string firstName, string lastNamePrefix, string lastName)
        {
            var firstPart = FormatFirstName(initials, firstName);
            var lastPart = FormatLastName(lastNamePrefix, lastName);

            // Example: ("J.", "Jan", "van", "Dijk") gives "Jan (J.)" and "van Dijk", joined as
            // "Jan (J.) van Dijk"; with no first name and no initials only the surname part is
            // returned.
            if (string.IsNullOrWhiteSpace(firstPart)) return lastPart;
            if (string.IsNullOrWhiteSpace(lastPart)) return firstPart;

            return $"{firstPart} {lastPart}";
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string FormatName(string firstName, string lastNamePrefix, string lastName)
        {
            var lastPart = FormatLastName(lastNamePrefix, lastName);

            if (string.IsNullOrWhiteSpace(firstName)) return lastPart;
            if (string.IsNullOrWhiteSpace(lastPart)) return firstName;

            return $"{firstName} {lastPart}";
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string FormatLastName(string lastNamePrefix, string lastName)
        {
            // A missing prefix falls back to the bare surname, with null turned into an empty
            // string; a missing surname leaves the prefix alone.
            if (string.IsNullOrWhiteSpace(lastNamePrefix))
                return lastName ?? string.Empty;

            if (string.IsNullOrWhiteSpace(lastName))
                return lastNamePrefix;

            return $"{lastNamePrefix} {lastName}";
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string FormatFirstName(string initials, string firstName)
        {
            if (string.IsNullOrWhiteSpace(initials))
                return firstName ?? string.Empty;

            if (string.IsNullOrWhiteSpace(firstName))
                return initials;

            // Initials follow the first name in parentheses, as in "Jan (J.)"; with initials only,
            // they stand alone.
            return $"{firstName} ({initials})";
        }
    }
}
