/*
 * When a page's effects are attached, looks for a BottomNavigationView at child index 1 of the
 * container's first child and sets its label visibility mode to 1. If either cast fails, nothing
 * changes, and detaching does nothing.
 */
using Android.Content;
using Android.Views;
using Google.Android.Material.BottomNavigation;
using VALMETRO.App.Android.CustomRenderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ResolutionGroupName("VALMETRO")]
[assembly: ExportEffect(typeof(TabNoShiftEffect), "TabNoShiftEffect")]
namespace VALMETRO.App.Android.CustomRenderers
{
    public class TabNoShiftEffect : Xamarin.Forms.Platform.Android.PlatformEffect
    {
        protected override void OnAttached()
        {
            var touchReceiver = Container.GetChildAt(0) as ViewGroup;
            var bottomNavigationView = touchReceiver?.GetChildAt(1) as BottomNavigationView;
            if (bottomNavigationView != null)
                bottomNavigationView.LabelVisibilityMode = 1;
        }

        protected override void OnDetached()
        {
        }
    }
}
