/*
 * Wraps one candidate model with display text: a photo URL built from the server's API base, a
 * person line and a Dutch day-badge status line. Outside code builds instances through Create,
 * since the constructor is protected.
 */
using VALMETRO.Web.MobileApi.Models.Orders;

namespace VALMETRO.App.ViewModels.DayBadges
{
    public class DayBadgeCandidateViewModel
    {
        protected DayBadgeCandidateViewModel(DayBadgeCandidateModel model)
        {
            Item = model;
        }

        public DayBadgeCandidateModel Item { get; private set; }
        public string? PhotoUrl { get; private set; } = null!;
        public string Name => Item.FullName;
        public string InfoPerson { get; private set; } = null!;
        public string InfoDayBadge { get; private set; } = null!;
        public bool CanHaveDayBadge => Item.CanHaveDayBadge;

        public static DayBadgeCandidateViewModel Create(DayBadgeCandidateModel model, ServerEnvironment server)
        {
            var result = new DayBadgeCandidateViewModel(model) { Item = model };
            // A missing PhotoId falls back to -1, so a URL is formed in every case, ending in
            // users/photos/-1.
            result.PhotoUrl = server.CreateApiUri($"users/photos/{ model.PhotoId ?? -1 }").AbsoluteUri;

            // Without a birth date the organization name is shown; with one such as 5 March 2001
            // the line holds 05-03-2001 and the place of birth.
            result.InfoPerson = model.DateOfBirth is null 
                ? model.OrganizationName 
                : $"Geboren op {model.DateOfBirth:dd-MM-yyyy} te {model.PlaceOfBirth}";

            // One gets the singular text, more than one the plural with the count; zero or a
            // negative count falls to the no-badge text.
            if (model.NumberOfDayBadges == 1)
            {
                result.InfoDayBadge = $"Heeft 1 dagpas.";
            }
            else if (model.NumberOfDayBadges > 1)
            {
                result.InfoDayBadge = $"Heeft {model.NumberOfDayBadges} dagpassen.";
            }
            else
            {
                result.InfoDayBadge = $"Heeft geen dagpas.";
            }

            // The warning is appended, so it follows whichever count sentence was chosen above.
            if (model.CanHaveDayBadge == false)
            {
                result.InfoDayBadge += $" Dagpasaanvraag is niet mogelijk!";
            }

            return result;
        }
    }
}
