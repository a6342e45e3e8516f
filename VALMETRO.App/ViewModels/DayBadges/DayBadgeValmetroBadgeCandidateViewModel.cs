/*
 * Collects a badge number and a name-check string for a candidate and decides whether they can be
 * checked. Text typed into BadgeNumberStr is parsed into BadgeNumber, and each input setter also
 * raises CanCheck so a bound check button follows the inputs. Validate then reports only the first
 * failing rule through ModelError, which also drives HasModelError.
 */
using VALMETRO.App.Resources;
using VALMETRO.Domain.Data;
using VALMETRO.Web.MobileApi.Models.Orders;

namespace VALMETRO.App.ViewModels.DayBadges
{
    public abstract class DayBadgeValmetroBadgeCandidateViewModel<TModel>
        : BaseViewModel where TModel : DayBadgeValmetroBadgeCandidateModel
    {
        private TModel? candidate;
        private string? badgeNameCheck;
        private int? badgeNumber;
        private string? badgeNumberStr;
        private string? modelError;

        /// <summary>
        /// Exposes the required name-check length from ValmetroBadgeNameCheck so a view can bind to
        /// it.
        /// </summary>
        public int BadgeNameCheckLength => ValmetroBadgeNameCheck.NameCheckLength;

        public TModel? Candidate
        {
            get => candidate;
            set
            {
                // BadgeName reads from the candidate, so replacing the candidate must also notify
                // it.
                SetProperty(ref candidate, value);
                OnPropertyChanged(nameof(BadgeName));
                OnPropertyChanged(nameof(CanCheck));
            }
        }

        public int? BadgeNumber
        {
            get => badgeNumber;
            set
            {
                SetProperty(ref badgeNumber, value);
                OnPropertyChanged(nameof(CanCheck));
            }
        }

        public string? BadgeNumberStr
        {
            get => badgeNumberStr;
            set
            {
                SetProperty(ref badgeNumberStr, value);
                // Text that doesn't parse, such as "12a" or an empty string, sets BadgeNumber to
                // null; assigning through the property raises CanCheck as well.
                BadgeNumber = int.TryParse(value, out int number) ? number : (int?)null;
            }
        }

        public string? BadgeNameCheck
        {
            get => badgeNameCheck;
            set
            {
                SetProperty(ref badgeNameCheck, value);
                OnPropertyChanged(nameof(CanCheck));
            }
        }

        public string? BadgeName => Candidate?.BadgeName;

        public string? ModelError
        {
            get => modelError;
            set
            {
                SetProperty(ref modelError, value);
                OnPropertyChanged(nameof(HasModelError));
            }
        }

        public bool HasModelError => ModelError != null;

        /// <summary>
        /// A number of zero or below keeps checking disabled: "-5" parses to a value but fails the
        /// greater-than-zero test.
        /// </summary>
        public bool CanCheck => ValmetroBadgeNameCheck.HasRequiredLength(BadgeNameCheck)
                                && BadgeNumber.HasValue && BadgeNumber.Value > 0;

        /// <summary>
        /// Clears any earlier error first, then stops at the first failure, so a missing number is
        /// reported before a short name check. Unlike CanCheck, a number of zero or below passes
        /// here.
        /// </summary>
        public bool Validate()
        {
            ModelError = null;

            if (BadgeNumber is null)
            {
                ModelError = ErrorMessages.InvalidBadgeNumber;
                return false;
            }

            if (ValmetroBadgeNameCheck.HasRequiredLength(BadgeNameCheck) == false)
            {
                ModelError = ErrorMessages.InvalidBadgeNameCheckField;
                return false;
            }

            return true;
        }
    }
}
