/*
 * This is the shared hook that asks the platform to keep tab labels fixed.
 */
using Xamarin.Forms;

namespace VALMETRO.App.Controls
{
    public class TabNoShiftEffect : RoutingEffect
    {
        public TabNoShiftEffect() : base("VALMETRO.TabNoShiftEffect")
        {
        }
    }
}
