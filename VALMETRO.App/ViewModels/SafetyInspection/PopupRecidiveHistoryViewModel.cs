/*
 * Builds the content of a recidive history popup from one history model: scan records grouped into
 * one row per life-saving rule, and a flat list of coaching talks. Both collections are filled
 * once in the constructor. The Show flags are computed from the collections on every read and
 * raise no notifications of their own, so the view decides which table or message to show from
 * what the collections hold.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VALMETRO.Domain;

namespace VALMETRO.App.ViewModels.SafetyInspection
{
    public class PopupRecidiveHistoryViewModel : BaseViewModel
    {
        public PopupRecidiveHistoryViewModel(BadgeRecidiveHistoryModel recidiveHistoryModel)
        {
            var historyRows = MapHistoryRows(recidiveHistoryModel);
            var coachingTalkRows = MapCoachingTalkRows(recidiveHistoryModel);

            RecidiveHistory = new ObservableCollection<RecidiveHistoryRowViewModel>(historyRows);

            // Collection for the coaching talk table
            CoachingTalkHistory = new ObservableCollection<RecidiveCoachingTalkRowViewModel>(coachingTalkRows);

            Title = "Recidive dossier";
        }

        private string title;
        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        // Recidive (history) table visibility
        public bool ShowRecidiveTable => RecidiveHistory.Any();

        // Coaching talk table visibility
        public bool ShowCoachingTalkTable => CoachingTalkHistory.Any();

        // Combined content visibility — show the content block when either has rows
        public bool ShowContent => ShowRecidiveTable || ShowCoachingTalkTable;

        /// <summary>
        /// True only when both tables are empty, so the missing-records message and the content
        /// block are never shown together.
        /// </summary>
        public bool ShowRecidiveMissingMessage => !ShowContent;

        private ObservableCollection<RecidiveHistoryRowViewModel> recidiveHistory;
        public ObservableCollection<RecidiveHistoryRowViewModel> RecidiveHistory
        {
            get => recidiveHistory;
            set => SetProperty(ref recidiveHistory, value);
        }

        // Observable collection for coaching talks
        private ObservableCollection<RecidiveCoachingTalkRowViewModel> coachingTalkHistory;
        public ObservableCollection<RecidiveCoachingTalkRowViewModel> CoachingTalkHistory
        {
            get => coachingTalkHistory;
            set => SetProperty(ref coachingTalkHistory, value);
        }

        private static List<RecidiveHistoryRowViewModel> MapHistoryRows(BadgeRecidiveHistoryModel recidiveHistoryModel)
        {
            // Records sharing both rule title and rule number form one row; three scans of the
            // same rule give one row with three details, each keeping its gravity and scan date.
            // Rows follow the order in which each rule first appears, and details keep the source
            // order.
            return recidiveHistoryModel.Histories
                .GroupBy(r => new { r.LifeSavingRuleTitle, r.LifeSavingRuleNumber })
                .Select(rGrp => new RecidiveHistoryRowViewModel
                {
                    LifeSavingRuleTitle = rGrp.Key.LifeSavingRuleTitle,
                    LifeSavingRuleNumber = rGrp.Key.LifeSavingRuleNumber,
                    Details = new ObservableCollection<RowDetailsViewModel>(
                        rGrp.Select(g => new RowDetailsViewModel
                        {
                            Gravity = g.Gravity,
                            ScanDate = g.DateOfScan
                        }).ToList()
                    )
                }).ToList();
        }

        // Map coaching talk rows
        private static List<RecidiveCoachingTalkRowViewModel> MapCoachingTalkRows(BadgeRecidiveHistoryModel recidiveHistoryModel)
        {
            // One row per coaching talk in source order, with no grouping, unlike the history
            // table.
            return recidiveHistoryModel.CoachingTalks
                .Select(c => new RecidiveCoachingTalkRowViewModel
                {
                    CoachingTalkText = c.CoachingTalkText,
                    ScanDate = c.ScanDate
                }).ToList();
        }
    }
}
