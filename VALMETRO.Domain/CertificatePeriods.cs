/*
 * Holds day counts for certificate expiry; the DateTimeExtensions expiry checks compare date
 * distances against the first two.
 */
namespace VALMETRO.Domain {
    public static class CertificatePeriods {
        public static readonly int DaysUntilExpired = 84;

        public static readonly int DaysUntilGracePeriodEnds = 42;

        public static readonly int DaysUntilHidden = 7;
    }
}
