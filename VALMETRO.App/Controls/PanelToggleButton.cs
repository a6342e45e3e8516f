using Xamarin.Forms;

namespace VALMETRO.App.Controls
{
    /// <summary>
    /// An image button that says whether the panel it folds is open; a click does not flip it by
    /// itself.
    /// </summary>
    public class PanelToggleButton : ImageButton
    {
        public static readonly BindableProperty IsExpandedProperty =
            BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(PanelToggleButton), true);

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }
    }
}
