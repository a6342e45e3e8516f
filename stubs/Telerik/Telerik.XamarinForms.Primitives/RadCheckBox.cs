// Stand-in for the Telerik UI for Xamarin check box (not served here): a view with IsChecked and the colours the styles set.
using Xamarin.Forms;

namespace Telerik.XamarinForms.Primitives
{
    /// <summary>
    /// Nothing here draws the box or flips IsChecked on a tap, and there is no IsCheckedChanged
    /// event, unlike Telerik's check box, which toggles when tapped and raises that event.
    /// </summary>
    public class RadCheckBox : View
    {
        public static readonly BindableProperty IsCheckedProperty = Create(nameof(IsChecked), typeof(bool?), false);
        public static readonly BindableProperty CheckedColorProperty = Create(nameof(CheckedColor), typeof(Color), Color.Default);
        public static readonly BindableProperty CheckedSymbolColorProperty = Create(nameof(CheckedSymbolColor), typeof(Color), Color.Default);
        public static readonly BindableProperty IndeterminateColorProperty = Create(nameof(IndeterminateColor), typeof(Color), Color.Default);
        public static readonly BindableProperty IndeterminateSymbolColorProperty = Create(nameof(IndeterminateSymbolColor), typeof(Color), Color.Default);

        /// <summary>
        /// True, false, or null for indeterminate.
        /// </summary>
        public bool? IsChecked
        {
            get => (bool?)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public Color CheckedColor
        {
            get => (Color)GetValue(CheckedColorProperty);
            set => SetValue(CheckedColorProperty, value);
        }

        public Color CheckedSymbolColor
        {
            get => (Color)GetValue(CheckedSymbolColorProperty);
            set => SetValue(CheckedSymbolColorProperty, value);
        }

        public Color IndeterminateColor
        {
            get => (Color)GetValue(IndeterminateColorProperty);
            set => SetValue(IndeterminateColorProperty, value);
        }

        public Color IndeterminateSymbolColor
        {
            get => (Color)GetValue(IndeterminateSymbolColorProperty);
            set => SetValue(IndeterminateSymbolColorProperty, value);
        }

        private static BindableProperty Create(string name, System.Type type, object defaultValue)
        {
            return BindableProperty.Create(name, type, typeof(RadCheckBox), defaultValue);
        }
    }
}
