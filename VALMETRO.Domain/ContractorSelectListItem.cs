namespace VALMETRO.Domain
{
    /// <summary>
    /// DevExtreme select option for contractors
    /// </summary>
    public class ContractorSelectListItem
    {
        #region Properties

        /// <summary>
        /// ContractorId
        /// </summary>
        public int ContractorId { get; set; }

        /// <summary>
        /// Contractor
        /// </summary>
        public string Contractor { get; set; }

        #endregion
    }
}
