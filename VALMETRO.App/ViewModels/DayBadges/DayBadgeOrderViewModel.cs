/*
 * Backs the day-badge order form. Most properties read and write straight through to the
 * DayBadgeOrderModel passed in and raise change notification only when the value really changes.
 * UI-only state, such as lock flags, badge numbers, name checks and the separate activation date
 * and time, lives in private fields. SetDayBadgePerson copies a chosen candidate into the model
 * and locks the fields that candidate fills, and ClearDayBadgePerson undoes that. The activation
 * moment is never set directly. Changing its date or time part rebuilds model.DateOfActivation and
 * re-derives the weekend flags.
 */
using System;
using VALMETRO.App.Validators;
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;
using VALMETRO.Web.MobileApi.Models.Orders;

namespace VALMETRO.App.ViewModels.DayBadges
{
    public class DayBadgeOrderViewModel : BaseViewModel
    {
        private readonly DayBadgeOrderModel model;
        /// <summary>
        /// Lock flags and HasMatchedCandidates exist only in the view model. The person-selection
        /// methods set them together.
        /// </summary>
        private bool hasMatchedCandidates;
        private bool isEmailAddressReadonly;
        private bool isPlaceOfBirthReadonly;
        private bool isDateOfBirthReadonly;
        private bool isDateOfActivationWeekend;

        /// <summary>
        /// Badge numbers and name checks are not stored in the order model; they feed only the
        /// display strings and bindings.
        /// </summary>
        private int? companionBadgeNumber;
        private int? vvfBadgeNumber;
        private string companionNameCheck;
        private string vvfNameCheck;

        /// <summary>
        /// The activation date and time are edited separately. RecalculateDateOfActivation merges
        /// them into model.DateOfActivation.
        /// </summary>
        private DateTime? datePartOfActivation;
        private TimeSpan timePartOfActivation;

        /// <summary>
        /// The model is kept by reference, so every setter below writes into the caller's order
        /// object.
        /// </summary>
        public DayBadgeOrderViewModel(DayBadgeOrderModel model, DateTime now)
        {
            this.model = model;

            Today = now;
            // The bounds are fixed at construction. Birth dates run from 1 January 1900 to now.
            // Activation runs from now to whatever DayBadgePeriod.GetExpirationDate returns at
            // that moment.
            MinimumBirthDate = new DateTime(1900, 1, 1);
            MaximumBirthDate = now;
            MinimumActivationDate = now;
            MaximumActivationDate = DayBadgePeriod.GetExpirationDate();
        }

        public DateTime Today { get; }

        public DateTime MinimumBirthDate { get; }

        public DateTime MaximumBirthDate { get; }

        public DateTime MinimumActivationDate { get; }

        public DateTime MaximumActivationDate { get; }

        /// <summary>
        /// True once either a day-badge holder or a user is selected. Both ID setters raise this
        /// name so bindings re-read it.
        /// </summary>
        public bool IsExistingPerson
        {
            get
            {
                return this.SelectedDayBadgeHolderId.HasValue
                    || this.SelectedUserId.HasValue;
            }
        }

        /// <summary>
        /// A plain auto-property with no change notification. Both person-selection methods set it
        /// to true.
        /// </summary>
        public bool ClearValidation { get; set; }

        public bool HasMatchedCandidates
        {
            get { return hasMatchedCandidates; }
            set { SetProperty(ref hasMatchedCandidates, value); }
        }

        public string FirstName
        {
            get { return model.FirstName; }
            set
            {
                // Model-backed setters like this compare first, so assigning the same value raises
                // no notification.
                if (model.FirstName != value)
                {
                    model.FirstName = value;
                    OnPropertyChanged();
                }
            }
        }

        public string Initials
        {
            get { return model.Initials; }
            set
            {
                if (model.Initials != value)
                {
                    model.Initials = value;
                    OnPropertyChanged();
                }
            }
        }

        public string LastNamePrefix
        {
            get { return model.LastNamePrefix; }
            set
            {
                if (model.LastNamePrefix != value)
                {
                    model.LastNamePrefix = value;
                    OnPropertyChanged();
                }
            }
        }

