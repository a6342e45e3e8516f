using VALMETRO.App.ViewModels;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages
{
    /// <summary>
    /// A tab with a badge holder's certificates, by group.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CertificatesTabPage : BaseContentPage
    {
        public CertificatesTabPage()
        {
            InitializeComponent();
        }

        public CertificatesViewModel ViewModel
        {
            get => BindingContext as CertificatesViewModel;
            set => BindingContext = value;
        }
    }
}
