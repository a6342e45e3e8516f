/*
 * Reports a single flag saying whether a badge holder is checked in.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    public class BadgeHolderCheckedInModel
    {
        public bool CheckedIn { get; set; }
    }
}
