/*
 * Device request recording whether a coaching talk took place for a badge, with its text. The
 * parameterless constructor allows deserialization, and the other constructor sets all three
 * values.
 */
using System;

namespace VALMETRO.Web.MobileApi.Models
{
    public class CoachingTalkModel : BaseModel
    {
        public CoachingTalkModel()
        {
        }

        public CoachingTalkModel(bool hadCoachingTalk, string coachingTalkText, Guid badgeId)
        {
            HadCoachingTalk = hadCoachingTalk;
            CoachingTalkText = coachingTalkText;
            BadgeId = badgeId;
        }

        public bool HadCoachingTalk { get; set; }
        public string CoachingTalkText { get; set; }

        public Guid BadgeId { get; set; }
    }
}
