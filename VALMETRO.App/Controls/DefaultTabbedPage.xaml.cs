/*
 * Tabbed page that hides its navigation bar, offers back and home handlers, and keeps selection
 * off hidden or disabled tabs. OnCurrentPageChanged remembers the last valid tab in currentTab and
 * reverts to it when an invalid tab is selected, while RemoveHiddenTabs drops invisible children
 * entirely.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultTabbedPage : TabbedPage
    {
        Page currentTab;

        public DefaultTabbedPage()
        {
            BackgroundColor = AppConstants.AppBackgroundColor;

            NavigationPage.SetHasNavigationBar(this, false);

            InitializeComponent();
        }

        protected App App
        {
            get
            {
                return Application.Current as App;
            }
        }

        protected async void OnBackButtonTapped(object sender, EventArgs args)
        {
            await Navigation.PopAsync();
        }

        protected async void OnHomeButtonTapped(object sender, EventArgs args)
        {
            await Navigation.PopToRootAsync();
        }

        protected void RemoveHiddenTabs()
        {
            // ToArray snapshots the children so removing tabs does not alter the collection being
            // enumerated.
            foreach(var tab in Children.ToArray())
            {
                if (!tab.IsVisible)
                {
                    Children.Remove(tab);
                }
            }
        }

        protected override void OnCurrentPageChanged()
        {
            if (CurrentPage.IsVisible && CurrentPage.IsEnabled)
            {
                currentTab = CurrentPage;

                base.OnCurrentPageChanged();
            }
            else
            {
                // With no remembered tab, falls back to the first enabled, visible child, or null
                // if none qualifies.
                if (currentTab == null)
                {
                    currentTab = Children.FirstOrDefault(x => x.IsEnabled && x.IsVisible);
                }

                // The base handler is skipped for the rejected tab, so reassigning CurrentPage
                // lets the restored tab pass through the first branch.
                CurrentPage = currentTab;
            }
        }
    }
}
