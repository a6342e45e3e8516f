/*
 * Registers this renderer for every PrimaryButton. Its only difference from BaseButtonRenderer is
 * the drawable id it returns.
 */
using R = VALMETRO.App.Android.Resource;
using Android.Content;
using Android.Runtime;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(VALMETRO.App.Controls.PrimaryButton), typeof(VALMETRO.App.Android.CustomRenderers.PrimaryButtonRenderer))]

namespace VALMETRO.App.Android.CustomRenderers
{
    /// <summary>
    /// Uses the shared button rendering with its own background drawable.
    /// </summary>
    public class PrimaryButtonRenderer : BaseButtonRenderer
    {
        /// <summary>
        /// Passes the context straight to the base renderer and sets up nothing else.
        /// </summary>
        public PrimaryButtonRenderer(Context context) : base(context)
        {
        }

        protected override int BackgroundResource => R.Drawable.btn_circle_primary;
    }
}
