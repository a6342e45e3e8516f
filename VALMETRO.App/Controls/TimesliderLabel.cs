/*
 * A frame that slides up and out of sight when AnimateOut becomes true.
 */
using Xamarin.Forms;

namespace VALMETRO.App.Controls
{
    public class TimesliderLabel : Frame
    {
        public bool AnimateOut
        {
            get => (bool)GetValue(AnimateOutProperty);
            set => SetValue(AnimateOutProperty, value);
        }
        public static readonly BindableProperty AnimateOutProperty =
            BindableProperty.Create("AnimateOut",
                typeof(bool),
                typeof(TimesliderLabel), false, propertyChanged: OnAnimatePropertyOutChanged);

        static void OnAnimatePropertyOutChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var label = (TimesliderLabel)bindable;
            bool val = (bool)newValue;
            // The animation runs only when turning on and when the frame is not already above its
            // origin. For example, from TranslationY 0 it moves to -500 over 300 ms. Setting false
            // never moves it back.
            if (label.TranslationY >= 0 && val)
                label.TranslateTo(0, -500, 300, Easing.SpringIn);
        }
    }
}
