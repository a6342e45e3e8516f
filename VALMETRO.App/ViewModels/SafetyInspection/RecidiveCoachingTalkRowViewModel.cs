/*
 * Bindable row for one coaching talk, holding its text and scan date; each setter notifies through
 * SetProperty.
 */
using System;

namespace VALMETRO.App.ViewModels.SafetyInspection
{
    public class RecidiveCoachingTalkRowViewModel : BaseViewModel
    {
        private DateTime scanDate;
        public DateTime ScanDate
        {
            get => scanDate;
            set => SetProperty(ref scanDate, value);
        }

        private string coachingTalkText;
        public string CoachingTalkText
        {
            get => coachingTalkText;
            set => SetProperty(ref coachingTalkText, value);
        }
    }
}
