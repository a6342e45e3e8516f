/*
 * A selectable life saving rule, optionally linked to an inspection theme by both id and
 * reference.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    public class LifeSavingRuleModel
    {
        public string Number { get; set; }
        public string Title { get; set; }
        public bool Selected { get; set; }

        public int? ThemeId { get; set; }
        public InspectionThemeModel Theme { get; set; }
    }
}
