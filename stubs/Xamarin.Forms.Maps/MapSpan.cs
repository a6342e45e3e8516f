// Stand-in for Xamarin.Forms.Maps (not served here): a map region as a centre and its height and width in degrees; Radius is half the smaller side.
using System;

namespace Xamarin.Forms.Maps
{
    public class MapSpan
    {
        public MapSpan(Position center, double latitudeDegrees, double longitudeDegrees)
        {
            Center = center;
            LatitudeDegrees = Math.Min(Math.Max(latitudeDegrees, 0.0), 180.0);
            LongitudeDegrees = Math.Min(Math.Max(longitudeDegrees, 0.0), 360.0);
        }

        public Position Center { get; }

        public double LatitudeDegrees { get; }

        public double LongitudeDegrees { get; }

        public Distance Radius
        {
            get
            {
                double height = LatitudeDegrees * Distance.KilometersPerDegree;
                double width = LongitudeDegrees * Distance.KilometersPerDegree * CosLatitude(Center);
                return Distance.FromKilometers(Math.Min(height, width) / 2.0);
            }
        }

        public static MapSpan FromCenterAndRadius(Position center, Distance radius)
        {
            double latitudeDegrees = 2.0 * radius.Kilometers / Distance.KilometersPerDegree;
            double longitudeDegrees = latitudeDegrees / CosLatitude(center);
            return new MapSpan(center, latitudeDegrees, longitudeDegrees);
        }

        // A degree of longitude shrinks with the cosine of the latitude; kept above zero at the poles.
        private static double CosLatitude(Position position) => Math.Max(Math.Cos(position.Latitude * Math.PI / 180.0), 1e-6);
    }
}
