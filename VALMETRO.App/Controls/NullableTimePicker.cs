/*
 * Adds a nullable time of day and a placeholder text to the standard time picker as bindable
 * properties. The time binds two-way by default, so a picked time flows back to the bound source
 * without a mode being set.
 */
using System;
using Xamarin.Forms;

namespace VALMETRO.App.Controls
{
    /// <summary>
    /// A time picker that may hold no time; it then shows its placeholder.
    /// </summary>
    public class NullableTimePicker : TimePicker
    {
        /// <summary>
        /// Starts as null, so no time is chosen until one is set.
        /// </summary>
        public static readonly BindableProperty NullableTimeProperty =
            BindableProperty.Create(nameof(NullableTime), typeof(TimeSpan?), typeof(NullableTimePicker), null, BindingMode.TwoWay);

        public static readonly BindableProperty PlaceHolderProperty =
            BindableProperty.Create(nameof(PlaceHolder), typeof(string), typeof(NullableTimePicker), string.Empty);

        public TimeSpan? NullableTime
        {
            get => (TimeSpan?)GetValue(NullableTimeProperty);
            set => SetValue(NullableTimeProperty, value);
        }

        public string PlaceHolder
        {
            get => (string)GetValue(PlaceHolderProperty);
            set => SetValue(PlaceHolderProperty, value);
        }
    }
}
