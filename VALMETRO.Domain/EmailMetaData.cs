namespace VALMETRO.Domain
{
    /// <summary>
    /// Name parts and address for an email recipient.
    /// </summary>
    public class EmailMetaData
    {
        #region Properties
        
        /// <summary>
        /// FirstName
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// LastNamePrefix
        /// </summary>
        public string LastNamePrefix { get; set; }

        /// <summary>
        /// LastName
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        public string Email { get; set; }

        #endregion
    }
}
