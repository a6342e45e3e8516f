/*
 * Formats dates in the Dutch culture, so abbreviated day and month names come out in Dutch.
 */
using System;
using VALMETRO.Domain.Configuration;

namespace VALMETRO.App.Formatters
{
	public static class DateTimeFormatter
	{
		public static string FormatShortTimeWithDateShortNames(DateTime source)
			=> source.ToString("HH:mm ddd d MMM yyyy", AppCultures.DutchCultureInfo);

		public static string Format(DateTime source, string format) => source.ToString(format, AppCultures.DutchCultureInfo);
	}
}
