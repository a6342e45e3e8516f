/*
 * Regex patterns for input checks: an eight-digit chamber of commerce number, phone numbers and
 * six-digit codes.
 */
namespace VALMETRO.Domain
{
	public static class ValidationRegularExpressions
	{
		public const string ChamberOfCommerceNumber = @"^[0-9]{8}$";
		/// <summary>
		/// Allows an optional leading plus, then digits, dashes, dots and parentheses, and requires
		/// at least one digit.
		/// </summary>
		public const string PhoneNumber = @"^\+?[0-9\-\.\(\)]*[0-9]+[0-9\-\.\(\)]*$";
		public const string AuthenticationCode = @"[0-9]{6}";
	}
}
