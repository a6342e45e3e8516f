/*
 * Registered through ExportRenderer for every Xamarin.Forms Editor, this renderer gives the native
 * control the edit_text_with_border drawable as its background when an element is first attached.
 */
using Android.Content;
using R = VALMETRO.App.Android.Resource;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Editor), typeof(VALMETRO.App.Android.CustomRenderers.CustomEditorRenderer))]

namespace VALMETRO.App.Android.CustomRenderers
{
    public class CustomEditorRenderer : EditorRenderer
    {
        public CustomEditorRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            // Runs first because the base call creates Control, which the next lines style.
            base.OnElementChanged(e);
            // The bordered background is applied only when the renderer first receives an element.
            if ((e.OldElement == null) && (e.NewElement != null))
            {
                this.Control.SetBackgroundResource(R.Drawable.edit_text_with_border);
            }
        }
    }
}
