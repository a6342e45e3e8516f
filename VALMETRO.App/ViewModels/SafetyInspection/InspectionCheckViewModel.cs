/*
 * Holds one life saving rule check of an inspected employee: the rule number, title and theme,
 * rejection texts, employer responsibility, attached media, and the addresses for uploading and
 * fetching media. Status drives SafetyInspectionScanCheckStatusColor, which picks a bullet image.
 * The Status setter raises change notifications for both properties, so a bound view refreshes the
 * image. ClearValues resets the entered data back to a pending check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALMETRO.App.Services;
using VALMETRO.Domain;
using VALMETRO.Web.MobileApi.Models;
using Plugin.Media.Abstractions;

namespace VALMETRO.App.ViewModels.SafetyInspection
{
    public class InspectionCheckViewModel : BaseViewModel
    {
        private SafetyInspectionScanCheckStatus status;

        public InspectionCheckViewModel(SafetyInspectionEmployeeLsrModel model)
        {
            MediaItems = model.MediaItems;
            Explanation = model.Explanation;
            LifeSavingRuleNumber = model.LifeSavingRuleNumber;
            LifeSavingRuleTitle = model.LifeSavingRuleTitle;
            LifeSavingRuleThemeId = model.LifeSavingRuleThemeId;
            AdditionalRejectText = model.AdditionalRejectText;
            OrganizationRejectText = model.OrganizationRejectText;
            IsEmployerResponsible = model.IsEmployerResponsible;
            EmployerExplanation = model.EmployerExplanation;
            Self = model.Self;
            Status = model.Status;
            UploadMediaUrl = model.UploadMediaUrl;
            GetMediaUrl = model.GetMediaUrl;
            BlobContainerName = model.BlobContainerName;
        }

        /// <summary>
        /// Not filled by the constructor; it starts empty so readers do not meet null unless it is
        /// reassigned.
        /// </summary>
        public List<VALMETRO.Domain.RecidiveHistoryModel> RecidiveHistory { get; set; } = new List<VALMETRO.Domain.RecidiveHistoryModel>();
        public string LifeSavingRuleNumber { get; }

        public string LifeSavingRuleTitle { get; }

        public int? LifeSavingRuleThemeId { get; }

        public string Explanation { get; set; }

        public string AdditionalRejectText { get; set; }

        public string OrganizationRejectText { get; set; }

        public bool IsEmployerResponsible { get; set; }

        public string EmployerExplanation { get; set; }

        public List<VALMETRO.Web.MobileApi.Models.MediaModel> MediaItems { get; set; }

        public Uri Self { get; }

        public Uri UploadMediaUrl { get; set; }

        public Uri GetMediaUrl { get; set; }

        public string BlobContainerName { get; set; }

        public SafetyInspectionScanCheckStatus Status
        {
            get => status;
            set
            {
                status = value;
                OnPropertyChanged(nameof(Status));
                // The color property has no setter of its own, so it must be announced here
                // whenever Status changes.
                OnPropertyChanged(nameof(SafetyInspectionScanCheckStatusColor));
            }
        }

        public string SafetyInspectionScanCheckStatusColor
        {
            get
            {
                // Parsed on every read, before the switch. A null number converts to 0, which
                // gives the light orange bullet when the check is pending and has no theme.
                var ruleNumber = Convert.ToInt32(LifeSavingRuleNumber);
                switch (Status)
                {
                    case SafetyInspectionScanCheckStatus.Approved:
                        return "bulletgreen.png";
                    case SafetyInspectionScanCheckStatus.Rejected:
                        return "bulletred.png";
                    // For pending and any other status, a theme id takes precedence over the rule
                    // number. Otherwise rules 1 to 4 and rule 7 get orange and the rest get light
                    // orange. Example: rule "3" with no theme gives bulletorange.png, while rule
                    // "5" gives bulletorangelight.png.
                    default:
                        if (LifeSavingRuleThemeId.HasValue) return "bulletgraylight.png";
                        if (Enumerable.Range(1, 4).Contains(ruleNumber) || ruleNumber == 7) return "bulletorange.png";
                        return "bulletorangelight.png";
                }
            }
        }

        public int LsrPageIndex { get; internal set; }

        public void ClearValues()
        {
            // MediaItems is replaced with a new empty list rather than cleared, so the list it
            // held before is left untouched. Status is reset through its setter, so the bullet
            // image resets too.
            MediaItems = new List<MediaModel>();
            Explanation = null;
            AdditionalRejectText = null;
            OrganizationRejectText = null;
            IsEmployerResponsible = false;
            EmployerExplanation = null;
            Status = SafetyInspectionScanCheckStatus.Pending;
        }
    }
}
