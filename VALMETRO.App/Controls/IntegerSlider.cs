/*
 * Snaps each slider value change to the nearest multiple of StepValue, a two-way bindable property
 * defaulting to 1.
 */
using System;
using Xamarin.Forms;

namespace VALMETRO.App.Controls
{
    public class IntegerSlider : Slider
    {
        public static readonly BindableProperty CurrentStepValueProperty =
            BindableProperty.Create(
                propertyName: "StepValue",
                returnType: typeof(double),
                declaringType: typeof(IntegerSlider),
                defaultValue: 1.0,
                defaultBindingMode: BindingMode.TwoWay);

        public IntegerSlider()
        {
            ValueChanged += OnSliderValueChanged;
        }

        public double StepValue
        {
            get => (double)GetValue(CurrentStepValueProperty);
            set => SetValue(CurrentStepValueProperty, value);
        }

        private void OnSliderValueChanged(object sender, ValueChangedEventArgs e)
        {
            // E.g. 7.4 with StepValue 2 gives 3.7, rounded to 4, so Value becomes 8; Math.Round
            // sends midpoints to even, so 2.5 steps become 2.
            var newStep = Math.Round(e.NewValue / StepValue);
            Value = newStep * StepValue;
        }
    }
}
