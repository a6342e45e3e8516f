/*
 * Bindable detail line under a rule row, holding the gravity and scan date of one scan record
 * filled by the popup's grouping.
 */
using System;

namespace VALMETRO.App.ViewModels.SafetyInspection
{
    public class RowDetailsViewModel : BaseViewModel
    {
        private string gravity;
        public string Gravity
        {
            get => gravity;
            set => SetProperty(ref gravity, value);
        }

        private DateTime scanDate;
        public DateTime ScanDate
        {
            get => scanDate;
            set => SetProperty(ref scanDate, value);
        }
    }
}
