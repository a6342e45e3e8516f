/*
 * Holds one safety inspection model for binding and raises a change notification when it is
 * replaced.
 */
using VALMETRO.Web.MobileApi.Models;

namespace VALMETRO.App.ViewModels.SafetyInspection
{
    public class TimelineViewModel : BaseViewModel
    {
        SafetyInspectionModel inspection;
        public SafetyInspectionModel Inspection
        {
            get => inspection;
            set => SetProperty(ref inspection, value);
        }
    }
}
