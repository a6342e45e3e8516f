// Stand-in for the Telerik UI for Xamarin autocomplete (not served here): an Entry whose typed text filters ItemsSource into FilteredItems.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Telerik.XamarinForms.Input.AutoComplete;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Input
{
    // Only the values the XAML sets.
    public enum AutoCompleteDisplayMode
    {
        Plain
    }

    public enum SuggestMode
    {
        Append
    }

    public class RadAutoCompleteView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = Create(nameof(ItemsSource), typeof(IEnumerable), null, (view, oldValue, newValue) => view.Filter());
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(RadAutoCompleteView), string.Empty, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((RadAutoCompleteView)b).OnTextChanged((string)o, (string)n));
        public static readonly BindableProperty SearchThresholdProperty = Create(nameof(SearchThreshold), typeof(int), 1, (view, oldValue, newValue) => view.Filter());
        public static readonly BindableProperty ShowSuggestionViewProperty = Create(nameof(ShowSuggestionView), typeof(bool), true, (view, oldValue, newValue) => view.OnPropertyChanged(nameof(IsSuggestionViewOpen)));
        /// <summary>
        /// No suggestion list is drawn here, so this height has no effect, and the suggestions
        /// exist only as FilteredItems. Telerik's control shows them in a drop-down of this height.
        /// </summary>
        public static readonly BindableProperty SuggestionViewHeightProperty = Create(nameof(SuggestionViewHeight), typeof(double), 200.0);
        public static readonly BindableProperty WatermarkProperty = Create(nameof(Watermark), typeof(string), null);
        public static readonly BindableProperty DisplayModeProperty = Create(nameof(DisplayMode), typeof(AutoCompleteDisplayMode), AutoCompleteDisplayMode.Plain);
        /// <summary>
        /// Stored but ignored: this stub never writes a suggestion into the typed text, whereas
        /// Telerik's Append mode completes the typed text with the first matching suggestion.
        /// </summary>
        public static readonly BindableProperty SuggestModeProperty = Create(nameof(SuggestMode), typeof(SuggestMode), SuggestMode.Append);
        /// <summary>
        /// These values are only kept. The content is a bare Entry bound to Text, Watermark and
        /// FontSize, so no border, clear button or no-results message is drawn, unlike Telerik's
        /// control, which shows them.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty = Create(nameof(BorderColor), typeof(Color), Color.Default);
        public static readonly BindableProperty BorderThicknessProperty = Create(nameof(BorderThickness), typeof(Thickness), new Thickness(1));
        public static readonly BindableProperty SuggestionItemTextColorProperty = Create(nameof(SuggestionItemTextColor), typeof(Color), Color.Default);
        public static readonly BindableProperty FontSizeProperty = Create(nameof(FontSize), typeof(double), 14.0);
        public static readonly BindableProperty IsClearButtonVisibleProperty = Create(nameof(IsClearButtonVisible), typeof(bool), false);
        public static readonly BindableProperty NoResultsMessageProperty = Create(nameof(NoResultsMessage), typeof(string), null);

        private bool suggestionsHidden;

        public RadAutoCompleteView()
        {
            var entry = new Entry();
            entry.SetBinding(Entry.TextProperty, new Binding(nameof(Text), BindingMode.TwoWay, source: this));
            entry.SetBinding(Entry.PlaceholderProperty, new Binding(nameof(Watermark), source: this));
            entry.SetBinding(Entry.FontSizeProperty, new Binding(nameof(FontSize), source: this));
            Content = entry;
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<SuggestionItemSelectedEventArgs> SuggestionItemSelected;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public int SearchThreshold
        {
            get => (int)GetValue(SearchThresholdProperty);
            set => SetValue(SearchThresholdProperty, value);
        }

        public bool ShowSuggestionView
        {
            get => (bool)GetValue(ShowSuggestionViewProperty);
            set => SetValue(ShowSuggestionViewProperty, value);
        }

        public double SuggestionViewHeight
        {
            get => (double)GetValue(SuggestionViewHeightProperty);
            set => SetValue(SuggestionViewHeightProperty, value);
        }

        public string Watermark
        {
            get => (string)GetValue(WatermarkProperty);
            set => SetValue(WatermarkProperty, value);
        }

        public AutoCompleteDisplayMode DisplayMode
        {
            get => (AutoCompleteDisplayMode)GetValue(DisplayModeProperty);
            set => SetValue(DisplayModeProperty, value);
        }

        public SuggestMode SuggestMode
        {
            get => (SuggestMode)GetValue(SuggestModeProperty);
            set => SetValue(SuggestModeProperty, value);
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public Thickness BorderThickness
        {
            get => (Thickness)GetValue(BorderThicknessProperty);
            set => SetValue(BorderThicknessProperty, value);
        }

        public Color SuggestionItemTextColor
        {
            get => (Color)GetValue(SuggestionItemTextColorProperty);
            set => SetValue(SuggestionItemTextColorProperty, value);
        }

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public bool IsClearButtonVisible
        {
            get => (bool)GetValue(IsClearButtonVisibleProperty);
            set => SetValue(IsClearButtonVisibleProperty, value);
        }

        public string NoResultsMessage
        {
            get => (string)GetValue(NoResultsMessageProperty);
            set => SetValue(NoResultsMessageProperty, value);
        }

        /// <summary>
        /// The items of ItemsSource whose text contains the typed text (case-insensitive), once at
        /// least SearchThreshold characters are typed: what the suggestion view lists.
        /// </summary>
        public IReadOnlyList<object> FilteredItems { get; private set; } = new object[0];

        /// <summary>
        /// True while the suggestion view would be shown: allowed, not hidden since the last
        /// typing, and with something to list.
        /// </summary>
        public bool IsSuggestionViewOpen => ShowSuggestionView && !suggestionsHidden && FilteredItems.Count > 0;

        public void HideSuggestions()
        {
            suggestionsHidden = true;
            OnPropertyChanged(nameof(IsSuggestionViewOpen));
        }

        /// <summary>
        /// What the renderer does when a suggestion is tapped: the item's text goes into Text, then
        /// SuggestionItemSelected is raised. Only a listed suggestion can be tapped.
        /// </summary>
        public void SelectSuggestion(object item)
        {
            if (!IsSuggestionViewOpen || !FilteredItems.Contains(item))
            {
                throw new InvalidOperationException("The item is not in the open suggestion list.");
            }

            Text = item.ToString();
            SuggestionItemSelected?.Invoke(this, new SuggestionItemSelectedEventArgs(item));
        }

        private static BindableProperty Create(string name, Type type, object defaultValue, Action<RadAutoCompleteView, object, object> changed = null)
        {
            return BindableProperty.Create(name, type, typeof(RadAutoCompleteView), defaultValue,
                propertyChanged: changed == null ? null : (BindableProperty.BindingPropertyChangedDelegate)((b, o, n) => changed((RadAutoCompleteView)b, o, n)));
        }

        private void OnTextChanged(string oldValue, string newValue)
        {
            suggestionsHidden = false;
            Filter();
            TextChanged?.Invoke(this, new TextChangedEventArgs(oldValue, newValue));
        }

        private void Filter()
        {
            string typed = Text?.Trim() ?? string.Empty;
            IEnumerable source = ItemsSource;

            if (source == null || typed.Length == 0 || typed.Length < SearchThreshold)
            {
                FilteredItems = new object[0];
            }
            else
            {
                FilteredItems = source.Cast<object>()
                    .Where(x => x != null && x.ToString().IndexOf(typed, StringComparison.OrdinalIgnoreCase) >= 0)
                    .ToList();
            }

            OnPropertyChanged(nameof(FilteredItems));
            OnPropertyChanged(nameof(IsSuggestionViewOpen));
        }
    }
}
