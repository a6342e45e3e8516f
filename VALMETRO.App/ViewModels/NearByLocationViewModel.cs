using VALMETRO.Web.MobileApi.Models;

namespace VALMETRO.App.ViewModels
{
    /// <summary>
    /// A location near the device, with its distance in meters; ticked when chosen.
    /// </summary>
    public class NearByLocationViewModel : Bindable
    {
        private bool isSelected;

        public NearByLocationViewModel(ProjectLocationModel model)
        {
            this.Model = model;
        }

        public ProjectLocationModel Model { get; }

        public string LocationName => this.Model.LocationName;

        public int Distance => this.Model.Distance;

        public bool IsSelected
        {
            get => this.isSelected;
            set => SetProperty(ref this.isSelected, value);
        }
    }
}
