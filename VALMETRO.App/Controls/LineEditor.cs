/*
 * Editor whose text colour follows its state, with read-only or disabled taking precedence over
 * error, and error over the normal input colour. It is coloured on construction, then recoloured
 * by the IsErrorState callback and by OnPropertyChanged for IsEnabled and IsReadOnly; HideKeyboard
 * only raises OnHideKeyboard for subscribers.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace VALMETRO.App.Controls
{
    public class LineEditor : Editor
    {
        public static readonly BindableProperty IsErrorStateProperty = BindableProperty.Create(
            propertyName: nameof(IsErrorState),
            returnType: typeof(bool),
            declaringType: typeof(LineEditor),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: (sender, oldValue, newValue) =>
            {
                var lineEditor = (LineEditor)sender;
                lineEditor.UpdateTextColor();
            });

        public LineEditor()
        {
            // The IsErrorState callback does not fire for its default value, so this call sets the
            // starting colour.
            UpdateTextColor();
        }

        public event Action OnHideKeyboard;

        public bool IsErrorState
        {
            get => (bool)GetValue(IsErrorStateProperty);
            set => SetValue(IsErrorStateProperty, value);
        }

        public void HideKeyboard()
        {
            OnHideKeyboard?.Invoke();
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // IsEnabled and IsReadOnly recolour here; IsErrorState recolours through its own
            // property-changed callback.
            if (propertyName == IsEnabledProperty.PropertyName || propertyName == IsReadOnlyProperty.PropertyName)
            {
                UpdateTextColor();
            }
        }

        private void UpdateTextColor()
        {
            // E.g. a disabled editor in error state shows the read-only colour, as this return
            // skips the error check.
            if (IsReadOnly || IsEnabled == false)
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
