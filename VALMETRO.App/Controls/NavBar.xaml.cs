/*
 * A navigation bar view that exposes its title text and top-right icon as bindable properties. The
 * private click handlers turn taps on its back, home and top-right buttons into public events,
 * with the bar as sender, so each page that hosts it decides what those taps do.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VALMETRO.App.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavBar : ContentView
    {
        /// <summary>
        /// The binding defaults to two-way, so a change to Title also flows back to a bound source.
        /// Title starts as an empty string.
        /// </summary>
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(String), typeof(NavBar), string.Empty,
                BindingMode.TwoWay);

        public static readonly BindableProperty TopRightIconProperty =
            BindableProperty.Create(nameof(TopRightIcon), typeof(ImageSource), typeof(NavBar), null,
                BindingMode.TwoWay);

        public NavBar()
        {
            InitializeComponent();
            // The title label draws white text on this colour.
            BackgroundColor = AppConstants.ValmetroGreen;
        }

        /// <summary>
        /// Each event is raised through a null-conditional call with EventArgs.Empty, so a tap with
        /// no subscriber does nothing.
        /// </summary>
        public event EventHandler BackButtonTapped;
        public event EventHandler HomeButtonTapped;
        public event EventHandler TopRightIconButtonTapped;

        public String Title
        {
            get { return (string) GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public ImageSource TopRightIcon
        {
            get { return (ImageSource) GetValue(TopRightIconProperty); }
            set { SetValue(TopRightIconProperty, value); }
        }

        void OnBackButtonClicked(object sender, EventArgs e)
        {
            BackButtonTapped?.Invoke(this, EventArgs.Empty);
        }

        void OnHomeButtonClicked(object sender, EventArgs e)
        {
            HomeButtonTapped?.Invoke(this, EventArgs.Empty);
        }

        void OnTopRightIconButtonClicked(object sender, EventArgs e)
        {
            TopRightIconButtonTapped?.Invoke(this, EventArgs.Empty);
        }
    }
}
