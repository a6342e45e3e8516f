using System;
using System.Globalization;
using Xamarin.Forms;

namespace VALMETRO.App.Converters
{
    /// <summary>
    /// The number on a launcher tile; more than 99 shows as "99+".
    /// </summary>
    public class BadgeCounterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var count = value is int number ? number : 0;

            return count > 99 ? "99+" : count.ToString(culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
