/*
 * A selectable reject reason for a list. It raises change notifications for its text, selection
 * and checkbox color, and the color is tied to the selection.
 */
namespace VALMETRO.App.Models.LifeSavingRulesRejectReasons
{
    using ViewModels;
    using Xamarin.Forms;

    public class LifeSavingRulesRejectReason : BaseViewModel
    {
        private bool isSelected;
        private Color checkBoxColor;
        private string reason;

        /// <summary>
        /// Leaves Reason null and the color at its default until IsSelected is first set.
        /// </summary>
        public LifeSavingRulesRejectReason()
        {
        }

        public LifeSavingRulesRejectReason(string reason)
        {
            this.Reason = reason;
        }

        public Color CheckBoxColor
        {
            get => this.checkBoxColor;
            set
            {
                this.checkBoxColor = value;
                this.OnPropertyChanged(nameof(this.CheckBoxColor));
            }
        }

        public bool IsSelected
        {
            get => this.isSelected;
            set
            {
                this.isSelected = value;
                // Setting IsSelected also sets the color, green when selected and light green when
                // not, and each property raises its own notification.
                this.CheckBoxColor = this.isSelected ? AppConstants.ValmetroGreen : AppConstants.ValmetroLightGreen;
                this.OnPropertyChanged(nameof(this.IsSelected));
            }
        }

        public string Reason
        {
            get => this.reason;
            set
            {
                this.reason = value;
                this.OnPropertyChanged(nameof(this.Reason));
            }
        }
    }
}
