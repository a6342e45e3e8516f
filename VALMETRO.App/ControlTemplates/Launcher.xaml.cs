/*
 * Partial code-behind for a XAML resource dictionary that is compiled at build time and hidden
 * from editor suggestions.
 */
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.ControlTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public partial class Launcher : ResourceDictionary
    {
        public Launcher()
        {
            // Loads the dictionary's entries from the compiled XAML; without this call, the
            // entries defined there are not added.
            InitializeComponent();
        }
    }
}
