/*
 * Lowercase string codes for rail domains; Train's value is "trein", not "train".
 */
namespace VALMETRO.Domain
{
	public static class DomainTypes {
		public const string Metro = "metro";
		public const string Train = "trein";
		public const string Tram = "tram";
		public const string Perron = "perron";
	};
}
