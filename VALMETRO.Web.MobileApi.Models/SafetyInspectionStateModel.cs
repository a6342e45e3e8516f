/*
 * Whether an inspection is finished, with an optional finish date and who finished it.
 */
using System;

namespace VALMETRO.Web.MobileApi.Models
{
    public class SafetyInspectionStateModel
    {
        public bool IsFinished { get; set; }
        public DateTime? FinishedDate { get; set; }
        public string FinishedBy { get; set; }
    }
}
