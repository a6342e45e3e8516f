namespace VALMETRO.Domain
{
    /// <summary>
    /// DevExtreme select option for Projects
    /// </summary>
    public class ProjectSelectListItem
    {
        #region Properties

        /// <summary>
        /// ProjectId
        /// </summary>
        public int ProjectId { get; set; }

        /// <summary>
        /// Project
        /// </summary>
        public string Project { get; set; }

        #endregion
    }
}
