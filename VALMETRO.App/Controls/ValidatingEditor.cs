using System.Collections.Generic;
using System.Linq;
using VALMETRO.App.Validators;
using Xamarin.Forms;

namespace VALMETRO.App.Controls
{
    /// <summary>
    /// A form field whose text must pass its validators; a field that fails is marked in red. Its
    /// input is a <see cref="LineEntry"/>, unless another view is given as its content (a date
    /// picker, say), whose value then comes in through <see cref="Text"/>.
    /// </summary>
    internal class ValidatingEditor : ContentView
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(ValidatingEditor), null, BindingMode.TwoWay, propertyChanged: (editor, oldValue, newValue) => ((ValidatingEditor)editor).Entry.Text = (string)newValue);

        public static readonly BindableProperty PlaceholderProperty =
            BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(ValidatingEditor), null);

        public static readonly BindableProperty IsReadOnlyProperty =
            BindableProperty.Create(nameof(IsReadOnly), typeof(bool), typeof(ValidatingEditor), false);

        public ValidatingEditor()
        {
            this.Entry = new LineEntry();
            // Typing sets the text; a bound text shown read-only, or given through another view, is
            // left bound.
            this.Entry.TextChanged += (sender, e) =>
            {
                if (this.Text != e.NewTextValue)
                {
                    this.Text = e.NewTextValue;
                }
            };
            this.Entry.SetBinding(Xamarin.Forms.Entry.PlaceholderProperty, new Binding(nameof(this.Placeholder), source: this));
            this.Entry.SetBinding(InputView.IsReadOnlyProperty, new Binding(nameof(this.IsReadOnly), source: this));
            this.Content = this.Entry;
        }

        public LineEntry Entry { get; }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        public IList<InputValidator> Validators { get; } = new List<InputValidator>();

        /// <summary>
        /// Checks every field in the layout, hidden ones left out, and marks each one that fails.
        /// </summary>
        public static bool ValidateEditors(Layout layout)
        {
            return Find(layout).Where(e => e.IsVisible).Select(e => e.Validate()).ToList().All(valid => valid);
        }

        public static void ClearErrors(Layout layout)
        {
            foreach (var editor in Find(layout))
            {
                editor.Entry.IsErrorState = false;
            }
        }

        public bool Validate()
        {
            var valid = this.Validators.All(v => v.IsValid(this.Text));
            this.Entry.IsErrorState = !valid;
            return valid;
        }

        private static IEnumerable<ValidatingEditor> Find(Element element)
        {
            return element is ValidatingEditor editor
                ? new[] { editor }
                : ((IElementController)element).LogicalChildren.SelectMany(Find);
        }
    }
}
