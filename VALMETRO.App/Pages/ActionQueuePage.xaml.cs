using VALMETRO.App.Models.ActionQueueListItems;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages
{
    /// <summary>
    /// The queued actions in the order they were made: a pending one says it still waits, a done
    /// one opens its badge.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActionQueuePage : BaseContentPage
    {
        public ActionQueuePage()
        {
            InitializeComponent();
            this.QueueListView.ItemsSource = new ActionQueueAdapter().Adapt(this.App, this.Navigation);
        }

        private async void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            await this.InvokeWhenIdleAsync(() => ((IActionQueueListItem)e.Item).ExecuteAsync());
        }
    }
}
