/*
 * Inspection theme with an id, title, date range and its questions. The questions are life saving
 * rules, which can point back to the theme.
 */
using System;
using System.Collections.Generic;

namespace VALMETRO.Web.MobileApi.Models
{
    public class InspectionThemeModel
    {
        public int ThemeId { get; set; }
        public string Title { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public List<LifeSavingRuleModel> ThemeQuestions { get; set; }
    }
}
