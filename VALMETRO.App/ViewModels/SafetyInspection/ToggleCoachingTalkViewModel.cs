/*
 * Carries a badge identifier and whether a coaching talk took place; the parameterless constructor
 * leaves them null and false for setting later, and neither property raises change notifications.
 */
namespace VALMETRO.App.ViewModels.SafetyInspection
{
    public class ToggleCoachingTalkViewModel : BaseViewModel
    {
        public ToggleCoachingTalkViewModel()
        {
        }

        public ToggleCoachingTalkViewModel(bool hadCoachingTalk, string badgeGuid)
        {
            HadCoachingTalk = hadCoachingTalk;
            BadgeGuid = badgeGuid;
        }

        public string BadgeGuid { get; set; }

        public bool HadCoachingTalk { get; set; }
    }
}
