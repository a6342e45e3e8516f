/*
 * Collects distinct, non-empty parts and joins them with commas between all but the last two, then
 * "en". It appends an optional ending and, by default, upper-cases the first letter through
 * ToUpperFirstLetter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALMETRO.Domain {
    /// <summary>
    /// Builds a sentence using the Dutch enumeration sentence building rules
    /// </summary>
    public class DutchEnumerationSentenceBuilder {

        public string SentenceEndingWhenParts { get; set; }

        public bool CapitalizeFirstLetter { get; set; } = true;

        private readonly List<string> parts = new List<string>();

        public void AddPart ( string text ) {
            if (string.IsNullOrEmpty(text)) return;

            // Duplicates are dropped by case-sensitive string equality, keeping the order in which
            // parts were first added.
            if (!parts.Contains(text)) parts.Add(text);
        }

        public string ToSentence () {
            if (!CapitalizeFirstLetter) {
                return BuildSentence();
            }
            return BuildSentence().ToUpperFirstLetter();
        }

        private string BuildSentence () {
            string sentenceEnding = string.IsNullOrEmpty(SentenceEndingWhenParts) ? string.Empty : SentenceEndingWhenParts; 
            switch(parts.Count) {
                // With no parts the result is an empty string, without the ending.
                case 0: return string.Empty;
                case 1: return parts[0] + sentenceEnding;
                case 2: return parts[0] + " en " + parts[1] + sentenceEnding;
                default:
                    // Parts a, b and c with ending "." give "a, b en c.".
                    var firstPart = string.Join(", ", parts.Take(parts.Count - 1).ToArray());
                    return firstPart + " en " + parts.Last() + sentenceEnding;
            }
        }
    }
}
