// Stand-in for the Telerik UI for Xamarin list view (not served here): a view over ItemsSource whose taps and selection are raised as the renderer would.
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
    }
}
