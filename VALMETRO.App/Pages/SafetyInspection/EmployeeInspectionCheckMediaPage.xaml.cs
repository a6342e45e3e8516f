/*
 * Shows one inspection check image on its own page: each constructor that takes an argument puts
 * the given Uri or ImageSource into CheckImage and binds the page to itself.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Pages.SafetyInspection
{
    public partial class EmployeeInspectionCheckMediaPage : BaseContentPage
    {
        [DesignOnly(true)]
        public EmployeeInspectionCheckMediaPage()
        {
            InitializeComponent();
        }

        public EmployeeInspectionCheckMediaPage(Uri imageUrl)
        {
            InitializeComponent();
            // A Uri converts implicitly to an ImageSource here.
            CheckImage.Source = imageUrl;
            BindingContext = this;
        }

        public EmployeeInspectionCheckMediaPage(ImageSource imageSource)
        {
            InitializeComponent();
            CheckImage.Source = imageSource;
            BindingContext = this;
        }
    }
}
