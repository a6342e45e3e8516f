// Stand-in for Xamarin.Forms.Maps (not served here): a map pin; SendMarkerClick is what the renderer calls on a tap.
using System;

namespace Xamarin.Forms.Maps
{
    public class Pin
    {
        public string Label { get; set; }

        public string Address { get; set; }

        public Position Position { get; set; }

        public event EventHandler<PinClickedEventArgs> MarkerClicked;

        public void SendMarkerClick()
        {
            MarkerClicked?.Invoke(this, new PinClickedEventArgs());
        }
    }

    public class PinClickedEventArgs : EventArgs
    {
    }
}
