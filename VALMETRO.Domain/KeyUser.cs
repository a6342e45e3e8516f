namespace VALMETRO.Domain
{
    /// <summary>
    /// A key user's identity, employment and organization, used together with the name fields.
    /// </summary>
    public class KeyUser
    {
        #region Public Properties

        /// <summary>
        /// Identifier of the user account, separate from EmploymentId.
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// Last name of the person
        /// </summary>
        /// <remarks>
        /// Lastname
        /// </remarks>
        public string LastName { get; set; }

        /// <summary>
        /// Prefix as part of the last name
        /// </summary>
        public string LastNamePrefix { get; set; }

        /// <summary>
        /// First name  of the person
        /// </summary>
        /// <remarks>
        ///  Firstname
        /// </remarks>
        public string FirstName { get; set; }

        /// <summary>
        /// The employment that links this user to OrganizationId.
        /// </summary>
        public int EmploymentId { get; set; }

        public string Email { get; set; }

        public int OrganizationId { get; set; }

        public string OrganizationName { get; set; }


       
        #endregion
    }
}
