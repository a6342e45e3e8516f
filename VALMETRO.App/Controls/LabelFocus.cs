/*
 * Label that, when tapped, hands focus to its FocusControl, unfocusing it first and pausing
 * briefly so the refocus takes effect.
 */
using Xamarin.Forms;

namespace VALMETRO.App.Controls
{
    public class LabelFocus : Label
    {
        public LabelFocus()
        {
            GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () =>
                {
                    // With no FocusControl assigned, or when it already has focus, a tap does
                    // nothing.
                    if (FocusControl != null)
                    {
                        if (FocusControl.IsFocused == false)
                        {
                            // unfocus so when re-focusing it works on Android
                            FocusControl.Unfocus();

                            // delay to let unfocus finish
                            await System.Threading.Tasks.Task.Delay(100);

                            FocusControl.Focus();
                        }
                    }
                })
            });
        }

        /// <summary>
        /// Read at tap time, so it can be assigned or swapped after construction.
        /// </summary>
        public VisualElement FocusControl { get; set; }
    }
}
