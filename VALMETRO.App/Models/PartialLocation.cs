/*
 * Search text for a location, built only through Create, which trims the input and returns null
 * for null or text shorter than four characters.
 */
namespace VALMETRO.App.Models
{
    public class PartialLocation
    {
        public const int MinimumLocationNameLength = 4;

        private PartialLocation(string partialLocation) => this.Location = partialLocation;

        public string Location { get; }

        public static PartialLocation Create(string partialLocation)
        {
            // Trimming first means surrounding spaces don't count: " ab " has length 2 and yields
            // null.
            partialLocation = partialLocation?.Trim();

            if (partialLocation == null || partialLocation.Length < MinimumLocationNameLength)
            {
                return null;
            }

            return new PartialLocation(partialLocation);
        }
    }
}
