/*
 * Code-behind for a content view whose layout comes from compiled XAML and is loaded by the
 * constructor.
 */
using VALMETRO.App.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Badge : ContentView
    {
        public Badge()
        {
            InitializeComponent();
        }
    }
}
