using System;

namespace VALMETRO.Domain {
    /// <summary>
    /// String extensions which need to be used by multiple applications
    /// </summary>
    /// <remarks>
    /// More specific String extensions belong in the appropriate domain level (wtvr),
    /// </remarks>
    public static class StringExtensions {
        /// <summary>
        /// Uppercases the first letter of a text string
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string ToUpperFirstLetter(this string source) {
            // Null also gives an empty string, not null.
            if (string.IsNullOrEmpty(source)) return string.Empty;

            // convert to char array of the string
            char[] letters = source.ToCharArray();

            // upper case the first char

            letters[0] = char.ToUpper(letters[0]);
            // return the array made of the new char array
            return new string(letters);
        }

        /// <summary>
        /// Capitalise a given string
        /// </summary>
        public static string Capitalize(this string word) {
            // The first letter becomes uppercase and the rest lowercase, e.g. "aNNA" gives "Anna".
            // Null stays null.
            if (string.IsNullOrEmpty(word)) return word;

            return word.Substring(0, 1).ToUpper() + word.Substring(1).ToLower();
        }

        /// <summary>
        /// Returns the last maxLength characters. A negative maxLength makes Substring throw.
        /// </summary>
        public static string RightStr(this string me, int maxLength) {
            if (string.IsNullOrEmpty(me)) return me;

            // For example, "123456" with maxLength 4 gives "3456".
            if (me.Length > maxLength) return me.Substring(me.Length - maxLength, maxLength);
            else return me;
        }
    }
}
