/*
 * Renders LineEditor controls on Android with the line_editor drawable as background and no
 * horizontal padding, so text starts at the control's edge. This styling is done once, when an
 * element is first attached.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using VALMETRO.App.Resources;
using R = VALMETRO.App.Android.Resource;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(VALMETRO.App.Controls.LineEditor), typeof(VALMETRO.App.Android.CustomRenderers.LineEditorRenderer))]

namespace VALMETRO.App.Android.CustomRenderers
{
    public class LineEditorRenderer : EditorRenderer
    {
        public LineEditorRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            // Runs first because the base call creates Control, which the next lines style.
            base.OnElementChanged(e);
            // When an element replaces another, nothing is restyled. A detach, where NewElement is
            // null, is skipped as well.
            if ((e.OldElement == null) && (e.NewElement != null))
            {
                this.Control.SetBackgroundResource(R.Drawable.line_editor);
                // Must follow SetBackgroundResource, which can reset padding from the drawable.
                // Horizontal padding is zeroed and vertical padding is kept.
                this.Control.SetPadding(0, this.Control.PaddingTop, 0, this.Control.PaddingBottom);
            }
        }
    }
}
