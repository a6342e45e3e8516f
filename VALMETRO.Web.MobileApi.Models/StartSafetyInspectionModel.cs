using VALMETRO.Domain;

namespace VALMETRO.Web.MobileApi.Models
{
    /// <summary>
    /// Request to start an inspection. An existing contractor is picked with ContractorId, or a new
    /// one is named with NewContractor.
    /// </summary>
    public class StartSafetyInspectionModel : BaseModel
    {
        /// <summary>
        /// Human legible location name for the device
        /// </summary>
        public LocationModel Location { get; set; }

        /// <summary>
        /// When a contractor has been chosen
        /// </summary>
        public int ContractorId { get; set; }

        /// <summary>
        /// Used when adding a new <see cref="Contractor"/> from mobile devices
        /// </summary>
        public string NewContractor { get; set; }
    }
}
