/*
 * A plain pair of a life safety rule's text and its number, both strings.
 */
namespace VALMETRO.App.Models
{
    public class SafetyRule
    {
        public string LifeSafetyRule { get; set; }

        public string RuleNum { get; set; }
    }
}
