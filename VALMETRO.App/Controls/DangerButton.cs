/*
 * Button subclass adding no behavior; only its type sets it apart.
 */
using Xamarin.Forms;

namespace VALMETRO.App.Controls
{
    public class DangerButton : Button
    {
        public DangerButton()
        {
        }
    }
}
