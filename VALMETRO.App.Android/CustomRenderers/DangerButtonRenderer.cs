/*
 * Renders DangerButton controls on Android by overriding only BackgroundResource with a drawable
 * id. Everything else is inherited from BaseButtonRenderer.
 */
using R = VALMETRO.App.Android.Resource;
using Android.Content;

[assembly: Xamarin.Forms.ExportRenderer(typeof(VALMETRO.App.Controls.DangerButton), typeof(VALMETRO.App.Android.CustomRenderers.DangerButtonRenderer))]

namespace VALMETRO.App.Android.CustomRenderers
{
    /// <summary>
    /// Differs from DefaultButtonRenderer only in the drawable it returns.
    /// </summary>
    public class DangerButtonRenderer : BaseButtonRenderer
    {
        public DangerButtonRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Uses the danger variant of the circular button drawable.
        /// </summary>
        protected override int BackgroundResource => R.Drawable.btn_circle_danger;
    }
}
