/*
 * Grid-based overlay control whose child layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BusyOverlay : Grid
	{
		public BusyOverlay()
		{
            InitializeComponent();
		}
	}
}
