/*
 * Registers a renderer for all ViewCells that lets the standard renderer build or reuse each row's
 * native view and changes only its background.
 */
using R = VALMETRO.App.Android.Resource;
using Android.Content;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ViewCell), typeof(VALMETRO.App.Android.CustomRenderers.ViewCellItemSelectedCustomRenderer))]

namespace VALMETRO.App.Android.CustomRenderers
{
    public class ViewCellItemSelectedCustomRenderer : ViewCellRenderer
    {
        protected override global::Android.Views.View GetCellCore(Xamarin.Forms.Cell item, global::Android.Views.View convertView, ViewGroup parent, Context context)
        {
            // Building the view and recycling convertView stay with the base renderer; only the
            // background is changed afterwards.
            var nativeCell = base.GetCellCore(item, convertView, parent, context);

            // Every cell, reused or new, gets this background, which supplies the look of a
            // selected row.
            nativeCell.SetBackgroundResource(R.Color.cell_background);

            return nativeCell;
        }
    }
}
