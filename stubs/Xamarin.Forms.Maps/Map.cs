// Stand-in for Xamarin.Forms.Maps (not served here): a map view whose VisibleRegion follows MoveToRegion.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Xamarin.Forms.Maps
{
    // Only the value the XAML sets.
    public enum MapType
    {
        Street
    }

    public class Map : View
    {
        public static readonly BindableProperty IsShowingUserProperty =
            BindableProperty.Create(nameof(IsShowingUser), typeof(bool), typeof(Map), false);

        public static readonly BindableProperty MapTypeProperty =
            BindableProperty.Create(nameof(MapType), typeof(MapType), typeof(Map), MapType.Street);

        private MapSpan visibleRegion;

        public IList<Pin> Pins { get; } = new ObservableCollection<Pin>();

        public bool IsShowingUser
        {
            get => (bool)GetValue(IsShowingUserProperty);
            set => SetValue(IsShowingUserProperty, value);
        }

        public MapType MapType
        {
            get => (MapType)GetValue(MapTypeProperty);
            set => SetValue(MapTypeProperty, value);
        }

        /// <summary>
        /// The region on screen: null until the first MoveToRegion.
        /// </summary>
        public MapSpan VisibleRegion
        {
            get => visibleRegion;
            private set
            {
                visibleRegion = value;
                OnPropertyChanged();
            }
        }

        public void MoveToRegion(MapSpan mapSpan)
        {
            VisibleRegion = mapSpan ?? throw new ArgumentNullException(nameof(mapSpan));
        }
    }
}
