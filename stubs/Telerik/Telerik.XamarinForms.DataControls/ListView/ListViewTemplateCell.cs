// Stand-in for the Telerik UI for Xamarin list view (not served here): a row made from a template, and the data of a tap and a swipe.
using System;
using Xamarin.Forms;

namespace Telerik.XamarinForms.DataControls.ListView
{
    [ContentProperty(nameof(View))]
    public class ListViewTemplateCell : BindableObject
    {
        public View View { get; set; }
    }

    public class ItemTapEventArgs : EventArgs
    {
        public ItemTapEventArgs(object item)
        {
            Item = item;
        }

        public object Item { get; }
    }

    public class ItemSwipeCompletedEventArgs : EventArgs
    {
        public ItemSwipeCompletedEventArgs(object item, double offset)
        {
            Item = item;
            Offset = offset;
        }

        public object Item { get; }

        public double Offset { get; }
    }
}
