namespace VALMETRO.Domain
{
    /// <summary>
    /// Categories of certificates being used by the RailAlert client.
    /// </summary>
    public static class RailAlertCertCategories
    {
        /// <summary>
        /// The certificate category that the RailAlert client uses.
        /// </summary>
        public static readonly string RailAlertCategory = "VDVP";
    }
}
