/*
 * Coaching talk flag paired with a badge id held as a string; the only constructor takes both
 * values.
 */
namespace VALMETRO.Web.MobileApi.Models
{
    public class CoachingTalkToggleModel
    {
        public CoachingTalkToggleModel(bool hadCoachingTalk, string badgeGuid)
        {
            HadCoachingTalk = hadCoachingTalk;
            BadgeId = badgeGuid;
        }

        public string BadgeId { get; set; }
        public bool HadCoachingTalk { get; set; }
    }
}
