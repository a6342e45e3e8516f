namespace VALMETRO.App.Controls
{
    /// <summary>
    /// <see cref="Xamarin.Forms.Entry"/> control with underline instead of background color.
    /// </summary>
    public class LineEntry : Xamarin.Forms.Entry
    {
        /// <summary>
        /// Initializes a new instance of <see cref="LineEntry"/>.
        /// </summary>
        public LineEntry()
        {
            MinimumHeightRequest = 40;
            // Applies the colour for the initial state, because no property-changed callback fires
            // for values that are still at their defaults.
            UpdateTextColor();
        }

        /// <summary>
        /// Is raised when keyboard should be hidden.
        /// </summary>
        public event System.Action? OnHideKeyboard;

        /// <summary>
        /// Gets or sets wether the <see cref="LineEntry"/> is in an error state.
        /// </summary>
        public bool IsErrorState
        {
            get => (bool)GetValue(IsErrorStateProperty);
            set => SetValue(IsErrorStateProperty, value);
        }

        /// <summary>
        /// Hides the keyboard.
        /// </summary>
        public void HideKeyboard()
        {
            // Does nothing unless a handler is attached; the control itself never hides the
            // keyboard.
            OnHideKeyboard?.Invoke();
        }

        /// <summary>
        /// Raised when a property has been updated.
        /// </summary>
        /// <param name="propertyName">The name of the property that has been updated.</param>
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Only IsEnabled is checked here, so a later IsReadOnly change does not recolour the
            // text until IsEnabled or IsErrorState changes.
            if (propertyName == IsEnabledProperty.PropertyName)
            {
                UpdateTextColor();
            }
        }

        /// <summary>
        /// <see cref="Xamarin.Forms.BindableProperty"/> for <see cref="IsErrorState"/>.
        /// </summary>
        public static readonly Xamarin.Forms.BindableProperty IsErrorStateProperty =
            Xamarin.Forms.BindableProperty.Create(nameof(IsErrorState), typeof(bool), typeof(LineEntry), false, Xamarin.Forms.BindingMode.TwoWay, propertyChanged: (sender, oldValue, newValue) => ((LineEntry)sender).UpdateTextColor());

        /// <summary>
        /// Each property change re-runs the whole priority order rather than patching one colour.
        /// </summary>
        private void UpdateTextColor()
        {
            // Disabled or read-only takes priority over the error state, so an invalid but
            // read-only field still shows the read-only colour.
            if (IsReadOnly || !IsEnabled)
            {
                TextColor = AppConstants.ValmetroTextInputReadonly;
                return;
            }

            if (IsErrorState)
            {
                TextColor = AppConstants.ValmetroRed;
                return;
            }

            TextColor = AppConstants.ValmetroTextInput;
        }
    }
}
