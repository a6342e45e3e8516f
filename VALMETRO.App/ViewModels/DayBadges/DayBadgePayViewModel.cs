/*
 * Presents the payment choices for a day badge. Support flags and prices come from a
 * PaymentOptionsModel that may be null, in which case every support flag is false and every amount
 * is zero. The two methods behave as a radio pair that starts with Ideal selected, and
 * SelectDpcPayment and SelectIdealPayment each set both flags. Each flag's setter also refreshes
 * its bullet image and the visibility of the payment reference field.
 */
using VALMETRO.Web.MobileApi.Models.Orders;

namespace VALMETRO.App.ViewModels.DayBadges
{
    public class DayBadgePayViewModel : BaseViewModel
    {
        private readonly PaymentOptionsModel model;
        private bool isDpcPaymentSelected;
        private string paymentReference;
        private bool isIdealPaymentSelected = true;

        public DayBadgePayViewModel(PaymentOptionsModel model)
        {
            this.model = model;
        }

        public bool HasDpcPayment
        {
            get { return model != null && model.SupportsDpcPayments; }
        }

        public bool HasIdealPayment
        {
            get { return model != null && model.SupportsIdealPayments; }
        }

        /// <summary>
        /// Zero when the model is missing, Dpc is unsupported or no balance is reported.
        /// </summary>
        public int DpcBalance
        {
            get
            {
                if (model == null || !model.SupportsDpcPayments || !model.DpcBalance.HasValue)
                {
                    return 0;
                }

                return model.DpcBalance.Value;
            }
        }

        public int TaxPercentage
        {
            get
            {
                if (model == null)
                {
                    return 0;
                }

                return model.TaxPercentage;
            }
        }

        public decimal UnitPriceTaxIncluded
        {
            get
            {
                if (model == null)
                {
                    return 0M;
                }

                return model.UnitPriceTaxIncluded;
            }
        }

        public decimal UnitPriceTaxExcluded
        {
            get
            {
                if (model == null)
                {
                    return 0M;
                }

                return model.UnitPriceTaxExcluded;
            }
        }

        public bool IsDpcPaymentSelected
        {
            get { return isDpcPaymentSelected; }

            // The setter is private, so only the Select methods change the selection, and they set
            // the two flags to opposite values.
            private set
            {
                if (value != isDpcPaymentSelected)
                {
                    isDpcPaymentSelected = value;

                    OnPropertyChanged();
                    OnPropertyChanged(nameof(DpcPaymentImage));
                    OnPropertyChanged(nameof(ShowPaymentReference));
                }
            }
        }

        public bool IsIdealPaymentSelected
        {
            get { return isIdealPaymentSelected; }

            private set
            {
                if (value != isIdealPaymentSelected)
                {
                    isIdealPaymentSelected = value;

                    OnPropertyChanged();
                    OnPropertyChanged(nameof(IdealPaymentImage));
                    OnPropertyChanged(nameof(ShowPaymentReference));
                }
            }
        }

        public string IdealPaymentImage
        {
            get { return GetRadiobuttonImage(this.IsIdealPaymentSelected); }
        }

        public string DpcPaymentImage
        {
            get { return GetRadiobuttonImage(this.IsDpcPaymentSelected); }
        }

        public string PaymentReference
        {
            get { return paymentReference; }
            set { SetProperty(ref paymentReference, value); }
        }

        /// <summary>
        /// The reference entry is shown only for Ideal, which is why both selection setters raise
        /// this name.
        /// </summary>
        public bool ShowPaymentReference
        {
            get { return IsIdealPaymentSelected; }
        }

        public void SelectDpcPayment()
        {
            // Each setter raises only when its value changes, so repeating a selection sends no
            // notifications.
            this.IsIdealPaymentSelected = false;
            this.IsDpcPaymentSelected = true;
        }

        public void SelectIdealPayment()
        {
            this.IsIdealPaymentSelected = true;
            this.IsDpcPaymentSelected = false;
        }

        /// <summary>
        /// Maps a selection state to the green or gray bullet image file name.
        /// </summary>
        private string GetRadiobuttonImage(bool isSelected)
        {
            return isSelected ? "bulletgreen.png" : "bulletgray.png";
        }
    }
}
