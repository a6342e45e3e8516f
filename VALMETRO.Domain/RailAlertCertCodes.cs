namespace VALMETRO.Domain
{
    /// <summary>
    /// Codes of certificates being used by the RailAlert client.
    /// </summary>
    public static class RailAlertCertCodes
    {
        /// <summary>
        /// Successive versions of the safety training code, with V4 the newest.
        /// </summary>
        public static readonly string SafetyTrainingV4 = "VTOS-VT/M";
        public static readonly string SafetyTrainingV3 = "TTHS-VT/S";
        public static readonly string SafetyTrainingV2 = "TTHS-VT";
        /// <summary>
        /// Since V1 the safety training has its' own cert code, although named wrongly: BVD
        /// </summary>
        public static readonly string SafetyTrainingV1 = "TTHSBVD";
        /// <summary>
        /// The train and tram test codes have the same value, so a code alone cannot tell these two
        /// tests apart.
        /// </summary>
        public static readonly string SafetyTestTrain = "TTHS-TO";
        public static readonly string SafetyTestMetro = "VTOM-TO";
        public static readonly string SafetyTestPerron = "VTOP-TO";
        public static readonly string SafetyTestTram = "TTHS-TO";
    }
}
