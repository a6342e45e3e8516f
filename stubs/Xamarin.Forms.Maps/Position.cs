// Stand-in for Xamarin.Forms.Maps (not served here): a latitude/longitude pair, latitude clamped to ±90 and longitude wrapped into [-180, 180).
using System;

namespace Xamarin.Forms.Maps
{
    public struct Position : IEquatable<Position>
    {
        public Position(double latitude, double longitude)
        {
            Latitude = Math.Min(Math.Max(latitude, -90.0), 90.0);
            double wrapped = (longitude + 180.0) % 360.0;
            Longitude = (wrapped < 0 ? wrapped + 360.0 : wrapped) - 180.0;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        public static bool operator ==(Position left, Position right) => left.Equals(right);

        public static bool operator !=(Position left, Position right) => !left.Equals(right);

        public bool Equals(Position other) => Latitude == other.Latitude && Longitude == other.Longitude;

        public override bool Equals(object obj) => obj is Position other && Equals(other);

        public override int GetHashCode() => (Latitude.GetHashCode() * 397) ^ Longitude.GetHashCode();
    }
}
