// Stand-in for the Telerik UI for Xamarin busy indicator (not served here): a ContentView with the animation properties the styles set.
using Xamarin.Forms;

namespace Telerik.XamarinForms.Primitives
{
    // Only the value the styles set.
    public enum AnimationType
    {
        Animation3
    }

    public class RadBusyIndicator : ContentView
    {
        public static readonly BindableProperty AnimationContentColorProperty =
            BindableProperty.Create(nameof(AnimationContentColor), typeof(Color), typeof(RadBusyIndicator), Color.Default);

        public static readonly BindableProperty AnimationTypeProperty =
            BindableProperty.Create(nameof(AnimationType), typeof(AnimationType), typeof(RadBusyIndicator), AnimationType.Animation3);

        public Color AnimationContentColor
        {
            get => (Color)GetValue(AnimationContentColorProperty);
            set => SetValue(AnimationContentColorProperty, value);
        }

        public AnimationType AnimationType
        {
            get => (AnimationType)GetValue(AnimationTypeProperty);
            set => SetValue(AnimationTypeProperty, value);
        }
    }
}
