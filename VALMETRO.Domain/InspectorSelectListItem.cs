namespace VALMETRO.Domain
{
    /// <summary>
    /// DevExtreme select option for inspectors
    /// </summary>
    public class InspectorSelectListItem
    {
        #region Properties

        /// <summary>
        /// InspectorId
        /// </summary>
        public int InspectorId { get; set; }

        /// <summary>
        /// Inspector
        /// </summary>
        public string Inspector { get; set; }

        #endregion
    }
}
