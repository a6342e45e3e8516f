/*
 * A launcher tile's text, image and command, with visibility, warning and counter raised through
 * change notifications so bound views update.
 */
using System.Windows.Input;

namespace VALMETRO.App.ViewModels
{
    /// <summary>
    /// A tile of the launcher template.
    /// </summary>
    public class ActionViewModel : BaseViewModel
    {
        private bool isVisible = true;
        private bool hasWarning;
        private int counter;

        public string Text { get; set; }

        public string Image { get; set; }

        public ICommand Command { get; set; }

        public bool IsVisible
        {
            get => this.isVisible;
            set => SetProperty(ref this.isVisible, value);
        }

        public bool HasWarning
        {
            get => this.hasWarning;
            set => SetProperty(ref this.hasWarning, value);
        }

        public bool HasCounter => this.Counter > 0;

        public int Counter
        {
            get => this.counter;
            set
            {
                // HasCounter is computed from Counter, so it is announced only when Counter
                // actually changes; for example, going from 0 to 3 makes it true.
                if (SetProperty(ref this.counter, value))
                {
                    OnPropertyChanged(nameof(this.HasCounter));
                }
            }
        }
    }
}
