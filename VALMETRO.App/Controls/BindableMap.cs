/*
 * Extends the Xamarin.Forms Map so that its visible region and its pins follow bindings. A new
 * position recenters the map on that point with a one-mile radius. A new pin collection is copied
 * into the map's own Pins and then mirrored through its change events. The event handler is stored
 * in a field so it can be detached from the previous collection when another one is bound.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace VALMETRO.App.Controls
{
    public class BindableMap : Map
    {
        private NotifyCollectionChangedEventHandler pinsChanged;

        public IList<Pin> MapPins { get; set; }

        public Position MapPosition { get; set; }

        public static readonly BindableProperty MapPositionProperty = BindableProperty.Create(
           propertyName: nameof(MapPosition),
           returnType: typeof(Position),
           declaringType: typeof(BindableMap),
           defaultValue: new Position(),
           defaultBindingMode: BindingMode.OneWay,
           propertyChanged: (b, o, n) => ((BindableMap)b).MoveToRegion(MapSpan.FromCenterAndRadius((Position)n, Distance.FromMiles(1))));

        public static readonly BindableProperty MapPinsProperty = BindableProperty.Create(
            propertyName: "Pins",
            returnType: typeof(ObservableCollection<Pin>),
            declaringType: typeof(BindableMap),
            defaultValue: new ObservableCollection<Pin>(),
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: ((b, o, n) =>
            {
                var map = (BindableMap)b;
                //Add all of the existing pins to the map
                map.Pins.Clear();
                var pins = ((ObservableCollection<Pin>)n);
                foreach (var p in pins)
                    map.Pins.Add(p);
                //Add listeners so that we can add/remove as data model changes; the earlier
                //collection's listener is removed.
                if (o is ObservableCollection<Pin> old)
                    old.CollectionChanged -= map.pinsChanged;
                // The old handler must be detached before this assignment overwrites the field, or
                // it would keep firing for the old collection.
                pins.CollectionChanged += map.pinsChanged = (sender, e) =>
                {
                    switch (e.Action)
                    {
                        case NotifyCollectionChangedAction.Add:
                        case NotifyCollectionChangedAction.Remove:
                        // Replace removes the old pins and then appends the new ones, so swapping
                        // pin A for B at index 2 removes A and adds B at the end of map.Pins.
                        case NotifyCollectionChangedAction.Replace:
                            if (e.OldItems != null)
                                foreach (Pin item in e.OldItems)
                                    map.Pins.Remove(item);
                            if (e.NewItems != null)
                                foreach (Pin item in e.NewItems)
                                    map.Pins.Add(item);
                            break;
                        // Reset only clears the map's pins; the collection's current contents are
                        // not read again.
                        case NotifyCollectionChangedAction.Reset:
                            map.Pins.Clear();
                            break;
                    }
                };
            }));
    }
}
