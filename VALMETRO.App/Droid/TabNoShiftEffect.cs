/*
 * This is the Android side of the tab effect. When it is attached to a bottom navigation bar,
 * every tab keeps its label visible.
 */
using VALMETRO.App.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Support.Design.BottomNavigation;
using Android.Support.Design.Widget;
using Android.Views;

[assembly: ExportEffect(typeof(TabNoShiftEffect), "TabNoShiftEffect")]
namespace VALMETRO.App.Droid
{
    public class TabNoShiftEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            // Any other control is left unchanged.
            if (Control is BottomNavigationView)
            {
                ((BottomNavigationView)Control).LabelVisibilityMode = LabelVisibilityMode.LabelVisibilityLabeled;
            }
        }

        /// <summary>
        /// Detaching leaves the label mode as it was set.
        /// </summary>
        protected override void OnDetached()
        {
        }
    }
}
