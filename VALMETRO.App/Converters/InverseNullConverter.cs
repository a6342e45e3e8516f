using System;
using System.Globalization;
using Xamarin.Forms;

namespace VALMETRO.App.Converters
{
    /// <summary>
    /// True when the value is null, e.g. to show a placeholder while nothing is chosen.
    /// </summary>
    public class InverseNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value == null;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
