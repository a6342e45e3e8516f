namespace VALMETRO.Web.MobileApi.Models
{
    /// <summary>
    /// Model for showing the names of safety inspectors, be it primary or secondary safety inspectors, that were added to the inspection.
    /// 
    /// Make sure that the custom ToString method keeps returning InspectorName.
    /// </summary>
    public class SafetyInspectorNameModel
    {
        /// <summary>
        /// The first name + last name prefix + last name of the safety inspector.
        /// </summary>
        public string InspectorName { get; set; }

        /// <summary>
        /// Returns InspectorName, so the name appears wherever this model is turned into text.
        /// </summary>
        public override string ToString()
        {
            return InspectorName;
        }
    }
}