        public string LastName
        {
            get { return model.LastName; }
            set
            {
                if (model.LastName != value)
                {
                    model.LastName = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool IsDateOfBirthReadOnly
        {
            get { return isDateOfBirthReadonly; }
            set { SetProperty(ref isDateOfBirthReadonly, value); }
        }

        public DateTime? DateOfBirth
        {
            get { return model.DateOfBirth; }
            set
            {
                if (model.DateOfBirth != value)
                {
                    model.DateOfBirth = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// There is no setter. The value comes from the date and time parts, and no notification is
        /// raised for it when they change.
        /// </summary>
        public DateTime? DateOfActivation
        {
            get { return model.DateOfActivation; }
        }

        /// <summary>
        /// Written by RecalculateDateOfActivation from the DayBadgePeriod of the combined
        /// activation moment.
        /// </summary>
        public bool IsDateOfActivationWeekend
        {
            get { return isDateOfActivationWeekend; }
            set
            {
                if (isDateOfActivationWeekend != value)
                {
                    isDateOfActivationWeekend = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Setting either part rebuilds the activation moment before this property's own
        /// notification. Listeners therefore see the weekend flags already updated.
        /// </summary>
        public DateTime? DatePartOfActivation
        {
            get { return datePartOfActivation; }
            set
            {
                if (datePartOfActivation != value)
                {
                    datePartOfActivation = value;
                    RecalculateDateOfActivation();
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Only hours and minutes are used when combining. The default is zero, so a date with no
        /// time chosen activates at 00:00.
        /// </summary>
        public TimeSpan TimePartOfActivation
        {
            get { return timePartOfActivation; }
            set
            {
                if (timePartOfActivation != value)
                {
                    timePartOfActivation = value;
                    RecalculateDateOfActivation();
                    OnPropertyChanged();
                }
            }
        }

        public bool IsEmailAddressReadOnly
        {
            get { return isEmailAddressReadonly; }
            set { SetProperty(ref isEmailAddressReadonly, value); }
        }

        public string EmailAddress
        {
            get { return model.Email; }
            set
            {
                if (model.Email != value)
                {
                    model.Email = value;
                    OnPropertyChanged();
                    // Also raises IsEmailAddressReadOnly so bindings re-read the lock state along
                    // with the address.
                    OnPropertyChanged(nameof(IsEmailAddressReadOnly));
                }
            }
        }

        /// <summary>
        /// RecalculateDateOfActivation forces this back to false when the activation moment is not
        /// in a weekend period.
        /// </summary>
        public bool IsWeekend
        {
            get { return model.IsWeekend; }
            set
            {
                if (model.IsWeekend != value)
                {
                    model.IsWeekend = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool IsRestitutionCandidate
        {
            get { return model.IsRestitutionCandidate; }
            set
            {
                if (model.IsRestitutionCandidate != value)
                {
                    model.IsRestitutionCandidate = value;
                    OnPropertyChanged();
                }
            }
        }

        public string Location
        {
            get { return model.Location; }
            set
            {
                if (model.Location != value)
                {
                    model.Location = value;
                    OnPropertyChanged();
                }
            }
        }

        public string ProjectReference
        {
            get { return model.ProjectReference; }
            set
            {
                if (model.ProjectReference != value)
                {
                    model.ProjectReference = value;
                    OnPropertyChanged();
                }
            }
        }

        public string OrganizationName
        {
            get { return model.OrganizationName; }
            set
            {
                if (model.OrganizationName != value)
                {
                    model.OrganizationName = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Badge ID of the companion.
        /// </summary>
        public Guid? CompanionBadgeId
        {
            get { return model.CompanionBadgeId; }
            set
            {
                if (model.CompanionBadgeId != value)
                {
                    model.CompanionBadgeId = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Unlike the model-backed setters, this always raises CompanionBadgeInformation, even when
        /// the number is unchanged.
        /// </summary>
        public int? CompanionBadgeNumber
        {
            get { return companionBadgeNumber; }
            set
            {
                SetProperty(ref companionBadgeNumber, value);
                OnPropertyChanged(nameof(CompanionBadgeInformation));
            }
        }

        public string CompanionNameCheck
        {
            get { return companionNameCheck; }
            set { SetProperty(ref companionNameCheck, value); }
        }

        public string CompanionName
        {
            get { return model.CompanionName; }
            set
            {
                if (model.CompanionName != value)
                {
                    model.CompanionName = value;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(CompanionBadgeInformation));
                }
            }
        }

        /// <summary>
        /// Empty until a badge number is known. Otherwise the number is zero-padded to eight digits
        /// and followed by a space and the name. For example, 1234 with a null name gives "00001234
        /// ".
        /// </summary>
        public string CompanionBadgeInformation
        {
            get
            {
                if (!CompanionBadgeNumber.HasValue)
                {
                    return String.Empty;
                }

                return String.Format("{0:D8} {1}", CompanionBadgeNumber, CompanionName);
            }
        }

        /// <summary>
        /// Badge ID of the VVF person.
        /// </summary>
        public Guid? VvfBadgeId
        {
            get { return model.VvfBadgeId; }
            set
            {
                if (model.VvfBadgeId != value)
                {
                    model.VvfBadgeId = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as CompanionBadgeNumber: CompanionBadgeInformation is replaced
        /// by VvfBadgeInformation, which is always raised.
        /// </summary>
        public int? VvfBadgeNumber
        {
            get { return vvfBadgeNumber; }
            set
            {
                SetProperty(ref vvfBadgeNumber, value);
                OnPropertyChanged(nameof(VvfBadgeInformation));
            }
        }

        public string VvfNameCheck
        {
            get { return vvfNameCheck; }
            set { SetProperty(ref vvfNameCheck, value); }
        }

        public string VvfName
        {
            get { return model.VvfName; }
            set
            {
                if (model.VvfName != value)
                {
                    model.VvfName = value;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(VvfBadgeInformation));
                }
            }
        }

        /// <summary>
        /// Built like CompanionBadgeInformation, from VvfBadgeNumber and VvfName.
        /// </summary>
        public string VvfBadgeInformation
        {
            get
            {
                if (!VvfBadgeNumber.HasValue)
                {
                    return String.Empty;
                }

                return String.Format("{0:D8} {1}", VvfBadgeNumber, VvfName);
            }
        }

        public string PhoneNumber
        {
            get { return model.Phone; }
            set
            {
                if (model.Phone != value)
                {
                    model.Phone = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool IsPlaceOfBirthReadOnly
        {
            get { return isPlaceOfBirthReadonly; }
            set { SetProperty(ref isPlaceOfBirthReadonly, value); }
        }

        public string PlaceOfBirth
        {
            get { return model.PlaceOfBirth; }
            set
            {
                if (model.PlaceOfBirth != value)
                {
                    model.PlaceOfBirth = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Maps to the model's DayBadgeHolderId and refreshes IsExistingPerson on change.
        /// </summary>
        public int? SelectedDayBadgeHolderId
        {
            get { return model.DayBadgeHolderId; }
            set
            {
                if (model.DayBadgeHolderId != value)
                {
                    model.DayBadgeHolderId = value;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(IsExistingPerson));
                }
            }
        }

        /// <summary>
        /// Maps to the model's UserId and refreshes IsExistingPerson on change.
        /// </summary>
        public int? SelectedUserId
        {
            get { return model.UserId; }
            set
            {
                if (model.UserId != value)
                {
                    model.UserId = value;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(IsExistingPerson));
                }
            }
        }

        /// <summary>
        /// Resets the person fields, the selected IDs and every lock flag so the form accepts a
        /// new, unknown person. Date of birth, activation, location and the companion and VVF
        /// fields are not touched.
        /// </summary>
        public void ClearDayBadgePerson()
        {
            this.ClearValidation = true;
            this.HasMatchedCandidates = false;
            this.IsEmailAddressReadOnly = false;
            this.IsPlaceOfBirthReadOnly = false;
            this.IsDateOfBirthReadOnly = false;

            this.IsRestitutionCandidate = false;
            this.IsWeekend = false;

            this.SelectedUserId = null;
            this.SelectedDayBadgeHolderId = null;

            this.ProjectReference = null;
            this.FirstName = null;
            this.Initials = null;
            this.LastName = null;
            this.LastNamePrefix = null;
            this.PhoneNumber = null;
            this.EmailAddress = null;
            this.OrganizationName = null;
            this.PlaceOfBirth = null;
        }

        /// <summary>
        /// Each field is locked only when the holder supplies a value, so empty ones stay editable.
        /// UserId is cleared and DayBadgeHolderId set, leaving at most one of the two IDs filled.
        /// </summary>
        public void SetDayBadgePerson(DayBadgeHolderModel candidate)
        {
            this.ClearValidation = true;
            this.HasMatchedCandidates = true;

            this.IsEmailAddressReadOnly = !string.IsNullOrEmpty(candidate.Email);
            this.IsPlaceOfBirthReadOnly = !string.IsNullOrEmpty(candidate.PlaceOfBirth);
            this.IsDateOfBirthReadOnly = candidate.DateOfBirth != null;

            this.SelectedUserId = null;
            this.SelectedDayBadgeHolderId = candidate.DayBadgeHolderId;

            this.FirstName = candidate.FirstName;
            this.Initials = candidate.Initials;
            this.LastName = candidate.LastName;
            this.LastNamePrefix = candidate.LastNamePrefix;
            this.PhoneNumber = candidate.Phone;
            this.EmailAddress = candidate.Email;
            this.OrganizationName = candidate.OrganizationName;
            this.PlaceOfBirth = candidate.PlaceOfBirth;

            // A null date of birth leaves any earlier value in place instead of clearing it.
            if (candidate.DateOfBirth != null)
            {
                this.DateOfBirth = candidate.DateOfBirth.Value;
            }
        }

        /// <summary>
        /// Mirrors the holder overload for an employee: UserId is set and DayBadgeHolderId cleared.
        /// The same lock and date-of-birth rules apply.
        /// </summary>
        public void SetDayBadgePerson(EmployeeModel candidate)
        {
            this.ClearValidation = true;
            this.HasMatchedCandidates = true;

            this.IsEmailAddressReadOnly = !string.IsNullOrEmpty(candidate.Email);
            this.IsPlaceOfBirthReadOnly = !string.IsNullOrEmpty(candidate.PlaceOfBirth);
            this.IsDateOfBirthReadOnly = candidate.DateOfBirth != null;

            this.SelectedUserId = candidate.UserId;
            this.SelectedDayBadgeHolderId = null;

            this.FirstName = candidate.FirstName;
            this.Initials = candidate.Initials;
            this.LastName = candidate.LastName;
            this.LastNamePrefix = candidate.LastNamePrefix;
            this.PhoneNumber = candidate.Phone;
            this.EmailAddress = candidate.Email;
            this.OrganizationName = candidate.OrganizationName;
            this.PlaceOfBirth = candidate.PlaceOfBirth;

            if (candidate.DateOfBirth != null)
            {
                this.DateOfBirth = candidate.DateOfBirth.Value;
            }
        }

        /// <summary>
        /// The date part is combined with the time part's hours and minutes, and seconds are set to
        /// zero. For example, date part D with time 14:30:45 gives D at 14:30:00. A null date part
        /// clears the activation moment.
        /// </summary>
        private void RecalculateDateOfActivation()
        {
            this.model.DateOfActivation = this.DatePartOfActivation == null ? null : (DateTime?)new DateTime(DatePartOfActivation.Value.Year, DatePartOfActivation.Value.Month, DatePartOfActivation.Value.Day, timePartOfActivation.Hours, timePartOfActivation.Minutes, 0);
            DayBadgePeriod activationPeriod = DayBadgePeriod.Create(model.DateOfActivation);
            // A null period counts as not weekend. When the order is marked weekend but the new
            // moment falls outside a weekend period, IsWeekend is switched off. The reverse never
            // switches it on.
            this.IsDateOfActivationWeekend = activationPeriod != null && activationPeriod.IsWeekend;
            if (this.IsWeekend && !this.IsDateOfActivationWeekend)
            {
                this.IsWeekend = false;
            }
        }
    }
}
