/*
 * Pairs coaching talks with offense histories; Histories starts as an empty list, CoachingTalks
 * starts null.
 */
using System.Collections.Generic;

namespace VALMETRO.Domain {
    public class BadgeRecidiveHistoryModel {
        public List<RecidiveCoachingTalk> CoachingTalks { get; set; }

        public List<RecidiveHistoryModel> Histories { get; set; } = new List<RecidiveHistoryModel>();

    }
}
