/*
 * Lets the user pick an inspector for a given safety inspection. The constructor binds a view
 * model built from the inspection, appearing loads the inspectors, and a change in the list's
 * selection either sets the chosen inspector and navigates on, or clears it.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using VALMETRO.App.ViewModels.SafetyInspection;
using VALMETRO.Web.MobileApi.Models;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages.SafetyInspection
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddInspectorPage : BaseContentPage
    {
        readonly AddInspectorViewModel viewModel;

        /// <summary>
        /// Marked design-only; it sets no view model or binding context.
        /// </summary>
        [DesignOnly(true)]
        public AddInspectorPage() => InitializeComponent();

        public AddInspectorPage(SafetyInspectionModel safetyInspection)
        {
            viewModel = new AddInspectorViewModel(safetyInspection);
            // Set before InitializeComponent so the XAML bindings resolve against this view model
            // from the start.
            BindingContext = viewModel;
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The busy state ends when the using block disposes it, even if loading throws.
            using (viewModel.StartBusy())
            {
                await viewModel.GetInspectorsAsync();
            }
        }

        private async void OnInspectorSelectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Replace:
                    // An index of -1 means the change has no position; only the first new item is
                    // used.
                    if (e.NewStartingIndex >= 0 && e.NewItems != null)
                    {
                        viewModel.SelectedInspector = e.NewItems[0] as SafetyInspectionInspectorListModel.Employee;
                        await viewModel.NavigateSelectedInspectorAsync();
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Reset:
                    viewModel.SelectedInspector = null;
                    break;
            }
        }
    }
}
