/*
 * A page whose binding context is the CallViewModel it is given. ViewModel reads null while the
 * context is unset or of another type.
 */
using VALMETRO.App.ViewModels;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages
{
    /// <summary>
    /// A tab to phone a badge's holder.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CallPage : BaseContentPage
    {
        public CallPage()
        {
            InitializeComponent();
        }

        public CallViewModel ViewModel
        {
            get => BindingContext as CallViewModel;
            set => BindingContext = value;
        }
    }
}
