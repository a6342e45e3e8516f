/*
 * Gives Android buttons a background drawable chosen by each subclass through BackgroundResource,
 * applied once when the renderer first gets its button.
 */
using Android.Content;
using Xamarin.Forms;
using VALMETRO.App.Resources;
using Xamarin.Forms.Platform.Android;
using R = VALMETRO.App.Android.Resource;

namespace VALMETRO.App.Android.CustomRenderers
{
    public abstract class BaseButtonRenderer : ButtonRenderer
    {
        protected BaseButtonRenderer(Context context) : base(context)
        {
        }

        protected abstract int BackgroundResource { get; }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);
            // Runs only on first attachment, so a renderer handed a different element keeps its
            // background.
            if ((e.OldElement == null) && (e.NewElement != null))
            {
                this.Control.SetBackgroundResource(BackgroundResource);
            }
        }
    }
}
