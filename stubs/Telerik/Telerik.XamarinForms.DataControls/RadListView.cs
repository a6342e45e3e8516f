// Stand-in for the Telerik UI for Xamarin list view (not served here): a view over ItemsSource whose taps, selection and swipes are raised as the renderer would.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms;

namespace Telerik.XamarinForms.DataControls
{
    public class RadListView : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RadListView));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(RadListView));

        public RadListView()
        {
            SelectedItems.CollectionChanged += (sender, e) => SelectionChanged?.Invoke(this, e);
        }

        public event EventHandler<ItemTapEventArgs> ItemTapped;

        /// <summary>
        /// Raised when a swiped row is let go, with how far it went (positive to the right).
        /// </summary>
        public event EventHandler<ItemSwipeCompletedEventArgs> ItemSwipeCompleted;

        /// <summary>
        /// Raised with the change of SelectedItems.
        /// </summary>
        public event EventHandler<NotifyCollectionChangedEventArgs> SelectionChanged;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public DataTemplate ItemSwipeContentTemplate { get; set; }

        public bool IsItemSwipeEnabled { get; set; }

        /// <summary>
        /// How far a row can be swiped: Left to the right, Right to the left.
        /// </summary>
        public Thickness SwipeOffset { get; set; }

        /// <summary>
        /// One item at most: the list selects a single item, as it does by default.
        /// </summary>
        public ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();

        /// <summary>
        /// What the renderer does when a row is tapped: ItemTapped is raised, then the row becomes
        /// the selection. Only a listed item can be tapped.
        /// </summary>
        public void TapItem(object item)
        {
            if (ItemsSource == null || !ItemsSource.Cast<object>().Contains(item))
            {
                throw new InvalidOperationException("The item is not in the list.");
            }

            ItemTapped?.Invoke(this, new ItemTapEventArgs(item));
            if (!SelectedItems.Contains(item))
            {
                SelectedItems.Clear();
                SelectedItems.Add(item);
            }
        }

        /// <summary>
        /// What the renderer does when a row is swiped and let go: the row stops at the swipe
        /// offset of its side, and ItemSwipeCompleted is raised. Only a listed item can be swiped,
        /// and only while swiping is on.
        /// </summary>
        public void SwipeItem(object item, double offset)
        {
            if (!IsItemSwipeEnabled || ItemsSource == null || !ItemsSource.Cast<object>().Contains(item))
            {
                throw new InvalidOperationException("The item cannot be swiped.");
            }

            ItemSwipeCompleted?.Invoke(this, new ItemSwipeCompletedEventArgs(item, Math.Max(-SwipeOffset.Right, Math.Min(SwipeOffset.Left, offset))));
        }
    }
}
