/*
 * Renders DefaultButton controls on Android by overriding only BackgroundResource with a drawable
 * id. Everything else is inherited from BaseButtonRenderer.
 */
using R = VALMETRO.App.Android.Resource;
using Android.Content;

[assembly: Xamarin.Forms.ExportRenderer(typeof(VALMETRO.App.Controls.DefaultButton), typeof(VALMETRO.App.Android.CustomRenderers.DefaultButtonRenderer))]

namespace VALMETRO.App.Android.CustomRenderers
{
    /// <summary>
    /// Differs from DangerButtonRenderer only in the drawable it returns.
    /// </summary>
    public class DefaultButtonRenderer : BaseButtonRenderer
    {
        public DefaultButtonRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Uses the base circular button drawable.
        /// </summary>
        protected override int BackgroundResource => R.Drawable.btn_circle_base;
    }
}
