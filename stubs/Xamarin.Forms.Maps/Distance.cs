// Stand-in for Xamarin.Forms.Maps (not served here): a length kept in meters, with mile and kilometre conversions.
namespace Xamarin.Forms.Maps
{
    public struct Distance
    {
        private const double EarthRadiusKilometers = 6371.0;
        private const double MetersPerMile = 1609.344;

        // The arc of one degree on a sphere of the earth's mean radius (about 111.19 km).
        internal static readonly double KilometersPerDegree = 2.0 * System.Math.PI * EarthRadiusKilometers / 360.0;

        private readonly double meters;

        private Distance(double meters)
        {
            this.meters = meters;
        }

        public double Kilometers => meters / 1000.0;

        public static Distance FromMiles(double miles) => new Distance(miles * MetersPerMile);

        public static Distance FromKilometers(double kilometers) => new Distance(kilometers * 1000.0);
    }
}
