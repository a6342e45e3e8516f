/*
 * Links a coaching talk text to a scan's id and date.
 */
using System;

namespace VALMETRO.Domain {
    public class RecidiveCoachingTalk {
        public int ScanId { get; set; }
        public DateTime ScanDate { get; set; }
        public string CoachingTalkText { get; set; }
    }
}
