/*
 * Names three badge kinds; declaration order gives them the values 0, 1 and 2.
 */
namespace VALMETRO.Web.MobileApi.Models.Enums
{
    public enum BadgeTypes
    {
        ValmetroBadge, TemporaryBadge, DayBadge
    }
}
