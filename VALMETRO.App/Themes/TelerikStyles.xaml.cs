/*
 * Builds a resource dictionary whose entries come from its companion XAML, which
 * InitializeComponent loads in the constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Themes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TelerikStyles : ResourceDictionary
    {
        public TelerikStyles()
        {
            InitializeComponent();
        }
    }
}
